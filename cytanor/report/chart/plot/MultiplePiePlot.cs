/*
 * Draws several pies under one MultiplePieStyle fixed at construction. Pie and standard datasets
 * share one BaseDataset field, and updateReferences runs after each is stored. ReadDataset builds
 * a dataset from an XML element and routes it by its runtime type. DefaultStyle is filled by the
 * static constructor and read by the parameterless constructor and DEFAULT_MULTIPLE_STYLE.
 */
using java.lang;
using org.w3c.dom;
using System.Runtime.Serialization;

namespace cytanor.report.chart.plot
{
    [System.Serializable]
    public class MultiplePiePlot : cytanor.report.chart.plot.PiePlot
    {
        /// <summary>
        /// Shared by every instance built without an explicit style.
        /// </summary>
        internal static cytanor.report.chart.plot.MultiplePieStyle DefaultStyle;
        private cytanor.report.chart.plot.MultiplePieStyle style;
        private cytanor.report.chart.dataset.BaseDataset dataset;

        public static void ResetDefaults()
        {
        }

        /// <summary>
        /// A null argument throws before the field changes, so the previous dataset stays.
        /// </summary>
        public virtual void setDataset(cytanor.report.chart.dataset.StandardDataset dataset)
        {
            if (dataset == null)
                throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("dataset");
            this.dataset = dataset;
            this.dataset.updateReferences();
        }

        public override cytanor.report.chart.dataset.BaseDataset getDataset() => this.dataset;

        /// <summary>
        /// A null style throws here, including a null DefaultStyle passed by the parameterless
        /// constructor.
        /// </summary>
        public MultiplePiePlot(cytanor.report.chart.plot.MultiplePieStyle style)
        {
            if (style == null)
                throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
            this.style = style;
        }

        public override void setDataset(cytanor.report.chart.dataset.PieDataset dataset)
        {
            if (dataset == null)
                throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("dataset");
            this.dataset = dataset;
            this.dataset.updateReferences();
        }

        public MultiplePiePlot()
          : this(DefaultStyle)
        {
        }

        public override cytanor.report.chart.plot.ChartStyle getStyle() => this.style;

        /// <summary>
        /// Always throws, so this method never replaces the style set at construction.
        /// </summary>
        public override void setStyle(cytanor.report.chart.plot.PieStyle style)
        {
            throw new IllegalStateException("This chart style supports only one MultiplePieStyle");
        }

        protected internal override void ReadDataset(org.w3c.dom.Element e, cytanor.report.Chart2 chart)
        {
            cytanor.report.chart.dataset.BaseDataset baseDataset = cytanor.report.chart.dataset.DatasetHelper.ReadDataset(e, chart);
            // A null result fails this test and goes to the StandardDataset overload, which throws
            // a null-argument exception. Any other non-pie type fails the cast.
            if (baseDataset is cytanor.report.chart.dataset.PieDataset)
                this.setDataset((cytanor.report.chart.dataset.PieDataset) baseDataset);
            else
                this.setDataset((cytanor.report.chart.dataset.StandardDataset) baseDataset);
        }

        /// <summary>
        /// Runs before any instance is created, so the parameterless constructor reads DefaultStyle
        /// only after this assignment.
        /// </summary>
        static MultiplePiePlot()
        {
            PiePlot.Initialize();
            DefaultStyle = cytanor.report.chart.plot.MultiplePieStyle.Pie3DMultipleInstance;
        }

        protected MultiplePiePlot(
          SerializationInfo info,
          StreamingContext context)
          : base(info, context)
        {
        }

        public static cytanor.report.chart.plot.MultiplePieStyle DEFAULT_MULTIPLE_STYLE
        {
            get => MultiplePiePlot.DefaultStyle;
        }
    }
}
