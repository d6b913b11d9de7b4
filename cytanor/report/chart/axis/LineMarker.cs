/*
 * Models a marker line drawn at one numeric value, which may instead come from a formula flagged
 * as a date or a number. The flag picks the XML key, markerFromDate or markerFrom, so
 * BuildPropertyText and readProperties keep it across a save and load. Replacing the formula
 * releases the old one's references, and readProperties calls chart.updateReferences after
 * installing one.
 */
namespace cytanor.report.chart.axis
{
    using cytanor.report;
    using cytanor.report.chart;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class LineMarker : AbstractMarker
    {
        /// <summary>
        /// Only formulas whose getFormulaType() returns 3 are accepted and any other throws; null
        /// passes, clears the formula and still records the date flag.
        /// </summary>
        public virtual void setValueFormula(FormulaField valueFormula, bool isDate)
        {
            bool flag = isDate;
            if ((valueFormula != null) && (valueFormula.getFormulaType() != 3))
            {
                throw new java.lang.IllegalArgumentException("This formula is not from type FormulaField.FORMULA_PROPERTY");
            }
            if (this.valueFormula != null)
            {
                this.valueFormula.resetReferences();
            }
            this.valueFormula = valueFormula;
            this.valueFormulaIsDate = flag;
        }

        public virtual void setValue(double value)
        {
            this.markerValue = value;
        }

        public virtual double getValue() =>
            this.markerValue;

        public virtual FormulaField getValueFormula() =>
            this.valueFormula;

        public virtual bool isValueFormulaDate() =>
            this.valueFormulaIsDate;

        protected internal override java.lang.StringBuilder BuildPropertyText(int i)
        {
            java.lang.StringBuilder builder1 = base.BuildPropertyText(i);
            // The plain value is written even when a formula is set, so a load restores both.
            ChartXmlWriter.WriteValueElement(builder1, i, "Value", java.lang.String.valueOf(this.getValue()));
            if (this.valueFormula != null)
            {
                ChartXmlReader.AppendFormulaField(builder1, i, this.valueFormula, !this.valueFormulaIsDate ? "markerFrom" : "markerFromDate");
            }
            return builder1;
        }

        public override void readProperties(org.w3c.dom.Element element, Chart2 chart)
        {
            base.readProperties(element, chart);
            org.w3c.dom.NodeList childNodes = element.getChildNodes();
            // markerFrom wins: markerFromDate is looked up only when no markerFrom formula is
            // found, so at most one formula is installed.
            FormulaField field = ChartXmlReader.FindFormulaField(childNodes, chart, "markerFrom");
            if (field != null)
            {
                this.setValueFormula(field, false);
                chart.updateReferences();
            }
            else
            {
                FormulaField dateField = ChartXmlReader.FindFormulaField(childNodes, chart, "markerFromDate");
                if (dateField != null)
                {
                    this.setValueFormula(dateField, true);
                    chart.updateReferences();
                }
            }
            // Only the first Value element counts; the loop breaks on it, and an empty attribute
            // keeps the constructor's 0.0.
            for (int i = 0; i < childNodes.getLength(); i++)
            {
                if (!(childNodes.item(i) is org.w3c.dom.Element))
                {
                    continue;
                }
                org.w3c.dom.Element child = (org.w3c.dom.Element) childNodes.item(i);
                if (child.getNodeName() == "Value")
                {
                    string attribute = child.getAttribute("value");
                    if (attribute.Length > 0)
                    {
                        this.setValue(java.lang.Double.parseDouble(attribute));
                    }
                    break;
                }
            }
        }

        public LineMarker()
        {
            this.markerValue = 0.0;
        }

        private double markerValue;
        private FormulaField valueFormula;
        /// <summary>
        /// Field initializer, so every constructor, including the serialization one, starts with
        /// the flag off.
        /// </summary>
        private bool valueFormulaIsDate = false;

        protected LineMarker(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }


}
