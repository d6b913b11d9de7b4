/*
 * Looks up a FieldElement by three ints, a CrossTabHeader by one int and a subtotal position by
 * one int.
 */
using cytanor.report.crosstab;
using IKVM.Attributes;
using Object=System.Object;

namespace cytanor.report.crosstab {
[SourceFile("SourceFile")]
public interface ICrossTabLookup {
FieldElement GetCell(int i1, int i2, int i3);
CrossTabHeader GetHeader(int i);
ICrossTabModel.SubtotalPosition GetSubtotalPosition(int i);
}
}
