/*
 * Parses the command line, then either installs or uninstalls the plug-in, or converts a printed
 * PDF with the current profile. The /key switches fill the static MyUtils and PluginArguments
 * state before anything reads it, so their place on the line does not matter. Any other argument
 * becomes the command, and a later one replaces an earlier one. The FConfig dialog may change
 * MyUtils.xmlFiles.currentProfile, and the conversion then uses that profile. Main returns 0 on
 * success and 1 when install, uninstall or export fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace eDocPluginPrintDOC
{
    /// <summary>
    /// Started by the printer host with /install, /uninstall, /config or the path of a printed PDF.
    /// /key=value switches set the printer and the plug-in's arguments.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string command = "";
            foreach (string arg in args)
            {
                // Splits at the first '=' only, so a value may itself contain '='. For example,
                // "/name=a=b" gives key "/name" and value "a=b". A bare switch such as /silent
                // gives an empty value.
                string[] pair = arg.Split(new char[] { '=' }, 2);
                string value = pair.Length > 1 ? pair[1] : "";
                // Switch keys match without regard to case, so "/printerAlt" hits "/printeralt".
                // The commands below are compared exactly, so only the lower-case spellings select
                // install, uninstall or config.
                switch (pair[0].ToLower())
                {
                    case "/printer": MyUtils.argPrinter = PluginArguments.specialPrinter = value; break;
                    case "/printeralt": MyUtils.argPrinterAlt = value; break;
                    case "/name": PluginArguments.pluginName = value; break;
                    case "/description": PluginArguments.pluginDescription = value; break;
                    // int.Parse throws on a missing or non-numeric value, which ends the run
                    // before any command is carried out.
                    case "/uilevel": PluginArguments.uiLevel = int.Parse(value); break;
                    case "/silent": PluginArguments.silentPlugin = true; break;
                    case "/force": PluginArguments.forceAddPlugin = true; break;
                    default: command = arg; break;
                }
            }

            if (command == "/install")
                return new PluginInstall().Install() ? 0 : 1;
            if (command == "/uninstall")
                return new PluginInstall().Uninstall() ? 0 : 1;

            // Runs before the check below, which reads xmlFiles, and before the dialog that shows
            // these profiles.
            MyUtils.xmlFiles.GetXMLFilesFromFolder(MyUtils.profilesFolder);
            if (command == "/config" || MyUtils.xmlFiles.bAllowSelectProfile)
            {
                FConfig config = new FConfig();
                config.isConfig = command == "/config";
                // Cancelling returns 0 and writes nothing. With /config the dialog is the whole
                // job, so even OK stops here. When the dialog only picks a profile, OK falls
                // through and converts with the chosen one.
                if (config.ShowDialog() != DialogResult.OK || config.isConfig)
                    return 0;
            }

            // ExtractTextMethod is the index of cbExtract's items: lines, paragraphs, text frames.
            XMLProfile profile = MyUtils.xmlFiles.currentProfile;
            SaveAsFormatSetts format = MyUtils.usedSaveAsType.Get((PrinterDOC.PrinterDOC.SaveAsType)profile.SaveAsFormat);
            // The output goes next to the input with the format's extension. For example, doc.pdf
            // becomes doc.docx under the default profile, as the tests expect.
            string outputFile = Path.ChangeExtension(command, format.ext);
            PrinterDOC.PrinterDOC printerDOC = new PrinterDOC.PrinterDOC();
            printerDOC.Unlock();
            // At most one of the three import flags is set, chosen by ExtractTextMethod. A value
            // outside 0 to 2 leaves all three off.
            printerDOC.PDFImportSettings_GenerateLines = profile.ExtractTextMethod == 0;
            printerDOC.PDFImportSettings_GenerateParagraphs = profile.ExtractTextMethod == 1;
            printerDOC.PDFImportSettings_GenerateTextFrames = profile.ExtractTextMethod == 2;
            if (!printerDOC.Export(command, outputFile, format.saveAs))
                return 1;

            // Process.Start opens the output with the application that the shell associates with
            // its extension.
            if (profile.LaunchApp)
                Process.Start(outputFile);
            return 0;
        }
    }
}
