// Stand-in for TXTextControl, the commercial word-processing control that TxHost hosts (no
// registry serves it). Load reads the PDF's text with PdfPig; Save writes Text in the plainest
// valid form of each StreamType: DOCX through Open XML, RTF (also for MSWord, which Word opens
// as a .doc), HTML, XML, a CSS comment, and plain text in ANSI (code page 1252) or Unicode for
// the text and internal formats.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace TXTextControl
{
    public enum StreamType
    {
        AdobePDF,
        CascadingStylesheet,
        HTMLFormat,
        InternalFormat,
        InternalUnicodeFormat,
        MSWord,
        PlainAnsiText,
        PlainText,
        RichTextFormat,
        WordprocessingML,
        XMLFormat
    }

    [Flags]
    public enum PDFImportSettings
    {
        GenerateLines = 1,
        GenerateParagraphs = 2,
        GenerateTextFrames = 4,
        GenerateXML = 8
    }

    public class LoadSettings
    {
        public PDFImportSettings PDFImportSettings { get; set; }
    }

    public class TextControl : Control
    {
        /// <summary>
        /// Takes the text of every page in reading order, a line a paragraph; throws on a file that
        /// is not a PDF.
        /// </summary>
        public void Load(string path, StreamType streamType, LoadSettings settings)
        {
            using (PdfDocument pdf = PdfDocument.Open(path))
            {
                Text = string.Join("\n", pdf.GetPages().Select(page => ContentOrderTextExtractor.GetText(page)));
            }
        }

        public void Save(string path, StreamType streamType)
        {
            string text = Text.Replace("\r\n", "\n");
            string[] lines = text.Split('\n');
            switch (streamType)
            {
                case StreamType.WordprocessingML:
                    using (WordprocessingDocument docx = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                    {
                        W.Body body = new W.Body(lines.Select(line => new W.Paragraph(new W.Run(new W.Text(line) { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve }))));
                        docx.AddMainDocumentPart().Document = new W.Document(body);
                    }
                    break;
                case StreamType.RichTextFormat:
                case StreamType.MSWord:
                    StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
                    foreach (char c in text)
                    {
                        if (c == '\\' || c == '{' || c == '}')
                            rtf.Append('\\').Append(c);
                        else if (c == '\n')
                            rtf.Append(@"\par ");
                        else if (c > 127)
                            rtf.Append(@"\u").Append((short)c).Append('?');
                        else
                            rtf.Append(c);
                    }
                    File.WriteAllText(path, rtf.Append('}').ToString(), Encoding.ASCII);
                    break;
                case StreamType.HTMLFormat:
                    File.WriteAllText(path, "<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\"><title></title></head><body>\r\n" +
                        string.Concat(lines.Select(line => "<p>" + WebUtility.HtmlEncode(line) + "</p>\r\n")) + "</body></html>\r\n");
                    break;
                case StreamType.XMLFormat:
                    new XDocument(new XElement("document", lines.Select(line => new XElement("p", line)))).Save(path);
                    break;
                case StreamType.CascadingStylesheet:
                    File.WriteAllText(path, "/* " + Text.Replace("*/", "* /") + " */\r\n");
                    break;
                case StreamType.PlainText:
                case StreamType.InternalUnicodeFormat:
                    File.WriteAllText(path, Text, Encoding.Unicode);
                    break;
                default:
                    File.WriteAllText(path, Text, Encoding.GetEncoding(1252));
                    break;
            }
        }
    }
}
