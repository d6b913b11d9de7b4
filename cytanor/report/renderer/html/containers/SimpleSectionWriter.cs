using cytanor.report.renderer.doc;
using cytanor.report.renderer.html.tree;
using cytanor.shared.utils;

namespace cytanor.report.renderer.html.containers {

    /// <summary>
    /// A column that renders its sections one below the other.
    /// </summary>
    public class SimpleSectionWriter : global::java.lang.Object, IHtmlNestedContainer {
        /// <summary>
        /// The html writer.
        /// </summary>
        private readonly HtmlRenderContext writer;
        /// <summary>
        /// The y position of this column in twip resolution
        /// </summary>
        private int areaPosition;
        /// <summary>
        /// The byte output of this column
        /// </summary>
        private readonly MemoryStream output;

        /// <summary>
        /// Creates a column.
        /// </summary>
        /// <param name="writer">writer HTML writer to use</param>
        /// <param name="offset">offset the y start position of the column in twip resolution.</param>
        /// <param name="output">output the ouput of this column for rendering.</param>
        internal SimpleSectionWriter(HtmlRenderContext writer, int offset, MemoryStream output) : base() {
            // The output stream is shared with the caller, so everything this column writes lands
            // directly in the enclosing output.
            this.writer = writer;
            this.output = output;
            areaPosition = offset;
        }

        /// <summary>
        /// close this column and write the rest of not rendered ouput.
        /// </summary>
        public virtual bool IsVisible() {
            // Despite its name, this closes the current div with a clearing element and always
            // returns false.
            output.writeASCII("<div class=\"clear\"></div>");
            HtmlDocumentWriter.WriteNewLine(output);
            output.writeASCII("</div>");
            HtmlDocumentWriter.WriteNewLine(output);
            return false;
        }

        /// <summary>
        /// Returns the y position of this column
        /// </summary>
        /// <returns>the position</returns>
        public virtual int GetY() {
            return areaPosition;
        }

        /// <summary>
        /// Adds a section to this column.
        /// </summary>
        /// <param name="x">the x position of the section</param>
        /// <param name="y">the y position of the section</param>
        /// <param name="width">the x width of the section</param>
        /// <param name="height">the y height of the section</param>
        /// <param name="border">border border size or -1 if no border exist</param>
        /// <param name="renderNow">if <code>true</code> render now</param>
        public virtual void AppendSection(int x, int y, int width, int height, int border, bool renderNow) {
            HtmlDocumentWriter.Log("simpleSectionappender", "startAppendSection");
            // Pending output of the writer is flushed first so the new section's markup follows it
            // in order.
            this.writer.WritePending(output);
            // A gap larger than 15 twip is filled with an empty borderless section of the gap's
            // height, then closed, so the next section starts at the right y. Example: position
            // 100 and y 200 give a 100 twip filler from 100.
            if (y - this.areaPosition > 15) {
                // The recursive call passes y equal to areaPosition, so the gap test fails inside
                // it and it never recurses again.
                this.AppendSection(x, this.areaPosition, width, y - this.areaPosition, -1, renderNow);
                IsVisible();
                this.areaPosition = y;
            }
            if (renderNow) {
                // Immediate sections get their own buffered area with no border; the border is
                // only applied by AppendSection.
                HtmlRenderContext.CellSpec area = new HtmlRenderContext.CellSpec(x, y, width, height, -1, null, this.output, this.writer.IsContinuous());
                BufferedSectionWriter area1 = new BufferedSectionWriter(area, this.writer, this.areaPosition, true, this.output, new MemoryStream(), true);
                this.writer.GetSectionState().GetContainer().SetInnerContainer(area1);
                area1.AppendSection(x, y, width, height, border, renderNow);
                this.areaPosition = y + height;
                return;
            }
            if (this.writer.GetSectionState().GetNode() == null && this.writer.HasOpenGroups()) {
                this.writer.CloseGroups(output, false);
            }
            HtmlRenderContext.CellSpec area2 = new HtmlRenderContext.CellSpec(x, y, width, height, border, null, this.output, this.writer.IsContinuous());
            int sectionOffset = 0;
            if (this.writer.GetSectionState().GetContainer() is ContainerWriter) {
                sectionOffset = x;
            }
            area2.WriteStart(this.writer, sectionOffset);
            // The column's next free position is the bottom of this section, used by the gap check
            // of the following call.
            this.areaPosition = y + height;
            this.writer.SetSectionOpen(true);
            this.writer.GetSectionState().SetOffsetY(0);
            return;
        }

        /// <summary>
        /// Returns a copy of this column.
        /// </summary>
        /// <returns>the copy</returns>
        public virtual IHtmlNestedContainer GetParent() {
            // Returns a fresh column at the same y with its own empty buffer, not the parent; no
            // content is shared.
            return new SimpleSectionWriter(this.writer, this.areaPosition, new MemoryStream());
        }

        /// <summary>
        /// Nothing to do.
        /// </summary>
        public virtual void Open() {
        }

        /// <summary>
        /// Adds an label
        /// </summary>
        /// <param name="x">the x position of the label</param>
        /// <param name="y">the y position of the label</param>
        /// <param name="width">the x width of the label</param>
        /// <param name="height">the y height of the label</param>
        /// <param name="box">the box style of the label</param>
        /// <param name="alt">the alternative text</param>
        /// <param name="link">not used</param>
        public virtual void WriteContent(int x, int y, int width, int height, BoxStyle box, string alt, HtmlRenderContext.CellStyle link) {
            this.writer.WriteElement(x, y, width, height, box, output, alt);
            return;
        }

        /// <summary>
        /// Returns the y position of this column.
        /// </summary>
        /// <returns>the position</returns>
        public virtual int GetIndex() {
            // The index of this column is its current y position.
            return GetY();
        }

        /// <summary>
        /// Adds a subsection (call-back method only) to this column.
        /// </summary>
        /// <param name="x">the x position of the subsection</param>
        /// <param name="y">the y position of the subsection</param>
        /// <param name="width">the x width of the subsection</param>
        /// <param name="height">the y height of the subsection</param>
        /// <param name="border">border the border width of the subsection</param>
        /// <param name="renderNow"><code>true</code> if children should be rendered immediately</param>
        /// <param name="column">the column index (not used)</param>
        /// <param name="position">the y offset of the subsection content</param>
        public virtual IHtmlNestedContainer Nest(int x, int y, int width, int height, int border, bool renderNow, int column, int position) {
            // Only immediate rendering gets a new nested area; otherwise children are written into
            // this column directly.
            if (renderNow) {
                HtmlRenderContext.CellSpec cellSpec = new HtmlRenderContext.CellSpec(x, y, width, height, -1, null, this.output, false);
                return new BufferedSectionWriter(cellSpec, this.writer, position, true, this.output, new MemoryStream(), true);
            }
            return this;
        }

        /// <summary>
        /// Closes the div and adds the sub section to this column.
        /// </summary>
        /// <param name="section">section the sub section</param>
        public virtual void AppendNode(LayoutNode section) {
            // The section argument is not used; only the current div is closed.
            this.writer.CloseGroups(output, false);
            output.writeASCII("</div>");
            return;
        }

        /// <summary>
        /// Closes this column and adds the inner div for the sub section to the column.
        /// This method is called when a sub section appears.
        /// </summary>
        public virtual void Flush() {
            // Closes two nested divs, the column and its inner section.
            output.writeASCII("</div></div>\n");
            return;
        }
    }
}
