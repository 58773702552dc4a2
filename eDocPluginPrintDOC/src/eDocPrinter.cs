/*
 * Reads one printer's plug-in chains from the current user's registry and tells which chains hold
 * a given plug-in. GetChains rebuilds Chains and CurrentChain from scratch on each call. Each
 * chain loads its plugins as it is read and points back to this object through Printer. The two
 * filter methods look only at what is in Chains at the time of the call, so they return nothing
 * before GetChains or a caller has filled it.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace eDocPluginPrintDOC
{
    public class eDocPrinter
    {
        /// <summary>
        /// Chains live under HKCU at this path plus the printer name and "\Plugins", as
        /// ChainCount, Chain1 to ChainN and "Current chain" (the current chain's ID).
        /// </summary>
        string regPathEDoc = "Software\\GalviVel\\eDocPrintPro";

        /// <summary>
        /// Starts with an empty list, so Chains is not null and the filters can run before
        /// GetChains.
        /// </summary>
        public eDocPrinter()
        {
            Name = "";
            Chains = new List<eDocChain>();
        }

        public eDocPrinter(string name)
            : this()
        {
            Name = name;
        }

        public string Name { get; set;}
        public List<eDocChain> Chains { get; set;}

        /// <summary>
        /// The chain that "Current chain" names, else the first chain; null without chains.
        /// </summary>
        public eDocChain CurrentChain { get; set;}

        public void GetChains()
        {
            // Cleared first, so a printer whose key is gone ends with no chains and no current
            // chain instead of stale ones.
            Chains = new List<eDocChain>();
            CurrentChain = null;

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regPathEDoc + "\\" + Name + "\\Plugins"))
            {
                if (key != null)
                {
                    int chainCount = 0;
                    string currentChain = "";
                    try
                    {
                        // A cast throws when a value has another registry type, for example a
                        // ChainCount stored as a string, and the catch swallows it. A bad
                        // ChainCount leaves the count at 0, so no chains are read. A bad "Current
                        // chain" keeps the count already read.
                        chainCount = (int)key.GetValue("ChainCount", 0);
                        currentChain = (string)key.GetValue("Current chain", "");
                    }
                    catch { }

                    // Chains are numbered from 1 to ChainCount. A missing value, or one without a
                    // tab, is skipped without stopping the loop.
                    for (int i = 1; i <= chainCount; i++)
                    {
                        // Fields are separated by tabs: name first, description second; fields
                        // after these are not used here. For example, "Scan\tDocs\tOther\t" gives
                        // name Scan and description Docs. A missing or non-string value becomes ""
                        // and is skipped.
                        string[] values = (key.GetValue("Chain" + i.ToString(), "") as string ?? "").Split('\t');
                        if (values.Length < 2)
                            continue;

                        eDocChain chain = new eDocChain();
                        // The ID comes from the loop index, so it always equals the registry value
                        // name the chain was read from.
                        chain.ID = "Chain" + i.ToString();
                        chain.Name = values[0];
                        chain.Description = values[1];
                        chain.Printer = this;
                        chain.LoadPlugins();
                        Chains.Add(chain);
                        // The match ignores case, so "chain2" in "Current chain" selects Chain2.
                        if (chain.ID.ToLower() == currentChain.ToLower())
                            CurrentChain = chain;
                    }
                }
            }

            // Falls back to the first chain when "Current chain" is empty or names no chain that
            // was read. For example, an empty value with chains A and B makes A current.
            if (CurrentChain == null && Chains.Count > 0)
                CurrentChain = Chains[0];
        }

        public List<eDocChain> GetChainsWithPlugin(string pluginName)
        {
            return Chains.FindAll(c => HasPlugin(c, pluginName));
        }

        public List<eDocChain> GetChainsWithoutPlugin(string pluginName)
        {
            return Chains.FindAll(c => !HasPlugin(c, pluginName));
        }

        /// <summary>
        /// Plugin names match without regard to case.
        /// </summary>
        private static bool HasPlugin(eDocChain chain, string pluginName)
        {
            // A chain whose Plugins list is null counts as lacking the plug-in, so it lands in
            // GetChainsWithoutPlugin.
            return chain.Plugins != null && chain.Plugins.Exists(p => p.Name.ToLower() == pluginName.ToLower());
        }
    }
}
