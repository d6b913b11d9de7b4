using cytanor.shared.utils;

namespace cytanor.report.renderer.html.containers
{
    /// <summary>
    /// A block of columns of a multi column layout. The columns are rendered as cells of a single table row.
    /// Blocks are chained for repeating pages.
    /// </summary>
    public class LayoutBlock : global::java.lang.Object
    {
        /// <summary>
        /// The columns containing the content of the page/section.
        /// </summary>
        private ContainerWriter[] columns;
        /// <summary>
        /// The enxt multi columns for repeating pages.
        /// </summary>
        private LayoutBlock next;
        /// <summary>
        /// If true this block has already been rendered.
        /// </summary>
        private bool isCreated;
        /// <summary>
        /// The (current) maximum height of the columns.
        /// </summary>
        private int lineHeight;
        /// <summary>
        /// The html writer.
        /// </summary>
        private HtmlRenderContext writer;
        /// <summary>
        /// The widths of the columns in twip.
        /// </summary>
        private int[] positions;
        /// <summary>
        /// The html output of this block.
        /// </summary>
        private MemoryStream output;
        /// <summary>
        /// The page area that receives the output of this block or <code>null</code>.
        /// </summary>
        private BufferedSectionWriter container;
        /// <summary>
        /// The page size for page break handling.
        /// </summary>
        private int pageHeight;

        /// <summary>
        /// Creates a column layout with all columns added.
        /// </summary>
        /// <param name="container">the page area that receives the output or <code>null</code></param>
        /// <param name="columns">the columns of the layout</param>
        /// <param name="widths">the widths in twip of the columns</param>
        /// <param name="pageHeight">the page height in twip</param>
        /// <param name="lineHeight">the start height of the block</param>
        public LayoutBlock(BufferedSectionWriter container, ContainerWriter[] columns, int[] widths, int pageHeight, int lineHeight)
        {
            // The block buffers its own table markup; it reaches a page area only when Render
            // runs, or the layout stream when Close runs for a block without a page area.
            this.output = new MemoryStream();
            this.container = container;
            this.columns = columns;
            this.positions = widths;
            // The start height is a floor: Render only raises lineHeight above it, so GetMaxHeight
            // never reports less than the y position the block was opened at.
            this.lineHeight = lineHeight;
            this.pageHeight = pageHeight;
        }

        /// <summary>
        /// Returns the column with the given index.
        /// </summary>
        /// <param name="index">the index of the column</param>
        /// <returns>the column</returns>
        public virtual ContainerWriter GetColumn(int index)
        {
            // No bounds check; an index outside the column array throws, so callers pass a column
            // index taken from the owning layout.
            return this.columns[index];
        }

        /// <summary>
        /// Returns the next block for repeating pages or null if not defined.
        /// </summary>
        /// <returns>the next block</returns>
        public virtual LayoutBlock GetNext()
        {
            return next;
        }

        /// <summary>
        /// Sets the next block for repeating pages.
        /// </summary>
        /// <param name="next">the next block</param>
        public virtual void SetNext(LayoutBlock next)
        {
            // Setting next replaces any existing successor, so chained blocks past this one are
            // dropped from MultiColumnLayout.Close and GetDepth.
            this.next = next;
        }

        /// <summary>
        /// Renders the columns as a table row. This is done only once.
        /// </summary>
        public virtual void Render()
        {
            // Render may be called from several places in a chain walk; the flag makes the table
            // and the append to the page area happen once, so output is never duplicated.
            if (!this.isCreated)
            {
                this.isCreated = true;
                // A single zero line width is passed for the one row this table ever has.
                int[] lineWidths = { 0 };
                HtmlTableWriter table = new HtmlTableWriter(this.writer, this.output, this.positions, lineWidths, null, false, null, null, this.pageHeight);
                table.StartRow();
                for (int j = 0; j < this.columns.Length; j++)
                {
                    if (this.columns[j] != null)
                    {
                        // Each column is opened before its buffer is read so pending inner content
                        // is flushed into the buffer that becomes the cell.
                        this.columns[j].Open();
                        table.WriteCellContent(this.columns[j].GetBuffer());
                    }
                }
                table.EndRow();
                table.EndTable();
                // With a page area the table goes into that area's content and the area is opened;
                // without one the output stays here until WriteTo copies it.
                if (this.container != null)
                {
                    this.container.AppendBuffer(this.output);
                    this.container.Open();
                }
                // Heights are taken after rendering so they include content flushed by Open; this
                // loop, unlike the one above, does not skip null columns.
                for (int k = 0; k < this.columns.Length; k++)
                {
                    int num = this.columns[k].GetContentHeight();
                    if (num > this.lineHeight)
                    {
                        this.lineHeight = num;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the maximum height of all columns.
        /// </summary>
        /// <returns>the maximum height</returns>
        internal virtual int GetMaxHeight()
        {
            return lineHeight;
        }

        /// <summary>
        /// Appends the output of this block to ms.
        /// </summary>
        /// <param name="ms">the target stream</param>
        internal virtual void WriteTo(MemoryStream ms)
        {
            // The block's own buffer is copied, not moved, so its output stays available after the
            // write.
            this.output.writeTo(ms);
            return;
        }

        /// <summary>
        /// Returns the page area that receives the output of this block or null.
        /// </summary>
        /// <returns>the page area</returns>
        internal virtual BufferedSectionWriter GetParentWriter()
        {
            return container;
        }

        /// <summary>
        /// Sets the maximum height of the columns.
        /// </summary>
        /// <param name="height">the height</param>
        public virtual void SetMaxHeight(int height)
        {
            // Overwrites rather than raising the height; a later Render still only raises it.
            lineHeight = height;
        }
    }
}
