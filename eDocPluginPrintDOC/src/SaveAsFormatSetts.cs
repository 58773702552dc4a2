/*
 * Describes one save-as format, and ToString shows the description with the upper-cased extension,
 * for example "MS Word (DOCX)".
 */
using System;
using PrinterDOC;

namespace eDocPluginPrintDOC
{
    public class SaveAsFormatSetts
    {
        public PrinterDOC.PrinterDOC.SaveAsType saveAs = PrinterDOC.PrinterDOC.SaveAsType.wordprocessingML;
        public int internalIndex = 0;
        public String ext = "docx";
        public String description = "";

        public override string ToString()
        {
            return description + " (" + ext.ToUpper() + ")";
        }
    };
}
