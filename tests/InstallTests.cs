/*
 * Checks the registry format of chains and the plug-in's install and uninstall paths, against
 * printers and chains that the tests write themselves. WriteChains stores ChainCount, "Current
 * chain" and the numbered Chain values under a printer's chains key. ReadChains reads them back
 * through a new eDocPrinter, so every check sees the registry, not objects in memory.
 * PluginArguments is static state, so each test sets uiLevel and the flags it needs before calling
 * PluginInstall. Sandbox.WritePrinters lists the printers as pairs of name and driver.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace eDocPluginPrintDOC.Tests
{
    public class InstallTests
    {
        static eDocPrinter ReadChains(string printer)
        {
            eDocPrinter read = new eDocPrinter(printer);
            read.GetChains();
            return read;
        }

        /// <summary>
        /// Each chain is written as one raw value with tab-separated fields. An empty string makes
        /// a slot that GetChains skips until WriteChain fills it.
        /// </summary>
        static void WriteChains(string printer, string current, params string[] chains)
        {
            using (var key = Sandbox.ChainsKey(printer))
            {
                key.SetValue("ChainCount", chains.Length);
                key.SetValue("Current chain", current);
                for (int i = 0; i < chains.Length; i++)
                    key.SetValue("Chain" + (i + 1), chains[i]);
            }
        }

        [Fact]
        public void GetChains_ReadsWrittenChainsWithPluginsAndTheCurrentChain()
        {
            using (Sandbox box = new Sandbox())
            {
                // Writes two empty slots under ChainCount 2, with Chain2 current. WriteChain then
                // fills Chain1 and Chain2 from each eDocChain and its one plug-in.
                WriteChains(box.Printer, "Chain2", "", "");
                eDocPrinter printer = new eDocPrinter(box.Printer);
                foreach (string id in new[] { "Chain1", "Chain2" })
                {
                    eDocChain chain = new eDocChain();
                    chain.ID = id;
                    chain.Name = id + "Name";
                    chain.Description = "About " + id;
                    chain.Printer = printer;
                    chain.AddPlugin(new eDocPlugin { Name = "X" + id });
                    chain.WriteChain();
                }

                eDocPrinter read = ReadChains(box.Printer);
                // Plug-in names match without regard to case, and a plug-in's Printer reads back
                // as the printer's name.
                Assert.Equal(2, read.Chains.Count);
                Assert.Equal("About Chain1", read.Chains[0].Description);
                Assert.Equal("XChain1", Assert.Single(read.Chains[0].Plugins).Name);
                Assert.Equal(box.Printer, read.Chains[0].Plugins[0].Printer);
                Assert.Same(read.Chains[1], read.CurrentChain);
                Assert.Same(read.Chains[0], Assert.Single(read.GetChainsWithPlugin("xchain1")));
                Assert.Same(read.Chains[1], Assert.Single(read.GetChainsWithoutPlugin("XChain1")));

                // With "Current chain" empty, the first chain, A, becomes current.
                WriteChains(box.Printer, "", "A\t\t", "B\t\t");
                Assert.Equal("A", ReadChains(box.Printer).CurrentChain.Name);
            }
        }

        [Fact]
        public void SilentForcedInstall_AddsThePluginOnce_AndUninstallDeletesTheInis()
        {
            using (Sandbox box = new Sandbox())
            {
                // Sets up three printers: one with the host's driver and no chains, one with the
                // host's driver and two chains, and one with another driver. Only the first two
                // may get an ini file.
                string empty = box.Printer + "A", chained = box.Printer + "B", other = box.Printer + "C";
                box.WritePrinters(empty, "eDocPrintPro", chained, "eDocPrintPro", other, "OtherDriver");
                WriteChains(chained, "Chain2", "Scan\tDocs\tOther\t", "Mail\tMail\t");
                PluginArguments.uiLevel = 2;
                PluginArguments.forceAddPlugin = true;

                // Two runs check that a second install adds nothing more. The chainless printer
                // gets a single new chain holding only the plug-in. The chain that holds Other
                // keeps just Other, and the Mail chain holds the plug-in once.
                for (int run = 0; run < 2; run++)
                {
                    Assert.True(new PluginInstall().Install());
                    eDocChain created = Assert.Single(ReadChains(empty).Chains);
                    Assert.Equal(PluginArguments.pluginName, Assert.Single(created.Plugins).Name);
                    eDocPrinter read = ReadChains(chained);
                    Assert.Equal("Other", Assert.Single(read.Chains[0].Plugins).Name);
                    Assert.Equal(PluginArguments.pluginName, Assert.Single(read.Chains[1].Plugins).Name);
                }
                // The created ini file starts with a "[Params]" line, and the other driver's
                // printer gets no ini. Uninstall then removes both ini files.
                Assert.Equal("[Params]", File.ReadAllLines(box.Ini(empty))[0]);
                Assert.True(File.Exists(box.Ini(chained)));
                Assert.False(File.Exists(box.Ini(other)));

                Assert.True(new PluginInstall().Uninstall());
                Assert.False(File.Exists(box.Ini(empty)) || File.Exists(box.Ini(chained)));
            }
        }

        [Fact]
        public void Install_TakesTheSpecialPrinterAlone_AndFailsWithoutTheHostsPrinters()
        {
            using (Sandbox box = new Sandbox())
            {
                box.WritePrinters(box.Printer + "A", "eDocPrintPro", box.Printer + "B", "eDocPrintPro");
                PluginArguments.uiLevel = 2;
                // The special printer is matched without regard to case, and the install then
                // covers that printer alone.
                PluginArguments.specialPrinter = (box.Printer + "B").ToLower();
                Assert.True(new PluginInstall().Install());
                Assert.False(File.Exists(box.Ini(box.Printer + "A")));
                Assert.True(File.Exists(box.Ini(box.Printer + "B")));

                // With no special printer and no printer using the host's driver, Install returns
                // false.
                PluginArguments.specialPrinter = "";
                box.WritePrinters(box.Printer + "C", "OtherDriver");
                Assert.False(new PluginInstall().Install());
            }
        }

        [Fact]
        public void Install_WithADialog_AddsThePluginToTheCheckedChains()
        {
            using (Sandbox box = new Sandbox())
            {
                box.WritePrinters(box.Printer, "eDocPrintPro");
                WriteChains(box.Printer, "Chain1", "Scan\tDocs\t", "Mail\tMail\t");
                PluginArguments.uiLevel = 1;

                // The click on the column-2 header (row -1) and then on row 1's cell leave only
                // the Mail row chosen, as the asserts below show. btAdd then installs into that
                // row, so Chain1 stays without plug-ins.
                Sandbox.Answer<InstallEDocPlugin_Form>(dialog =>
                {
                    DataGridView grid = Sandbox.Get<DataGridView>(dialog, "dgvPrintersChains");
                    // Grid row 1 is the second chain, and column 1 shows the chain's name.
                    Assert.Equal("Mail", grid.Rows[1].Cells[1].Value);
                    Sandbox.Call(dialog, "dgvPrintersChains_CellContentClick", null, new DataGridViewCellEventArgs(2, -1));
                    Sandbox.Call(dialog, "dgvPrintersChains_CellContentClick", null, new DataGridViewCellEventArgs(2, 1));
                    Sandbox.Get<Button>(dialog, "btAdd").PerformClick();
                });
                Assert.True(new PluginInstall().Install());

                eDocPrinter read = ReadChains(box.Printer);
                Assert.Empty(read.Chains[0].Plugins);
                Assert.Equal(PluginArguments.pluginName, Assert.Single(read.Chains[1].Plugins).Name);
            }
        }
    }
}
