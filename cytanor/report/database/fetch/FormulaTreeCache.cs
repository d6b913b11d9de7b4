/*
 * Keeps a parsed formula tree together with the formula text it came from, so the tree can be put
 * back onto a FormulaField instead of being rebuilt. CacheFormula captures the pair once.
 * RestoreFormula reattaches the tree only while the field still holds the identical text object;
 * otherwise it discards both the cached tree and the field's tree.
 */
using IKVM.Attributes;
using cytanor.report.formula;
using java.lang;
using System.Runtime.CompilerServices;

namespace cytanor.report.database.fetch {
    [SourceFile("SourceFile")]
    public class FormulaTreeCache : Object {

        private Evaluable formulaTree;
        private string formula;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        public FormulaTreeCache() {
            return;
        }

        [LineNumberTable(53)]
        public virtual bool HasFormula() {
            // True only while a tree is cached; the stored text alone does not count.
            return formulaTree != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 137, 66, 201, 109, 141 })]
        public virtual void CacheFormula(FormulaField ff) {
            // The first capture wins, and later calls are ignored until RestoreFormula clears the
            // cache. If the field has no tree yet, nothing is cached and the next call tries
            // again.
            if (formulaTree != null)
                return;
            formulaTree = ff.getFormulaTree();
            formula = ff.getFormula();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 134, 130, 108, 143, 103, 109, 169, 104, 170 })]
        public virtual void RestoreFormula(FormulaField ff) {
            // Does nothing when no tree is cached or no field is given.
            if (formulaTree != null && ff != null) {
                // The cast makes this an identity test on the string object, so an equal but
                // separately built formula string counts as changed.
                if (formula == (object)ff.getFormula()) {
                    // References are dropped before the tree is swapped and set again afterwards,
                    // so they follow the restored tree.
                    ff.resetReferences();
                    ff.setFormulaTree(formulaTree);
                    ff.setReferences();
                    return;
                }
                // The formula changed: forget the cached tree and leave the field without one.
                formulaTree = null;
                ff.setFormulaTree(null);
            }
        }
    }
}
