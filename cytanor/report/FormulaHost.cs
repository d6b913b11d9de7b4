using System;
using System.Runtime.Serialization;
using cytanor.report.formula;
using IKVM.Attributes;

namespace cytanor.report {

    /// <summary>
    /// The formula context of one evaluation over a set of grouped rows: GetFieldKind gives those
    /// rows.
    /// </summary>
    [Serializable]
    public class FormulaHost : FormulaReportData, IFormulaRuntimeContext, IFieldContext, ILocaleContext, java.io.Serializable.__Interface {
        private IGroupedRows groupedRows;
        
        [HideFromJava]
        public static implicit operator java.io.Serializable(FormulaHost value)
        {
            return java.io.Serializable.Cast(value);
        }
        
        /// <summary>
        /// A formula context over the given grouped rows, compiled with the renderer's own formula
        /// engine.
        /// </summary>
        public FormulaHost(IGroupedRows rows, ReportRendererBase renderer, Field field, object formula)
            : base(renderer.GetFormulaContext(), renderer, (cytanor.report.formula.ast.FormulaBuiltins)renderer.GetFormulaContext().GetAstFactory(), renderer.GetFormulaContext().GetParserContext(), formula, field)
        {
            groupedRows = rows;
        }

        [HideFromJava]
        protected FormulaHost(SerializationInfo info, StreamingContext context) : base(info, context)
        {}
        
        public override IGroupedRows GetFieldKind()
        {
            return groupedRows;
        }

        /// <summary>A formula context over the given rows for a formula field with no current value.</summary>
        public FormulaHost(IGroupedRows rows, ReportRendererBase renderer, FormulaField formula)
            : this(rows, renderer, formula, null)
        {
        }
    }
}
