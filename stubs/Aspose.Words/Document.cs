// Plain stand-in for the Aspose.Words document library (Document, saving, mail merge regions,
// bookmarks). Only the members that src/ calls. It hands on to DocumentFormat.OpenXml: every
// document is read and written as .docx content, whatever its file name; PDF output and page
// counts come from PdfLayout.cs (PDFsharp).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public enum SaveFormat { Docx, Pdf }

    public class Document
    {
        internal readonly WordprocessingDocument Package;

        /// <summary>Loads the .docx file into memory, so the file is not kept open.</summary>
        public Document(string path)
        {
            var stream = new MemoryStream();
            var bytes = File.ReadAllBytes(path);
            stream.Write(bytes, 0, bytes.Length);
            Package = WordprocessingDocument.Open(stream, true);
        }

        internal W.Body BodyElement { get { return Package.MainDocumentPart.Document.Body; } }

        public MailMerge MailMerge { get { return new MailMerge(this); } }
        public Range Range { get { return new Range(this); } }

        /// <summary>The stand-in treats the whole body as one section.</summary>
        public Section FirstSection { get { return new Section(this); } }
        public IEnumerable<Section> Sections { get { return new[] { FirstSection }; } }

        /// <summary>Pages of the text layout that Save(path, SaveFormat.Pdf) writes.</summary>
        public int PageCount { get { return PdfLayout.Pages(this).Count; } }

        public void Save(string path)
        {
            Save(path, SaveFormat.Docx);
        }

        public void Save(string path, SaveFormat format)
        {
            if (format == SaveFormat.Pdf)
            {
                PdfLayout.Save(this, path);
                return;
            }
            Package.MainDocumentPart.Document.Save();
            using (var file = File.Create(path))
            using (Package.Clone(file)) { }
        }
    }

    public class Range
    {
        private readonly Document doc;
        internal Range(Document doc) { this.doc = doc; }
        public BookmarkCollection Bookmarks { get { return new BookmarkCollection(doc); } }
    }

    public class BookmarkCollection
    {
        private readonly Document doc;
        internal BookmarkCollection(Document doc) { this.doc = doc; }

        /// <summary>The bookmark (w:bookmarkStart) of that name, or null if there is none.</summary>
        public Bookmark this[string name]
        {
            get
            {
                var start = Find(doc, name);
                return start == null ? null : new Bookmark(new BookmarkStart(start, doc));
            }
        }

        internal static W.BookmarkStart Find(Document doc, string name)
        {
            return doc.BodyElement.Descendants<W.BookmarkStart>().FirstOrDefault(b => b.Name == name);
        }
    }

    public class Bookmark
    {
        internal Bookmark(BookmarkStart start) { BookmarkStart = start; }
        public BookmarkStart BookmarkStart { get; private set; }
    }

    /// <summary>
    /// Merge regions in table rows. A region is the table row (w:tr) holding the merge field
    /// TableStart:name through the row holding TableEnd:name (often the same row). Merge fields
    /// are w:fldSimple elements or complex fields (fldChar begin, instrText, separate, end) whose
    /// runs lie in one paragraph.
    /// </summary>
    public class MailMerge
    {
        private readonly Document doc;
        internal MailMerge(Document doc) { this.doc = doc; }

        public void ExecuteWithRegions(DataTable table)
        {
            while (true)
            {
                var fields = Field.All(doc.BodyElement);
                var start = fields.FirstOrDefault(f => Same(f.Name, "TableStart:" + table.TableName));
                if (start == null)
                    return;
                var end = fields.SkipWhile(f => f != start).FirstOrDefault(f => Same(f.Name, "TableEnd:" + table.TableName));

                OpenXmlElement first = Block(start.First);
                OpenXmlElement last = end == null ? first : Block(end.First);
                var rows = new List<OpenXmlElement> { first };
                for (var e = first; e != last && last.Parent == first.Parent && e.NextSibling() != null; )
                    rows.Add(e = e.NextSibling());

                foreach (DataRow dataRow in table.Rows)
                    foreach (var row in rows)
                    {
                        var copy = row.CloneNode(true);
                        foreach (var f in Field.All(copy))
                        {
                            if (f.Name.StartsWith("TableStart:", StringComparison.OrdinalIgnoreCase) || f.Name.StartsWith("TableEnd:", StringComparison.OrdinalIgnoreCase))
                                f.Replace(null);
                            else if (table.Columns.Contains(f.Name))
                                f.Replace(dataRow[f.Name] == DBNull.Value ? "" : dataRow[f.Name].ToString());
                        }
                        first.InsertBeforeSelf(copy);
                    }

                var owner = first.Parent;
                foreach (var row in rows)
                    row.Remove();
                // A table left with no row is not valid .docx, so it goes too.
                if (owner is W.Table && !owner.Elements<W.TableRow>().Any())
                    owner.Remove();
            }
        }

        // The table row holding the field, or its paragraph when it is not in a table.
        private static OpenXmlElement Block(OpenXmlElement e)
        {
            return (OpenXmlElement)e.Ancestors<W.TableRow>().FirstOrDefault() ?? e.Ancestors<W.Paragraph>().First();
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>A MERGEFIELD: its name and the sibling elements from First to Last that make it.</summary>
    internal class Field
    {
        public string Name;
        public OpenXmlElement First, Last;

        public static List<Field> All(OpenXmlElement root)
        {
            var list = new List<Field>();
            foreach (var simple in root.Descendants<W.SimpleField>())
                list.Add(new Field { Name = NameOf(simple.Instruction), First = simple, Last = simple });

            foreach (var begin in root.Descendants<W.FieldChar>().Where(c => c.FieldCharType == W.FieldCharValues.Begin).Select(c => c.Parent).ToList())
            {
                string code = "";
                OpenXmlElement e = begin.NextSibling();
                for (bool separated = false; e != null; e = e.NextSibling())
                {
                    var fc = e.Descendants<W.FieldChar>().FirstOrDefault();
                    if (fc != null && fc.FieldCharType == W.FieldCharValues.End)
                        break;
                    if (fc != null && fc.FieldCharType == W.FieldCharValues.Separate)
                        separated = true;
                    if (!separated)
                        code += string.Concat(e.Descendants<W.FieldCode>().Select(t => t.Text));
                }
                if (e != null)
                    list.Add(new Field { Name = NameOf(code), First = begin, Last = e });
            }
            list.RemoveAll(f => f.Name == null);
            return list;
        }

        // " MERGEFIELD  Name  \* MERGEFORMAT " gives Name; any other field gives null.
        private static string NameOf(string instruction)
        {
            var words = (instruction ?? "").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2 || !string.Equals(words[0], "MERGEFIELD", StringComparison.OrdinalIgnoreCase))
                return null;
            return words[1].Trim('"');
        }

        /// <summary>Replaces the field by a run of the value (formatted as the field's first run), or removes it for null.</summary>
        public void Replace(string value)
        {
            if (value != null)
            {
                var format = First.Descendants<W.RunProperties>().FirstOrDefault();
                var run = new W.Run();
                if (format != null)
                    run.Append(format.CloneNode(true));
                run.Append(new W.Text(value) { Space = SpaceProcessingModeValues.Preserve });
                First.InsertBeforeSelf(run);
            }
            for (var e = First; e != null; )
            {
                var next = e == Last ? null : e.NextSibling();
                e.Remove();
                e = next;
            }
        }
    }
}
