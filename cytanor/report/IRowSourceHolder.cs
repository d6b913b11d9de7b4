/*
 * Exposes a FormulaEngine2 context together with an IGroupedRows view from the same holder.
 */
using cytanor.report;
using cytanor.report.formula;
using IKVM.Attributes;
using Object=System.Object;

namespace cytanor.report {
[SourceFile("SourceFile")]
public interface IRowSourceHolder {
FormulaEngine2 GetFormulaContext();
IGroupedRows GetGroupedRows();
}
}
