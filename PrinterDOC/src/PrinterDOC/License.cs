/*
 * Unlock reads the display name of the assembly whose code calls it. It stores the first
 * comma-separated part of that name as a key in the current AppDomain's data, with the text after
 * "PublicKeyToken=" as its value. TxHost.Test later reads AppDomain entries to decide whether to
 * write the demo notice. The static fields hold license values that the license classes read.
 */
using System;
using System.Reflection;

namespace PrinterDOC
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class License
    {
        public static void Unlock()
        {
            string name = Assembly.GetCallingAssembly().GetName().ToString();
            string[] nameParts = name.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            string tempAppName = "";
            string tempToken = "";
            for (int j = 0; j < nameParts.Length; j++)
            {
                if (j == 0)
                {
                    tempAppName = nameParts[j];
                    continue;
                }

                if (nameParts[j].Contains("PublicKeyToken"))
                {
                    // Index 1 is the text after '=', so an entry with nothing after '=' would
                    // throw here. The parts keep the space that followed each comma, which is why
                    // both strings are trimmed before being stored.
                    tempToken = nameParts[j].Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries)[1];
                }
            }

            // TxHost puts this name in front of its demo notice, so after Unlock the notice shows
            // the assembly name instead of "PrintDOC".
            appName = tempAppName;
            AppDomain.CurrentDomain.SetData(tempAppName.Trim(), tempToken.Trim());
        }

        internal static uint licenseID = 0;
        internal static string licenseKey = "";

        public static string appName = "PrintDOC";
    }
}
