using cytanor.report.renderer.doc;
using cytanor.report.renderer.html.tree;
using cytanor.shared.utils;

namespace cytanor.report.renderer.html.containers {

    /// <summary>
    /// A not closed div container containing child containers or content (recursive!).
    /// </summary>
    public class BufferedSectionWriter : global::java.lang.Object, IHtmlNestedContainer {

        /// <summary>
        /// The childs output stream of this area.
        /// </summary>
        private readonly MemoryStream content;
        /// <summary>
        /// The output stream of this area.
        /// </summary>
        private readonly MemoryStream outputStream;
        /// <summary>
        /// The position and size of the area, <code>null</code> after it has been rendered.
        /// </summary>
        private HtmlRenderContext.CellSpec areaPosition;
        /// <summary>
        /// The html writer.
        /// </summary>
        private readonly HtmlRenderContext writer;
        /// <summary>
        /// The content height.
        /// </summary>
        private int height;
        /// <summary>
        /// The offset of child sections.
        /// </summary>
        private readonly int offset;
        /// <summary>
        /// The last used container.
        /// </summary>
        private readonly IHtmlContainer lastUsedContainer;
        /// <summary>
        /// The x position (copied from area location).
        /// </summary>
        private readonly int left;
        /// <summary>
        /// The y position (copied from area location).
        /// </summary>
        private readonly int top;
        /// <summary>
        /// Se to true to render after adding content (used for free areas only).
        /// </summary>
        private readonly bool renderNow;

        /// <summary>
        /// Creates a new area.
        /// </summary>
        /// <param name="areaPosition">the position</param>
        /// <param name="writer">wrtier the html writer.</param>
        /// <param name="offset">the offset of child sections of this area</param>
        /// <param name="linked"><code>true</code> if this area renders its position now</param>
        /// <param name="output">the output stream of the area (not the content of the area)</param>
        /// <param name="content">the output stream with the content of this area</param>
        /// <param name="renderNow"><code>true</code> to render after adding content</param>
        public BufferedSectionWriter(HtmlRenderContext.CellSpec areaPosition, HtmlRenderContext writer, int offset, bool linked, MemoryStream output, MemoryStream content, bool renderNow) : base() {
            this.areaPosition = areaPosition;
            // Left and top are copied now because areaPosition is set to null once the area is
            // rendered.
            this.left = areaPosition.getX();
            this.top = areaPosition.getY();
            this.offset = offset;
            this.writer = writer;
            this.lastUsedContainer = writer.GetSectionState().GetContainer();
            if (linked) {
                // A linked area writes its opening markup immediately at offset 0.
                areaPosition.WriteStart(writer, 0);
            }
            // height is an absolute bottom: top plus the area's own height. Example: top 500 and
            // height 200 give 700.
            this.height = this.top + areaPosition.GetHeight();
            this.outputStream = output;
            this.content = content;
            this.renderNow = renderNow;
        }

        /// <summary>
        /// Closes this area and renders all content to streams.
        /// </summary>
        public virtual void Open() {
            // The writer flushes pending content into this area's buffer before it is moved to the
            // output.
            this.writer.WriteContent(content, true, false);
            if (renderNow) {
                content.writeTo(outputStream);
                // The content buffer is reset so a second Open does not copy it twice.
                content.reset();
                // The area's closing is written once; clearing areaPosition prevents a second
                // close and makes GetPageNode return null afterwards.
                if (areaPosition != null) {
                    areaPosition.WriteEnd(outputStream);
                    areaPosition = null;
                }
            }
        }

        /// <summary>
        /// Appends ms to this.content.
        /// </summary>
        /// <param name="ms"></param>
        public virtual void AppendBuffer(MemoryStream ms) {
            ms.writeTo(content);
            return;
        }

        /// <summary>
        /// Adds a section to this area.
        /// </summary>
        /// <param name="x">the x position of the section</param>
        /// <param name="y">the y position of the section</param>
        /// <param name="width">the x width of the section</param>
        /// <param name="areaHeight">the y height of the section</param>
        /// <param name="border">border the border size or -1</param>
        /// <param name="renderNow">if <code>true</code> render now</param>
        public virtual void AppendSection(int x, int y, int width, int areaHeight, int border, bool renderNow) {
            // A section starting above the current bottom overlaps this area and is added inside
            // it, with coordinates relative to the area's left and top.
            if (y < this.height) {
                // append area to this area since y position is on overlapping area
                this.writer.WritePending(outputStream);
                // The bottom only grows. Example: height 700 and a section at 650 with height 100
                // move it to 750.
                if (y + areaHeight > this.height) {
                    this.height = y + areaHeight;
                }
                int offsetY = y - this.top;
                this.writer.OpenSectionDiv(x - this.left, offsetY, width, areaHeight, border);
                this.writer.WritePending(content);
                if (this.writer.HasOpenGroups()) {
                    this.writer.CloseGroups(content, true);
                    this.writer.SetGroupBounds(offsetY, width, offsetY + areaHeight);
                    offsetY = this.writer.ToGroupOffset(offsetY);
                }
                this.writer.GetSectionState().SetOffsetY(offsetY);
                return;
            }
            // A section below the area closes this area and continues in a new simple column at
            // the child offset.
            if (this.writer.GetSectionState().GetContainer() is ContainerWriter) {
                this.Open();
            }
            this.writer.GetSectionState().SetOffsetY(0);
            SimpleSectionWriter source = new SimpleSectionWriter(writer, offset, outputStream);
            this.lastUsedContainer.SetInnerContainer(source);
            source.AppendSection(x, y, width, areaHeight, border, renderNow);
        }

