using System;
using System.IO;
using System.Windows.Forms;

namespace eDocPluginPrintDOC
{
    public class FConfig : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private string applicationTitle = "";
        private string applicationVersion = "";
        private bool fromLoad = false;

        public bool isConfig = true;

        public FConfig()
        {
            InitializeComponent();
        }

        private void SetLabels()
        {
            if( applicationTitle == null )
                applicationTitle = "";

            if( applicationVersion == null )
                applicationVersion = "";

            if( applicationTitle.Length > 0 )
                LAppTitle.Text = applicationTitle;
            else
                LAppTitle.Text = " ";

            LAppVers.Left = LAppTitle.Right + 10;

            if( applicationVersion.Length > 0 )
                LAppVers.Text = "(v" + applicationVersion + ")";
            else
                LAppVers.Text = " ";
        }

        public string ApplicationTitle
        {
            get
            {
                return applicationTitle;
            }
            set
            {
                applicationTitle = value;
                SetLabels();
            }
        }

        public string ApplicationVersion
        {
            get
            {
                return applicationVersion;
            }
            set
            {
                applicationVersion = value;
                SetLabels();
            }
        }

        private void LoadXMLValues( XMLProfile profile )
        {
            if( profile == null )
                return;

            if( cbSaveAsFormat.Items.Count == 0 )
            {
                foreach( SaveAsFormatSetts it in MyUtils.usedSaveAsType.SaveAsList )
                {
                    cbSaveAsFormat.Items.Add( it );
                }
            }
            cbSaveAsFormat.SelectedIndex = MyUtils.usedSaveAsType.Get( ( PrinterDOC.PrinterDOC.SaveAsType )MyUtils.xmlFiles.currentProfile.SaveAsFormat ).internalIndex;
            cbLaunchApp.Checked = MyUtils.xmlFiles.currentProfile.LaunchApp;
            cbExtract.SelectedIndex = MyUtils.xmlFiles.currentProfile.ExtractTextMethod;
        }

        private void FConfig_Load( object sender, EventArgs e )
        {
            fromLoad = true;
            ApplicationTitle = Properties.Resources.pluginTitle;
            ApplicationVersion = GetVersion();

            cbSelectProfile.Checked = MyUtils.xmlFiles.bAllowSelectProfile;

            foreach( XMLProfile it in MyUtils.xmlFiles.profiles )
            {
                cbProfiles.Items.Add( it );
            }

            if( MyUtils.xmlFiles.currentProfile != null )
            {
                cbProfiles.SelectedItem = MyUtils.xmlFiles.currentProfile;
            }
            else
            {
                if( cbProfiles.Items.Count > 0 )
                {
                    MyUtils.xmlFiles.currentProfile = ( XMLProfile )cbProfiles.Items[0];
                    cbProfiles.SelectedIndex =  0;
                    MyUtils.xmlFiles.SaveReg();
                }
            }

            while( cbSaveAsFormat.Items.Count > 0 )
                cbSaveAsFormat.Items.RemoveAt( 0 );

            foreach( SaveAsFormatSetts it in MyUtils.usedSaveAsType.SaveAsList )
            {
                cbSaveAsFormat.Items.Add( it );
            }

            if( MyUtils.xmlFiles.currentProfile != null )
                LoadXMLValues( MyUtils.xmlFiles.currentProfile );

            if( !isConfig )
            {
                cbExtract.Enabled = false;
                cbSaveAsFormat.Enabled = false;
                cbLaunchApp.Enabled = false;
                btNew.Visible = false;
                btCopy.Visible = false;
                btRename.Visible = false;
                btDelete.Visible = false;
                cbSelectProfile.Visible = false;
                lbProfiles.Top += 10;
                cbProfiles.Top += 10;
                tab.TabPages.Remove( tabAbout );
            }

            if( MyUtils.argPrinter.Length > 0 )
                this.Text += " - " + MyUtils.argPrinter;

            WindowState = FormWindowState.Normal;
            TopMost = true;
            System.Windows.Forms.Timer tm = new Timer();
            tm.Interval = 333;
            tm.Tick += new EventHandler( topTimer_Tick );
            tm.Start();
            fromLoad = false;
        }

