using System;
using System.IO;

namespace eDocPluginPrintDOC
{
    /// <summary>
    /// Shared state of the plug-in: the printer given on the command line, where the profiles and
    /// the registry values live, and the output formats.
    /// </summary>
    public static class MyUtils
    {
        public static string argPrinter = "";
        /// <summary>
        /// The printer's name as its registry key under regPath.
        /// </summary>
        public static string argPrinterAlt = "";
        public static string regPath = "Software\\GalviVel\\eDocPrintPro\\eDocPluginPrintDOC";
        public static string defaultProfileName = "Default";
        public static char[] invalidProfileChars = @"\/:*?""<>|".ToCharArray();
        public static SaveAsFormatList usedSaveAsType = new SaveAsFormatList();
        public static XMLFiles xmlFiles = new XMLFiles();

        static MyUtils()
        {
            usedSaveAsType.Init();
        }

        /// <summary>
        /// The folder of the profiles' XML files in the user's application data, created when it
        /// is missing.
        /// </summary>
        public static string profilesFolder
        {
            get
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\eDocPluginPrintDOC\\Profiles";
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// The profile name as a file name: each invalid character becomes '_'.
        /// </summary>
        public static string GetSafeProfilePathName(string name)
        {
            foreach (char ch in invalidProfileChars)
                name = name.Replace(ch, '_');
            return name;
        }
    }
}
