/*
 * Holds one plugin entry of a chain: its name and the names of its printer and chain; eDocPrn
 * stays null unless LoadPlugins sets it.
 */
namespace eDocPluginPrintDOC
{
    public class eDocPlugin
    {
        public eDocPlugin()
        {
            Name = "";
            Printer = "";
            Chain = "";
            eDocPrn = null;
        }
        public eDocPrinter eDocPrn { get; set;}
        public string Printer { get; set;}
        public string Chain { get; set;}
        public string Name { get; set; }
        public override string ToString()
        {
            return Name;
        }
    }
}
