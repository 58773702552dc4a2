// Stand-in for System.Management's printer query (Mono's own throws NotImplementedException):
// ManagementObjectSearcher answers "SELECT * from Win32_Printer WHERE Name LIKE '%<name>'" with
// the printers of the PRINTERS_FILE file (see Port.cs) whose names end with <name>, ignoring case,
// each with its Name and DriverName.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            Match match = Regex.Match(query, @"^SELECT \* from Win32_Printer WHERE Name LIKE '%(.*)'$", RegexOptions.IgnoreCase);
            if (!match.Success)
                throw new NotSupportedException(query);
            string nameEnd = Regex.Replace(match.Groups[1].Value, @"\\([\\'])", "$1");

            ManagementObjectCollection printers = new ManagementObjectCollection();
            foreach (string[] printer in eDocPort32.PrintersFile.Read())
            {
                if (printer[0].EndsWith(nameEnd, StringComparison.OrdinalIgnoreCase))
                {
                    ManagementObject found = new ManagementObject();
                    found.Properties.Add(new PropertyData("Name", printer[0]));
                    found.Properties.Add(new PropertyData("DriverName", printer[1]));
                    printers.Add(found);
                }
            }
            return printers;
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

    public class ManagementObject
    {
        public List<PropertyData> Properties = new List<PropertyData>();
    }

    public class PropertyData
    {
        public PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }
}
