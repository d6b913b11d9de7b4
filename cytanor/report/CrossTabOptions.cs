/*
 * Holds the display options of one cross tab: grid visibility, repeated row and column labels,
 * cell margins, text wrapping and summary orientation. Setters for the grid and the margins change
 * a field only when the value differs, then call the owning cross tab's change handler so the
 * affected layout direction is redone. Setters for label repetition and wrapping only store the
 * value. A change of summary orientation also makes the field elements in the body the same size
 * row by row and column by column. Instances are created inside the assembly for a given cross tab
 * and can be serialized through the IKVM serialization helpers.
 */
namespace cytanor.report {
    using System;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    
    
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    [global::IKVM.Attributes.Implements(new string[] {
            "java.io.Serializable"})]
    [Serializable()]
    public class CrossTabOptions : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable {
        
        // The owning cross tab, assigned only in the constructor. Each setter that redoes layout
        // reads its change handler, and setSummaryHorizontal also reads its body, rows and
        // columns.
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private global::cytanor.report.CrossTab crossTab;
        
        private bool showGrid;
        
        private bool repeatRowLabels;
        
        private bool repeatColumnLabels;
        
        // Horizontal cell margin. Changing it redoes only the horizontal layout.
        private int cellMarginsX;
        
        // Vertical cell margin. Changing it redoes only the vertical layout.
        private int cellMarginsY;
        
        private bool wrapEnabled;
        
