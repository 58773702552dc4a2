/*
 * Dialog that asks for a name for a new, copied or renamed profile and proposes a name whose XML
 * file does not yet exist in MyUtils.profilesFolder. Callers set action and ProfileName before
 * showing it, because SaveProfile_Load reads both to fill the text box. Every text change re-runs
 * EnableOK, which rejects blank, forbidden or already used names. ProfileName then returns the
 * typed text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace eDocPluginPrintDOC
{
  public class SaveProfile : Form
  {
    private System.ComponentModel.IContainer components = null;
    private Label label1;
    private TextBox textBoxName;
    private Button buttonOK;
    private Button buttonCancel;

    string profileName = "";
    public profileAction action = profileAction.copyProfile;

    public SaveProfile()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Returns true when name.xml is free. Otherwise it returns false and sets profileName to the
    /// first free "name (N)", with N counting from 1: if "Report" and "Report (1)" exist, it
    /// proposes "Report (2)". The out parameter hides the field of the same name.
    /// </summary>
    bool CheckProfile(string name, out string profileName)
    {
      bool exist = true;

      string filechk = MyUtils.profilesFolder + @"\" + name + ".xml";
      if (File.Exists(filechk))
      {
        exist = false;
        int ID = 1;
        while (true)
        {
          string filetry = MyUtils.profilesFolder + @"\" + name + " (" + ID.ToString() + ").xml";
          if (File.Exists(filetry))
          {
            ID++;
          }
          else
          {
            filechk = filetry;
            break;
          }
        }
      }
      profileName = Path.GetFileNameWithoutExtension(filechk);
      return exist;
    }

    /// <summary>
    /// OK is enabled only for non-blank text without forbidden characters (a paste skips the key
    /// filter) that names no existing profile file. When renaming,
    /// the field starts with the current name, so OK stays off until the text changes.
    /// </summary>
    void EnableOK()
    {
      string resName = "";
      bool enable = textBoxName.Text.Trim().Length > 0 && textBoxName.Text.IndexOfAny(MyUtils.invalidProfileChars) < 0;
      if (enable)
        enable = CheckProfile(textBoxName.Text, out resName);
      
      buttonOK.Enabled = enable;
    }

    public string ProfileName
    {
      get { return textBoxName.Text; }
      // The setter stores the source name for Load and leaves the text box unchanged, so get
      // returns what the user typed, not this value.
      set { profileName = value; }
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
    }

    private void textBoxName_KeyPress(object sender, KeyPressEventArgs e)
    {
      string noChars = @"\/:*?""<>|";

      // Blocks characters that Windows forbids in file names as they are typed.
      if (noChars.IndexOf(e.KeyChar) >= 0) e.Handled = true;
    }

    private void textBoxName_TextChanged(object sender, EventArgs e)
    {
      EnableOK();
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }

    private void SaveProfile_Load(object sender, EventArgs e)
    {
      string resName = "";
      if (action == profileAction.newProfile)
      {
        CheckProfile(Properties.Resources.NewName, out resName);
        textBoxName.Text = resName;
      }
      if (action == profileAction.copyProfile)
      {
        CheckProfile(Properties.Resources.NewCopy + " " + profileName, out resName);
        textBoxName.Text = resName;
      }
      if (action == profileAction.renameProfile)
        textBoxName.Text = profileName;

      EnableOK();
      this.WindowState = FormWindowState.Normal;
      this.BringToFront();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(SaveProfile));
      this.label1 = new Label();
      this.textBoxName = new TextBox();
      this.buttonOK = new Button();
      this.buttonCancel = new Button();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.BackColor = Color.Transparent;
      this.label1.Name = "label1";
      // 
      // textBoxName
      // 
      resources.ApplyResources(this.textBoxName, "textBoxName");
      this.textBoxName.Name = "textBoxName";
      this.textBoxName.TextChanged += new EventHandler(this.textBoxName_TextChanged);
      this.textBoxName.KeyPress += new KeyPressEventHandler(this.textBoxName_KeyPress);
      // 
      // buttonOK
      // 
      this.buttonOK.BackColor = Color.Transparent;
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.UseVisualStyleBackColor = false;
      this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.BackColor = Color.Transparent;
      this.buttonCancel.DialogResult = DialogResult.Cancel;
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.UseVisualStyleBackColor = false;
      this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
      // 
      // SaveProfile
      // 
      this.AcceptButton = this.buttonOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.textBoxName);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SaveProfile";
      this.Load += new EventHandler(this.SaveProfile_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
