/*
 * Holds process-wide static settings that the installer and dialog read; the defaults below apply
 * until other code assigns them.
 */
using System;
using System.Windows.Forms;

namespace eDocPluginPrintDOC
{
    public class PluginArguments
    {
        public static IntPtr parent = IntPtr.Zero;
        public static string specialPrinter = "";
        public static string specialPrinterAlt = "";
        public static string specialFolder = "";
        public static string pluginName = "";
        public static string pluginDescription = "";
        public static string language = "en";
        public static bool silentPlugin = false;
        /// <summary>
        /// Install treats 2 as the silent setup path, and values above 2 allow the closing message.
        /// </summary>
        public static int uiLevel = 5;
        public static bool forceAddPlugin = false;
        public static bool hasUI = true;
        public static string extensions = "PDF";
        public static string executablePath = Application.ExecutablePath;
    }
}
