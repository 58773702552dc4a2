/*
 * Registers the plugin with the matching printers found through the Port object and with the
 * chains stored for those printers in the registry. Install creates the port and collects the
 * target printers. It then writes one settings ini per printer, loads the printers' chains and
 * lists the chains that lack the plugin. After that it either adds the plugin without asking or
 * shows InstallEDocPlugin_Form so the user can pick chains. Chains are stored as tab-separated
 * registry values of the form name, description, then plugin names. Uninstall only deletes the
 * per-printer ini files.
 */
using eDocPort32;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace eDocPluginPrintDOC
{
    public class PluginInstall
    {
        private Port ePort;
        private List<eDocPrinter> printers = new List<eDocPrinter>();
        private List<string> availablePlugins = new List<string>();
        private List<eDocChain> chainWithoutPlugin = new List<eDocChain>();

        /// <summary>
        /// Base path under HKEY_CURRENT_USER; each printer's chains live in the subkey named after
        /// the printer, under Plugins.
        /// </summary>
        public string regPathEDoc = "Software\\GalviVel\\eDocPrintPro";

        /// <summary>
        /// Order matters. The settings files are written once printers are known. Chains must be
        /// loaded before chains without the plugin can be listed. GetAvailablePlugins reads
        /// printers[0], which the count check above guarantees.
        /// </summary>
        public bool Install()
        {
            if (!SetEDocPort())
            {
                return false;
            }

            // Port indices run from 1 to GetPrintersCount here and in Uninstall.
            GetPrinters();

            if (printers == null)
            {
                return false;
            }
            // With no matching printer, nothing is written and Install reports failure.
            if (printers.Count == 0)
            {
                return false;
            }

            AddINIs();
            GetAvailablePlugins();
            GetChains();
            GetChainsWithoutPlugin(PluginArguments.pluginName);

            // Level 2 forces silentPlugin on, so the message below is never shown on that path.
            if (PluginArguments.uiLevel == 2)
            {
                InstallSilentSetup();
            }
            else
            {
                InstallNONSilentSetup();
            }
            if (!PluginArguments.silentPlugin && PluginArguments.uiLevel > 2)
            {
                MessageBox.Show(new ForeWnd(), eDocPluginPrintDOC.Properties.Resources.NonSilentPluginMsg, eDocPluginPrintDOC.Properties.Resources.pluginTitle);
            }
            return true;
        }

        public bool Uninstall()
        {
            // Reuses the port when Install already created it in this object.
            if (ePort == null)
            {
                try
                {
                    ePort = new eDocPort32.PortClass();
                }
                catch { }
            }
            if (ePort == null)
            {
                return false;
            }
            try
            {
                short num = ePort.GetPrintersCount();
                if (num == 0)
                {
                    return false;
                }
                for (short i = 1; i <= num; i++)
                {
                    string printerName = ePort.GetPrinterNameFromIndex(i);
                    // Unlike GetPrinters, this ignores specialPrinter and checks only the driver
                    // of every port printer.
                    if (IsEDocPrintPro(printerName))
                    {
                        string iniPath = GetIniPath(printerName);
                        if (File.Exists(iniPath))
                        {
                            try
                            {
                                // Only the ini file is removed; registry chain values that name
                                // the plugin stay as they are.
                                File.Delete(iniPath);
                            }
                            catch { }
                        }
                    }
                }
            }
            catch { }
            return true;
        }

        private void InstallNONSilentSetup()
        {
            if (PluginArguments.silentPlugin)
            {
                //The installation is silent, but he user requested the plugin to be added to all printers
                if (PluginArguments.forceAddPlugin)
                {
                    ForceAddSilentPlugin();
                }
            }
            else
            {
                // Returns without showing the dialog when every chain already has the plugin.
                if (chainWithoutPlugin.Count == 0) return;

                InstallEDocPlugin_Form frm = new InstallEDocPlugin_Form();
                frm.chainsWithoutPlugin = chainWithoutPlugin;
                DialogResult res = frm.ShowDialog();

                if (res == DialogResult.OK)
                {
                    if (frm.selectedChains.Count > 0)
                    {
                        foreach (eDocChain c in frm.selectedChains)
                        {
                            if (c.Plugins == null)
                            {
                                c.Plugins = new List<eDocPlugin>();
                            }
                            eDocPlugin p = new eDocPlugin();
                            p.Name = PluginArguments.pluginName;
                            p.Printer = c.Printer.Name;
                            p.Chain = c.Name;
                            c.Plugins.Add(p);
                            // WriteChain overwrites the chain's whole registry value, so the new
                            // plugin is saved together with the chain's existing plugins.
                            c.WriteChain();
                        }
                    }
                }
            }
        }

        private void InstallSilentSetup()
        {
            PluginArguments.silentPlugin = true;
            if (PluginArguments.forceAddPlugin)
            {
                ForceAddSilentPlugin();
            }
        }

        /// <summary>
        /// For each printer, either creates a first chain holding only this plugin or appends it to
        /// the current chain. A printer is skipped when any of its chains already has the plugin,
        /// so running this twice adds nothing new.
        /// </summary>
        private void ForceAddSilentPlugin()
        {
            foreach (var p in printers)
            {
                if (p.Chains == null)
                {
                    p.Chains = new List<eDocChain>();
                }
                // A printer without chains gets "Chain1", which is named and described after the
                // plugin. Its registry key is built from scratch below.
                if (p.Chains.Count == 0)
                {
                    // Create chain1                    
                    eDocChain c = new eDocChain();
                    c.Name = PluginArguments.pluginName;
                    c.ID = "Chain1";
                    c.AskFolder = false;
                    c.DelProc = false;
                    c.Description = PluginArguments.pluginName;
                    if (c.Plugins == null)
                    {
                        c.Plugins = new List<eDocPlugin>();
                    }
                    eDocPlugin plugin = new eDocPlugin();
                    plugin.Name = PluginArguments.pluginName;
                    plugin.Printer = p.Name;
                    plugin.Chain = c.Name;
                    c.Plugins.Add(plugin);
                    p.Chains.Add(c);

                    string regPathEDocPCP = regPathEDoc + "\\" + p.Name + "\\Plugins";
                    using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPathEDocPCP))
                    {
                        key.SetValue("Delete processed", 0);
                        key.SetValue("Ask Chain", 0);
                        // ChainCount 1 and "Current chain" point LoadPlugins and the current chain
                        // at the single Chain1 value.
                        key.SetValue("ChainCount", 1);
                        key.SetValue("Current chain", "Chain1");

                        key.SetValue("Enabled", 1);

                        foreach (var chain in p.Chains)
                        {
                            if (chain == null) continue;
                            // Chains with an empty name are not written.
                            if (chain.Name.Length == 0) continue;

                            // With pluginName "P", the value becomes "P\tP\tP\t": name,
                            // description, then each plugin followed by a tab.
                            String chainDef = chain.Name + "\t" + chain.Description + "\t";
                            if (chain.Plugins != null)
                            {
                                foreach (var chainPlugin in chain.Plugins)
                                {
                                    chainDef = chainDef + chainPlugin.Name + "\t";
                                }
                            }
                            key.SetValue(chain.ID, chainDef);
                        }
                        key.Close();
                    }
                }
                else
                {
                    List<eDocChain> chainsWithPlugin = p.GetChainsWithPlugin(PluginArguments.pluginName);

                    // The plugin is added only when no chain of the printer has it yet, and then
                    // only to the printer's current chain.
                    if (chainsWithPlugin.Count == 0)
                    {
                        if (p.CurrentChain.Plugins == null)
                        {
                            p.CurrentChain.Plugins = new List<eDocPlugin>();
                        }
                        eDocPlugin plugin = new eDocPlugin();
                        plugin.Name = PluginArguments.pluginName;
                        plugin.Printer = p.Name;
                        plugin.Chain = p.CurrentChain.Name;
                        p.CurrentChain.Plugins.Add(plugin);
                        p.CurrentChain.WriteChain();
                    }
                }
            }
        }

        /// <summary>
        /// Appends to the field without clearing it, so it relies on Install calling it once per
        /// object.
        /// </summary>
        private void GetChainsWithoutPlugin(string pluginName)
        {
            foreach (eDocPrinter prn in printers)
            {
                chainWithoutPlugin.AddRange(prn.GetChainsWithoutPlugin(pluginName));
            }
        }

        private void GetChains()
        {
            foreach (eDocPrinter prn in printers)
            {
                prn.GetChains();
            }
        }

        /// <summary>
        /// Scans the Plugins folder of the first printer's install folder. Install calls this only
        /// after checking that printers is not empty.
        /// </summary>
        private void GetAvailablePlugins()
        {
            string folder = ePort.GetInstallFolder(printers[0].Name).TrimEnd(new char[] { '\\' });
            folder = folder + "\\Plugins";

            DirectoryInfo dir = new DirectoryInfo(folder);
            if (!dir.Exists)
            {
                return;
            }
            string searchPattern = "*.ini";
            FileInfo[] pluginFiles = dir.GetFiles(searchPattern, SearchOption.TopDirectoryOnly);
            if (pluginFiles.Length == 0)
            {
                return;
            }
            foreach (FileInfo f in pluginFiles)
            {
                string plugin = f.Name;
                // Drops the last four characters, so "Foo.ini" becomes "Foo".
                string pluginName = plugin.Remove(plugin.Length - 4);
                availablePlugins.Add(pluginName);
            }
        }

        /// <summary>
        /// A failing PortClass constructor is swallowed and shows up as a false return.
        /// </summary>
        private bool SetEDocPort()
        {
            if (ePort == null)
            {
                try
                {
                    ePort = new eDocPort32.PortClass();
                }
                catch { }
            }
            if (ePort == null)
            {
                return false;
            }
            return true;
        }

        private void GetPrinters()
        {
            short num = ePort.GetPrintersCount();
            if (num == 0)
            {
                return;
            }
            for (short i = 0; i < num; i++)
            {
                string printerName = ePort.GetPrinterNameFromIndex((short)(i + 1));
                // With a special printer set, only the first printer whose name matches it,
                // ignoring case, is kept, and its driver is not checked. Otherwise every printer
                // that passes IsEDocPrintPro is kept.
                if (IsSpecialPrinter())
                {
                    if (printerName.ToLower() == PluginArguments.specialPrinter.ToLower())
                    {
                        eDocPrinter printer = new eDocPrinter(printerName);
                        printers.Add(printer);
                        break;
                    }
                }
                else
                {
                    if (IsEDocPrintPro(printerName))
                    {
                        eDocPrinter printer = new eDocPrinter(printerName);
                        printers.Add(printer);
                    }
                }
            }
        }

        private static bool IsEDocPrintPro(string printerName)
        {
            // Escapes backslashes and single quotes so the name stays inside the quoted WQL
            // literal.
            string escapedName = (printerName ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
            // LIKE '%name' matches any printer whose name ends with the given text, not only the
            // exact name.
            string str = string.Format("SELECT * from Win32_Printer WHERE Name LIKE '%{0}'", escapedName);
            ManagementObjectSearcher searcher;
            try
            {
                searcher = new ManagementObjectSearcher(str);
                if (searcher != null)
                {
                    var printers = searcher.Get();
                    if (printers != null)
                    {
                        foreach (var p in printers)
                        {
                            foreach (PropertyData pd in p.Properties)
                            {
                                if (pd.Name == "DriverName")
                                {
                                    // True as soon as any matching printer reports this exact
                                    // driver name; any WMI error gives false.
                                    if (pd.Value.ToString() == "eDocPrintPro")
                                    {
                                        return true;
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Writes the [Params] section into each printer's Plugins folder and overwrites any
        /// existing file. A failure on one printer is swallowed, so the other printers are still
        /// written.
        /// </summary>
        private void AddINIs()
        {
            foreach (eDocPrinter p in printers)
            {
                List<string> iniContents = new List<string>();
                string filename = GetIniPath(p.Name);

                iniContents.Add("[Params]");
                iniContents.Add("Description=" + PluginArguments.pluginDescription);
                iniContents.Add("Type=exe");
                iniContents.Add("Path=" + PluginArguments.executablePath);
                iniContents.Add("Extensions=" + PluginArguments.extensions);
                iniContents.Add("HasUI=" + (PluginArguments.hasUI ? "yes" : "no"));
                iniContents.Add("PageTimeout=15");
                iniContents.Add("Timeout=1000");

                try
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filename));
                    File.WriteAllLines(filename, iniContents.ToArray());
                }
                catch { }
            }
        }

        /// <summary>
        /// Trailing backslashes are trimmed first, so an install folder "F\" yields
        /// "F\Plugins\&lt;pluginName&gt;.ini". Without a port it returns "".
        /// </summary>
        public string GetIniPath(string prnName)
        {
            if (ePort == null) return "";

            string folder = ePort.GetInstallFolder(prnName);
            folder = folder.TrimEnd(new char[] { '\\' });
            return folder + "\\Plugins\\" + PluginArguments.pluginName + ".ini";
        }

        /// <summary>
        /// Null and empty both mean no special printer.
        /// </summary>
        private bool IsSpecialPrinter()
        {
            if (PluginArguments.specialPrinter == null)
            {
                return false;
            }
            if (PluginArguments.specialPrinter.Length == 0)
            {
                return false;
            }
            return true;
        }

    }
}
