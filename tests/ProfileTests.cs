/*
 * Checks how profile files and their settings element are read, by calling
 * MyUtils.xmlFiles.GetXMLFilesFromFolder and XMLProfile.LoadXml directly. The first test runs
 * three passes in one Sandbox, and each pass edits the registry or profile folder left by the one
 * before. The second test reuses one XMLProfile to show that a reload does not keep values from
 * the load before it.
 */
using System.IO;
using System.Xml;
using Xunit;

namespace eDocPluginPrintDOC.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void GetXMLFilesFromFolder_TakesTheRegistryName_ThenDefault_ThenFirst()
        {
            using (Sandbox box = new Sandbox())
            {
                box.WriteProfile("Alpha", 7);
                box.WriteProfile("Default", 1);
                box.WriteProfile("Beta", 5);
                // The stored name differs from the file name "Beta" only in case, and the
                // assertions expect it to match anyway.
                using (var key = box.SettingsKey())
                    key.SetValue("currentProfile", "BETA");
                MyUtils.xmlFiles.GetXMLFilesFromFolder(MyUtils.profilesFolder);
                Assert.Equal("Beta", MyUtils.xmlFiles.currentProfile.Name);
                // Default was written second, yet the list is expected to start with it.
                Assert.Equal(MyUtils.defaultProfileName, MyUtils.xmlFiles.profiles[0].Name);

                using (var key = box.SettingsKey())
                    key.SetValue("currentProfile", "Gone");
                MyUtils.xmlFiles.GetXMLFilesFromFolder(MyUtils.profilesFolder);
                Assert.Equal(MyUtils.defaultProfileName, MyUtils.xmlFiles.currentProfile.Name);
                // The 1 is the SaveAsFormat written for Default above, which proves that profile's
                // file was the one loaded.
                Assert.Equal(1, MyUtils.xmlFiles.currentProfile.SaveAsFormat);

                File.Delete(Path.Combine(MyUtils.profilesFolder, "Default.xml"));
                MyUtils.xmlFiles.GetXMLFilesFromFolder(MyUtils.profilesFolder);
                // With no named or default profile left, the current profile is expected to be the
                // list's first entry itself, not a copy.
                Assert.Same(MyUtils.xmlFiles.profiles[0], MyUtils.xmlFiles.currentProfile);
            }
        }

        [Fact]
        public void LoadXml_FallsBackOnBadOrMissingAttributes()
        {
            XmlDocument doc = new XmlDocument();
            // A comment node comes before the settings element, and each attribute holds a value
            // that is not numeric or is out of the usual set.
            doc.LoadXml("<r><!-- note --><eDocPlugin_PrintDOC_Settings SaveAsFormat='x' LaunchApp='5' ExtractTextMethod='9' /></r>");
            XMLProfile profile = new XMLProfile();
            profile.LoadXml(doc.DocumentElement);
            Assert.Equal((int)PrinterDOC.PrinterDOC.SaveAsType.wordprocessingML, profile.SaveAsFormat);
            Assert.True(profile.LaunchApp);
            Assert.Equal(2, profile.ExtractTextMethod);

            doc.LoadXml("<r><eDocPlugin_PrintDOC_Settings SaveAsFormat='7' LaunchApp='1' ExtractTextMethod='1' /><eDocPlugin_PrintDOC_Settings /></r>");
            // Reloading the same object turns LaunchApp from true to false and ExtractTextMethod
            // from 2 to 0, so nothing from the first load survives.
            profile.LoadXml(doc.DocumentElement);
            Assert.Equal((int)PrinterDOC.PrinterDOC.SaveAsType.wordprocessingML, profile.SaveAsFormat);
            Assert.False(profile.LaunchApp);
            Assert.Equal(0, profile.ExtractTextMethod);
        }
    }
}
