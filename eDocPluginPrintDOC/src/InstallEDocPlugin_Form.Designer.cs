namespace eDocPluginPrintDOC
{
    partial class InstallEDocPlugin_Form
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallEDocPlugin_Form));
            this.label1 = new System.Windows.Forms.Label();
            this.dgvPrintersChains = new System.Windows.Forms.DataGridView();
            this.colPrinters = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colChains = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAdd = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btCancel = new System.Windows.Forms.Button();
            this.btAdd = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPrintersChains)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Chains:";
            // 
            // dgvPrintersChains
            // 
            this.dgvPrintersChains.AllowUserToAddRows = false;
            this.dgvPrintersChains.AllowUserToDeleteRows = false;
            this.dgvPrintersChains.AllowUserToResizeRows = false;
            this.dgvPrintersChains.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPrintersChains.BackgroundColor = System.Drawing.Color.White;
            this.dgvPrintersChains.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvPrintersChains.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            this.dgvPrintersChains.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPrintersChains.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPrinters,
            this.colChains,
            this.colAdd});
            this.dgvPrintersChains.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvPrintersChains.Location = new System.Drawing.Point(10, 25);
            this.dgvPrintersChains.Name = "dgvPrintersChains";
            this.dgvPrintersChains.RowHeadersVisible = false;
            this.dgvPrintersChains.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvPrintersChains.RowTemplate.Height = 24;
            this.dgvPrintersChains.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPrintersChains.Size = new System.Drawing.Size(504, 167);
            this.dgvPrintersChains.TabIndex = 1;
            this.dgvPrintersChains.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPrintersChains_CellContentClick);
            // 
            // colPrinters
            // 
            this.colPrinters.FillWeight = 200F;
            this.colPrinters.HeaderText = "Printers";
            this.colPrinters.Name = "colPrinters";
            this.colPrinters.Width = 200;
            // 
            // colChains
            // 
            this.colChains.FillWeight = 200F;
            this.colChains.HeaderText = "Chains";
            this.colChains.Name = "colChains";
            this.colChains.Width = 200;
            // 
            // colAdd
            // 
            this.colAdd.HeaderText = "Add";
            this.colAdd.Name = "colAdd";
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(439, 211);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = "Close";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btAdd
            // 
            this.btAdd.Location = new System.Drawing.Point(239, 211);
            this.btAdd.Name = "btAdd";
            this.btAdd.Size = new System.Drawing.Size(194, 23);
            this.btAdd.TabIndex = 2;
            this.btAdd.Text = "Add plugin to selected chains";
            this.btAdd.UseVisualStyleBackColor = true;
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // InstallEDocPlugin_Form
            // 
            this.AcceptButton = this.btAdd;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(526, 246);
            this.Controls.Add(this.btAdd);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.dgvPrintersChains);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InstallEDocPlugin_Form";
            this.Text = "eDoc Plugin";
            this.Load += new System.EventHandler(this.InstallEDocPlugin_Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPrintersChains)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dgvPrintersChains;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPrinters;
        private System.Windows.Forms.DataGridViewTextBoxColumn colChains;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colAdd;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btAdd;
    }
}
