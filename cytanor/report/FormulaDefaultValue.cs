/*
 * Wraps a FormulaField so it can serve as a DefaultValue whose value is computed rather than
 * stored. getValue evaluates the field's formula text through the formula context of the field's
 * definition, on every call. setValue only accepts another FormulaField and copies its text into
 * the held field. toString builds an HTML label, and falls back to the raw text if that fails.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report
{
    [Serializable]
    [SourceFile("SourceFile")]
    public class FormulaDefaultValue : DefaultValue
    {
        /// <summary>
        /// The one field every method reads; setValue changes its text, while
        /// setUnderlyingFormulaField swaps the object itself.
        /// </summary>
        private FormulaField formula;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(77)]
        public virtual string getFormulaText()
        {
            return formula.getFormula();
        }

        [LineNumberTable(85)]
        public virtual FormulaField getUnderlyingFormulaField()
        {
            return formula;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(29)]
        public virtual bool isBasicSyntax()
        {
            // True only when the field's syntax code equals 1002; getValue passes the result to
            // the evaluator as its syntax flag.
            return formula.getSyntax() == 1002;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 138, 162, 107, 104, 111})]
        protected internal FormulaDefaultValue(FormulaField formulaField, string description, int type)
            : base(description, type)
        {
            formula = formulaField;
            // The field is stored first because setPropertyDefault is handed that same field,
            // together with a null and the value type.
            PropertyConstants.setPropertyDefault(formula, null, type);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 133, 130, 127, 27, 98, 103})]
        public override object getValue()
        {
            try
            {
                // Nothing is cached, so each call evaluates the current text again through the
                // definition's context.
                return formula.Definition.GetFormulaContext().EvaluateString(getFormulaText(), isBasicSyntax(), null, null);
            }
            catch (ReportException cause)
            {
                // A ReportException is printed and turned into a null result, so callers get null
                // instead of an exception.
                BaseUtils.printStackTrace(cause);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 129, 66, 105, 153, 159, 7})]
        public override void setValue(object value)
        {
            if (value is FormulaField)
            {
                // The held field object stays in place and only its formula text is replaced with
                // the argument's text.
                formula.setFormula(((FormulaField)value).getFormula());
                return;
            }
            // Any other value, including null, since the type test fails for null, raises
            // IllegalArgumentException naming the value.
            throw new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append("can not set anything but a formula field as a FormulaDefaultValue's value: ").append(value).toString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 126, 98, 127, 27, 125, 98})]
        public override string toString()
        {
            try
            {
                // Each whitespace character becomes its own &nbsp;, so "a + b" renders as
                // "<html><b>formula:</b>&nbsp;<i>a&nbsp;+&nbsp;b</i>".
                return new java.lang.StringBuilder().append("<html><b>formula:</b>&nbsp;<i>").append(java.lang.String.instancehelper_replaceAll(getFormulaText(), "\\s", "&nbsp;")).append("</i>").toString();
            }
            catch (global::System.Exception ex)
            {
                // Only exceptions that map to java.lang.Exception are handled here; anything else
                // is rethrown unchanged.
                if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None) == null)
                {
                    throw;
                }
                return formula.getFormula();
            }
        }

        [LineNumberTable(new byte[] {159, 119, 130, 104})]
        public virtual void setUnderlyingFormulaField(FormulaField underlying)
        {
            // Replaces the reference itself, unlike setValue, which keeps the object and copies
            // text into it.
            formula = underlying;
        }

        [HideFromJava]
        protected FormulaDefaultValue(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
