/*
 * Keeps only non-null items. It runs after MapLookupFunction in SearchTag.getDisplayValue, so
 * tokens with no map entry are dropped before the remaining values are joined.
 */
using System;
namespace cytanor.search
{
internal class NonNullPredicate : java.util.function.Predicate
{
    internal NonNullPredicate()
    {
    }

    public virtual bool test(object item)
    {
        // Each item must be a string or null, because it is cast before the null test.
        return java.util.Objects.nonNull((string)item);
    }

    public virtual java.util.function.Predicate @and(java.util.function.Predicate other)
    {
        return java.util.function.Predicate.__DefaultMethods.@and(this, other);
    }

    public virtual java.util.function.Predicate negate()
    {
        return java.util.function.Predicate.__DefaultMethods.negate(this);
    }

    public virtual java.util.function.Predicate @or(java.util.function.Predicate other)
    {
        return java.util.function.Predicate.__DefaultMethods.@or(this, other);
    }
}
}
