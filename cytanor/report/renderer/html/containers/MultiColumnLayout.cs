using cytanor.report.renderer.html.tree;
using cytanor.shared.utils;

namespace cytanor.report.renderer.html.containers {

    /// <summary>
    /// This class is used for the page layout, meaning all formatting rules for a single page.
    /// Since a section/area may have an individual page layout, the sections need this definition
    /// and only this for rendering.
    /// The columns each have their own container.
    /// </summary>
    public class MultiColumnLayout : global::java.lang.Object, IHtmlContainer {
        /// <summary>
        /// The x start positions of all columns in resolution twip.
        /// </summary>
        private readonly int[] positions;
        /// <summary>
        /// The enxt multi columns for repeating pages.
        /// </summary>
        private readonly LayoutBlock[] next;
        /// <summary>
        /// The html writer.
        /// </summary>
        private readonly HtmlRenderContext htmlWriter;
        /// <summary>
        /// The first column block of this layout.
        /// </summary>
        private LayoutBlock container;
        /// <summary>
        /// The columns containing the content of the page/section.
        /// </summary>
        private readonly ContainerWriter[] columns;
        /// <summary>
        /// The last used column.
        /// </summary>
        private ContainerWriter lastColumnUsed;
        /// <summary>
        /// The html output of this layout.
        /// </summary>
        private readonly MemoryStream stream;
        /// <summary>
        /// The page size for page break handling in free columns since we need to know the exact position of each object
        /// to check for page breaks.
        /// </summary>
        private readonly int pageHeight;

        /// <summary>
        /// Creates the column block for a specific page area. This creates
        /// the columns with configuration as provided by the layout definition.
        /// </summary>
        /// <param name="page">the page area or <code>null</code></param>
        /// <param name="hOffset">the y start position of the columns.</param>
        /// <returns>the column block with all columns.</returns>
        internal virtual LayoutBlock BuildLayout(BufferedSectionWriter page, int hOffset) {
            // positions holds one more entry than there are columns (the end of the last), so n
            // positions give n minus 1 columns.
            ContainerWriter[] layoutColumns = new ContainerWriter[positions.Length - 1];
            // widths has two spare trailing entries that stay 0. Example: positions {0,3000,6000}
            // give widths {3000,3000,0,0}.
            int[] widths = new int[positions.Length + 1];

            for (int i = 0; i < positions.Length - 1; i++) {
                widths[i] = positions[i + 1] - positions[i];
            }

            for (int i = 0; i < positions.Length - 1; i++) {
                // Every column starts at the same y offset hOffset with its own buffer.
                layoutColumns[i] = new ColumnSegment(htmlWriter, hOffset, new MemoryStream(), i);
                if (page != null) {
                    // With a page area, each column writes through an area built on the page
                    // node's stream, with the column buffer as its content, so column output joins
                    // the page.
                    MemoryStream memoryStream = page.GetPageNode().GetStream();
                    BufferedSectionWriter area = new BufferedSectionWriter(page.GetPageNode(), htmlWriter, hOffset, false, memoryStream, layoutColumns[i].GetBuffer(), false);
                    layoutColumns[i].SetInnerContainer(area);
                }
            }
            // The block's start height is hOffset, so its height never reports less than where it
            // began.
            return new LayoutBlock(page, layoutColumns, widths, pageHeight, hOffset);
        }

        /// <summary>
        /// Returns the column number or -1 if no valid column exists.
        /// </summary>
        private int FindColumnIndex(int x) {
            // Only exact matches on a column start count; an x inside a column is not found.
            for (int j = 0; j < positions.Length; j++) {
                if (positions[j] == x) {
                    return j;
                }
            }
            return -1;
        }

        /// <summary>
        /// Creates a page layout.
        /// </summary>
        /// <param name="iarr">the x start position for each column and the end of the last column</param>
        /// <param name="hOffset">the y start position of the layout (usually the section position).</param>
        /// <param name="writer">writer HTML writer to use</param>
        /// <param name="stream">the output of the layout</param>
        public MultiColumnLayout(int[] iarr, int hOffset, HtmlRenderContext writer, MemoryStream stream) : base() {
            this.positions = iarr;
            this.htmlWriter = writer;
            this.stream = stream;
            // The first position doubles as the page height.
            this.pageHeight = iarr[0];
            // A single entry defines no columns, leaving next null; SetBounds then throws on
            // access.
            if (iarr.Length > 1) {
                this.next = new LayoutBlock[iarr.Length - 1];
                HtmlRenderContext.CellStyle style = writer.GetSectionState();
                IHtmlContainer current = style.GetContainer();
                // Columns can only be built when the current container is a single column;
                // otherwise only a warning is logged and next stays all null, so SetBounds throws
                // later.
                if (current is ContainerWriter) {
                    IHtmlNestedContainer inner = ((ContainerWriter)current).GetOrCreateInner();
                    BufferedSectionWriter page = null;
                    if (inner is BufferedSectionWriter) {
                        page = (BufferedSectionWriter)inner;
                    }
                    this.container = BuildLayout(page, hOffset);
                    this.columns = new ContainerWriter[iarr.Length - 1];
                    for (int i = 0; i < iarr.Length - 1; i++) {
                        this.columns[i] = this.container.GetColumn(i);
                        // All column slots start pointing at the same first block; Nest later
                        // moves single slots to following blocks independently.
                        this.next[i] = this.container;
                    }
                } else {
                    BaseUtils.warning("Layout preceeding the multi column layout is not a single column layout");
                }
            }
        }

