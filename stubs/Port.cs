// Stand-in for eDocPort32, the printer host's port library: the host's printers come from the
// tab-separated file named by the environment variable PRINTERS_FILE, one printer a line: name,
// driver name, install folder. Without that file PortClass cannot be created, as when the host is
// not installed.
using System;
using System.Collections.Generic;
using System.IO;

namespace eDocPort32
{
    public interface Port
    {
        short GetPrintersCount();
        string GetPrinterNameFromIndex(short index);
        string GetInstallFolder(string printer);
    }

    public class PortClass : Port
    {
        List<string[]> printers = PrintersFile.Read();

        public short GetPrintersCount()
        {
            return (short)printers.Count;
        }

        /// <summary>
        /// Counts from 1.
        /// </summary>
        public string GetPrinterNameFromIndex(short index)
        {
            return printers[index - 1][0];
        }

        public string GetInstallFolder(string printer)
        {
            return printers.Find(p => p[0].Equals(printer, StringComparison.OrdinalIgnoreCase))[2];
        }
    }

    static class PrintersFile
    {
        /// <summary>
        /// Each line split at its tabs; blank lines are skipped.
        /// </summary>
        internal static List<string[]> Read()
        {
            List<string[]> printers = new List<string[]>();
            foreach (string line in File.ReadAllLines(Environment.GetEnvironmentVariable("PRINTERS_FILE")))
            {
                if (line.Trim().Length > 0)
                    printers.Add(line.Split('\t'));
            }
            return printers;
        }
    }
}
