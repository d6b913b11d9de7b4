// Stand-in for java.util.function.Consumer.
namespace java.util.function
{
    public partial interface Consumer
    {
        void accept(object t);
        Consumer andThen(Consumer after) => __DefaultMethods.andThen(this, after);
        public static Consumer __n371e0bbe69d3da72c8a9571a(Consumer self, Consumer after) => __DefaultMethods.andThen(self, after);

        public static class __DefaultMethods
        {
            public static Consumer andThen(Consumer self, Consumer after) =>
                after == null ? throw new java.lang.NullPointerException() : new Fn.C(t => { self.accept(t); after.accept(t); });
        }
    }
}