        /// <summary>
        /// Adds a new area to the column that starts at the x position.
        /// </summary>
        /// <param name="x">x div content position</param>
        /// <param name="y">y div content position</param>
        /// <param name="width">x width of the content</param>
        /// <param name="height">y heigt of the content</param>
        /// <param name="border">border the width of the border</param>
        /// <param name="renderNow">if <code>true</code> render now.</param>
        public virtual void SetBounds(int x, int y, int width, int height, int border, bool renderNow) {
            int columnIndex = FindColumnIndex(x);
            // The last position marks the end of the last column, so an x matching it has no
            // column and is rejected like an unknown x.
            if (columnIndex == -1 || columnIndex >= positions.Length - 1) {
                throw new global::java.lang.IllegalArgumentException("column position " + x + " has not been found");
            }
            // Content wider than its column is clipped to the column width.
            int columnWidth = positions[columnIndex + 1] - positions[columnIndex];
            if (width > columnWidth) {
                width = columnWidth;
            }
            LayoutBlock block = next[columnIndex];
            if (block == null) {
                throw new global::java.lang.IllegalArgumentException("multi column area is not defined");
            }
            lastColumnUsed = block.GetColumn(columnIndex);
            lastColumnUsed.SetBounds(x, y, width, height, border, renderNow);
            // The column's current y moves to the bottom of the new content so the next nested
            // area starts below it.
            lastColumnUsed.SetCurrentY(y + height);
        }

        /// <summary>
        /// Closes all column blocks of this layout.
        /// </summary>
        public virtual void Close() {
            // Every block in the chain is rendered; blocks without a page area are written here,
            // the others already went to their area in Render.
            LayoutBlock layout = this.container;
            int max = 0;
            while (layout != null) {
                layout.Render();
                if (layout.GetParentWriter() == null) {
                    layout.WriteTo(stream);
                }
                int layoutMax = layout.GetMaxHeight();
                if (layoutMax > max) {
                    max = layoutMax;
                }
                layout = layout.GetNext();
            }
            // The tallest block becomes the height following content starts below.
            htmlWriter.GetSectionState().SetHeight(max);
            this.htmlWriter.WritePending(stream);
            return;
        }

        /// <summary>
        /// Sets a copy of the container as inner container of all columns.
        /// </summary>
        public virtual void SetInnerContainer(IHtmlNestedContainer om) {
            for (int i = 0; i < columns.Length; i++) {
                // Each column gets its own copy from GetParent, so columns do not share one
                // container.
                columns[i].SetInnerContainer(om.GetParent());
            }
        }

        /// <summary>
        /// Opens all columns.
        /// </summary>
        public virtual void Open() {
            for (int i = 0; i < columns.Length; i++) {
                columns[i].Open();
            }
        }

        /// <summary>
        /// Returns the next multi column layout definition stored at the position {@code i} ar {@code nul} if not defined.
        /// </summary>
        /// <param name="i">the index</param>
        /// <returns>the next multi column layout definition</returns>
        public virtual LayoutBlock GetLayout(int i) {
            return next[i];
        }

        /// <summary>
        /// Sets the next multi column layout definition at the position {@code i}.
        /// <br>
        /// <b>Warning:</b> Not thread safe!
        /// </summary>
        /// <param name="block">the layout definition</param>
        /// <param name="i">the index</param>
        public virtual void SetLayout(LayoutBlock block, int i) {
            // Each column index can advance to a later block independently, letting columns
            // overflow at different times.
            this.next[i] = block;
        }

        /// <summary>
        /// Adds another object to the last used column.
        /// </summary>
        public virtual void AppendNode(LayoutNode node) {
            // The node is not passed on; only the last used column closes its current div.
            this.lastColumnUsed.AppendNode(null);
        }

        /// <summary>
        /// Sets the current column.
        /// </summary>
        /// <param name="col">the column</param>
        public virtual void SetCurrentColumn(ContainerWriter col) {
            this.lastColumnUsed = col;
        }

        /// <summary>
        /// Gets the maximum height of all column blocks of this layout.
        /// </summary>
        /// <returns>the maximum height</returns>
        public virtual int GetDepth() {
            // Walks the whole chain without rendering; unlike Close it writes nothing.
            LayoutBlock layout = this.container;
            int max = 0;
            while (layout != null) {
                int layoutMax = layout.GetMaxHeight();
                if (layoutMax > max) {
                    max = layoutMax;
                }
                layout = layout.GetNext();
            }
            return max;
        }

        ///<summary>
        ///Gets the last used column.
        ///</summary>
        ///<returns>the column or null</returns>
        public virtual ContainerWriter GetChildren() {
            return lastColumnUsed;
        }
    }
}
