/*
 * Writes a PDF document into a MemoryStream in stages that share one PdfContext, catalog and
 * object table. Setters store page bounds, page mode, metadata and encryption state. start builds
 * the catalog and page tree from them and creates the object table. WriteHeader, then WriteContent
 * for each page, then WriteObjects emit the bytes, and every written object's byte length is
 * recorded in the table. start must run before the write methods and GetAcroForm, since they use
 * the objectTable and catalog it assigns.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.renderer.pdf
{
    [SourceFile("SourceFile")]
    public class PdfDocumentWriter : global::java.lang.Object
    {
        /// <summary>
        /// Null until start assigns it. GetAcroForm attaches the form to it, and WriteObjects
        /// passes it to the trailer.
        /// </summary>
        private cytanor.report.renderer.pdf.model.DocumentCatalog catalog;

        private cytanor.report.renderer.pdf.model.ImageObject pageTree;

        /// <summary>
        /// Assigned last in start. Before that, WriteContent and WriteObjects throw
        /// NullReferenceException when they add entries.
        /// </summary>
        private cytanor.report.renderer.pdf.model.ContentObjectTable objectTable;

        private cytanor.report.renderer.pdf.model.PdfContext context;

        /// <summary>
        /// Set only through SetTitle and read only in start, so a SetTitle call after start does
        /// not reach the catalog.
        /// </summary>
        private string pageMode;

        /// <summary>
        /// Comes from SetEncryption, or start creates it from the current time when the renderer
        /// flag is set and no id exists yet. It can stay null and is passed to the trailer as is.
        /// </summary>
        private byte[] fileId;

        private PdfDocumentWriter.PageBounds pageBounds;

        private cytanor.report.renderer.doc.IDocumentProperties metaData;

        /// <summary>
        /// Created lazily by GetAcroForm on the first call. Later calls reuse it.
        /// </summary>
        private cytanor.report.renderer.pdf.model.SignatureField acroForm;

        public class PageBounds : global::java.lang.Object
        {
            [LineNumberTable(277)]
            public PageBounds()
            {
            }

            /// <summary>
            /// Each setter writes one private field and returns the value it was given. SetBounds
            /// ignores the returned values.
            /// </summary>
            [Modifiers(Modifiers.Synthetic | Modifiers.Static)]
            [LineNumberTable(277)]
            internal static int SetHeight(PdfDocumentWriter.PageBounds bounds, int value)
            {
                bounds.height = value;
                return value;
            }

            [Modifiers(Modifiers.Synthetic | Modifiers.Static)]
            [LineNumberTable(277)]
            internal static int SetOriginY(PdfDocumentWriter.PageBounds bounds, int value)
            {
                bounds.originY = value;
                return value;
            }

            [Modifiers(Modifiers.Synthetic | Modifiers.Static)]
            [LineNumberTable(277)]
            internal static int SetOriginX(PdfDocumentWriter.PageBounds bounds, int value)
            {
                bounds.originX = value;
                return value;
            }

            [Modifiers(Modifiers.Synthetic | Modifiers.Static)]
            [LineNumberTable(277)]
            internal static int SetWidth(PdfDocumentWriter.PageBounds bounds, int value)
            {
                bounds.width = value;
                return value;
            }

            [LineNumberTable(312)]
            public virtual int GetOriginY()
            {
                return originY;
            }

            [LineNumberTable(304)]
            public virtual int GetOriginX()
            {
                return originX;
            }

            [LineNumberTable(296)]
            public virtual int getHeight()
            {
                return height;
            }

            [LineNumberTable(288)]
            public virtual int getWidth()
            {
                return width;
            }

            private int width;

            private int height;

            private int originX;

            private int originY;
        }

        [LineNumberTable(new byte[] { 159, 129, 130, 233, 54, 236, 75, 109 })]
        public PdfDocumentWriter(cytanor.report.renderer.pdf.PdfFontOptions options)
        {
            // All four bounds start at zero until SetBounds runs.
            pageBounds = new PdfDocumentWriter.PageBounds();
            context = new cytanor.report.renderer.pdf.model.PdfContext(options);
        }

        [LineNumberTable(new byte[] { 159, 127, 162, 119, 125, 114, 146, 115, 114,
            120, 109, 109, 105, 209, 146 })]
        public virtual void start()
        {
            catalog = context.GetResources().CreatePdfName();
            // The page tree receives the PageBounds object itself, so SetBounds should run before
            // start.
            pageTree = context.GetResources().CreatePageTreeNode(pageBounds);
            catalog.SetPages(pageTree);
            catalog.SetPageMode(pageMode);
            // When the flag is set, the catalog also gets an output intent and XMP metadata built
            // from the current metaData. The file id is created here only if SetEncryption has not
            // supplied one.
            if (context.GetRenderer().GetFlagOne())
            {
                global::cytanor.report.renderer.pdf.model.OutputIntent.InitializeClass();
                global::cytanor.report.renderer.pdf.model.OutputIntent obj =
                    new global::cytanor.report.renderer.pdf.model.OutputIntent(context);
                global::cytanor.report.renderer.pdf.model.XmpMetadata.InitializeClass2();

                global::cytanor.report.renderer.pdf.model.XmpMetadata val = new global::cytanor.report.renderer.pdf.model.XmpMetadata(
                    context, metaData);

                catalog.SetOutputIntents(obj);
                catalog.SetMetadata(val);
                if (fileId == null)
                {
                    fileId = global::cytanor.report.renderer.pdf.sec.CryptoUtils.CreateFileId(
                        global::java.lang.System.currentTimeMillis());
                }
            }

            objectTable = new global::cytanor.report.renderer.pdf.model.ContentObjectTable(context);
        }

        [LineNumberTable(new byte[] { 159, 118, 98, 110, 111, 110, 142 })]
        public virtual void SetBounds(int width, int height, int originX, int originY)
        {
            // Only assigns fields. Nothing is checked, so negative or zero sizes pass through
            // unchanged.
            PdfDocumentWriter.PageBounds.SetHeight(pageBounds, height);
            PdfDocumentWriter.PageBounds.SetOriginY(pageBounds, originY);
            PdfDocumentWriter.PageBounds.SetOriginX(pageBounds, originX);
            PdfDocumentWriter.PageBounds.SetWidth(pageBounds, width);
        }

        [LineNumberTable(new byte[] { 159, 113, 130, 114, 124, 104, 105, 105, 122,
            99, 105 })]
        public virtual void WriteContent(cytanor.shared.utils.MemoryStream ms, int pageIndex, int pageCount)
        {
            // Holds the primary items queued since the previous call. The list is cleared at the
            // end so the next page does not write them again.
            global::java.util.List list = context.GetResources().GetPrimaryItems();

            global::java.util.Iterator iterator = list.iterator();
            while (iterator.hasNext())
            {
                cytanor.report.renderer.pdf.model.PdfObject pdfObject = (cytanor.report.renderer.pdf.model.PdfObject)iterator.next();

                // Records the stream size before writing. The entry length is the difference
                // afterwards: with 1000 bytes before and 1250 after, the entry gets 250.
                int num = ms.size();
                // Each object is told the page index and count before it is written.
                pdfObject.SetSignaturePage(pageIndex, pageCount);
                pdfObject.WriteIndirect(ms);
                objectTable.AddEntry(ms.size() - num, pdfObject.GetObjectNumber());
            }

            list.clear();
        }

        [LineNumberTable(new byte[] { 159, 109, 130, 108, 110 })]
        public virtual void WriteHeader(cytanor.shared.utils.MemoryStream ms)
        {
            // Writes the header bytes, then the binary marker bytes. No object table entry is
            // recorded for them.
            ms.write(cytanor.report.renderer.pdf.model.PdfSyntax.HeaderData);
            ms.write(cytanor.report.renderer.pdf.model.PdfSyntax.BinaryMarkerData);
        }

        [LineNumberTable(new byte[] { 159, 105, 66, 127, 12, 104, 105, 122, 131,
            204, 120, 179, 100, 110, 126, 244, 69, 141, 159, 15 })]
        public virtual void WriteObjects(cytanor.shared.utils.MemoryStream ms)
        {
            // Iterates the secondary items once. After the last one, control falls through to the
            // closing steps and leaves the loop with the break.
            global::java.util.Iterator iterator = context.GetResources().GetSecondaryItems().iterator();

            while (true)
            {
                if (iterator.hasNext())
                {
                    global::cytanor.report.renderer.pdf.model.PdfObject cdm = (cytanor.report.renderer.pdf.model.PdfObject)iterator.next();
                    int num = ms.size();
                    cdm.WriteIndirect(ms);
                    objectTable.AddEntry(ms.size() - num, cdm.GetObjectNumber());
                    continue;
                }

                // The offset table is written after the secondary objects and before the info and
                // encryption objects.
                objectTable.WriteOffsetTable();
                global::cytanor.report.renderer.pdf.model.DocumentInfo info = context.GetResources().CreateContentAnnotation(metaData);
                // The info object gets no table entry. The value its WriteIndirect returns goes to
                // AdvanceOffset instead.
                objectTable.AdvanceOffset(info.WriteIndirect(ms));
                cytanor.report.renderer.pdf.model.EncryptedObject obj2 = null;
                // An encryption object is written only when the context holds an encryptor.
                // Otherwise null is passed to the trailer.
                if (context.GetEncryption() != null)
                {
                    obj2 = context.GetResources().CreateEncryptedObject(context.GetEncryption());
                    objectTable.AdvanceOffset(obj2.WriteIndirect(ms));
                }

                objectTable.WriteSection(ms);
                // The trailer takes the info object, the optional encryption object, the catalog,
                // the table's total length and fileId, so it must come last.
                new cytanor.report.renderer.pdf.model.PdfTrailer(context, info, obj2, catalog, objectTable.GetTotalLength(), fileId).WriteTrailer(ms);
                break;
            }
        }

        [LineNumberTable(180)]
        public virtual cytanor.report.renderer.doc.IDocumentProperties GetMetaData()
        {
            return metaData;
        }

        [LineNumberTable(new byte[] { 159, 95, 66, 104 })]
        public virtual void setMetaData(cytanor.report.renderer.doc.IDocumentProperties metaData)
        {
            this.metaData = metaData;
        }

        [LineNumberTable(197)]
        public virtual PdfDocumentWriter.PageBounds GetPageBounds()
        {
            return pageBounds;
        }

        [LineNumberTable(new byte[] { 159, 91, 130, 141, 104 })]
        public virtual void SetEncryption(cytanor.report.renderer.pdf.sec.IPdfEncryptor encryptor, byte[] id)
        {
            // The encryptor goes into the shared context, and WriteObjects checks there whether to
            // emit an encryption object.
            context.SetEncryption(encryptor);
            // Replaces any existing id, even with null. If this runs before start and id is null,
            // start may still generate one.
            fileId = id;
        }

        [LineNumberTable(new byte[] { 159, 88, 66, 104 })]
        public virtual void SetTitle(string str)
        {
            // Despite the method name, the string becomes the catalog page mode when start runs.
            pageMode = str;
        }

        [LineNumberTable(224)]
        public virtual byte[] GetFileId()
        {
            return fileId;
        }

        [LineNumberTable(232)]
        public virtual cytanor.report.renderer.pdf.model.PdfContext GetDocumentModel()
        {
            return context;
        }

        [LineNumberTable(240)]
        public virtual cytanor.report.renderer.pdf.model.DocumentCatalog GetObjectWriter()
        {
            // Returns the catalog, which is null before start.
            return catalog;
        }

        [LineNumberTable(new byte[] { 159, 78, 66, 105, 119, 146 })]
        internal virtual cytanor.report.renderer.pdf.interactive.FieldGroup GetAcroForm()
        {
            // Needs catalog to be non-null, so it must follow start. Only the first call creates
            // the form and attaches it to the catalog.
            if (acroForm == null)
            {
                acroForm = context.GetResources().CreateSignatureField();
                catalog.SetAcroForm(acroForm);
            }

            return acroForm;
        }

        [LineNumberTable(268)]
        public virtual cytanor.report.renderer.pdf.model.ImageObject GetPageTree()
        {
            // Returns the node built in start from pageBounds, or null before start.
            return pageTree;
        }
    }
}
