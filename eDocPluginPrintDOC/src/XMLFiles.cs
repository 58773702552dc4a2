/*
 * Loads the profiles from the XML files in a folder and chooses the current one, reading and
 * writing three per-user settings under the registry key MyUtils.regPath\MyUtils.argPrinterAlt.
 * GetXMLFilesFromFolder fills profiles and currentProfile and places the default profile first,
 * and SaveReg writes the selection and flags back. If the folder has no XML file, a default
 * profile is created and saved to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace eDocPluginPrintDOC
{
    public enum profileAction
    {
      newProfile,
      copyProfile,
      renameProfile
    }  

    public class XMLFiles
    {
        public XMLProfile currentProfile = null;

        public List<XMLProfile> profiles = new List<XMLProfile>();

        public bool bAllowSelectProfile = false;

        public bool bShowSecPane = false;

        public XMLFiles()
        { 
        }


        /*
         * get other settings
         */
        public bool GetXMLFilesFromFolder(string folder)
        {
          int iVal = 0;
          string currentProfileName = "";

          try
          {
            string RegistrySubPath = MyUtils.regPath + @"\" + MyUtils.argPrinterAlt;
            using (RegistryKey settingsKey = Registry.CurrentUser.OpenSubKey(RegistrySubPath))
            {
              // Each value is read in its own try, so a value of the wrong type leaves only that
              // setting at its default.
              if (settingsKey != null)
              {
                // current profile
                try { currentProfileName = (string)settingsKey.GetValue(@"currentProfile", MyUtils.defaultProfileName); }
                catch { }

                // allow profile change
                iVal = 0;
                try { iVal = (int)settingsKey.GetValue(@"allow-select-profile", 0); }
                catch { }
                bAllowSelectProfile = iVal != 0;

                // security pane
                iVal = 0;
                try { iVal = (int)settingsKey.GetValue(@"show-security-pane", 0); }
                catch { }
                bShowSecPane = iVal != 0;

                // close registry
                settingsKey.Close();
              }
            }
          } catch {}


          string filter = "*.xml";
          DirectoryInfo dir = new DirectoryInfo(folder);
          // GetFiles throws if the folder does not exist, and that exception is not caught here.
          FileInfo[] xmlFiles = dir.GetFiles(filter, SearchOption.TopDirectoryOnly);
          if (xmlFiles.Length == 0)
          {
            AddDefaultProfile();
            return true;
          }
          
          // clear profile list
          if (profiles == null)
            profiles = new List<XMLProfile>();
          while (profiles.Count > 0)
            profiles.RemoveAt(0);

          currentProfile = null;

          // collect profiles
          foreach (FileInfo infile in xmlFiles)
          {
            string profileName = infile.Name;
            bool defaultProfile = false;

            // Drops the ".xml" extension, so "Office.xml" becomes "Office".
            profileName = profileName.Remove(profileName.Length - 4);
            XMLProfile profile = new XMLProfile();

            // A case-insensitive match on the default name is renamed to
            // MyUtils.defaultProfileName and inserted at index 0, so the default profile stays
            // first.
            if (profileName.ToLower() == MyUtils.defaultProfileName.ToLower())
            { // default profile always with fixed name
              profile.Name = MyUtils.defaultProfileName;
              defaultProfile = true;
            }
            else
              profile.Name = profileName;
            
            profile.LoadXml();
            // Names are compared case-insensitively, so a registry value that differs only in case
            // still selects the file.
            if (currentProfileName.ToLower() == profileName.ToLower())
              currentProfile = profile;

            if (defaultProfile)
              profiles.Insert(0, profile);
            else
              profiles.Add(profile);
          }

          // Fallback order: the profile named in the registry, then the default profile, then the
          // first one found.
          if (currentProfile == null)
          {
            foreach (XMLProfile profile in profiles)
              if (profile.Name.ToLower() == MyUtils.defaultProfileName.ToLower())
              {
                currentProfile = profile;
                break;
              }
          }

          if (currentProfile == null && profiles.Count > 0)
            currentProfile = profiles[0];

          return true;
        }

         public void SaveReg()
         {
           string RegistrySubPath = MyUtils.regPath + @"\" + MyUtils.argPrinterAlt;
           try
           {
             using (RegistryKey settingsKey = Registry.CurrentUser.CreateSubKey(RegistrySubPath))
             {
               if (settingsKey != null)
               {
                 // Passes the profile object, and the registry stores its ToString(), which is the
                 // profile Name, so GetXMLFilesFromFolder can match it later.
                 settingsKey.SetValue(@"currentProfile", currentProfile);
                 // Ints are stored as DWORD values, which read back as int and pass the cast in
                 // GetXMLFilesFromFolder.
                 settingsKey.SetValue(@"allow-select-profile", bAllowSelectProfile ? 1 : 0);
                 settingsKey.SetValue(@"show-security-pane", bShowSecPane ? 1 : 0);
                 settingsKey.Close();
               }
             }
           } catch { }
         }

         /// <summary>
         /// Acts only on an empty list, then makes the new profile current and writes its file.
         /// </summary>
         private void AddDefaultProfile()
         {
           if (profiles.Count > 0)
             return;

           XMLProfile profile = new XMLProfile();
           profile.Name = MyUtils.defaultProfileName;
           profiles.Add(profile);
           currentProfile = profile;

           currentProfile.SaveXML();
         }

    }
}
