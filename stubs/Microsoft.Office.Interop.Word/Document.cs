// A plain stand-in for Word's COM interop (Microsoft.Office.Interop.Word): a document is a .docx file
// (whatever its name) read and written with DocumentFormat.OpenXml. Font and paragraph settings are
// kept until Save writes them into the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    public class Document
    {
        readonly Documents documents;
        List<Paragraph> paragraphs = new List<Paragraph>();

        internal Document(Documents documents, string path)
        {
            this.documents = documents;
            FullName = Path.GetFullPath(path);
            Content = new Range();
        }

        public string FullName { get; private set; }

        public string Name
        {
            get { return Path.GetFileName(FullName); }
        }

        public Range Content { get; private set; }

        /// <summary>The paragraphs of the file as it is now; their Format is written by Save.</summary>
        public IEnumerable<Paragraph> Paragraphs
        {
            get
            {
                using (FileStream stream = open(false))
                using (WordprocessingDocument word = WordprocessingDocument.Open(stream, false))
                {
                    paragraphs = word.MainDocumentPart.Document.Body.Descendants<W.Paragraph>().Select(p => new Paragraph()).ToList();
                }
                return paragraphs;
            }
        }

        /// <summary>
        /// Writes Content.Font into every run and each listed paragraph's Format into its spacing.
        /// Sizes are in points; the file takes half-points for font sizes and twentieths for spacing.
        /// </summary>
        public void Save()
        {
            using (FileStream stream = open(true))
            using (WordprocessingDocument word = WordprocessingDocument.Open(stream, true))
            {
                W.Body body = word.MainDocumentPart.Document.Body;
                Font font = Content.Font;
                foreach (W.Run run in body.Descendants<W.Run>())
                {
                    W.RunProperties rPr = run.RunProperties ?? (run.RunProperties = new W.RunProperties());
                    if (font.Size > 0)
                    {
                        string size = ((int)Math.Round(font.Size * 2)).ToString();
                        rPr.FontSize = new W.FontSize { Val = size };
                        rPr.FontSizeComplexScript = new W.FontSizeComplexScript { Val = size };
                    }
                    W.RunFonts fonts = rPr.RunFonts ?? (rPr.RunFonts = new W.RunFonts());
                    // A theme font would win over the named one, so it is dropped.
                    if (font.NameFarEast != null)
                    {
                        fonts.EastAsia = font.NameFarEast;
                        fonts.EastAsiaTheme = null;
                    }
                    if (font.NameAscii != null)
                    {
                        fonts.Ascii = font.NameAscii;
                        fonts.AsciiTheme = null;
                    }
                    if (font.NameOther != null)
                    {
                        fonts.HighAnsi = font.NameOther;
                        fonts.HighAnsiTheme = null;
                    }
                }
                List<W.Paragraph> ps = body.Descendants<W.Paragraph>().ToList();
                for (int i = 0; i < ps.Count && i < paragraphs.Count; i++)
                {
                    ParagraphFormat f = paragraphs[i].Format;
                    W.ParagraphProperties pPr = ps[i].ParagraphProperties ?? (ps[i].ParagraphProperties = new W.ParagraphProperties());
                    W.SpacingBetweenLines spacing = new W.SpacingBetweenLines
                    {
                        Before = twips(f.SpaceBefore),
                        BeforeAutoSpacing = f.SpaceBeforeAuto != 0,
                        After = twips(f.SpaceAfter),
                        AfterAutoSpacing = f.SpaceAfterAuto != 0
                    };
                    if (f.LineSpacingRule == WdLineSpacing.wdLineSpaceExactly && f.LineSpacing > 0)
                    {
                        spacing.Line = twips(f.LineSpacing);
                        spacing.LineRule = W.LineSpacingRuleValues.Exact;
                    }
                    pPr.SpacingBetweenLines = spacing;
                }
                word.MainDocumentPart.Document.Save();
            }
        }

        /// <summary>The document is no longer open; the file is not held.</summary>
        public void Close()
        {
            documents.list.Remove(this);
        }

        /// <summary>
        /// Counts from the saved file's text. Characters leave out spaces and breaks; paragraphs are
        /// those with text. Pages are estimated on A4 with 2.54 cm top and bottom and 3.17 cm side
        /// margins, at the 14 pt font and the exact 24 pt line spacing that AchievementControl sets:
        /// 29 Chinese characters a line (a Latin character or digit takes half), 29 lines a page,
        /// every paragraph starting a new line.
        /// </summary>
        public int ComputeStatistics(WdStatistic Statistic)
        {
            List<string> texts;
            using (FileStream stream = open(false))
            using (WordprocessingDocument word = WordprocessingDocument.Open(stream, false))
            {
                texts = word.MainDocumentPart.Document.Body.Descendants<W.Paragraph>()
                    .Select(p => string.Concat(p.Descendants<W.Text>().Select(t => t.Text))).ToList();
            }
            switch (Statistic)
            {
                case WdStatistic.wdStatisticCharacters:
                    return texts.Sum(t => t.Count(c => !char.IsWhiteSpace(c)));
                case WdStatistic.wdStatisticParagraphs:
                    return texts.Count(t => t.Trim().Length > 0);
                default:
                    int lines = texts.Sum(t => Math.Max(1, (int)Math.Ceiling(t.Sum(c => c < 0x1100 ? 0.5 : 1.0) / 29)));
                    return Math.Max(1, (lines + 28) / 29);
            }
        }

        /// <summary>Opens the file so that a stream the program still holds on it does not block.</summary>
        FileStream open(bool write)
        {
            return new FileStream(FullName, FileMode.Open, write ? FileAccess.ReadWrite : FileAccess.Read, FileShare.ReadWrite);
        }

        static string twips(float points)
        {
            return ((int)Math.Round(points * 20)).ToString();
        }
    }

    public class Range
    {
        internal Range()
        {
            Font = new Font();
        }

        public Font Font { get; private set; }
    }

    public class Font
    {
        public float Size { get; set; }
        public string NameFarEast { get; set; }
        public string NameAscii { get; set; }
        public string NameOther { get; set; }
    }

    public class Paragraph
    {
        internal Paragraph()
        {
            Format = new ParagraphFormat();
        }

        public ParagraphFormat Format { get; private set; }
    }

    public class ParagraphFormat
    {
        public WdLineSpacing LineSpacingRule { get; set; }
        public float LineSpacing { get; set; }
        public int SpaceBeforeAuto { get; set; }
        public float SpaceBefore { get; set; }
        public int SpaceAfterAuto { get; set; }
        public float SpaceAfter { get; set; }
    }
}
