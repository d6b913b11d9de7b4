/*
 * Represents one column of a multi-column layout; section bounds go to the base handling when no
 * inner container exists, otherwise to the inner container's Nest, tagged with this column's
 * index.
 */
using cytanor.shared.utils;

namespace cytanor.report.renderer.html.containers {

    /// <summary>
    /// A single column of a multi column layout.
    /// </summary>
    public class ColumnSegment : ContainerWriter {
        private readonly int columnIndex;

        public ColumnSegment(HtmlRenderContext writer, int offset, MemoryStream outputStream, int columnIndex) : base(writer, offset, outputStream) {
            this.columnIndex = columnIndex;
        }

        public override void SetBounds(int x, int y, int width, int height, int border, bool renderNow) {
            IHtmlNestedContainer objectAdder = this.GetOrCreateInner();
            if (objectAdder == null) {
                base.SetBounds(x, y, width, height, border, renderNow);
            } else {
                // Nest may return the same container or a new one, so the result replaces the
                // inner container before the section is appended to it.
                IHtmlNestedContainer area = objectAdder.Nest(x, y, width, height, border, renderNow, this.columnIndex, this.GetCurrentY());
                this.SetInnerContainer(area);
                area.AppendSection(x, y, width, height, border, renderNow);
            }
        }
    }
}
