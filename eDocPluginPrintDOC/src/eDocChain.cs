/*
 * Holds one chain of a printer, which is an ordered list of plugins, and reads or writes it in the
 * printer's Plugins registry key. A chain is stored as a value named by ID, holding name,
 * description and plugin names, each followed by a tab. LoadPlugins rebuilds Plugins from every
 * ChainN value whose name matches this chain. WriteChain writes the current list back under ID.
 * ProcessingFolder falls back to a default path derived from the printer and chain names.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace eDocPluginPrintDOC
{
    public class eDocChain
    {
        /// <summary>
        /// Same base path as PluginInstall.regPathEDoc; both must agree for the chains to be found.
        /// </summary>
        string regPathEDoc = "Software\\GalviVel\\eDocPrintPro";
        string name = "";

        public eDocChain()
        {
            ID = "";
            name = "";
            Printer = new eDocPrinter();
            Description = "";
            Plugins = new List<eDocPlugin>();
            DelProc = false;
            AskFolder = false;
        }

        public String ID { get; set;}
        public bool DelProc { get; set; }

        string processingFolder = "";
        public eDocPrinter Printer { get; set;}
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public string Description { get; set;}
        public List<eDocPlugin> Plugins { get; set;}

        /// <summary>
        /// Returns the list size after the add.
        /// </summary>
        public int AddPlugin(eDocPlugin plugin)
        {
            try
            {
                Plugins.Add(plugin);
            }
            catch { }
            return Plugins.Count;
        }

        public override string ToString()
        {
            return Name;
        }

        private string GetStringValue(RegistryKey k, string keyName, string defaultValue)
        {
            string str = defaultValue;
            try
            {
                str = (string)k.GetValue(keyName, defaultValue);
            }
            catch { }
            return str;
        }
        /// <summary>
        /// Registry flags are DWORDs where any non-zero value means true; a value of another type
        /// falls back to defaultValue.
        /// </summary>
        private bool GetBoolValue(RegistryKey k, string keyName, bool defaultValue)
        {
            int value = defaultValue ? 1 : 0;
            try
            {
                value = (int)k.GetValue(keyName, value);
            }
            catch { }
            return value != 0;
        }
        private int GetIntValue(RegistryKey k, string keyName, int defaultValue)
        {
            int ret = defaultValue;
            try
            {
                ret = (int)k.GetValue(keyName, ret);
            }
            catch { }
            return ret;
        }

        public void RemovePlugins()
        {
            while (Plugins.Count > 0)
            {
                Plugins.RemoveAt(0);
            }
        }
        
        /// <summary>
        /// Builds Documents\eDocDropZone\&lt;printer&gt;\&lt;chain&gt;\Processing, or \Archive when
        /// processing is false. The printer segment is left out when the printer name is empty.
        /// </summary>
        public string GetDefaultFolder(bool processing)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\eDocDropZone";
            if (Printer.Name.Length > 0)
            {
                folder = folder + "\\" + Printer.Name;
            }
            folder = folder + "\\" + name;
            
            if (processing)
            {
                folder = folder + "\\Processing";
            }
            else
            {
                folder = folder + "\\Archive";
            }
            return folder;
        }

        /// <summary>
        /// An empty stored folder means use the default.
        /// </summary>
        private string CheckFolder(string folder, bool processing)
        {
            if (folder.Length == 0)
            {
                folder = GetDefaultFolder(processing);
            }
            return folder;

        }
        public string ProcessingFolder
        {
            get
            {
                return CheckFolder(processingFolder, true);
            }
            set
            {
                // A value equal to the default, ignoring case, is stored as "". The getter then
                // keeps following the default if the printer or chain name changes later.
                string defFolder = GetDefaultFolder(true);
                if (value.ToLower() != defFolder.ToLower())
                {
                    processingFolder = value;
                }
                else
                {
                    processingFolder = "";
                }
            }
        }
        public bool AskFolder { get; set;}

        /// <summary>
        /// Name "A", Description "B" and plugins P and Q produce "A\tB\tP\tQ\t" under the value
        /// named ID.
        /// </summary>
        public void WriteChain()
        {
            string regPathEDocPCP = regPathEDoc + "\\" + Printer.Name + "\\Plugins";
            String chainDef = Name + "\t" + Description + "\t";

            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPathEDocPCP))
            {
                if (key != null)
                {
                    if (Plugins != null)
                    {
                        foreach (var p in Plugins)
                        {
                            chainDef = chainDef + p.Name + "\t";
                        }
                    }
                    key.SetValue(ID, chainDef);
                    key.Close();
                }
            }
        }

        /// <summary>
        /// Clears Plugins and reloads it from Chain1 to ChainCount. CreateSubKey makes the key if
        /// it is missing, and a missing or non-int ChainCount reads as 0.
        /// </summary>
        public void LoadPlugins()
        {
            Plugins.Clear();

            int chainCount = 0;
            string chainNameLoc = "";

            string regPathEDocPCP = regPathEDoc + "\\" + Printer.Name + "\\Plugins";
        
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPathEDocPCP))
            {
                try
                {
                    chainCount = (int)key.GetValue("ChainCount", 0);
                }
                catch { }
                
                for (int i = 1; i <= chainCount; i++)
                {
                    chainNameLoc = "";
                
                    String chainDef = "";
                    String regKey = "Chain" + i.ToString();
                    try
                    {
                        chainDef = (string)key.GetValue(regKey, "");
                    }
                    catch { }
                    
                    if (chainDef.Length != 0)
                    {
                        String[] values = chainDef.Split('\t');
                        if (values.Length > 1)
                        {
                            chainNameLoc = values[0];
                            // Matching is by name, ignoring case, and not by ID, so several
                            // entries with the same name all add their plugins.
                            if (chainNameLoc != "" && chainNameLoc.ToLower() == name.ToLower())
                            {
                                // Index 0 is the name and index 1 the description. The trailing
                                // tab makes the last element empty: "A\tB\tP\t" gives only plugin
                                // P.
                                for (int j = 2; j < values.Length; j++)
                                {
                                    String pluginName = values[j];
                                    if (pluginName.Length != 0)
                                    {
                                        eDocPlugin plugin = new eDocPlugin();
                                        plugin.Printer = Printer.Name;
                                        plugin.eDocPrn = Printer;
                                        plugin.Chain = chainNameLoc;
                                        plugin.Name = pluginName;
                                        Plugins.Add(plugin);
                                    }
                                }
                            }
                        }
                    }
                }
                key.Close();
            }
        }
    }
}
