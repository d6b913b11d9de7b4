// Stand-in for IKVM's ikvm.internal.IntrinsicThreadLocal: the base of ThreadLocals that IKVM compiled to [ThreadStatic] fields.
namespace ikvm.@internal
{
    public abstract class IntrinsicThreadLocal : java.lang.ThreadLocal
    {
        protected IntrinsicThreadLocal() { }
        public override void remove() => set(null);
    }
}
