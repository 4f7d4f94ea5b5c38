// A plain stand-in for Word's COM interop (Microsoft.Office.Interop.Word): the document is edited in
// the program Windows associates with its file, and closing that program closes the document.
using System.Collections.Generic;
using System.Diagnostics;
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

        /// <summary>Raised, on the thread that opened the document, when its program exits.</summary>
        public event DocumentBeforeCloseEventHandler DocumentBeforeClose;

        /// <summary>Forgets the open documents; their programs are left to the user.</summary>
        public void Quit()
        {
            Documents.list.Clear();
        }

        /// <summary>
        /// Shows the file in its program and raises DocumentBeforeClose when that program exits.
        /// A null process (the file handed to a program already running) cannot be watched.
        /// </summary>
        internal void show(Document doc)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            Process process = Process.Start(new ProcessStartInfo(doc.FullName) { UseShellExecute = true });
            if (process == null)
            {
                return;
            }
            process.Exited += (s, e) =>
            {
                if (context != null)
                {
                    context.Post(o => closing(doc), null);
                }
                else
                {
                    closing(doc);
                }
            };
            process.EnableRaisingEvents = true;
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
