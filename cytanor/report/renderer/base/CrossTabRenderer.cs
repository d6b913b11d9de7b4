namespace cytanor.report.renderer.@base
{
    using System;
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;

    /// <summary>
    /// Renderer for {@link cytanor.report.CrossTab} Object.
    /// </summary>
    [Signature("Lcom/solrivik/report/renderer/base/ElementRenderer<Lcom/solrivik/report/CrossTab;>;")]
    [SourceFile("SourceFile")]
    public class CrossTabRenderer : ElementRenderer
    {
        /// <summary>
        /// The cross table model, created lazily by GetCrossTabModel and dropped when the output is
        /// cleared.
        /// </summary>
        private global::cytanor.report.crosstab.CrossTabRowSource ctdc;

        private global::cytanor.report.renderer.crosstab.CrossTabTableBuilder ctout;

        private bool isFillContentRight;

        private bool isFillContentDown;

        /// <summary>
        /// The column index.
        /// </summary>
        private int colcount;

        /// <summary>
        /// The row index.
        /// </summary>
        private int rowcount;

        private bool insideRunningTotalOrGroupCondition;

        /// <returns> the crosstab output </returns>
        [LineNumberTable(52)]
        public virtual global::cytanor.report.renderer.crosstab.CrossTabTableBuilder GetCrossTabCellRenderer()
        {
            return ctout;
        }

        /// <returns> if the rows should be kept together </returns>
        [LineNumberTable(89)]
        public virtual bool IsKeepRowsTogether()
        {
            // The keep-rows flag is stored in this field, and the keep-columns flag in the one
            // below.
            return isFillContentRight;
        }

        /// <returns> if the columns should be kept together </returns>
        [LineNumberTable(105)]
        public virtual bool IsKeepColumnsTogether()
        {
            return isFillContentDown;
        }

        /// <summary>
        /// Sets the render output. Clearing the output also clears the cross table model.
        /// </summary>
        /// <param name="y"> the render output </param>
        [LineNumberTable(new byte[] { 159, 127, 66, 104, 132, 136 })]
        public virtual void SetCrossTabCellRenderer(global::cytanor.report.renderer.crosstab.CrossTabTableBuilder y)
        {
            ctout = y;
            if (y == null)
            {
                // A new model is created on the next GetCrossTabModel call, so output and model
                // are cleared together.
                ctdc = null;
            }
        }

        /// <summary>
        /// Sets the flag for keeping the rows together </summary>
        /// <param name="y"></param>
        [LineNumberTable(new byte[] { 159, 118, 97, 67, 104 })]
        public virtual void SetKeepRowsTogether(bool y)
        {
            isFillContentRight = y;
        }

        /// <summary>
        /// Sets the flag for keeping the columns together
        /// </summary>
        /// <param name="y"></param>
        [LineNumberTable(new byte[] { 159, 114, 97, 67, 104 })]
        public virtual void SetKeepColumnsTogether(bool y)
        {
            isFillContentDown = y;
        }

        /// <returns> the column index </returns>
        [LineNumberTable(129)]
        public virtual int GetColumnIndex()
        {
            return colcount;
        }

        /// <param name="y"> the column index to set </param>
        [LineNumberTable(new byte[] { 159, 112, 98, 104 })]
        public virtual void SetColumnIndex(int y)
        {
            colcount = y;
        }

        /// <returns> the row index </returns>
        [LineNumberTable(145)]
        public virtual int GetRowIndex()
        {
            return rowcount;
        }

        /// <param name="y"> the row index to set </param>
        [LineNumberTable(new byte[] { 159, 108, 98, 104 })]
        public virtual void SetRowIndex(int y)
        {
            rowcount = y;
        }

        /// <summary>
        /// Returns the model of the current cross table, created on first use.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 133, 162, 105, 104, 103, 159, 4 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual global::cytanor.report.crosstab.CrossTabRowSource GetCrossTabModel()
        {
            // Created only once per renderer; any later call returns this model until
            // SetCrossTabCellRenderer(null) clears it.
            if (ctdc == null)
            {
                global::cytanor.report.crosstab.CrossTabAccessor y =
                    new global::cytanor.report.crosstab.CrossTabAccessor(this);
                RenderSession z = RenderSession.getCurrent();
                // Statics are set up before the first model is built.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::cytanor.report.crosstab.CrossTabRowSource).TypeHandle);
                ctdc = new global::cytanor.report.crosstab.CrossTabRowSource(z.getRendererBase(),
                    y, (CrossTab)GetElement());
            }
            return ctdc;
        }

        [LineNumberTable(new byte[] { 159, 135, 130, 107, 114 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CrossTabRenderer(SectionRenderer y, CrossTab ct)
            : base(y, ct)
        {
            // The result of IsMainReport is fixed here for the whole life of this renderer.
            insideRunningTotalOrGroupCondition = global::cytanor.report.ReportRuntimeSupport.GetElementHolder(ct).IsMainReport();
        }

        [LineNumberTable(new byte[] { 159, 124, 66, 103, 105, 136, 169, 104, 136 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void reset()
        {
            base.reset();
            if (ctout != null)
            {
                // Clearing through the setter also drops the model.
                SetCrossTabCellRenderer(null);
            }
            if (!insideRunningTotalOrGroupCondition)
            {
                // The keep-together flags are cleared only when the holder is not the main report;
                // otherwise they carry over between resets.
                isFillContentDown = (isFillContentRight = false);
            }
        }
    }
}
