/*
 * PrinterDOC is the public entry point for one PDF conversion. A caller sets the four PDF import
 * flags, calls Unlock, and then calls Export. Export passes the paths, the output format and the
 * combined flags to a TxHost form, runs it to completion, and returns its Saved result.
 */
using System.Windows.Forms;
using System.ComponentModel;
using TXTextControl;

namespace PrinterDOC
{
    public class PrinterDOC
    {
        /// <summary>
        /// Each value maps to one TXTextControl StreamType in TxHost.Process; a value outside this
        /// list falls back to WordprocessingML there.
        /// </summary>
        public enum SaveAsType : int
        {
            cascadingStylesheet = 0,
            htmlFormat = 1,
            internalFormat = 2,
            internalUnicodeFormat = 3,
            msWord = 4,
            plainAnsiText = 5,
            plainText = 6,
            richTextFormat = 7,
            wordprocessingML = 8,
            xmlFormat = 9
        }

        public bool PDFImportSettings_GenerateLines
        {
            get;
            set;
        }

        public bool PDFImportSettings_GenerateParagraphs
        {
            get;
            set;
        }

        public bool PDFImportSettings_GenerateTextFrames
        {
            get;
            set;
        }

        public bool PDFImportSettings_GenerateXML
        {
            get;
            set;
        }

        private PDFImportSettings TextExtractionMethod
        {
            get;
            set;
        }

        /// <summary>
        /// Unlock writes the AppDomain entry, and TxHost.Test checks AppDomain entries before
        /// deciding whether the output gets the demo text.
        /// </summary>
        public void Unlock()
        {
            License.Unlock();
        }
        
        /// <summary>
        /// Runs a hidden form on a message loop and blocks until that form closes. It returns
        /// false when loading or saving failed.
        /// </summary>
        public bool Export(string inputPath, string outputPath, SaveAsType saveAs)
        {
            eDocPluginPrintDOC.TxHost tx = new eDocPluginPrintDOC.TxHost();
            tx.InputFile = inputPath;            
            tx.OutputFile = outputPath;
            tx.SaveAsType = saveAs;                 
            // Each false setting adds 0, so all four false passes no import flags. For example,
            // Lines and Paragraphs set to true give GenerateLines | GenerateParagraphs.
            tx.TextExtractionMethod = (PDFImportSettings_GenerateLines ? TXTextControl.PDFImportSettings.GenerateLines : 0) |
                                      (PDFImportSettings_GenerateParagraphs ? TXTextControl.PDFImportSettings.GenerateParagraphs : 0) |
                                      (PDFImportSettings_GenerateTextFrames ? TXTextControl.PDFImportSettings.GenerateTextFrames : 0) |
                                      (PDFImportSettings_GenerateXML ? TXTextControl.PDFImportSettings.GenerateXML : 0);

            // This call blocks until TxHost closes itself at the end of OnLoad. WinForms refuses a
            // second message loop on a thread, so Export cannot be called from a thread that is
            // already running one.
            Application.Run(tx);

            return tx.Saved;
        }
    }
}
