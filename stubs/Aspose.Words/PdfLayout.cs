// Plain stand-in for the Aspose.Words document library: the PDF that Document.Save(path,
// SaveFormat.Pdf) writes and the pages that Document.PageCount counts, handing on to PDFsharp.
// The document's paragraphs (table cell paragraphs included, in document order) are laid out
// as plain text; pictures, tables and fonts of the document are not drawn, but for the check boxes
// written in "Wingdings 2", which are shown as "√" (checked) and "□" (empty).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    internal static class PdfLayout
    {
        // The one layout rule, for the PDF and for PageCount: A4 (595 x 842 pt) with 72 pt margins,
        // 12 pt text on 18 pt lines, 38 lines a page, 36 full-width (Chinese) characters a line,
        // a character below U+2000 (Latin letters, digits) counting as half of one. Each
        // paragraph starts a new line; an empty paragraph is an empty line.
        private const double Margin = 72, FontSize = 12, LineHeight = 18;
        private const int LinesPerPage = 38, HalfWidthsPerLine = 72;

        static PdfLayout()
        {
            GlobalFontSettings.FontResolver = new FontResolver();
        }

        internal static List<List<string>> Pages(Document doc)
        {
            var pages = new List<List<string>> { new List<string>() };
            Action<string> add = line =>
            {
                if (pages[pages.Count - 1].Count == LinesPerPage)
                    pages.Add(new List<string>());
                pages[pages.Count - 1].Add(line);
            };
            foreach (var p in doc.BodyElement.Descendants<W.Paragraph>())
                foreach (var piece in PdfText(p).Replace("\t", "    ").Split('\n'))
                {
                    var line = new StringBuilder();
                    int width = 0;
                    foreach (char c in piece)
                    {
                        int w = c < 0x2000 ? 1 : 2;
                        if (width + w > HalfWidthsPerLine)
                        {
                            add(line.ToString());
                            line.Clear();
                            width = 0;
                        }
                        line.Append(c);
                        width += w;
                    }
                    add(line.ToString());
                }
            return pages;
        }

        /// <summary>
        /// The paragraph's text for the PDF. A run in "Wingdings 2" is a check box there ("R"
        /// checked, "£" empty), written as "√" and "□", which the PDF font has.
        /// </summary>
        private static string PdfText(W.Paragraph p)
        {
            var copy = (W.Paragraph)p.CloneNode(true);
            foreach (var t in copy.Descendants<W.Text>())
            {
                var fonts = t.Parent is W.Run ? ((W.Run)t.Parent).RunProperties?.RunFonts : null;
                if (fonts != null && fonts.Ascii != null && fonts.Ascii.Value == "Wingdings 2")
                    t.Text = t.Text.Replace("R", "√").Replace("£", "□");
            }
            return Paragraph.TextOf(copy);
        }

        internal static void Save(Document doc, string path)
        {
            var pdf = new PdfDocument();
            var font = new XFont(FontResolver.Family, FontSize, XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.Unicode));
            foreach (var lines in Pages(doc))
            {
                var page = pdf.AddPage();
                page.Size = PageSize.A4;
                using (var g = XGraphics.FromPdfPage(page))
                    for (int i = 0; i < lines.Count; i++)
                        if (lines[i].Trim().Length > 0)
                            g.DrawString(lines[i], font, XBrushes.Black, Margin, Margin + FontSize + i * LineHeight);
            }
            pdf.Save(path);
        }

        /// <summary>
        /// Gives PDFsharp (its platform-independent build, which finds no Windows font by itself)
        /// one Chinese TrueType font from the Windows fonts folder, whatever font is asked for.
        /// </summary>
        private class FontResolver : IFontResolver
        {
            internal const string Family = "SimHei";
            // Tried in this order. PDFsharp 6 does not read .ttc collections (SimSun, Microsoft
            // YaHei), so these are single .ttf files; arial.ttf, with no Chinese, is the last resort.
            private static readonly string[] Files = { "simhei.ttf", "simkai.ttf", "simfang.ttf", "Deng.ttf", "arial.ttf" };

            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                return new FontResolverInfo(Family);
            }

            public byte[] GetFont(string faceName)
            {
                var folder = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
                var file = Files.Select(f => Path.Combine(folder, f)).FirstOrDefault(File.Exists);
                if (file == null)
                    throw new FileNotFoundException("No font for PDF output in " + folder);
                return File.ReadAllBytes(file);
            }
        }
    }
}