        private void topTimer_Tick( object sender, EventArgs e )
        {
            System.Windows.Forms.Timer tm = ( System.Windows.Forms.Timer )sender;
            tm.Stop();
            tm.Dispose();
            TopMost = false;
        }

        public static string GetVersion()
        {
            try
            {
                return System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString( 3 );
            }
            catch
            {
                return "";
            }
        }

        private bool IsDirty()
        {
            if( MyUtils.xmlFiles.currentProfile == null )
                return false;

            if( MyUtils.xmlFiles.currentProfile.ExtractTextMethod != cbExtract.SelectedIndex )
                return true;

            if( MyUtils.xmlFiles.currentProfile.SaveAsFormat != ( int )MyUtils.usedSaveAsType.Get( cbSaveAsFormat.SelectedIndex ).saveAs )
                return true;

            if( MyUtils.xmlFiles.currentProfile.LaunchApp != cbLaunchApp.Checked )
                return true;

            return false;
        }

        private void GetConfigValues()
        {
            MyUtils.xmlFiles.currentProfile.ExtractTextMethod = cbExtract.SelectedIndex;
            MyUtils.xmlFiles.currentProfile.SaveAsFormat = ( int )MyUtils.usedSaveAsType.Get( cbSaveAsFormat.SelectedIndex ).saveAs;
            MyUtils.xmlFiles.currentProfile.LaunchApp = cbLaunchApp.Checked;
        }

        private void SaveDirty()
        {
            if( !IsDirty() )
                return;

            DialogResult rslt = MessageBox.Show( Properties.Resources.SaveProfile,
                Properties.Resources.pluginTitle, MessageBoxButtons.YesNo );
            if( rslt == DialogResult.Yes )
            {
                GetConfigValues();
                MyUtils.xmlFiles.currentProfile.SaveXML();
            }
        }

        private void cbProfiles_SelectedIndexChanged( object sender, EventArgs e )
        {
            if( !fromLoad )
                SaveDirty();

            // Mono raises this event with no selection when the selected item is removed.
            if( MyUtils.xmlFiles.currentProfile != null && cbProfiles.SelectedItem != null )
            {
                XMLProfile selectedProfile = ( XMLProfile )cbProfiles.SelectedItem;

                if( MyUtils.xmlFiles.currentProfile.Name.ToLower() != selectedProfile.Name.ToLower() )
                    MyUtils.xmlFiles.currentProfile = selectedProfile;
                LoadXMLValues( selectedProfile );
            }

            if( isConfig )
            {
                bool bEnable = true;
                if( MyUtils.xmlFiles.currentProfile != null &&
                    MyUtils.xmlFiles.currentProfile.Name.ToLower() == MyUtils.defaultProfileName.ToLower() )
                    bEnable = false;
                btRename.Enabled = bEnable;
                btDelete.Enabled = bEnable;
            }
            else
            {
                cbSaveAsFormat.Enabled = false;
                cbExtract.Enabled = false;
                cbLaunchApp.Enabled = false;
            }
        }

        private void btNew_Click( object sender, EventArgs e )
        {
            SaveDirty();
            SaveProfile newProfile = new SaveProfile();
            newProfile.action = profileAction.newProfile;
            newProfile.Text = Properties.Resources.TitleProfileNew;
            newProfile.ProfileName = MyUtils.xmlFiles.currentProfile.Name;

            if (newProfile.ShowDialog() == DialogResult.OK)
            {
                XMLProfile xmlProfile = new XMLProfile();
                xmlProfile.Name = newProfile.ProfileName;
                xmlProfile.SaveXML();
                MyUtils.xmlFiles.currentProfile = xmlProfile;
                MyUtils.xmlFiles.SaveReg();
                fromLoad = true;
                cbProfiles.SelectedIndex = cbProfiles.Items.Add(xmlProfile);
                fromLoad = false;
            }
        }

