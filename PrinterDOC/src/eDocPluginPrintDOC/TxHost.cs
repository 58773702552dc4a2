/*
 * TxHost is an invisible form that hosts a TextControl and performs one conversion each time it
 * runs. A caller sets InputFile, OutputFile, SaveAsType and TextExtractionMethod before the form
 * loads, then runs it on a message loop. OnLoad calls Process, which loads the input as a PDF with
 * those import settings and maps SaveAsType to a StreamType. Process replaces the text with a demo
 * notice when Test finds no matching AppDomain entry, then saves and sets Saved. The form then
 * closes itself, which ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TXTextControl;
using System.Linq.Expressions;


namespace eDocPluginPrintDOC
{
    public class TxHost : Form
    {
        private System.ComponentModel.IContainer components = null;
        private TXTextControl.TextControl textControl1;

        public string InputFile
        {
            private get;
            set;
        }

        public string OutputFile
        {
            get;
            set;
        }

        public PDFImportSettings TextExtractionMethod
        {
            private get;
            set;
        }

        public PrinterDOC.PrinterDOC.SaveAsType SaveAsType
        {
            private get;
            set;
        }

        /// <summary>
        /// Each pair is an AppDomain data key and the value expected for it. Test passes when the
        /// stored value's string form equals that value exactly for any pair.
        /// </summary>
        private KeyValuePair<string, string>[] testData = new KeyValuePair<string, string>[] {
                                                        new KeyValuePair<string, string>("eDocPluginPrintDOC", "bef9184bae99bc0c"),
                                                    };

        public bool LaunchOutputFile
        {
            private get;
            set;
        }

        /// <summary>
        /// True once the output file was saved; a failed load or save leaves it false.
        /// </summary>
        public bool Saved
        {
            get;
            private set;
        }

        public TxHost()
        {
            InitializeComponent();
        }
         
        private void Process()
        {
            LoadSettings settings = new LoadSettings();
            settings.PDFImportSettings = TextExtractionMethod;

            // Load sits outside the try that surrounds Save, so an error while loading is not
            // caught there, and Saved stays false.
            textControl1.Load(InputFile, StreamType.AdobePDF, settings);

            // This initial value and the default case both give WordprocessingML, so an
            // unrecognised SaveAsType saves in that format.
            StreamType saveAs = StreamType.WordprocessingML;

            switch (SaveAsType)
            {
                case PrinterDOC.PrinterDOC.SaveAsType.cascadingStylesheet:
                    saveAs = StreamType.CascadingStylesheet;
                    break;

                case PrinterDOC.PrinterDOC.SaveAsType.htmlFormat:
                    saveAs = StreamType.HTMLFormat;
                    break;

                case PrinterDOC.PrinterDOC.SaveAsType.internalFormat:
                    saveAs = StreamType.InternalFormat;
                    break;

                case PrinterDOC.PrinterDOC.SaveAsType.internalUnicodeFormat:
                    saveAs = StreamType.InternalUnicodeFormat;
                    break;

                case PrinterDOC.PrinterDOC.SaveAsType.msWord:
                    saveAs = StreamType.MSWord;
                    break;

                case PrinterDOC.PrinterDOC.SaveAsType.plainAnsiText:
                    saveAs = StreamType.PlainAnsiText;
                    break;

                case PrinterDOC.PrinterDOC.SaveAsType.plainText:
                    saveAs = StreamType.PlainText;
                    break;

                case PrinterDOC.PrinterDOC.SaveAsType.richTextFormat:
                    saveAs = StreamType.RichTextFormat;
                    break;

                case PrinterDOC.PrinterDOC.SaveAsType.wordprocessingML:
                    saveAs = StreamType.WordprocessingML;
                    break;

                case PrinterDOC.PrinterDOC.SaveAsType.xmlFormat:
                    saveAs = StreamType.XMLFormat;
                    break;

                default:
                    saveAs = StreamType.WordprocessingML;
                    break;

            }


            // Setting Text replaces the whole loaded document. With the default appName, the saved
            // file contains only "PrintDOC - DEMO version".
            if (Test() == false)
            {
                textControl1.Text = PrinterDOC.License.appName + " - DEMO version";
            }


            // Save errors are caught; Saved tells the caller whether the output file was written.
            try
            {
                textControl1.Save(OutputFile, saveAs);
                // Saved is set only after Save returns without throwing.
                Saved = true;

            }
            catch
            {
                
            }
           
        }

        private bool Test()
        {
            foreach (KeyValuePair<string, string> item in testData)
            {
                // Unlock stores trimmed strings under the assembly name, so the key and value must
                // match those trimmed forms exactly.
                object tempData = AppDomain.CurrentDomain.GetData(item.Key);

                if (tempData != null && tempData.ToString() == item.Value)
                {
                    return true;
                }

            }

            return false;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The conversion runs inside Load, before the form would become visible, and the Close
            // below ends the Application.Run call in Export.
            base.OnLoad(e);

            Process(); 
            
            // Mono drops the close of a disabled window, so the form is enabled to close.
            Enabled = true;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A 1×1 client size, zero opacity, no border and no taskbar entry keep the window out of
        /// sight. Enabled starts false, which is why OnLoad sets it to true before calling Close.
        /// </summary>
        private void InitializeComponent()
        {
            this.textControl1 = new TXTextControl.TextControl();
            this.SuspendLayout();
            // 
            // textControl1
            // 
            this.textControl1.Font = new System.Drawing.Font("Arial", 10F);
            this.textControl1.Location = new System.Drawing.Point(31, 28);
            this.textControl1.Name = "textControl1";
            this.textControl1.Size = new System.Drawing.Size(334, 225);
            this.textControl1.TabIndex = 0;
            this.textControl1.Text = "textControl1";
            // 
            // TxHost
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1, 1);
            this.ControlBox = false;
            this.Controls.Add(this.textControl1);
            this.Enabled = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TxHost";
            this.Opacity = 0D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
        }
    }
}
