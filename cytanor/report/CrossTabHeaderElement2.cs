/*
 * Presents a CrossTabHeader as a report Element built with code 51, and passes text, bounds,
 * field, group, color and suppression settings through to that header. Property tokens 451 and 452
 * pick the suppress-group-label and suppress-total settings, both when a boolean option string is
 * applied and when a formula is stored. Token 1073 sends a stored formula to the back color. setX
 * and setY do nothing, while getX and getY read the header, so position follows the header alone.
 */
using System;
using System.Runtime.Serialization;

using java.util;

namespace cytanor.report
{
    [Obsolete]
    [Serializable]
    internal class CrossTabHeaderElement2 : Element
    {
        internal virtual void AddText(Text t)
        {
            this.header.SetText(t);
        }

        /// <summary>
        /// The array goes unchanged to the header's SetBounds; this element does not check its
        /// length.
        /// </summary>
        internal virtual void SetValues(params int[] iArr)
        {
            this.header.SetBounds(iArr);
        }

        internal virtual void AddFieldElement(FieldElement fe)
        {
            this.header.SetFieldElement(fe);
        }

        [Obsolete]
        public override Field getField()
        {
            return this.header.getField();
        }

        [Obsolete]
        internal virtual Group getGroup()
        {
            return this.header.getGroup();
        }

        [Obsolete]
        internal virtual void SetSuppressTotal(bool z)
        {
            this.header.setSuppressTotal(z);
        }

        [Obsolete]
        internal virtual void setSuppressGroupLabel(bool suppressGroupLabel)
        {
            this.header.setSuppressGroupLabel(suppressGroupLabel);
        }

        /// <summary>
        /// java.lang.Boolean.valueOf yields true only for "true" in any letter case, so "TRUE" sets
        /// the flag and "yes", an empty string or null clears it. Any token other than 451 or 452
        /// is ignored without error.
        /// </summary>
        internal virtual void ApplyBooleanOption(int i, string str)
        {
            switch (i)
            {
                case 451:
                    setSuppressGroupLabel(java.lang.Boolean.valueOf(str).booleanValue());
                    return;
                case 452:
                    this.SetSuppressTotal(java.lang.Boolean.valueOf(str).booleanValue());
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// The code 51 goes to the Element constructor together with the renderer and section.
        /// </summary>
        internal CrossTabHeaderElement2(CrossTabHeader cth, ReportRendererBase renderer, Section s) : base(51, renderer, s)
        {
            this.header = cth;
        }

        [Obsolete]
        private FormulaField getSuppressGroupLabelFormula()
        {
            return this.header.getSuppressGroupLabelFormula();
        }

        [Obsolete]
        private FormulaField getSuppressTotalFormula()
        {
            return this.header.getSuppressTotalFormula();
        }

        /// <summary>
        /// Has no effect; getX still returns the header's X, so a caller cannot move this element
        /// through this setter.
        /// </summary>
        public override void setX(int x)
        {
        }

        public override void setY(int y)
        {
        }

        [Obsolete]
        public override void setWidth(int width)
        {
            this.header.setWidth(width);
        }

        [Obsolete]
        public override void setBackColor(int backColor)
        {
            this.header.setBackColor(backColor);
        }

        [Obsolete]
        public override int getBackColor()
        {
            return this.header.getBackColor();
        }

        [Obsolete]
        public override void setBackColorFormula(FormulaField backColorFormula)
        {
            this.header.setBackColorFormula(backColorFormula);
        }

        [Obsolete]
        public override FormulaField getBackColorFormula()
        {
            return this.header.getBackColorFormula();
        }

        [Obsolete]
        public override int getX()
        {
            return this.header.getX();
        }

        [Obsolete]
        public override int getY()
        {
            return this.header.getY();
        }

        [Obsolete]
        public override int getWidth()
        {
            return this.header.getWidth();
        }

        [Obsolete]
        public override int getHeight()
        {
            return this.header.getHeight();
        }

        [Obsolete]
        public override void setField(Field field)
        {
            this.header.setField(field);
        }

        /// <summary>
        /// Only tokens 451, 452 and 1073 are kept on the header; a formula with any other token is
        /// handed to the base Element unchanged.
        /// </summary>
        internal override void StoreFormulaField(FormulaField ff)
        {
            int propertyToken = ff.propertyToken;
            switch (propertyToken)
            {
                case 451:
                    this.header.setSuppressGroupLabelFormula(ff);
                    return;
                case 452:
                    this.header.setSuppressTotalFormula(ff);
                    return;
                case 1073:
                    this.header.setBackColorFormula(ff);
                    return;
                default:
                    base.StoreFormulaField(ff);
                    return;
            }
        }

        /// <summary>
        /// Appends the suppress-total formula and then the suppress-group-label formula to the base
        /// list, skipping either when it is null.
        /// </summary>
        public override List getPropertyFormulas()
        {
            List formulas = base.getPropertyFormulas();
            if (this.getSuppressTotalFormula() != null)
            {
                formulas.add(this.getSuppressTotalFormula());
            }
            if (this.getSuppressGroupLabelFormula() != null)
            {
                formulas.add(this.getSuppressGroupLabelFormula());
            }
            return formulas;
        }

        /// <summary>
        /// Returns null rather than an empty list, so callers must check for null before iterating.
        /// </summary>
        public override List getSubComponents()
        {
            return null;
        }

        protected CrossTabHeaderElement2(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Runs Element.InitializeStatics before this type is first used.
        /// </summary>
        static CrossTabHeaderElement2()
        {
            Element.InitializeStatics();
        }

        /// <summary>
        /// Has an empty body; this class declares no static fields of its own.
        /// </summary>
        public static void ResetStaticState()
        {
        }

        /// <summary>
        /// Set only by the main constructor; every forwarding member reads it.
        /// </summary>
        private readonly CrossTabHeader header;
    }
}
