/*
 * Models a numeric chart axis whose ticks are set by a fixed step width, a number of divisions, or
 * formulas for either, on top of a NumberRange. readProperties loads these from the axis XML
 * element, including the range from a RangeNumber child, and BuildProperties writes them back
 * under matching element names, so the two must change together. The two formula setters release
 * the references of the formula they replace, and readProperties calls chart.updateReferences
 * after installing each formula it finds. getReferencedObjects exposes the formulas to the chart's
 * reference tracking.
 */
namespace cytanor.report.chart.axis
{
    using cytanor.report;
    using cytanor.report.chart;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class DiscreteNumberAxis : BaseAxis
    {
        /// <summary>
        /// Extends the base list with whichever of the two formulas are set, so reference updates
        /// reach them; unset formulas are left out rather than added as null.
        /// </summary>
        public override java.util.List getReferencedObjects()
        {
            java.util.List referencedObjects = base.getReferencedObjects();
            if (this.stepWidthFormula != null)
            {
                referencedObjects.add(this.stepWidthFormula);
            }
            if (this.numberOfDivisionsFormula != null)
            {
                referencedObjects.add(this.numberOfDivisionsFormula);
            }
            return referencedObjects;
        }

        public virtual NumberRange getRange() =>
            this.range;

        public virtual FormulaField getNumberOfDivisionsFormula() =>
            this.numberOfDivisionsFormula;

        /// <summary>
        /// Calls resetReferences on the formula being replaced before the swap, so the old one
        /// stops tracking its references; passing null clears the formula the same way.
        /// </summary>
        public virtual void setStepWidthFormula(FormulaField stepWidthFormula)
        {
            if (this.stepWidthFormula != null)
            {
                this.stepWidthFormula.resetReferences();
            }
            this.stepWidthFormula = stepWidthFormula;
        }

        public virtual java.lang.Double getStepWidth() =>
            this.stepWidth;

        public virtual FormulaField getStepWidthFormula() =>
            this.stepWidthFormula;

        /// <summary>
        /// Null is accepted and means no division count is set; any value of zero or below throws,
        /// so 0 is rejected and 1 is the smallest count allowed.
        /// </summary>
        public virtual void setNumberOfDivisions(java.lang.Integer numberOfDivisions)
        {
            if ((numberOfDivisions != null) && (numberOfDivisions.doubleValue() <= 0.0))
            {
                throw new java.lang.IllegalArgumentException("Parameter 'numberOfDivisions' less or equal 0.");
            }
            this.numberOfDivisions = numberOfDivisions;
        }

        public virtual void setNumberOfDivisionsFormula(FormulaField numberOfDivisionsFormula)
        {
            if (this.numberOfDivisionsFormula != null)
            {
                this.numberOfDivisionsFormula.resetReferences();
            }
            this.numberOfDivisionsFormula = numberOfDivisionsFormula;
        }

        public virtual void setRange(NumberRange range)
        {
            if (range == null)
            {
                throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("range");
            }
            this.range = range;
        }

        public virtual java.lang.Integer getNumberOfDivisions() =>
            this.numberOfDivisions;

        /// <summary>
        /// Unlike the division count, zero passes this check: only negative widths throw, and null
        /// clears the width.
        /// </summary>
        public virtual void setStepWidth(java.lang.Double stepWidth)
        {
            if ((stepWidth != null) && (stepWidth.doubleValue() < 0.0))
            {
                throw new java.lang.IllegalArgumentException("Parameter 'stepWidth' less than 0.");
            }
            this.stepWidth = stepWidth;
        }

        /// <summary>
        /// Starts with a fresh NumberRange so getRange does not return null for an axis built here;
        /// setRange keeps that rule by rejecting null.
        /// </summary>
        public DiscreteNumberAxis()
        {
            this.range = new NumberRange();
        }

        public override void readProperties(org.w3c.dom.Element element, Chart2 chart)
        {
            base.readProperties(element, chart);
            org.w3c.dom.NodeList childNodes = element.getChildNodes();
            // Walks direct children only; text and other non-element nodes, such as whitespace
            // between tags, are skipped.
            for (int i = 0; i < childNodes.getLength(); i++)
            {
                if (!(childNodes.item(i) is org.w3c.dom.Element))
                {
                    continue;
                }
                org.w3c.dom.Element child = (org.w3c.dom.Element) childNodes.item(i);
                if (child.getNodeName() == "RangeNumber")
                {
                    this.getRange().readProperties(child);
                }
                else if (child.getNodeName() == "NumberOfDivisions")
                {
                    string attribute = child.getAttribute("value");
                    // An empty value attribute leaves the current division count untouched.
                    if (attribute.Length > 0)
                    {
                        java.lang.Integer num1 = java.lang.Integer.valueOf(attribute);
                        if ((num1 != null) && (num1.doubleValue() >= 0.0))
                        {
                            this.setNumberOfDivisions(num1);
                        }
                    }
                }
                else if (child.getNodeName() == "StepWidth")
                {
                    string text = child.getAttribute("value");
                    if (text.Length > 0)
                    {
                        java.lang.Double num2 = java.lang.Double.valueOf(text);
                        if ((num2 != null) && (num2.doubleValue() >= 0.0))
                        {
                            this.setStepWidth(num2);
                        }
                    }
                }
            }
            // Formulas are looked up after the loop across the same child list by their keys,
            // which BuildProperties writes under the same names.
            FormulaField field = ChartXmlReader.FindFormulaField(childNodes, chart, "chartAxisNumberOfDivisions");
            if (field != null)
            {
                this.setNumberOfDivisionsFormula(field);
                // Called after each installed formula so the chart picks up the new reference set.
                chart.updateReferences();
            }
            FormulaField field2 = ChartXmlReader.FindFormulaField(childNodes, chart, "chartAxisStepsize");
            if (field2 != null)
            {
                this.setStepWidthFormula(field2);
                chart.updateReferences();
            }
        }

        /// <summary>
        /// The indent level i is passed to every writer so nested elements line up; null values and
        /// formulas produce no element, which readProperties then reads as leaving the current
        /// settings in place.
        /// </summary>
        protected internal override java.lang.StringBuilder BuildProperties(int i)
        {
            java.lang.StringBuilder builder1 = base.BuildProperties(i);
            this.getRange().saveProperties(builder1, i);
            if (this.numberOfDivisions != null)
            {
                ChartXmlWriter.WriteValueElement(builder1, i, "NumberOfDivisions", this.numberOfDivisions.toString());
            }
            if (this.stepWidth != null)
            {
                ChartXmlWriter.WriteValueElement(builder1, i, "StepWidth", this.stepWidth.toString());
            }
            if (this.numberOfDivisionsFormula != null)
            {
                ChartXmlReader.AppendFormulaField(builder1, i, this.numberOfDivisionsFormula, "chartAxisNumberOfDivisions");
            }
            if (this.stepWidthFormula != null)
            {
                ChartXmlReader.AppendFormulaField(builder1, i, this.stepWidthFormula, "chartAxisStepsize");
            }
            return builder1;
        }

        private NumberRange range;
        private java.lang.Double stepWidth;
        private FormulaField stepWidthFormula;
        private java.lang.Integer numberOfDivisions;
        private FormulaField numberOfDivisionsFormula;

        protected DiscreteNumberAxis(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }


}
