/*
 * Wraps a map as a Java Function, so a stream can turn each token into its mapped value.
 * SearchTag.getDisplayValue uses it to translate StringMap tokens into display text.
 */
namespace cytanor.search
{
internal class MapLookupFunction : java.util.function.Function
{
    private java.util.Map map;

    internal MapLookupFunction(java.util.Map map)
    {
        this.map = map;
    }

    public virtual object apply(object key)
    {
        // A key with no entry yields null, which NonNullPredicate later removes from the stream.
        return SearchTag.lookupValue(this.map, (string)key);
    }

    public virtual java.util.function.Function andThen(java.util.function.Function after)
    {
        return java.util.function.Function.__DefaultMethods.andThen(this, after);
    }

    public virtual java.util.function.Function compose(java.util.function.Function before)
    {
        return java.util.function.Function.__DefaultMethods.compose(this, before);
    }
}
}
