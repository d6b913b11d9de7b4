/*
 * A cross-tab cell node that holds child cells in a map, exposed both as the whole map and as its
 * entry set. It reports its cell count, its cell indexes as a list of Integers and an offset. It
 * can be visited with a model, an index and an axis kind, computes offsets from two ints, and can
 * be reset.
 */
using cytanor.report.crosstab;
using cytanor.report.renderer.crosstab;
using IKVM.Attributes;
using java.util;
using Object=System.Object;

namespace cytanor.report.crosstab {
[SourceFile("SourceFile")]
public interface ICrossTabCell {
int getCellCount();
[Signature("()Ljava/util/List<Ljava/lang/Integer;>;")]
java.util.List GetCellIndexes();
int GetCellOffset();
void Visit(ICrossTabModel model, int i, CrossTabBuilder.AxisKind axis);
[Signature("()Ljava/util/Map<Lcom/solrivik/report/crosstab/e;Lcom/solrivik/report/crosstab/i;>;")]
java.util.Map GetChildMap();
bool isLast();
[Signature("(Lcom/solrivik/report/renderer/crosstab/s;)Ljava/util/List<Lcom/solrivik/report/renderer/crosstab/s;>;")]
[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
java.util.List Expand([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] CrossTabSpannedCell cell);
[Signature("()Ljava/util/Set<Ljava/util/Map$Entry<Lcom/solrivik/report/crosstab/e;Lcom/solrivik/report/crosstab/i;>;>;")]
java.util.Set GetChildEntries();
/// <summary>
/// The two-int ComputeOffset is declared alongside the no-argument GetCellOffset, and implementers
/// must provide both.
/// </summary>
int ComputeOffset(int i1, int i2);
void Reset();
}
}