        private void btCopy_Click( object sender, EventArgs e )
        {
            if( cbProfiles.SelectedIndex < 0 )
                return;
            SaveDirty();

            SaveProfile copyProfile = new SaveProfile();
            copyProfile.action = profileAction.copyProfile;
            copyProfile.Text = Properties.Resources.TitleProfileCopy;

            string oldPath = MyUtils.xmlFiles.currentProfile.GetXmlPath( true );

            copyProfile.ProfileName = MyUtils.xmlFiles.currentProfile.Name.Trim( MyUtils.invalidProfileChars );

            if (copyProfile.ShowDialog() == DialogResult.OK)
            {
                XMLProfile xmlProfile = new XMLProfile();
                xmlProfile.Name = copyProfile.ProfileName;

                xmlProfile.ExtractTextMethod = MyUtils.xmlFiles.currentProfile.ExtractTextMethod;
                xmlProfile.SaveAsFormat = MyUtils.xmlFiles.currentProfile.SaveAsFormat;
                xmlProfile.LaunchApp = MyUtils.xmlFiles.currentProfile.LaunchApp;

                File.Copy( oldPath, xmlProfile.GetXmlPath( false ) );
                MyUtils.xmlFiles.currentProfile = xmlProfile;
                MyUtils.xmlFiles.SaveReg();
                cbProfiles.SelectedIndex = cbProfiles.Items.Add( xmlProfile );
            }
        }

        private void btRename_Click( object sender, EventArgs e )
        {
            SaveDirty();

            SaveProfile renameProfile = new SaveProfile();
            renameProfile.action = profileAction.renameProfile;
            renameProfile.Text = Properties.Resources.TitleProfileRename;

            string oldPath = MyUtils.xmlFiles.currentProfile.GetXmlPath( true );
            renameProfile.ProfileName = MyUtils.xmlFiles.currentProfile.Name;

            if (renameProfile.ShowDialog() == DialogResult.OK)
            {
                MyUtils.xmlFiles.currentProfile.Name = renameProfile.ProfileName;
                File.Move( oldPath, MyUtils.xmlFiles.currentProfile.GetXmlPath( false ) );
                MyUtils.xmlFiles.SaveReg();

                cbProfiles.Items.RemoveAt( cbProfiles.SelectedIndex );

                int index = cbProfiles.Items.Add( MyUtils.xmlFiles.currentProfile );

                cbProfiles.SelectedIndex = index;
            }
        }

        private void btDelete_Click( object sender, EventArgs e )
        {
            if( cbProfiles.SelectedIndex < 0 )
                return;

            if( MyUtils.xmlFiles.currentProfile.Name.ToLower() == MyUtils.defaultProfileName.ToLower() )
                return;

            string srcPath = MyUtils.xmlFiles.currentProfile.GetXmlPath( true );

            if( MessageBox.Show( Properties.Resources.DeleProfile + "\"" + MyUtils.xmlFiles.currentProfile.Name + "\"",
                Properties.Resources.pluginTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,
                MessageBoxDefaultButton.Button2 ) == DialogResult.Yes )
            {
                if( System.IO.File.Exists( srcPath ) )
                {
                    try
                    {
                        System.IO.File.Delete( srcPath );
                    }
                    catch( System.Exception er )
                    {
                        System.Windows.Forms.MessageBox.Show( er.Message );
                    };
                }
                // The deleted profile is still current: no save prompt may write it back.
                fromLoad = true;
                cbProfiles.Items.RemoveAt( cbProfiles.SelectedIndex );
                if( cbProfiles.Items.Count > 0 )
                {
                    cbProfiles.SelectedIndex = 0;
                    MyUtils.xmlFiles.SaveReg();
                }
                fromLoad = false;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            GetConfigValues();
            MyUtils.xmlFiles.currentProfile.SaveXML();
            MyUtils.xmlFiles.bAllowSelectProfile = cbSelectProfile.Checked;
            MyUtils.xmlFiles.SaveReg();
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void LLPrinter_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            if( LLPrinter.Text.ToLower().IndexOf( "http://" ) >= 0 )
                System.Diagnostics.Process.Start( LLPrinter.Text );
            else
                System.Diagnostics.Process.Start( "http://" + LLPrinter.Text );
        }

        private void LLMay_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            if( LLMay.Text.ToLower().IndexOf( "http://" ) >= 0 )
                System.Diagnostics.Process.Start( LLMay.Text );
            else
                System.Diagnostics.Process.Start( "http://" + LLMay.Text );
        }

