/*
 * Declares something that pairs a comparable key with a name for display.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace cytanor.lib.i18n
{
    [Signature("<K::Ljava/lang/Comparable<TK;>;>Ljava/lang/Object;")]
    [SourceFile("SourceFile")]
    public interface DisplayableKey
    {
        [Signature("()TK;")]
        IComparable getKey();

        string getDisplayName();
    }
}
