// A plain stand-in for Word's COM interop (Microsoft.Office.Interop.Word): the document is edited in
// the program Windows associates with its file. The close is told from the file: about once a second
// it is tried for writing; once it has been seen held (the editor keeps an open document from being
// written) and can be written again, the document counts as closed. A handle that shares writing,
// as the caller's own reading handle does, does not count as held.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Microsoft.Office.Interop.Word
{
    public delegate void DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);

    public class Application
    {
        public Application()
        {
            Documents = new Documents(this);
        }

        public Documents Documents { get; private set; }

        public bool Visible { get; set; }

        /// <summary>Raised, on the thread that opened the document, when its file is freed by the editor.</summary>
        public event DocumentBeforeCloseEventHandler DocumentBeforeClose;

        /// <summary>Forgets the open documents; their programs are left to the user.</summary>
        public void Quit()
        {
            Documents.list.Clear();
        }

        /// <summary>The watch of each shown document, kept here so that it is not collected.</summary>
        readonly Dictionary<Document, Timer> watches = new Dictionary<Document, Timer>();

        /// <summary>
        /// Shows the file in its program and, on the caller's context, raises DocumentBeforeClose
        /// once the file has been held by that program and is free again.
        /// </summary>
        internal void show(Document doc)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            Process.Start(new ProcessStartInfo(doc.FullName) { UseShellExecute = true });
            bool seenHeld = false;
            SendOrPostCallback check = o =>
            {
                if (!watches.ContainsKey(doc))
                {
                    return;
                }
                if (!Documents.list.Contains(doc) || (seenHeld && !held(doc.FullName)))
                {
                    watches[doc].Dispose();
                    watches.Remove(doc);
                    closing(doc);
                }
                else
                {
                    seenHeld = seenHeld || held(doc.FullName);
                }
            };
            watches[doc] = new Timer(o =>
            {
                if (context != null)
                {
                    context.Post(check, null);
                }
                else
                {
                    lock (watches)
                    {
                        check(null);
                    }
                }
            }, null, 1000, 1000);
        }

        /// <summary>True while another program keeps the file from being written.</summary>
        static bool held(string path)
        {
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
                {
                }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        /// <summary>
        /// A handler that sets cancel keeps the document open, so it is shown again for the user to
        /// go on editing; otherwise it is closed.
        /// </summary>
        void closing(Document doc)
        {
            if (!Documents.list.Contains(doc))
            {
                return;
            }
            bool cancel = false;
            if (DocumentBeforeClose != null)
            {
                DocumentBeforeClose(doc, ref cancel);
            }
            if (!cancel)
            {
                doc.Close();
            }
            else if (Documents.list.Contains(doc))
            {
                show(doc);
            }
        }
    }

    public class Documents
    {
        readonly Application app;
        internal readonly List<Document> list = new List<Document>();

        internal Documents(Application app)
        {
            this.app = app;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public Document Open(string FileName)
        {
            Document doc = new Document(this, FileName);
            list.Add(doc);
            app.show(doc);
            return doc;
        }
    }
}
