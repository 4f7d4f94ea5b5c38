// Plain stand-in for the Aspose.Words document library: the node tree that src/ walks to insert
// one document into another. Each node is a thin wrapper over a DocumentFormat.OpenXml element
// and the Document that owns it. Only the members that src/ calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public enum NodeType { Section, Body, Paragraph, Table, Other }

    public enum ImportFormatMode { KeepSourceFormatting }

    public class Node
    {
        internal readonly OpenXmlElement Element;

        internal Node(OpenXmlElement element, Document document)
        {
            Element = element;
            Document = document;
        }

        public Document Document { get; private set; }

        public virtual NodeType NodeType
        {
            get { return Element is W.Paragraph ? NodeType.Paragraph : Element is W.Table ? NodeType.Table : NodeType.Other; }
        }

        public CompositeNode ParentNode
        {
            get { return Element.Parent == null ? null : Wrap(Element.Parent, Document); }
        }

        internal static CompositeNode Wrap(OpenXmlElement element, Document document)
        {
            if (element is W.Paragraph)
                return new Paragraph(element, document);
            if (element is W.Body)
                return new Body(element, document);
            return new CompositeNode(element, document);
        }
    }

    public class BookmarkStart : Node
    {
        internal BookmarkStart(OpenXmlElement element, Document document) : base(element, document) { }
    }

    /// <summary>A node with child nodes. Property elements (w:pPr, w:sectPr, w:tblGrid ...) are not nodes.</summary>
    public class CompositeNode : Node, IEnumerable<Node>
    {
        internal CompositeNode(OpenXmlElement element, Document document) : base(element, document) { }

        public bool HasChildNodes { get { return this.Any(); } }

        public Node InsertBefore(Node newChild, Node refChild)
        {
            Element.InsertBefore(newChild.Element, refChild.Element);
            return newChild;
        }

        public Node InsertAfter(Node newChild, Node refChild)
        {
            Element.InsertAfter(newChild.Element, refChild.Element);
            return newChild;
        }

        public IEnumerator<Node> GetEnumerator()
        {
            return Element.ChildElements
                .Where(e => !e.LocalName.EndsWith("Pr") && !(e is W.TableGrid))
                .Select(e => (Node)Wrap(e, Document))
                .ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Section : CompositeNode
    {
        internal Section(Document document) : base(document.BodyElement, document) { }

        public override NodeType NodeType { get { return NodeType.Section; } }

        public Body Body { get { return new Body(Element, Document); } }
    }

    public class Body : CompositeNode
    {
        internal Body(OpenXmlElement element, Document document) : base(element, document) { }

        public override NodeType NodeType { get { return NodeType.Body; } }

        /// <summary>The paragraphs directly in the body (not those in tables).</summary>
        public ParagraphCollection Paragraphs
        {
            get { return new ParagraphCollection(Element.Elements<W.Paragraph>().Select(p => new Paragraph(p, Document)).ToList()); }
        }
    }

    public class Paragraph : CompositeNode
    {
        internal Paragraph(OpenXmlElement element, Document document) : base(element, document) { }

        /// <summary>True for the last paragraph of the body (the stand-in's one section).</summary>
        public bool IsEndOfSection
        {
            get { return Element.Parent is W.Body && Element.Parent.Elements<W.Paragraph>().LastOrDefault() == Element; }
        }

        /// <summary>The paragraph's text followed by the paragraph break "\r".</summary>
        public string GetText()
        {
            return TextOf(Element) + "\r";
        }

        // Text of w:t elements; w:tab as a tab, w:br and w:cr as "\n".
        internal static string TextOf(OpenXmlElement paragraph)
        {
            return string.Concat(paragraph.Descendants().Select(e =>
                e is W.Text ? e.InnerText : e is W.TabChar ? "\t" : e is W.Break || e is W.CarriageReturn ? "\n" : ""));
        }
    }

    public class ParagraphCollection
    {
        private readonly List<Paragraph> items;
        internal ParagraphCollection(List<Paragraph> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public Paragraph this[int index] { get { return items[index]; } }
    }

    /// <summary>
    /// Copies nodes of one document for another: the element is cloned, and the parts and links
    /// it refers to by relationship id (pictures, hyperlinks) are copied into the destination.
    /// Styles are not copied: the copy keeps its own direct formatting.
    /// </summary>
    public class NodeImporter
    {
        private readonly Document src, dst;

        public NodeImporter(Document srcDoc, Document dstDoc, ImportFormatMode importFormatMode)
        {
            src = srcDoc;
            dst = dstDoc;
        }

        public Node ImportNode(Node srcNode, bool isImportChildren)
        {
            var copy = srcNode.Element.CloneNode(isImportChildren);
            var from = src.Package.MainDocumentPart;
            var to = dst.Package.MainDocumentPart;
            foreach (var e in new[] { copy }.Concat(copy.Descendants()))
                foreach (var a in e.GetAttributes().Where(a => a.NamespaceUri == "http://schemas.openxmlformats.org/officeDocument/2006/relationships"))
                {
                    string id = null;
                    var part = from.Parts.Where(p => p.RelationshipId == a.Value).Select(p => p.OpenXmlPart).FirstOrDefault();
                    var link = from.HyperlinkRelationships.FirstOrDefault(h => h.Id == a.Value);
                    if (part != null)
                        id = to.GetIdOfPart(to.AddPart(part));
                    else if (link != null)
                        id = to.AddHyperlinkRelationship(link.Uri, link.IsExternal).Id;
                    if (id != null)
                        e.SetAttribute(new OpenXmlAttribute(a.Prefix, a.LocalName, a.NamespaceUri, id));
                }
            return Node.Wrap(copy, dst);
        }
    }
}