        // Starts false. Changing it sets the sizes of field elements across the whole body, not
        // only a flag.
        private bool summaryHorizontal;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                159, 134, 66, 233, 50, 136, 104, 105, 137, 232, 
                73, 104})]
        internal CrossTabOptions(global::cytanor.report.CrossTab crossTab) {
            // Defaults are grid shown, column labels repeated, both margins 100 and wrapping on.
            // Row label repetition and horizontal summaries keep the field default of false.
            this.showGrid = true;
            this.repeatColumnLabels = true;
            this.cellMarginsX = 100;
            this.cellMarginsY = 100;
            this.wrapEnabled = true;
            this.crossTab = crossTab;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                159, 132, 161, 67, 106, 104, 113, 147})]
        public virtual void setShowGrid(bool showGrid) {
            CrossTabOptions _this = this;
            bool showGrid1 = default(bool);
            showGrid1 = showGrid;
            int num = default(int);
            int num1 = default(int);
            num = (showGrid1 ? 1 : 0);
            num1 = (_this.showGrid ? 1 : 0);
            // Setting the same value again notifies nothing. A real change notifies both handlers,
            // in the order horizontal then vertical.
            if ((num1 != num)) {
                _this.showGrid = (num != 0);
                _this.crossTab.GetChangeHandler().ApplyHorizontalLayout();
                _this.crossTab.GetChangeHandler().ApplyVerticalLayout();
            }
        }
        
        [global::IKVM.Attributes.LineNumberTable(59)]
        public virtual bool getShowGrid() {
            return this.showGrid;
        }
        
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                159, 125, 65, 67, 104})]
        public virtual void setRepeatRowLabels(bool repeatRowLabels) {
            CrossTabOptions _this = this;
            // Only stored. No layout handler is called, so the change is not applied to the layout
            // until something else triggers a layout pass.
            _this.repeatRowLabels = repeatRowLabels;
        }
        
        [global::IKVM.Attributes.LineNumberTable(77)]
        public virtual bool getRepeatRowLabels() {
            return this.repeatRowLabels;
        }
        
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                159, 121, 129, 67, 104})]
        public virtual void setRepeatColumnLabels(bool repeatColumnLabels) {
            CrossTabOptions _this = this;
            _this.repeatColumnLabels = repeatColumnLabels;
        }
        
        [global::IKVM.Attributes.LineNumberTable(95)]
        public virtual bool getRepeatColumnLabels() {
            return this.repeatColumnLabels;
        }
        
        [global::IKVM.Attributes.LineNumberTable(105)]
        public virtual int getCellMarginsX() {
            return this.cellMarginsX;
        }
        
        [global::IKVM.Attributes.LineNumberTable(115)]
        public virtual int getCellMarginsY() {
            return this.cellMarginsY;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                159, 111, 130, 106, 104, 147})]
        public virtual void setCellMarginsX(int cellMargins) {
            // For example, on a new instance setCellMarginsX(100) matches the default and triggers
            // nothing, while setCellMarginsX(80) stores 80 and calls only ApplyHorizontalLayout.
            CrossTabOptions _this = this;
            int cellMargins1 = default(int);
            cellMargins1 = cellMargins;
            if ((_this.cellMarginsX != cellMargins1)) {
                _this.cellMarginsX = cellMargins1;
                _this.crossTab.GetChangeHandler().ApplyHorizontalLayout();
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                159, 107, 66, 106, 104, 147})]
        public virtual void setCellMarginsY(int cellMargins) {
            // Mirrors setCellMarginsX but calls only ApplyVerticalLayout, because this margin
            // affects only the vertical direction.
            CrossTabOptions _this = this;
            int cellMargins1 = default(int);
            cellMargins1 = cellMargins;
            if ((_this.cellMarginsY != cellMargins1)) {
                _this.cellMarginsY = cellMargins1;
                _this.crossTab.GetChangeHandler().ApplyVerticalLayout();
            }
        }
        
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                159, 99, 65, 67, 104})]
        public virtual void setWrapEnabled(bool value) {
            CrossTabOptions _this = this;
            // Stored with no layout notification and no check for an unchanged value, unlike the
            // grid and margin setters.
            _this.wrapEnabled = value;
        }
        
        [global::IKVM.Attributes.LineNumberTable(183)]
        public virtual bool getWrapEnabled() {
            return this.wrapEnabled;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
                159, 94, 65, 67, 109, 104, 109, 127, 3, 119, 
                119, 109, 109, 109, 111, 108, 117, 245, 61, 9, 
                44, 236, 74, 113, 113, 109, 109, 109, 111, 108, 
                108, 236, 61, 9, 44, 236, 76})]
        public virtual void setSummaryHorizontal(bool summaryHorizontal) {
            // Changing the orientation makes every summary field in a row the same height and
            // every field in a column the same width. This only happens when the value actually
            // changes, the resizer is enabled and the body holds at least one cell.
            CrossTabOptions _this = this;
            bool summaryHorizontal1 = default(bool);
            summaryHorizontal1 = summaryHorizontal;
            int num = default(int);
            int num1 = default(int);
            num = (summaryHorizontal1 ? 1 : 0);
            num1 = (_this.summaryHorizontal ? 1 : 0);
            if ((num1 != num)) {
                _this.summaryHorizontal = (num != 0);
                global::cytanor.report.CrossTabBody body = default(global::cytanor.report.CrossTabBody);
                // The body is fetched whether or not the handler is enabled, so it must exist even
                // when no resizing follows.
                body = _this.crossTab.getBody();
                if ((_this.crossTab.GetChangeHandler().IsEnabled() && (body.getCellCount() > 0))) {
                    int[] columnWidths = default(int[]);
                    int[] rowHeights = default(int[]);
                    // One slot per column and per row of the cross tab. The loops below use these
                    // lengths as the bounds for getCell, so the body must have a cell for every
                    // row and column pair.
                    columnWidths = new int[_this.crossTab.getColumns().size()];
                    rowHeights = new int[_this.crossTab.getRows().size()];
                    // First pass: records the largest element width seen in each column and the
                    // largest height seen in each row. A cell with no field elements adds nothing,
                    // and a row or column with none stays at 0.
                    for (int i = default(int); (i < rowHeights.Length); i = (i + 1)) {
                        for (int j = default(int); (j < columnWidths.Length); j = (j + 1)) {
                            global::cytanor.report.CrossTabBodyCell cell = default(global::cytanor.report.CrossTabBodyCell);
                            cell = body.getCell(i, j);
                            for (int k = default(int); (k < cell.getFieldElementCount()); k = (k + 1)) {
                                global::cytanor.report.FieldElement element = default(global::cytanor.report.FieldElement);
                                element = cell.getFieldElement(k);
                                // For example, if column 1 holds elements 40 and 60 wide,
                                // columnWidths[1] becomes 60. Every element in that column later
                                // gets width 60.
                                columnWidths[j] = global::System.Math.Max((columnWidths[j]), element.getWidth());
                                rowHeights[i] = global::System.Math.Max((rowHeights[i]), element.getHeight());
                            }
                        }
                    }
                    // The sizes were measured before these calls, so the values written back below
                    // are the maxima taken before the layout handlers ran. Here vertical layout
                    // runs before horizontal, the reverse of setShowGrid.
                    _this.crossTab.GetChangeHandler().ApplyVerticalLayout();
                    _this.crossTab.GetChangeHandler().ApplyHorizontalLayout();
                    // Second pass: gives each element its column's largest width and its row's
                    // largest height. The cells of a row then share one height, and the cells of a
                    // column share one width.
                    for (int i1 = default(int); (i1 < rowHeights.Length); i1 = (i1 + 1)) {
                        for (int j1 = default(int); (j1 < columnWidths.Length); j1 = (j1 + 1)) {
                            global::cytanor.report.CrossTabBodyCell cell1 = default(global::cytanor.report.CrossTabBodyCell);
                            cell1 = body.getCell(i1, j1);
                            for (int k1 = default(int); (k1 < cell1.getFieldElementCount()); k1 = (k1 + 1)) {
                                global::cytanor.report.FieldElement element1 = default(global::cytanor.report.FieldElement);
                                element1 = cell1.getFieldElement(k1);
                                element1.setWidth(columnWidths[j1]);
                                element1.setHeight(rowHeights[i1]);
                            }
                        }
                    }
                }
            }
        }
        
        [global::IKVM.Attributes.LineNumberTable(230)]
        public virtual bool getSummaryHorizontal() {
            return this.summaryHorizontal;
        }
        
        // Wraps the instance in the Serializable interface value so it can be passed where that
        // Java interface type is expected.
        [global::IKVM.Attributes.HideFromJava()]
        public static implicit operator global::java.io.Serializable(CrossTabOptions o) {
            global::java.io.Serializable serializable;
            serializable.__ref__ = o;
            return serializable;
        }
        
        [global::IKVM.Attributes.HideFromJava()]
        [global::System.Security.SecurityCritical()]
        protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
            // Hands field writing to the IKVM serialization helper, so .NET serialization stores
            // the fields the way Java serialization would.
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }
        
        void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
            // The explicit interface method forwards to the protected virtual one, so a subclass
            // can override serialization.
            this.GetObjectData(info, context);
        }
        
        [global::IKVM.Attributes.HideFromJava()]
        protected CrossTabOptions(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
            // Deserialization constructor. The IKVM helper restores the fields from info,
            // including the crossTab reference, instead of using the defaults set by the normal
            // constructor.
            global::ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
