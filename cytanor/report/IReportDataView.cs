/*
 * Declares the view a renderer reads report data through: a current-row cursor set by
 * SetCurrentRow, field and cell values, sort, filter and group state, summary values and column
 * types, and text built into caller-supplied StringBuilder buffers. Methods marked with Throws can
 * raise ReportException, so callers of value, summary and append lookups must handle it.
 */
using cytanor.lib.list;
using cytanor.report;
using cytanor.report.renderer.crosstab;
using cytanor.report.rowsource;
using IKVM.Attributes;
using java.lang;
using Object=System.Object;
using String=System.String;

namespace cytanor.report {
[SourceFile("SourceFile")]
public interface IReportDataView {
ReportRendererBase GetColumnMetadata();
[Throws(new String[] {"cytanor.report.ReportException"})]
Object GetFieldValue(bool b, Field f);
void SetCurrentRow(int i);
int GetColumnCount();
IRowSource GetRowSource();
int getRowCount();
[Throws(new String[] {"cytanor.report.ReportException"})]
Object GetValueAt(bool b, int i);
Group getGroup(int i);
void SetRowSource(IRowSource rowSource);
bool HasNullRows();
bool IsSortedRows();
IntList GetSortIndexes();
bool IsFiltered();
int GetSortOrder(int i);
int getGroupCount();
bool IsGroupVisible(int i);
bool IsGroupExpanded(int i);
bool hasGroupTree();
/// <summary>
/// AppendValue writes into the caller's StringBuilder rather than returning text.
/// AppendFormattedValue fills two builders and also returns an Object.
/// </summary>
[Throws(new String[] {"cytanor.report.ReportException"})]
void AppendValue(Object obj, int i, StringBuilder sb);
GroupNode2 BuildValueText(int i, StringBuilder sb, bool b, Object obj);
[Throws(new String[] {"cytanor.report.ReportException"})]
Object AppendFormattedValue(Object obj, int i, StringBuilder sb1, StringBuilder sb2);
void LoadRows(int i1, SummaryKey summaryKey, int i2, int i3, bool b, int i4);
void ResetRange(int i1, int i2, int i3, int i4);
bool IsCached();
[Throws(new String[] {"cytanor.report.ReportException"})]
Object GetSummaryValue(int i);
[Throws(new String[] {"cytanor.report.ReportException"})]
int GetSummaryType(int i);
int getColumnType(int i);
bool IsSummarized();
bool HasDetailRows();
Engine getEngine();
bool IsPrinted();
int GetPageIndex();
}
}