        private void lbProfiles_Click(object sender, EventArgs e)
        {

        }

        private void cbSaveAsFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cbSaveAsFormat_SelectedValueChanged( object sender, EventArgs e )
        {
        }

        private static string GetGalviVel()
        {
            string folder = Environment.GetFolderPath( Environment.SpecialFolder.CommonProgramFiles );
            folder.TrimEnd( '\\' );

            folder += "\\GalviVel";


            return folder;
        }

        private void btActivate_Click( object sender, EventArgs e )
        {
            string path = GetGalviVel();
            string fullPathFile = path + "\\LicMan.exe";

            if( !System.IO.File.Exists( fullPathFile ) )
            {
                string message = Properties.Resources.LicManMissing;
                MessageBox.Show( new ForeWnd(), message );
                return;
            }

            System.Diagnostics.Process.Start( fullPathFile );
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( eDocPluginPrintDOC.FConfig ) );
            this.btNew = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.cbSelectProfile = new System.Windows.Forms.CheckBox();
            this.btRename = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btDelete = new System.Windows.Forms.Button();
            this.btCopy = new System.Windows.Forms.Button();
            this.cbProfiles = new System.Windows.Forms.ComboBox();
            this.lbProfiles = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tab = new System.Windows.Forms.TabControl();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.cbExtract = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbLaunchApp = new System.Windows.Forms.CheckBox();
            this.cbSaveAsFormat = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabAbout = new System.Windows.Forms.TabPage();
            this.LAppVers = new System.Windows.Forms.Label();
            this.pictBox = new System.Windows.Forms.PictureBox();
            this.LLMay = new System.Windows.Forms.LinkLabel();
            this.LLPrinter = new System.Windows.Forms.LinkLabel();
            this.LMay = new System.Windows.Forms.Label();
            this.LAppTitle = new System.Windows.Forms.Label();
            this.btActivate = new System.Windows.Forms.Button();
            this.groupBox4.SuspendLayout();
            this.tab.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.tabAbout.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.pictBox ) ).BeginInit();
            this.SuspendLayout();
            // 
            // btNew
            // 
            this.btNew.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources( this.btNew, "btNew" );
            this.btNew.Name = "btNew";
            this.btNew.UseVisualStyleBackColor = false;
            this.btNew.Click += new System.EventHandler( this.btNew_Click );
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources( this.buttonOK, "buttonOK" );
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = false;
            this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
            // 
            // cbSelectProfile
            // 
            resources.ApplyResources( this.cbSelectProfile, "cbSelectProfile" );
            this.cbSelectProfile.BackColor = System.Drawing.Color.Transparent;
            this.cbSelectProfile.Name = "cbSelectProfile";
            this.cbSelectProfile.UseVisualStyleBackColor = false;
            // 
            // btRename
            // 
            this.btRename.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources( this.btRename, "btRename" );
            this.btRename.Name = "btRename";
            this.btRename.UseVisualStyleBackColor = false;
            this.btRename.Click += new System.EventHandler( this.btRename_Click );
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add( this.cbSelectProfile );
            this.groupBox4.Controls.Add( this.btNew );
            this.groupBox4.Controls.Add( this.btRename );
            this.groupBox4.Controls.Add( this.btDelete );
            this.groupBox4.Controls.Add( this.btCopy );
            this.groupBox4.Controls.Add( this.cbProfiles );
            this.groupBox4.Controls.Add( this.lbProfiles );
            resources.ApplyResources( this.groupBox4, "groupBox4" );
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // btDelete
            // 
            this.btDelete.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources( this.btDelete, "btDelete" );
            this.btDelete.Name = "btDelete";
            this.btDelete.UseVisualStyleBackColor = false;
            this.btDelete.Click += new System.EventHandler( this.btDelete_Click );
            // 
            // btCopy
            // 
            this.btCopy.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources( this.btCopy, "btCopy" );
            this.btCopy.Name = "btCopy";
            this.btCopy.UseVisualStyleBackColor = false;
            this.btCopy.Click += new System.EventHandler( this.btCopy_Click );
            // 
            // cbProfiles
            // 
            this.cbProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProfiles.FormattingEnabled = true;
            resources.ApplyResources( this.cbProfiles, "cbProfiles" );
            this.cbProfiles.Name = "cbProfiles";
            this.cbProfiles.SelectedIndexChanged += new System.EventHandler( this.cbProfiles_SelectedIndexChanged );
            // 
            // lbProfiles
            // 
            resources.ApplyResources( this.lbProfiles, "lbProfiles" );
            this.lbProfiles.Name = "lbProfiles";
            this.lbProfiles.Click += new System.EventHandler( this.lbProfiles_Click );
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources( this.buttonCancel, "buttonCancel" );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
            // 
            // tab
            // 
            this.tab.Controls.Add( this.tabSettings );
            this.tab.Controls.Add( this.tabAbout );
            resources.ApplyResources( this.tab, "tab" );
            this.tab.Name = "tab";
            this.tab.SelectedIndex = 0;
            // 
            // tabSettings
            // 
            this.tabSettings.BackColor = System.Drawing.SystemColors.Control;
            this.tabSettings.Controls.Add( this.cbExtract );
            this.tabSettings.Controls.Add( this.label2 );
            this.tabSettings.Controls.Add( this.cbLaunchApp );
            this.tabSettings.Controls.Add( this.cbSaveAsFormat );
            this.tabSettings.Controls.Add( this.label1 );
            resources.ApplyResources( this.tabSettings, "tabSettings" );
            this.tabSettings.Name = "tabSettings";
            // 
            // cbExtract
            // 
            this.cbExtract.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbExtract.FormattingEnabled = true;
            this.cbExtract.Items.AddRange( new object[] {
            resources.GetString( "cbExtract.Items" ),
            resources.GetString( "cbExtract.Items1" ),
            resources.GetString( "cbExtract.Items2" )} );
            resources.ApplyResources( this.cbExtract, "cbExtract" );
            this.cbExtract.Name = "cbExtract";
            // 
            // label2
            // 
            resources.ApplyResources( this.label2, "label2" );
            this.label2.Name = "label2";
            // 
            // cbLaunchApp
            // 
            resources.ApplyResources( this.cbLaunchApp, "cbLaunchApp" );
            this.cbLaunchApp.Name = "cbLaunchApp";
            this.cbLaunchApp.UseVisualStyleBackColor = true;
            // 
            // cbSaveAsFormat
            // 
            this.cbSaveAsFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSaveAsFormat.FormattingEnabled = true;
            resources.ApplyResources( this.cbSaveAsFormat, "cbSaveAsFormat" );
            this.cbSaveAsFormat.Name = "cbSaveAsFormat";
            this.cbSaveAsFormat.SelectedIndexChanged += new System.EventHandler( this.cbSaveAsFormat_SelectedIndexChanged );
            this.cbSaveAsFormat.SelectedValueChanged += new System.EventHandler( this.cbSaveAsFormat_SelectedValueChanged );
            // 
            // label1
            // 
            resources.ApplyResources( this.label1, "label1" );
            this.label1.Name = "label1";
            // 
            // tabAbout
            // 
            this.tabAbout.BackColor = System.Drawing.SystemColors.Control;
            this.tabAbout.Controls.Add( this.LAppVers );
            this.tabAbout.Controls.Add( this.pictBox );
            this.tabAbout.Controls.Add( this.LLMay );
            this.tabAbout.Controls.Add( this.LLPrinter );
            this.tabAbout.Controls.Add( this.LMay );
            this.tabAbout.Controls.Add( this.LAppTitle );
            resources.ApplyResources( this.tabAbout, "tabAbout" );
            this.tabAbout.Name = "tabAbout";
            // 
            // LAppVers
            // 
            resources.ApplyResources( this.LAppVers, "LAppVers" );
            this.LAppVers.Name = "LAppVers";
            // 
            // pictBox
            // 
            this.pictBox.Image = global::eDocPluginPrintDOC.Properties.Resources.logo_edoc;
            resources.ApplyResources( this.pictBox, "pictBox" );
            this.pictBox.Name = "pictBox";
            this.pictBox.TabStop = false;
            // 
            // LLMay
            // 
            resources.ApplyResources( this.LLMay, "LLMay" );
            this.LLMay.Name = "LLMay";
            this.LLMay.TabStop = true;
            this.LLMay.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.LLMay_LinkClicked );
            // 
            // LLPrinter
            // 
            resources.ApplyResources( this.LLPrinter, "LLPrinter" );
            this.LLPrinter.Name = "LLPrinter";
            this.LLPrinter.TabStop = true;
            this.LLPrinter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.LLPrinter_LinkClicked );
            // 
            // LMay
            // 
            resources.ApplyResources( this.LMay, "LMay" );
            this.LMay.Name = "LMay";
            // 
            // LAppTitle
            // 
            resources.ApplyResources( this.LAppTitle, "LAppTitle" );
            this.LAppTitle.Name = "LAppTitle";
            // 
            // btActivate
            // 
            resources.ApplyResources( this.btActivate, "btActivate" );
            this.btActivate.Name = "btActivate";
            this.btActivate.UseVisualStyleBackColor = true;
            this.btActivate.Click += new System.EventHandler( this.btActivate_Click );
            // 
            // FConfig
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add( this.btActivate );
            this.Controls.Add( this.tab );
            this.Controls.Add( this.buttonOK );
            this.Controls.Add( this.groupBox4 );
            this.Controls.Add( this.buttonCancel );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FConfig";
            this.Load += new System.EventHandler( this.FConfig_Load );
            this.groupBox4.ResumeLayout( false );
            this.groupBox4.PerformLayout();
            this.tab.ResumeLayout( false );
            this.tabSettings.ResumeLayout( false );
            this.tabSettings.PerformLayout();
            this.tabAbout.ResumeLayout( false );
            this.tabAbout.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.pictBox ) ).EndInit();
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.Button btNew;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.CheckBox cbSelectProfile;
        private System.Windows.Forms.Button btRename;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btDelete;
        private System.Windows.Forms.Button btCopy;
        private System.Windows.Forms.ComboBox cbProfiles;
        private System.Windows.Forms.Label lbProfiles;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TabControl tab;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.TabPage tabAbout;
        private System.Windows.Forms.Label LAppVers;
        private System.Windows.Forms.PictureBox pictBox;
        private System.Windows.Forms.LinkLabel LLMay;
        private System.Windows.Forms.LinkLabel LLPrinter;
        private System.Windows.Forms.Label LMay;
        private System.Windows.Forms.Label LAppTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbSaveAsFormat;
        private System.Windows.Forms.CheckBox cbLaunchApp;
        private System.Windows.Forms.ComboBox cbExtract;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btActivate;
    }

    internal class ForeWnd : IWin32Window
    {
        [System.Runtime.InteropServices.DllImport( "user32.dll" )]
        private static extern IntPtr GetForegroundWindow();

        public IntPtr Handle
        {
            get { return GetForegroundWindow(); }
        }
    }
}
