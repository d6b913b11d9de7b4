/*
 * Describes a row set split into groups: column and row counts, the row source behind it, lookup
 * of groups by index, and field values that may throw ReportException.
 */
using cytanor.report;
using cytanor.report.formula;
using cytanor.report.rowsource;
using IKVM.Attributes;
using Object=System.Object;
using String=System.String;

namespace cytanor.report {
[SourceFile("SourceFile")]
public interface IGroupedRows {
bool HasGroupSummary();
bool IsGroupOrdered();
int GetColumnCount();
int getRowCount();
IRowSource GetRowSource();
int GetRowIndexBase();
Group getGroup(int i);
int getGroupCount();
[Throws(new String[] {"cytanor.report.ReportException"})]
Object GetFieldValue(bool b, Field f);
}
}