        /// <summary>
        /// Returns the content and layout of this area.
        /// </summary>
        /// <returns>the contents</returns>
        internal virtual HtmlRenderContext.CellSpec GetPageNode() {
            return areaPosition;
        }

        public virtual bool IsVisible() {
            writer.WritePending(outputStream);
            writer.CloseFrame();
            this.writer.GetSectionState().SetOffsetY(0);
            return false;
        }

        public virtual IHtmlNestedContainer GetParent() {
            // The copy shares the position object but gets new empty streams and never writes its
            // opening.
            return new BufferedSectionWriter(areaPosition, writer, offset, false, new MemoryStream(), new MemoryStream(), renderNow);
        }

        /// <summary>
        /// Add a label to this area.
        /// </summary>
        /// <param name="x">the x position of the label</param>
        /// <param name="y">the y position of the label</param>
        /// <param name="width">the x width of the label</param>
        /// <param name="height">the y height of the label</param>
        /// <param name="box">the box style of the label</param>
        /// <param name="alt">the alternative text</param>
        /// <param name="link">not used</param>
        public virtual void WriteContent(int x, int y, int width, int height, BoxStyle box, string alt, HtmlRenderContext.CellStyle link) {
            this.writer.WriteElement(x, y, width, height, box, content, alt);
        }

        /// <summary>
        /// Returns the last height.
        /// </summary>
        /// <returns>the height</returns>
        public virtual int GetIndex() {
            return this.height;
        }

        /// <summary>
        /// Adds a child area to this area.
        /// </summary>
        /// <param name="x">the x position of the areas content div container</param>
        /// <param name="y">the y position of the areas content div container</param>
        /// <param name="width">the x width of the areas content div container</param>
        /// <param name="areaHeight">the y height of the areas content div container</param>
        /// <param name="border">border the border width of the areas content div container</param>
        /// <param name="renderNow">if <code>true</code> render now</param>
        /// <param name="column">the index of the column of a multi column layout</param>
        /// <param name="position">the start y offset of the areas content</param>
        public virtual IHtmlNestedContainer Nest(int x, int y, int width, int areaHeight, int border, bool renderNow, int column, int position) {
            // A child overlapping this area stays in it; the area's bottom grows to cover it and
            // no new area is made.
            if (y < this.height) {
                if (y + areaHeight > this.height) {
                    this.height = y + areaHeight;
                }
                return this;
            }

            ContainerWriter multiColumnObjectAdder = null;
            // The start offset of a new area is the bottom before the child is placed.
            int start = this.height;
            IHtmlContainer t = this.writer.GetSectionState().GetContainer();
            MemoryStream memoryStream = this.outputStream;
            if (t is MultiColumnLayout) {
                MultiColumnLayout multilayout = (MultiColumnLayout)t;
                LayoutBlock next = multilayout.GetLayout(column);
                // A block with a page area is full once rendered into it, so the column overflows
                // into the next block, which is created when missing.
                if (next.GetParentWriter() != null) {
                    LayoutBlock t1 = next.GetNext();
                    if (t1 == null) {
                        int max = next.GetMaxHeight();
                        ContainerWriter c = next.GetColumn(column);
                        int cHeight = c.GetContentHeight();
                        // The block's height is raised to the column's content so following
                        // content and the new block start below it.
                        if (cHeight > max) {
                            next.SetMaxHeight(cHeight);
                        }
                        // The new block has no page area, so Close writes it to the layout stream
                        // directly.
                        t1 = multilayout.BuildLayout(null, cHeight);
                        next.SetNext(t1);
                    }
                    multiColumnObjectAdder = t1.GetColumn(column);
                    // Only this column's slot advances; other columns stay in their current block.
                    multilayout.SetLayout(t1, column);
                    multilayout.SetCurrentColumn(multiColumnObjectAdder);
                }
                if (multiColumnObjectAdder != null) {
                    // The new area writes into the overflow column's buffer instead of this area's
                    // output.
                    memoryStream = multiColumnObjectAdder.GetBuffer();
                }
            }
            if (renderNow) {
                // This area is closed before the child begins, since the child lies below it.
                this.Open();
                int size = -1;
                HtmlRenderContext.CellSpec area = new HtmlRenderContext.CellSpec(x, y, width, areaHeight, size, null, memoryStream, this.writer.IsContinuous());
                BufferedSectionWriter nextArea = new BufferedSectionWriter(area, this.writer, start, true, memoryStream, new MemoryStream(), true);
                if (multiColumnObjectAdder != null) {
                    multiColumnObjectAdder.SetInnerContainer(nextArea);
                }
                return nextArea;
            }
            this.Open();
            // ignore child area since we dont know the area (could be multi column area as well). we do 
            // not use this child, so we need to replace this object with a new layout that is not a 
            // non closed div container as this.
            return new SimpleSectionWriter(this.writer, this.height, memoryStream);
        }

        /// <summary>
        /// Closes the div of a sub section.
        /// </summary>
        /// <param name="section">the sub section</param>
        public virtual void AppendNode(LayoutNode section) {
            // The section argument is not used; only the current div is closed.
            this.writer.CloseGroups(content, false);
            content.writeASCII("</div>");
        }

        public virtual void Flush() {
            // Closes two nested divs, the sub section and its inner div.
            content.writeASCII("</div></div>\n");
        }
    }
}
