/*
 * Models a category axis whose tick labels either fit automatically or are placed by a fixed
 * rotation angle, width ratio and line limit, and which can show only every nth label, set
 * directly or by formula. The constructor turns gridlines off and fills the label settings from
 * static defaults set once in the static constructor. BuildProperties writes a TickLabelAdjusting
 * element only when auto-fit is off, and readProperties treats that element's presence as turning
 * auto-fit off, so the flag is carried by the element rather than an attribute. The nth-label
 * formula is released on replacement and exposed through getReferencedObjects.
 */
namespace cytanor.report.chart.axis
{
    using cytanor.report;
    using cytanor.report.chart;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class GroupAxis : BaseAxis
    {
        /// <summary>
        /// Only controls whether TickLabelAdjusting is written; the angle, width and line settings
        /// are kept either way.
        /// </summary>
        public virtual void setAutoFitTickLabel(bool autoFitTickLabel)
        {
            this.autoFitTickLabel = autoFitTickLabel;
        }

        public virtual void setTickLabelMaximumLines(java.lang.Integer tickLabelMaximumLines)
        {
            this.tickLabelMaximumLines = tickLabelMaximumLines;
        }

        public virtual void setTickLabelRotationAngle(java.lang.Double tickLabelRotationAngle)
        {
            this.tickLabelRotationAngle = tickLabelRotationAngle;
        }

        public virtual void setTickLabelWidthRatio(java.lang.Float tickLabelWidthRatio)
        {
            this.tickLabelWidthRatio = tickLabelWidthRatio;
        }

        public virtual java.lang.Integer getTickLabelMaximumLines() =>
            this.tickLabelMaximumLines;

        public virtual java.lang.Double getTickLabelRotationAngle() =>
            this.tickLabelRotationAngle;

        public virtual java.lang.Float getTickLabelWidthRatio() =>
            this.tickLabelWidthRatio;

        /// <summary>
        /// Label settings start from the shared static defaults: angle 0.0, width ratio 0, at most
        /// 2 lines, an nth-label interval of 1 and auto-fit on.
        /// </summary>
        public GroupAxis()
        {
            this.autoFitTickLabel = true;
            this.tickLabelWidthRatio = DefaultWidthRatioValue;
            this.tickLabelMaximumLines = DefaultMaximumLinesValue;
            this.tickLabelRotationAngle = DefaultRotationAngleValue;
            // Gridlines start hidden for this axis type.
            this.setGridlinesVisible(false);
            this.showEachNthTickLabel = 1;
        }

        protected internal override java.lang.StringBuilder BuildProperties(int i)
        {
            java.lang.StringBuilder builder = base.BuildProperties(i);
            // The three attributes are written only with auto-fit off, each through
            // String.valueOf; readProperties maps an attribute text of "null" back to a null
            // value.
            if (!this.isAutoFitTickLabel())
            {
                builder.append(BaseUtils.getIndent(i));
                builder.append("<");
                builder.append("TickLabelAdjusting");
                builder.append(' ');
                ChartXmlWriter.AppendAttribute(builder, "angle", java.lang.String.valueOf(this.getTickLabelRotationAngle()));
                ChartXmlWriter.AppendAttribute(builder, "width", java.lang.String.valueOf(this.getTickLabelWidthRatio()));
                ChartXmlWriter.AppendAttribute(builder, "lines", java.lang.String.valueOf(this.getTickLabelMaximumLines()));
                builder.append("/");
                builder.append(">\n");
            }
            // The default of 1 is not written, so the element appears only for 2 or more; on
            // reading, a missing element leaves the value at whatever it held.
            if (this.getShowEachNthTickLabel() > 1)
            {
                ChartXmlWriter.WriteValueElement(builder, i, "ShowNthLabels", java.lang.String.valueOf(this.getShowEachNthTickLabel()));
            }
            if (this.showEachNthTickLabelFormula != null)
            {
                ChartXmlReader.AppendFormulaField(builder, i, this.showEachNthTickLabelFormula, "chartAxisShowNthLabel");
            }
            return builder;
        }

        public virtual bool isAutoFitTickLabel() =>
            this.autoFitTickLabel;

        /// <summary>
        /// Values below 1 throw, so 1 is the smallest interval; readProperties passes parsed values
        /// straight here, so an XML value of 0 also throws.
        /// </summary>
        public virtual void setShowEachNthTickLabel(int showEachNthTickLabel)
        {
            if (showEachNthTickLabel < 1)
            {
                throw new java.lang.IllegalArgumentException("Parameter 'showEachNthTickLabel' should be greater zero");
            }
            this.showEachNthTickLabel = showEachNthTickLabel;
        }

        public virtual int getShowEachNthTickLabel() =>
            this.showEachNthTickLabel;

        /// <summary>
        /// Adds the nth-label formula, when set, to the base list so chart reference updates reach
        /// it.
        /// </summary>
        public override java.util.List getReferencedObjects()
        {
            java.util.List referencedObjects = base.getReferencedObjects();
            if (this.showEachNthTickLabelFormula != null)
            {
                referencedObjects.add(this.showEachNthTickLabelFormula);
            }
            return referencedObjects;
        }

        public virtual FormulaField getShowEachNthTickLabelFormula() =>
            this.showEachNthTickLabelFormula;

        /// <summary>
        /// Releases the references of the formula being replaced before storing the new one; null
        /// clears it.
        /// </summary>
        public virtual void setShowEachNthTickLabelFormula(FormulaField showEachNthTickLabelFormula)
        {
            if (this.showEachNthTickLabelFormula != null)
            {
                this.showEachNthTickLabelFormula.resetReferences();
            }
            this.showEachNthTickLabelFormula = showEachNthTickLabelFormula;
        }

        protected GroupAxis(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Runs before the first instance is built, so the constructor and the DEFAULT_ properties
        /// below see these values.
        /// </summary>
        static GroupAxis()
        {
            DefaultMaximumLinesValue = java.lang.Integer.valueOf(2);
            DefaultRotationAngleValue = new java.lang.Double(0.0);
            DefaultWidthRatioValue = new java.lang.Float(0f);
        }

        public override void readProperties(org.w3c.dom.Element element, Chart2 chart)
        {
            base.readProperties(element, chart);
            // Auto-fit is reset to true first because the XML marks it off only by the presence of
            // TickLabelAdjusting; an element without that child reads as auto-fit.
            this.setAutoFitTickLabel(true);
            org.w3c.dom.NodeList childNodes = element.getChildNodes();
            for (int i = 0; i < childNodes.getLength(); i++)
            {
                if (!(childNodes.item(i) is org.w3c.dom.Element))
                {
                    continue;
                }
                org.w3c.dom.Element child = (org.w3c.dom.Element) childNodes.item(i);
                if (child.getNodeName() == "TickLabelAdjusting")
                {
                    this.setAutoFitTickLabel(false);
                    string attribute = child.getAttribute("angle");
                    // For each attribute an empty value keeps the current setting, the text "null"
                    // clears it, and any other text is parsed.
                    if (attribute.Length > 0)
                    {
                        if (attribute == "null")
                        {
                            this.setTickLabelRotationAngle(null);
                        }
                        else
                        {
                            double num = java.lang.Double.parseDouble(attribute);
                            this.setTickLabelRotationAngle(new java.lang.Double(num));
                        }
                    }
                    string s = child.getAttribute("width");
                    if (s.Length > 0)
                    {
                        if (s == "null")
                        {
                            this.setTickLabelWidthRatio(null);
                        }
                        else
                        {
                            float num2 = java.lang.Float.parseFloat(s);
                            // A width ratio outside 0 to 1 is ignored, keeping the prior ratio;
                            // for example 1.5 leaves the default 0 in place on a fresh axis.
                            if ((num2 >= 0.0) && (num2 <= 1.0))
                            {
                                this.setTickLabelWidthRatio(new java.lang.Float(num2));
                            }
                        }
                    }
                    string text3 = child.getAttribute("lines");
                    if (text3.Length > 0)
                    {
                        if (text3 == "null")
                        {
                            this.setTickLabelMaximumLines(null);
                        }
                        else
                        {
                            int num4 = java.lang.Integer.parseInt(text3);
                            this.setTickLabelMaximumLines(java.lang.Integer.valueOf(num4));
                        }
                    }
                }
                // Checked with a separate if rather than else-if, but a node has one name so at
                // most one branch runs.
                if (child.getNodeName() == "ShowNthLabels")
                {
                    string attribute = child.getAttribute("value");
                    if (attribute.Length > 0)
                    {
                        int showEachNthTickLabel = java.lang.Integer.parseInt(attribute);
                        this.setShowEachNthTickLabel(showEachNthTickLabel);
                    }
                }
            }
            // Looked up across all children by its key after the loop; chart.updateReferences
            // follows so the chart sees the new formula.
            FormulaField field = ChartXmlReader.FindFormulaField(childNodes, chart, "chartAxisShowNthLabel");
            if (field != null)
            {
                this.setShowEachNthTickLabelFormula(field);
                chart.updateReferences();
            }
        }

        internal static java.lang.Integer DefaultMaximumLinesValue;
        internal static java.lang.Double DefaultRotationAngleValue;
        internal static java.lang.Float DefaultWidthRatioValue;
        private bool autoFitTickLabel;
        private java.lang.Double tickLabelRotationAngle;
        private java.lang.Float tickLabelWidthRatio;
        private java.lang.Integer tickLabelMaximumLines;
        private int showEachNthTickLabel;
        private FormulaField showEachNthTickLabelFormula;

        /// <summary>
        /// Public read-only views of the static defaults the constructor copies.
        /// </summary>
        public static java.lang.Integer DEFAULT_MAXIMUM_LINES =>
            DefaultMaximumLinesValue;

        public static java.lang.Double DEFAULT_ROTATION_ANGLE =>
            DefaultRotationAngleValue;

        public static java.lang.Float DEFAULT_WIDTH_RATIO =>
            DefaultWidthRatioValue;
    }


}
