/*
 * Defines the two kinds of entry the user interface separates, group and user, as a Java-style
 * enum object with ordinals 0 and 1. The static constructor builds both instances once and stores
 * them in an array in ordinal order. values(), valueOf and the group and user properties all hand
 * out those same instances, so Type values can be compared by reference.
 */
using System;
using IKVM.Attributes;
using ikvm.lang;
using ikvm.@internal;
using java.lang;

namespace cytanor.usersandgroups.api.ui
{
    [System.Serializable]
    [Signature("Ljava/lang/Enum<Lcom/solrivik/usersandgroups/api/ui/Type;>;")]
    [SourceFile("SourceFile")]
    [Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Super | Modifiers.Enum)]
    public sealed class Type : java.lang.Enum
    {

        /// <summary>
        /// Plain .NET enum whose integer values match the ordinals passed to the constructor in the
        /// static constructor; keep the two in step if a constant is added.
        /// </summary>
        [System.Serializable]
        [HideFromJava]
        public enum __Enum : int
        {
            group = 0,
            user = 1
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static Type groupValue;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static Type userValue;

        /// <summary>
        /// Backing array for values(), in ordinal order; it is never handed out directly.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static Type[] allValues;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Signature("()V")]
        [LineNumberTable(9)]
        private Type(string str, int i) : base(str, i)
        {
            GC.KeepAlive(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(8)]
        public static Type[] values()
        {
            // Returns a copy, so a caller that writes into the result cannot reorder or replace
            // the shared constants.
            return (Type[])allValues.Clone();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(8)]
        public static Type valueOf(string name)
        {
            // Looks up by exact constant name through java.lang.Enum.valueOf, so "group" matches
            // but "Group" does not; an unknown name raises an exception rather than returning
            // null.
            return (Type)java.lang.Enum.valueOf(ClassLiteral<Type>.Value, name);
        }

        [LineNumberTable(new byte[]
        {
            159,
            140,
            130,
            31,
            2
        })]
        static Type()
        {
            // Names and ordinals here must match __Enum and the order in allValues, since
            // ordinal() and comparisons follow the number passed in.
            groupValue = new Type("group", 0);
            userValue = new Type("user", 1);
            allValues = new Type[2]
            {
                Type.groupValue,
                Type.userValue
            };
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static Type group
        {
            [HideFromJava]
            get
            {
                return groupValue;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static Type user
        {
            [HideFromJava]
            get
            {
                return userValue;
            }
        }
    }
}
