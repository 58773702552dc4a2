/*
 * Holds the table of save-as formats and looks entries up either by their index or by their
 * PrinterDOC.PrinterDOC.SaveAsType. Init fills SaveAsList in a fixed order. Both Get overloads
 * scan the list linearly and return the first match or null, so Init must run before any lookup.
 */
using System.Collections.Generic;
using PrinterDOC;

namespace eDocPluginPrintDOC
{
    public class SaveAsFormatList
    {
        public List<SaveAsFormatSetts> SaveAsList = new List<SaveAsFormatSetts>();

        public SaveAsFormatList() { }

        /// <summary>
        /// Appends six entries with internalIndex 0 to 5, so after one call each index equals its
        /// list position. Calling it again appends a second set, which the Get methods hide because
        /// they return the first match.
        /// </summary>
        public void Init()
        {
            int iIndex = 0;
            SaveAsFormatSetts setts = new SaveAsFormatSetts();
            setts.internalIndex = iIndex;
            setts.saveAs = PrinterDOC.PrinterDOC.SaveAsType.richTextFormat;
            setts.description = "Rich Text";
            setts.ext = "rtf";
            SaveAsList.Add(setts);
            iIndex ++;

            setts = new SaveAsFormatSetts();
            setts.internalIndex = iIndex;
            setts.saveAs = PrinterDOC.PrinterDOC.SaveAsType.wordprocessingML;
            setts.description = "MS Word";
            setts.ext = "docx";
            SaveAsList.Add(setts);
            iIndex++;

            setts = new SaveAsFormatSetts();
            setts.internalIndex = iIndex;
            setts.saveAs = PrinterDOC.PrinterDOC.SaveAsType.msWord;
            setts.description = "MS Word 97-2003";
            setts.ext = "doc";
            SaveAsList.Add(setts);
            iIndex++;

            setts = new SaveAsFormatSetts();
            setts.internalIndex = iIndex;
            setts.saveAs = PrinterDOC.PrinterDOC.SaveAsType.htmlFormat;
            setts.description = "HTMLFormat";
            setts.ext = "html";
            SaveAsList.Add(setts);
            iIndex++;

            setts = new SaveAsFormatSetts();
            setts.internalIndex = iIndex;
            // Both plain-text variants share the txt extension, so ext alone does not identify a
            // format.
            setts.saveAs = PrinterDOC.PrinterDOC.SaveAsType.plainAnsiText;
            setts.description = "Plain ANSI Text";
            setts.ext = "txt";
            SaveAsList.Add(setts);
            iIndex++;

            setts = new SaveAsFormatSetts();
            setts.internalIndex = iIndex;
            setts.saveAs = PrinterDOC.PrinterDOC.SaveAsType.plainText;
            setts.description = "Plain Text";
            setts.ext = "txt";
            SaveAsList.Add(setts);
            iIndex++;
        }

        /// <summary>
        /// Returns null for an index outside 0 to 5, for example 6, so callers must handle a
        /// missing entry.
        /// </summary>
        public SaveAsFormatSetts Get(int internalIndex)
        {
          foreach(SaveAsFormatSetts savesetts in SaveAsList)
            if (internalIndex == savesetts.internalIndex)
              return savesetts;

          return null;
        }

        public SaveAsFormatSetts Get(PrinterDOC.PrinterDOC.SaveAsType saveAs)
        {
          foreach (SaveAsFormatSetts savesetts in SaveAsList)
            if (saveAs == savesetts.saveAs)
              return savesetts;

          return null;
        }
    }
}
