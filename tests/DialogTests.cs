/*
 * Drives the FConfig and SaveProfile forms directly, shown modeless, and checks what they leave in
 * the profile files and the registry. ShowConfig loads the profiles before it builds the form, in
 * the same order Program.Main uses. Private handlers and IsDirty are reached through Sandbox.Call.
 * Modal dialogs that the forms open are answered in advance with Sandbox.Answer.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace eDocPluginPrintDOC.Tests
{
    public class DialogTests
    {
        static FConfig ShowConfig()
        {
            MyUtils.xmlFiles.GetXMLFilesFromFolder(MyUtils.profilesFolder);
            FConfig config = new FConfig();
            // Uses Show, not ShowDialog, so the test keeps control and can set controls and click
            // buttons itself.
            config.Show();
            return config;
        }

        static void AnswerName(string name)
        {
            // Registers the answer before the click that opens SaveProfile modally. A null name
            // keeps the name the dialog proposes.
            Sandbox.Answer<SaveProfile>(dialog =>
            {
                if (name != null)
                    Sandbox.Get<TextBox>(dialog, "textBoxName").Text = name;
                Sandbox.Get<Button>(dialog, "buttonOK").PerformClick();
            });
        }

        static bool Exists(string profile)
        {
            // A profile's file is its name plus ".xml" in the profiles folder. The names used here
            // have no invalid characters, so GetSafeProfilePathName would leave them unchanged.
            return File.Exists(Path.Combine(MyUtils.profilesFolder, profile + ".xml"));
        }

        [Fact]
        public void OK_SavesTheChangedValuesToTheProfileAndTheRegistry()
        {
            using (Sandbox box = new Sandbox())
            {
                FConfig config = ShowConfig();
                // The format list has six entries. Index 0 is rich text, as the check of the saved
                // profile below shows.
                Assert.Equal(6, Sandbox.Get<ComboBox>(config, "cbSaveAsFormat").Items.Count);
                Sandbox.Get<ComboBox>(config, "cbSaveAsFormat").SelectedIndex = 0;
                Sandbox.Get<ComboBox>(config, "cbExtract").SelectedIndex = 0;
                Sandbox.Get<CheckBox>(config, "cbLaunchApp").Checked = true;
                Sandbox.Get<CheckBox>(config, "cbSelectProfile").Checked = true;
                Sandbox.Get<Button>(config, "buttonOK").PerformClick();

                // A new XMLProfile with the same name reads the file back, so the asserts see what
                // OK wrote to disk, not the profile held in memory.
                XMLProfile saved = new XMLProfile();
                saved.Name = MyUtils.defaultProfileName;
                Assert.True(saved.LoadXml());
                Assert.Equal((int)PrinterDOC.PrinterDOC.SaveAsType.richTextFormat, saved.SaveAsFormat);
                Assert.Equal(0, saved.ExtractTextMethod);
                Assert.True(saved.LaunchApp);
                // The checked profile-selection box is stored as 1, and the profile on show is
                // stored as currentProfile.
                using (RegistryKey key = box.SettingsKey())
                {
                    Assert.Equal(1, key.GetValue("allow-select-profile"));
                    Assert.Equal(MyUtils.defaultProfileName, key.GetValue("currentProfile"));
                }
            }
        }

        [Fact]
        public void IsDirty_OnlyAfterAChange_AndTheDefaultProfileStays()
        {
            using (Sandbox box = new Sandbox())
            {
                box.WriteProfile("Default", (int)PrinterDOC.PrinterDOC.SaveAsType.wordprocessingML);
                box.WriteProfile("Web", (int)PrinterDOC.PrinterDOC.SaveAsType.htmlFormat);
                FConfig config = ShowConfig();
                // A freshly shown form is not dirty. It stays clean after only switching profiles,
                // although that changes currentProfile. One changed check box makes it dirty.
                Assert.False((bool)Sandbox.Call(config, "IsDirty"));
                Sandbox.Get<ComboBox>(config, "cbProfiles").SelectedIndex = 1;
                Assert.Equal("Web", MyUtils.xmlFiles.currentProfile.Name);
                Assert.False((bool)Sandbox.Call(config, "IsDirty"));
                Sandbox.Get<CheckBox>(config, "cbLaunchApp").Checked = true;
                Assert.True((bool)Sandbox.Call(config, "IsDirty"));
                Sandbox.Get<CheckBox>(config, "cbLaunchApp").Checked = false;

                Sandbox.Get<ComboBox>(config, "cbProfiles").SelectedIndex = 0;
                // The default profile cannot be deleted. Its button is disabled, and calling the
                // handler directly still leaves Default.xml in place.
                Assert.False(Sandbox.Get<Button>(config, "btDelete").Enabled);
                Sandbox.Call(config, "btDelete_Click", null, null);
                Assert.True(Exists("Default"));
                config.Close();
            }
        }

        [Fact]
        public void SaveProfile_NumbersTakenNames_AndRefusesEmptyOrTakenOnes()
        {
            using (Sandbox box = new Sandbox())
            {
                // Taken names force numbering. With "New profile" present the proposal is "New
                // profile (1)". A copy of Web, with "Copy of Web" taken, is offered as "Copy of
                // Web (1)".
                box.WriteProfile("New profile", 8);
                box.WriteProfile("Copy of Web", 8);
                SaveProfile dialog = new SaveProfile();
                dialog.action = profileAction.newProfile;
                dialog.Show();
                TextBox name = Sandbox.Get<TextBox>(dialog, "textBoxName");
                Button ok = Sandbox.Get<Button>(dialog, "buttonOK");
                Assert.Equal("New profile (1)", name.Text);
                Assert.True(ok.Enabled);
                // OK is disabled for an empty or blank name, a name already taken, and a name with
                // a character from invalidProfileChars such as '|'.
                foreach (string refused in new[] { "", "  ", "New profile", "Re|port" })
                {
                    name.Text = refused;
                    Assert.False(ok.Enabled);
                }
                // Typing an invalid character such as '*' is blocked, because the handler marks
                // the key press as handled.
                KeyPressEventArgs key = new KeyPressEventArgs('*');
                Sandbox.Call(dialog, "textBoxName_KeyPress", null, key);
                Assert.True(key.Handled);
                dialog.Close();

                dialog = new SaveProfile();
                dialog.ProfileName = "Web";
                dialog.Show();
                Assert.Equal("Copy of Web (1)", Sandbox.Get<TextBox>(dialog, "textBoxName").Text);
                dialog.Close();
            }
        }

        [Fact]
        public void NewCopyRenameAndDelete_ChangeTheProfileFiles()
        {
            using (Sandbox box = new Sandbox())
            {
                FConfig config = ShowConfig();
                // Each AnswerName is set up before the click whose dialog it answers. New also
                // makes the new profile the current one.
                AnswerName("Mine");
                Sandbox.Get<Button>(config, "btNew").PerformClick();
                Assert.True(Exists("Mine"));
                Assert.Equal("Mine", MyUtils.xmlFiles.currentProfile.Name);

                AnswerName("Yours");
                Sandbox.Get<Button>(config, "btRename").PerformClick();
                // After Rename the file exists only under the new name.
                Assert.True(Exists("Yours") && !Exists("Mine"));

                // Copy with the proposed name gives "Copy of " plus the current profile's name and
                // selects the copy in the list.
                AnswerName(null);
                Sandbox.Get<Button>(config, "btCopy").PerformClick();
                Assert.True(Exists("Copy of Yours"));
                Assert.Equal("Copy of Yours", Sandbox.Get<ComboBox>(config, "cbProfiles").SelectedItem.ToString());

                // Unsaved edits, then Yes to every question while deleting.
                Sandbox.Get<CheckBox>(config, "cbLaunchApp").Checked = true;
                // Runs each time the message loop goes idle while a message box is up. It answers
                // the topmost open form with Yes but skips FConfig itself. It is unhooked right
                // after the delete, so forms shown later are not answered.
                EventHandler yes = (sender, e) =>
                {
                    Form message = Application.OpenForms[Application.OpenForms.Count - 1];
                    if (message != config)
                        message.DialogResult = DialogResult.Yes;
                };
                Application.Idle += yes;
                Sandbox.Get<Button>(config, "btDelete").PerformClick();
                Application.Idle -= yes;
                Assert.False(Exists("Copy of Yours"));
                Assert.Equal(2, Sandbox.Get<ComboBox>(config, "cbProfiles").Items.Count);
                config.Close();
            }
        }
    }
}
