/*
 * Holds one profile's settings and stores them in an XML file named after the profile in
 * MyUtils.profilesFolder. SaveXML writes a root eDocPluginPrintDOC element with one
 * eDocPlugin_PrintDOC_Settings child carrying three attributes. LoadXml() reads the file back
 * through LoadXml(XmlElement) into Load_Settings, which applies defaults and range checks. File
 * and parse errors are swallowed: loading returns false and keeps the current values, and saving
 * fails silently.
 */
using System;
using System.IO;
using System.Xml;

namespace eDocPluginPrintDOC
{
    public class XMLProfile
    {
      // consists:  "eDocPlugin_PrintDOC_Settings"
      
      public String Name { get; set; } 
      public int SaveAsFormat { get; set; }
      public bool LaunchApp { get; set; }
      public int ExtractTextMethod { get; set; }

      private Crypting crypt = new Crypting();

      public XMLProfile()
      {
        Name = "";
        SaveAsFormat = (int) PrinterDOC.PrinterDOC.SaveAsType.wordprocessingML;
        LaunchApp = false;
        // The default of 2 applies only to new profiles, because Load_Settings sets 0 when a
        // loaded element lacks the attribute.
        ExtractTextMethod = 2;
      }

      /*
       * Save to / Load from XML file
       */

      public string GetXML(XmlDocument xmlDoc, XmlElement node)
      {
        // Appends the settings element to node and returns the whole document's XML, not just the
        // new element, so each call adds another element.
        if (xmlDoc == null)
          return "";
        if (node == null)
          return "";
        
        // own data
        XmlElement elem = xmlDoc.CreateElement("eDocPlugin_PrintDOC_Settings");
        if (elem == null)
          return xmlDoc.DocumentElement.OuterXml;

        AppendAttribute(xmlDoc, elem, "SaveAsFormat", SaveAsFormat.ToString());
        AppendAttribute(xmlDoc, elem, "LaunchApp", LaunchApp ? "1" : "0");
        AppendAttribute(xmlDoc, elem, "ExtractTextMethod", ExtractTextMethod.ToString());
        node.AppendChild(elem);
        
        return xmlDoc.DocumentElement.OuterXml;
      }

      public void SaveXML()
      {
        // Uses the same path as GetXmlPath, so the saved file is the one LoadXml reads.
        string filechk = MyUtils.profilesFolder + @"\" + MyUtils.GetSafeProfilePathName(Name) + ".xml";
        try
        {
          string content = GetXML();
          System.IO.File.WriteAllText(filechk, content);
        }
        catch { }
      }



      public string GetXmlPath(bool bVerify)
      {
        string filechk = MyUtils.profilesFolder + @"\" + MyUtils.GetSafeProfilePathName(Name) + ".xml";
        if (!bVerify)
          return filechk;

        if (File.Exists(filechk))
          return filechk;
        else
          return "";
      }

      /// <summary>
      /// Builds a fresh document on each call, so the output holds exactly one settings element.
      /// </summary>
      public string GetXML()
      {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml("<eDocPluginPrintDOC> </eDocPluginPrintDOC>");

        XmlElement root = null;
        try
        {
            root = xmlDoc.DocumentElement;
        }
        catch { return ""; }

        string Ret = "";
        try
        {
            Ret = GetXML(xmlDoc, root);
        }
        catch { }

        return Ret;
      }

      void AppendAttribute(XmlDocument xmlDoc, XmlElement elem, string name, string value)
      {
        if (xmlDoc == null)
          return;
        if (elem == null)
          return;

        try
        {
            XmlAttribute attr = xmlDoc.CreateAttribute(name);
            attr.Value = value;
            elem.Attributes.Append(attr);
        }
        catch { }
      }



      
      void Load_Settings(XmlElement elem)
      {
        int i = 0;
        string sVal = "";

        // SaveAsFormat
        i = (int)PrinterDOC.PrinterDOC.SaveAsType.wordprocessingML;
        if (elem.Attributes["SaveAsFormat"] != null)
        {
          sVal = elem.Attributes["SaveAsFormat"].Value;
          // A missing or non-numeric value falls back to wordprocessingML, and numbers are not
          // checked against SaveAsType.
          if (!int.TryParse(sVal, out i))
            i = (int)PrinterDOC.PrinterDOC.SaveAsType.wordprocessingML;
        }
        SaveAsFormat = i;

        // LaunchApp
        i = 0;
        if (elem.Attributes["LaunchApp"] != null)
        {
          sVal = elem.Attributes["LaunchApp"].Value;
          if (!int.TryParse(sVal, out i))
            i = 0;
        }
        // Any nonzero number counts as true, for example "5".
        LaunchApp = i != 0;

        // ExtractTextMethod
        i = 0;
        if (elem.Attributes["ExtractTextMethod"] != null)
        {
          sVal = elem.Attributes["ExtractTextMethod"].Value;
          if (!int.TryParse(sVal, out i))
            i = 0;
          // Unparsable text gives 0, while numbers outside 0 to 2, such as 7 or -1, become 2.
          if (i < 0 || i > 2)
            i = 2;
        }
        ExtractTextMethod = i;
      }


      
      /*
       * Load / Save
       */
      public bool LoadXml(XmlElement node)
      {
        if (node == null)
          return false;

        // Only children with this exact, case-sensitive name are read. The root's own name is not
        // checked, and a later matching child overrides an earlier one.
        foreach (XmlNode child in node.ChildNodes)
        {
          if (child.Name == "eDocPlugin_PrintDOC_Settings")
            Load_Settings((XmlElement)child);
        }

        return true;
      }

      public bool LoadXml()
      {
        // GetXmlPath(true) returns "" when the file is missing, File.Exists rejects that, and the
        // method returns false.
        string filechk = GetXmlPath(true);
        if (!File.Exists(filechk))
          return false;

        string xmlContent = "";
        try
        {
            xmlContent = System.IO.File.ReadAllText(filechk);
        }
        catch { return false; }

        XmlDocument xmlDoc = new XmlDocument();
        try
        {
            xmlDoc.LoadXml(xmlContent);
        }
        catch { return false; }

        XmlElement root = xmlDoc.DocumentElement;
        return LoadXml(root);
      }

      public override string ToString()
      {
        return Name;
      }
    }
}
