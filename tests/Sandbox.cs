/*
 * Gives each test a private world: a temporary folder that also serves as the profiles'
 * application data, a unique printer name, and the registry keys derived from it. The constructor
 * points the static settings in MyUtils and PluginArguments at this world, so other static state
 * from earlier tests is not reused. Helpers write input files (PDF, profiles, printers list), open
 * the registry keys the code reads, and reach private members by reflection. Dispose deletes the
 * keys and the folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace eDocPluginPrintDOC.Tests
{
    /// <summary>
    /// A test's own folder (also the profiles' application data), printer name and registry keys,
    /// and a fresh profile list; all removed at the end.
    /// </summary>
    public class Sandbox : IDisposable
    {
        public const string DemoLine = "PrinterDOC - DEMO version";
        public const string EDocRoot = "Software\\GalviVel\\eDocPrintPro\\";
        /// <summary>
        /// A new GUID per instance, so tests never share files.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "edoc-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The "P" prefix keeps the name from starting with a digit, and Dispose later matches
        /// registry keys by this prefix.
        /// </summary>
        public readonly string Printer = "P" + Guid.NewGuid().ToString("N");

        public Sandbox()
        {
            Directory.CreateDirectory(Folder);
            // Redirects the application data location into Folder, so profiles land in the
            // sandbox.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            // Both printer arguments take the same name, so SettingsKey and the code under test
            // resolve the same registry path.
            MyUtils.argPrinter = MyUtils.argPrinterAlt = Printer;
            MyUtils.xmlFiles = new XMLFiles();
            // The plugin name comes from the printer name, so the .ini path from Ini is unique per
            // test.
            PluginArguments.pluginName = Printer + "Plugin";
            PluginArguments.specialPrinter = "";
            PluginArguments.silentPlugin = PluginArguments.forceAddPlugin = false;
        }

        public string FileIn(string name)
        {
            return Path.Combine(Folder, name);
        }

        public string MakePdf(string name)
        {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            // A single A4 page with one line of Helvetica text at (50, 700) gives the code under
            // test a known string to find.
            PdfPageBuilder page = builder.AddPage(PageSize.A4);
            page.AddText("Printed text", 12, new PdfPoint(50, 700), builder.AddStandard14Font(Standard14Font.Helvetica));
            File.WriteAllBytes(FileIn(name), builder.Build());
            return FileIn(name);
        }

        public void WriteProfile(string name, int saveAsFormat)
        {
            // Uses the same element and attribute names that LoadXml reads; LaunchApp and
            // ExtractTextMethod are fixed at 0 and 1.
            File.WriteAllText(Path.Combine(MyUtils.profilesFolder, name + ".xml"),
                "<eDocPluginPrintDOC><eDocPlugin_PrintDOC_Settings SaveAsFormat=\"" + saveAsFormat + "\" LaunchApp=\"0\" ExtractTextMethod=\"1\" /></eDocPluginPrintDOC>");
        }

        /// <summary>
        /// The host's printers file: pairs of name and driver, each installed in Folder\name.
        /// </summary>
        public void WritePrinters(params string[] nameAndDriver)
        {
            // Arguments must come in pairs; an odd count makes nameAndDriver[i + 1] run past the
            // end. For example, ("A", "drv") yields the line "A", tab, "drv", tab, Folder\A.
            string lines = "";
            for (int i = 0; i < nameAndDriver.Length; i += 2)
                lines += nameAndDriver[i] + "\t" + nameAndDriver[i + 1] + "\t" + FileIn(nameAndDriver[i]) + "\n";
            File.WriteAllText(FileIn("printers.tsv"), lines);
            Environment.SetEnvironmentVariable("PRINTERS_FILE", FileIn("printers.tsv"));
        }

        public static RegistryKey ChainsKey(string printer)
        {
            // CreateSubKey also opens an existing key. Any key made here starts with the printer
            // name, so Dispose's prefix match removes it.
            return Registry.CurrentUser.CreateSubKey(EDocRoot + printer + "\\Plugins");
        }

        public string Ini(string printer)
        {
            return Path.Combine(FileIn(printer), "Plugins", PluginArguments.pluginName + ".ini");
        }

        public RegistryKey SettingsKey()
        {
            return Registry.CurrentUser.CreateSubKey(MyUtils.regPath + "\\" + Printer);
        }

        public static T Get<T>(object owner, string field)
        {
            // Looks up non-public instance fields on the runtime type; a misspelled name makes
            // GetField return null and the call throw.
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        /// <summary>
        /// Answers the newest open dialog of type T once the message loop is idle.
        /// </summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                // Walks OpenForms from the end so the most recently opened visible T wins.
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    T form = Application.OpenForms[i] as T;
                    if (form != null && form.Visible)
                    {
                        // Unsubscribing first makes the answer run at most once; if no form is
                        // visible yet, the handler stays and tries again on the next idle.
                        Application.Idle -= idle;
                        answer(form);
                        return;
                    }
                }
            };
            Application.Idle += idle;
        }

        public void Dispose()
        {
            // Passing false lets this succeed when the test never created the settings key.
            Registry.CurrentUser.DeleteSubKeyTree(MyUtils.regPath + "\\" + Printer, false);
            using (RegistryKey root = Registry.CurrentUser.OpenSubKey(EDocRoot, true))
            {
                // A missing eDocPrintPro root gives an empty loop instead of a null dereference.
                foreach (string key in root == null ? new string[0] : root.GetSubKeyNames())
                {
                    // The match ignores case and takes any key that begins with this printer's
                    // name.
                    if (key.StartsWith(Printer, StringComparison.OrdinalIgnoreCase))
                        root.DeleteSubKeyTree(key);
                }
            }
            Directory.Delete(Folder, true);
        }
    }
}
