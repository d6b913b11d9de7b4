/*
 * Collects strings in first-seen order without repeats: AddIfAbsent appends a string only when the
 * backing list does not already hold an equal one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.renderer
{
    [SourceFile("SourceFile")]
    public class UniqueStringList : java.lang.Object
    {
        [NonSerialized]
        [Signature("Ljava/util/List<Ljava/lang/String;>;")]
        private java.util.List values;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 138, 98, 169
        })]
        public UniqueStringList()
        {
            values = new java.util.ArrayList();
        }

        /// <summary>
        /// Membership is found by a linear scan of the list, so each add costs time in proportion
        /// to the list's size; a null string is kept once like any other value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 132, 130, 111, 142
        })]
        public virtual void AddIfAbsent(string str)
        {
            if (!values.contains(str))
            {
                values.add(str);
            }
        }
    }
}
