/*
 * Declares a listener that is Comparable by an int order and has three hooks: prepare, shutdown
 * and finish. __DefaultMethods gives every hook an empty body and gives order a default of zero.
 * Sorting a collection of listeners with the default compareTo therefore puts lower order values
 * first.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using java.lang;

namespace cytanor.persistence
{
    [Signature("Ljava/lang/Object;Ljava/lang/Comparable<Lcom/solrivik/persistence/MaintenanceModeListener;>;")]
    [SourceFile("SourceFile")]
    [Implements(new string[] { "java.lang.Comparable" })]
    public interface MaintenanceModeListener : java.lang.Comparable
    {
        [Modifiers(Modifiers.Public)]
        int compareTo(MaintenanceModeListener o);
        [Modifiers(Modifiers.Public)]
        int order();
        [Modifiers(Modifiers.Public)]
        void prepare();
        [Modifiers(Modifiers.Public)]
        void shutdown();
        [Modifiers(Modifiers.Public)]
        void finish();
        // The object-typed bridge that Comparable calls. Its default body forwards to the order
        // comparison.
        [Modifiers(Modifiers.Public|Modifiers.Bridge|Modifiers.Synthetic)][global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        new int compareTo(object obj);
            [HideFromJava]
        public static class __DefaultMethods
        {
            // Listeners are told in ascending order().
            public static int compareTo(MaintenanceModeListener self, object o)
            {
                // Integer.compare gives a negative, zero or positive result without the overflow
                // that subtracting two ints can cause. For example, orders 2 and 5 give a negative
                // result, so 2 sorts first. An argument that is not a MaintenanceModeListener
                // fails the cast.
                return java.lang.Integer.compare(self.order(), ((MaintenanceModeListener)o).order());
            }
            public static int order(MaintenanceModeListener self)
            {
                // With the default, every listener compares equal unless it overrides order.
                return 0;
            }
            /// <summary>
            /// The empty hooks let an implementation override only the stages it needs.
            /// </summary>
            public static void prepare(MaintenanceModeListener self)
            {
            }
            public static void shutdown(MaintenanceModeListener self)
            {
            }
            public static void finish(MaintenanceModeListener self)
            {
            }
        }
    }
}
