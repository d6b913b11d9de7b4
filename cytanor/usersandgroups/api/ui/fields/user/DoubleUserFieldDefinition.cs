/*
 * Handles user fields that hold a double: it parses text into a Double and builds the displayed
 * value from the account's stored Double. Subclasses choose group key, field key and priority.
 * They either accept the "fieldtype_double" display type or pass their own, as
 * CurrencyUserFieldDefinition does. The stored value is found through the recovery-enabled user
 * manager by this definition's field key.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api.ui.fields.user
{
    [Signature("Lcom/solrivik/usersandgroups/api/ui/fields/user/UserFieldDefinition<Ljava/lang/Double;>;")]
    [SourceFile("SourceFile")]
    public abstract class DoubleUserFieldDefinition : UserFieldDefinition
    {
        [LineNumberTable(new byte[]
        {
            159, 129, 130,
            125, 98
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override java.lang.Double convertFromString(string value)
        {
            // Text that is not a number, such as "abc", reads as 0.0 instead of raising an
            // exception.
            try
            {
                // Accepts Java's double syntax, for example "3.5", " 3.5 " with surrounding
                // spaces, "1e3" or "NaN".
                return java.lang.Double.valueOf(value);
            }
            catch (java.lang.NumberFormatException)
            {
                return java.lang.Double.valueOf(0.0);
            }
        }

        [LineNumberTable(new byte[]
        {
            159, 137, 66,
            113
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoubleUserFieldDefinition(string groupKey, string fieldKey, int prio) : base(groupKey, fieldKey,
            "fieldtype_double", prio)
        {
        }

        [LineNumberTable(new byte[]
        {
            159, 135, 162,
            110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoubleUserFieldDefinition(string groupKey, string fieldKey, string displayType, int prio) : base(groupKey,
            fieldKey, displayType, prio)
        {
        }

        [LineNumberTable(new byte[]
        {
            159, 133, 162,
            108, 100, 157,
            109, 119
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override cytanor.usersandgroups.api.ui.fields.values.FieldValue getFieldValue(
            cytanor.usersandgroups.api.user.UserAccount userAccount)
        {
            // Defaults to 0.0, so a missing account gives the text "0.0", which stays out of the
            // preview.
            java.lang.Double @double = java.lang.Double.valueOf(0.0);
            if (userAccount != null)
            {
                @double = (java.lang.Double) userAccount.getValue(
                    cytanor.usersandgroups.api.user.UserManager.getRecoveryEnabledInstance().getField(
                        this.getFieldKey()));
            }

            // A null stored value gives a FieldValue with null text rather than the word "null".
            cytanor.usersandgroups.api.ui.fields.values.FieldValue fieldValue =
                new cytanor.usersandgroups.api.ui.fields.values.FieldValue(@double == null ? null : @double.toString());
            // Visibility uses intValue, which truncates toward zero: 0.7 becomes 0 and stays
            // hidden, while 1.2 becomes 1 and shows. The currency subclass compares the double
            // itself instead.
            fieldValue.setVisibleInPreview(@double != null && @double.intValue() > 0);
            return fieldValue;
        }

        /// <summary>
        /// Exposes convertFromString with an object return type and adds no logic of its own.
        /// </summary>
        [LineNumberTable(11)]
        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object __n7fc0b8c2546d97bcc132cacb(string str)
        {
            return convertFromString(str);
        }
    }
}
