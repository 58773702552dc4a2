/*
 * Shows a dialog that lists plugin chains and lets the user tick the ones that should get the
 * plugin. The caller fills chainsWithoutPlugin before showing the dialog. Load then adds one grid
 * row per chain and keeps the chain object in the row's Tag. The Add button copies the ticked
 * rows' chains into selectedChains, which the caller reads after ShowDialog returns. The window
 * position is kept in the current user's registry under a Coords key named after the plugin. It is
 * read on load and written back when either button closes the dialog.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace eDocPluginPrintDOC 
{
    public partial class InstallEDocPlugin_Form : Form
    {
        /// <summary>
        /// Input list; set it before ShowDialog, because Load reads it once. If it is null, the
        /// grid stays empty.
        /// </summary>
        public List<eDocChain> chainsWithoutPlugin;
        /// <summary>
        /// Filled only by btAdd_Click and never cleared, so each Add click appends the ticked
        /// chains again.
        /// </summary>
        public List<eDocChain> selectedChains = new List<eDocChain>();
       
        public InstallEDocPlugin_Form()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the saved X and Y DWORDs for coordName into left and top. A missing key leaves
        /// both unchanged. A value that is not an int makes the cast throw, and the empty catch
        /// leaves the rest unchanged.
        /// </summary>
        public void GetRegCoords(string coordName, ref int left, ref int top)
        {
            string regPathEDocCoord = "SOFTWARE\\GalviVel\\eDocPrintPro\\" + PluginArguments.pluginName + "\\Coords";
            try
            {
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regPathEDocCoord))
                {
                    if (key != null)
                    {
                        left = (int)key.GetValue("pos-" + coordName + "-X", 0);
                        top = (int)key.GetValue("pos-" + coordName + "-Y", 0);
                        key.Close();
                    }
                }
            }
            catch { }
            // Clamps negative positions, so a stored X of -8 becomes 0 and the form is not placed
            // off the left edge.
            if (left < 0) left = 0;
            if (top < 0) top = 0;
        }

        /// <summary>
        /// CreateSubKey creates the Coords path on first save; any registry failure is swallowed,
        /// so closing the dialog never fails here.
        /// </summary>
        public void SaveRegCoords(string coordName, int left, int top)
        {
            string regPathEDocCoord = "SOFTWARE\\GalviVel\\eDocPrintPro\\" + PluginArguments.pluginName + "\\Coords";
            try
            {
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPathEDocCoord))
                {
                    if (key != null)
                    {
                        key.SetValue("pos-" + coordName + "-X", left);
                        key.SetValue("pos-" + coordName + "-Y", top);
                        key.Close();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// One-shot timer: it stops and disposes itself on the first tick, then drops TopMost so
        /// the dialog stops staying above other windows.
        /// </summary>
        private void topTimer_Tick(object sender, EventArgs e)
        {
            Timer timer = (Timer)sender;
            timer.Stop();
            timer.Dispose();
            TopMost = false;
        }

        private void InstallEDocPlugin_Form_Load(object sender, EventArgs e)
        {
            this.Text = PluginArguments.pluginName;
            this.WindowState = FormWindowState.Normal;
            if (chainsWithoutPlugin != null)
            {
                foreach (eDocChain chain in chainsWithoutPlugin)
                {
                    DataGridViewRow r = dgvPrintersChains.Rows[dgvPrintersChains.Rows.Add()];
                    r.Cells[colPrinters.Index].Value = chain.Printer.Name;
                    r.Cells[colChains.Index].Value = chain.Name;
                    r.Tag = chain;
                }
            }

            int left = 0;
            int top = 0;
            bool success = false;
            try
            {
                // With no saved key, left and top stay 0, so the form opens at the top-left
                // corner.
                GetRegCoords("Install", ref left, ref top);
                success = true;
            }
            catch { }
            if (success)
            {
                this.Left = left;
                this.Top = top;
            }
            // Brings the dialog to the front briefly; the 333 ms timer below turns TopMost off
            // again.
            this.TopMost = true;
            Timer topTimer = new Timer();
            topTimer.Tick += new EventHandler(topTimer_Tick);
            topTimer.Interval = 333;
            topTimer.Start();
        }

        private void btAdd_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dgvPrintersChains.Rows)
            {
                bool ok = true;
                // A cell the user never clicked holds null and counts as unchecked.
                if (r.Cells[colAdd.Index].Value == null || !(bool)r.Cells[colAdd.Index].Value) ok = false;
                if (ok)
                {
                    // The Tag holds the eDocChain set in Load, so the caller gets back the same
                    // objects it passed in.
                    selectedChains.Add((eDocChain)r.Tag);
                }
            }
            SaveRegCoords("Install", this.Left, this.Top);
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            SaveRegCoords("Install", this.Left, this.Top);
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The grid edits only from code, so the checkbox does not toggle by itself. This handler
        /// flips it and treats null as unchecked. A click on a column header (row -1) does nothing.
        /// </summary>
        private void dgvPrintersChains_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            DataGridViewRow r = dgvPrintersChains.Rows[e.RowIndex];
            if (e.ColumnIndex == colAdd.Index)
            {
                bool v = true;
                if (r.Cells[colAdd.Index].Value == null)
                {
                    v = false;
                }
                else
                {
                    v = (bool)r.Cells[colAdd.Index].Value;
                }
                r.Cells[colAdd.Index].Value = !v;
            }
        }
    }
}
