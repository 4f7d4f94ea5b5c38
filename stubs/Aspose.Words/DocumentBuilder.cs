// Plain stand-in for the Aspose.Words document library: DocumentBuilder, writing text at
// bookmarks with a font and paragraph format. Only the members that src/ calls. It hands on to
// DocumentFormat.OpenXml: text goes in as w:r runs, new paragraphs as w:p.
using System;
using System.Linq;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public enum LineSpacingRule { Multiple }

    public enum ParagraphAlignment { Justify, Distributed }

    /// <summary>Run font set on the builder; unset values keep the formatting found at the cursor.</summary>
    public class Font
    {
        internal bool? italic;
        public string Name { get; set; }
        /// <summary>Size in points; 0 is unset.</summary>
        public double Size { get; set; }
        public bool Italic { get { return italic ?? false; } set { italic = value; } }
    }

    /// <summary>Paragraph format set on the builder (sizes in points); only the values set are applied.</summary>
    public class ParagraphFormat
    {
        internal LineSpacingRule? lineSpacingRule;
        internal double? lineSpacing, spaceBefore, spaceAfter, leftIndent;
        internal bool? spaceAfterAuto;
        internal ParagraphAlignment? alignment;

        public LineSpacingRule LineSpacingRule { get { return lineSpacingRule ?? LineSpacingRule.Multiple; } set { lineSpacingRule = value; } }
        /// <summary>With LineSpacingRule.Multiple, 12 points is single spacing.</summary>
        public double LineSpacing { get { return lineSpacing ?? 12; } set { lineSpacing = value; } }
        public ParagraphAlignment Alignment { get { return alignment ?? ParagraphAlignment.Justify; } set { alignment = value; } }
        public double SpaceBefore { get { return spaceBefore ?? 0; } set { spaceBefore = value; } }
        public double SpaceAfter { get { return spaceAfter ?? 0; } set { spaceAfter = value; } }
        public bool SpaceAfterAuto { get { return spaceAfterAuto ?? false; } set { spaceAfterAuto = value; } }
        public double LeftIndent { get { return leftIndent ?? 0; } set { leftIndent = value; } }

        // Puts the values that were set into the paragraph's w:pPr.
        internal void ApplyTo(W.Paragraph p)
        {
            if (lineSpacing == null && spaceBefore == null && spaceAfter == null && spaceAfterAuto == null && leftIndent == null && alignment == null)
                return;
            var pPr = p.ParagraphProperties ?? (p.ParagraphProperties = new W.ParagraphProperties());
            var spacing = pPr.SpacingBetweenLines ?? (pPr.SpacingBetweenLines = new W.SpacingBetweenLines());
            if (lineSpacing != null)
            {
                // Multiple: w:line in 240ths of a line, i.e. points / 12 * 240.
                spacing.Line = Twips(lineSpacing.Value);
                spacing.LineRule = W.LineSpacingRuleValues.Auto;
            }
            if (spaceBefore != null)
                spacing.Before = Twips(spaceBefore.Value);
            if (spaceAfter != null)
                spacing.After = Twips(spaceAfter.Value);
            if (spaceAfterAuto != null)
                spacing.AfterAutoSpacing = spaceAfterAuto.Value;
            if (leftIndent != null)
                (pPr.Indentation ?? (pPr.Indentation = new W.Indentation())).Left = Twips(leftIndent.Value);
            if (alignment != null)
                pPr.Justification = new W.Justification { Val = alignment == ParagraphAlignment.Justify ? W.JustificationValues.Both : W.JustificationValues.Distribute };
        }

        private static string Twips(double points)
        {
            return ((int)Math.Round(points * 20)).ToString();
        }
    }

    public class DocumentBuilder
    {
        private readonly Document doc;
        // The cursor: new runs go into paragraph, after element "after" (at its start when null).
        private W.Paragraph paragraph;
        private OpenXmlElement after;
        // Run formatting found at the cursor, the base for what is written.
        private W.RunProperties cursorFormat;

        public DocumentBuilder(Document doc)
        {
            this.doc = doc;
            paragraph = doc.BodyElement.Descendants<W.Paragraph>().FirstOrDefault() ?? doc.BodyElement.PrependChild(new W.Paragraph());
            Font = new Font();
            ParagraphFormat = new ParagraphFormat();
        }

        public Font Font { get; private set; }
        public ParagraphFormat ParagraphFormat { get; private set; }

        /// <summary>
        /// Moves to the start of the bookmark; the font there (of the run before it, else after it,
        /// else of the paragraph mark) becomes the base font, and Font is reset. False, and no move, if there is no such bookmark.
        /// </summary>
        public bool MoveToBookmark(string bookmarkName)
        {
            var start = BookmarkCollection.Find(doc, bookmarkName);
            if (start == null)
                return false;
            if (start.Parent is W.Paragraph)
            {
                paragraph = (W.Paragraph)start.Parent;
                after = start;
            }
            else
            {
                // A bookmark outside a paragraph (e.g. around table cells) starts at the next paragraph.
                paragraph = start.ElementsAfter().Select(e => e as W.Paragraph ?? e.Descendants<W.Paragraph>().FirstOrDefault()).First(p => p != null);
                after = null;
            }
            var near = after == null ? paragraph.Elements<W.Run>().FirstOrDefault()
                : after.ElementsBefore().OfType<W.Run>().LastOrDefault() ?? after.ElementsAfter().OfType<W.Run>().FirstOrDefault();
            var mark = paragraph.ParagraphProperties?.ParagraphMarkRunProperties;
            cursorFormat = near != null ? near.RunProperties
                : mark == null ? null : new W.RunProperties(mark.ChildElements.Select(c => c.CloneNode(true)));
            Font = new Font();
            return true;
        }

        /// <summary>Inserts the text as a run at the cursor, with the builder's font.</summary>
        public void Write(string text)
        {
            ParagraphFormat.ApplyTo(paragraph);
            var rPr = cursorFormat == null ? new W.RunProperties() : (W.RunProperties)cursorFormat.CloneNode(true);
            if (Font.Name != null)
                rPr.RunFonts = new W.RunFonts { Ascii = Font.Name, HighAnsi = Font.Name, EastAsia = Font.Name, ComplexScript = Font.Name };
            if (Font.Size > 0)
                rPr.FontSize = new W.FontSize { Val = ((int)Math.Round(Font.Size * 2)).ToString() };
            if (Font.italic != null)
                rPr.Italic = new W.Italic { Val = Font.italic.Value };
            var run = new W.Run(rPr, new W.Text(text) { Space = SpaceProcessingModeValues.Preserve });
            if (after == null)
            {
                var pPr = paragraph.ParagraphProperties;
                if (pPr == null)
                    paragraph.PrependChild(run);
                else
                    pPr.InsertAfterSelf(run);
            }
            else
                after.InsertAfterSelf(run);
            after = run;
        }

        /// <summary>
        /// Writes the text, then breaks the paragraph there: what followed the cursor moves into a
        /// new paragraph (same paragraph properties) after the current one, and the cursor goes to its start.
        /// </summary>
        public void Writeln(string text)
        {
            Write(text);
            var next = new W.Paragraph();
            if (paragraph.ParagraphProperties != null)
            {
                next.Append(paragraph.ParagraphProperties.CloneNode(true));
                // A section break stays with the last of the two paragraphs.
                paragraph.ParagraphProperties.SectionProperties?.Remove();
            }
            foreach (var rest in after.ElementsAfter().ToList())
            {
                rest.Remove();
                next.Append(rest);
            }
            paragraph.InsertAfterSelf(next);
            paragraph = next;
            after = null;
        }
    }
}
