/*
 * Wraps a non-null java.util.Date so it can be sorted and displayed. The typed compareTo orders
 * instances by date, and toString renders the date through a medium-style date-time formatter
 * built once for the constructor's locale. The object-typed compareTo and the
 * IComparable.CompareTo implementation both cast and then delegate to the typed comparison, so
 * Java and .NET sorting agree.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.text;
using java.util;
using Object = java.lang.Object;

namespace cytanor.lib.objects
{
    [Signature("Ljava/lang/Object;Ljava/lang/Comparable<Lcom/solrivik/lib/objects/DateObject;>;")]
    [SourceFile("SourceFile")]
    [Implements(new string[]{"java.lang.Comparable"})]
    public class DateObject : Object, Comparable
    {

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private Date date;

        private DateFormat dateFormat;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(44)]
        public virtual int compareTo(DateObject dateObject)
        {
            // Delegates to Date.compareTo, so an earlier date gives a negative result and the same
            // instant gives zero.
            return date.compareTo(dateObject.date);
        }

        [LineNumberTable(new byte[]
        {
        159, 137, 162, 105, 100, 145, 111, 104
        })]

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateObject(Date dateValue, Locale locale)
        {
            if (dateValue == null)
            {
                // Rejecting null here lets compareTo and toString read the date without further
                // checks.
                throw new NullPointerException("dateValue should not be null.");
            }

            // Style value 2 is DateFormat.MEDIUM for both the date part and the time part.
            dateFormat = DateFormat.getDateTimeInstance(2, 2, locale);
            date = dateValue;
        }

        [LineNumberTable(36)]
        public virtual Date getDateValue()
        {
            return date;
        }

        [LineNumberTable(52)]

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            return dateFormat.format(date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(12)]
        public virtual int compareTo(object @object)
        {
            // An argument that is not a DateObject fails the cast before any comparison happens.
            return this.compareTo((DateObject)@object);
        }

        int IComparable.CompareTo(object c)
        {
            return compareTo(c);
        }
    }
}
