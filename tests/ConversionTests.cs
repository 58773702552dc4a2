/*
 * Runs the PDF conversion from end to end: first PrinterDOC.Export for every save-as type, then
 * Program.Main with profiles from the folder and settings from the registry, including the dialog
 * that chooses a profile. Each test works inside a Sandbox, disposed when the test ends, whose
 * helpers make the PDF and the profile files and open the settings key. Dialog answers are
 * registered with Sandbox.Answer before the call that shows the dialog, because Main blocks while
 * the modal dialog is open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using SaveAsType = PrinterDOC.PrinterDOC.SaveAsType;

namespace eDocPluginPrintDOC.Tests
{
    public class ConversionTests
    {
        /// <summary>
        /// A Word file is a zip package, so its text comes from the document body. Any other format
        /// is read as raw text with its markup, which is why the export check uses Contains and not
        /// Equal.
        /// </summary>
        static string ReadText(string path)
        {
            if (Path.GetExtension(path) != ".docx")
                return File.ReadAllText(path);
            using (WordprocessingDocument docx = WordprocessingDocument.Open(path, false))
                return docx.MainDocumentPart.Document.Body.InnerText;
        }

        [Fact]
        public void Export_WritesEverySaveAsTypeWithTheDemoLine_AndNothingForANonPdf()
        {
            using (Sandbox box = new Sandbox())
            {
                string pdf = box.MakePdf("in.pdf");
                // Every SaveAsType value is tried, so a type added to the enum is covered without
                // changing the test.
                foreach (SaveAsType type in Enum.GetValues(typeof(SaveAsType)))
                {
                    PrinterDOC.PrinterDOC printerDOC = new PrinterDOC.PrinterDOC();
                    printerDOC.Unlock();
                    printerDOC.PDFImportSettings_GenerateParagraphs = true;
                    // Only the Word type gets ".docx", because ReadText picks its reader by
                    // extension. The other types use ".out" and are read as text.
                    string output = box.FileIn(type + (type == SaveAsType.wordprocessingML ? ".docx" : ".out"));
                    Assert.True(printerDOC.Export(pdf, output, type));
                    Assert.Contains(Sandbox.DemoLine, ReadText(output));
                }
                // File names come from the enum member names, so this file is the rich-text
                // output.
                Assert.StartsWith(@"{\rtf1", File.ReadAllText(box.FileIn("richTextFormat.out")));

                File.WriteAllText(box.FileIn("bad.pdf"), "not a PDF");
                // A file that is not a PDF makes Export return false and leaves no output file. An
                // output folder that does not exist also gives false.
                Assert.False(new PrinterDOC.PrinterDOC().Export(box.FileIn("bad.pdf"), box.FileIn("bad.rtf"), SaveAsType.richTextFormat));
                Assert.False(File.Exists(box.FileIn("bad.rtf")));
                Assert.False(new PrinterDOC.PrinterDOC().Export(pdf, Path.Combine(box.Folder, "missing", "out.rtf"), SaveAsType.richTextFormat));
            }
        }

        [Fact]
        public void Main_ConvertsWithTheCurrentProfile()
        {
            using (Sandbox box = new Sandbox())
            {
                string pdf = box.MakePdf("doc.pdf");
                // A first run on an empty profiles folder leaves Default.xml there. With the
                // default profile, the output is doc.docx next to the PDF, holding only the demo
                // line.
                Assert.Equal(0, Program.Main(new[] { "/printer=" + box.Printer, "/printerAlt=" + box.Printer, pdf }));
                Assert.True(File.Exists(Path.Combine(MyUtils.profilesFolder, "Default.xml")));
                Assert.Equal(Sandbox.DemoLine, ReadText(box.FileIn("doc.docx")));

                // Pointing currentProfile in the settings key at a plain-text profile makes the
                // next run write doc.txt, because Main reloads the profiles on each run.
                box.WriteProfile("Text", (int)SaveAsType.plainText);
                using (var key = box.SettingsKey())
                    key.SetValue("currentProfile", "Text");
                Program.Main(new[] { "/printer=" + box.Printer, "/printerAlt=" + box.Printer, pdf });
                Assert.Equal(Sandbox.DemoLine, ReadText(box.FileIn("doc.txt")));

                File.WriteAllText(box.FileIn("bad.pdf"), "not a PDF");
                // An input that is not a PDF makes Main return 1.
                Assert.Equal(1, Program.Main(new[] { "/printer=" + box.Printer, "/printerAlt=" + box.Printer, box.FileIn("bad.pdf") }));
            }
        }

        [Fact]
        public void Main_WithProfileSelection_AsksFirst_AndCancelConvertsNothing()
        {
            using (Sandbox box = new Sandbox())
            {
                string pdf = box.MakePdf("doc.pdf");
                box.WriteProfile("Default", (int)SaveAsType.wordprocessingML);
                box.WriteProfile("Web", (int)SaveAsType.htmlFormat);
                using (var key = box.SettingsKey())
                    key.SetValue("allow-select-profile", 1);

                // Closing the dialog without OK counts as cancel. Then no doc.docx appears, and
                // the "doc.*ml" pattern also finds no .html or .xml output.
                Sandbox.Answer<FConfig>(dialog => dialog.Close());
                Program.Main(new[] { "/printer=" + box.Printer, "/printerAlt=" + box.Printer, pdf });
                Assert.Empty(Directory.GetFiles(box.Folder, "doc.*ml"));
                Assert.False(File.Exists(box.FileIn("doc.docx")));

                Sandbox.Answer<FConfig>(dialog =>
                {
                    // In profile-choosing mode the New button is hidden. Picking the second
                    // profile, Web, and pressing OK converts to HTML.
                    Assert.False(Sandbox.Get<Button>(dialog, "btNew").Visible);
                    Sandbox.Get<ComboBox>(dialog, "cbProfiles").SelectedIndex = 1;
                    Sandbox.Get<Button>(dialog, "buttonOK").PerformClick();
                });
                Program.Main(new[] { "/printer=" + box.Printer, "/printerAlt=" + box.Printer, pdf });
                Assert.Contains(Sandbox.DemoLine, ReadText(box.FileIn("doc.html")));
            }
        }
    }
}
