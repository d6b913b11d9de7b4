/*
 * Handles user fields that hold text. Converting from a string returns the input unchanged.
 * getFieldValue reads the account's stored string, found by field key through the recovery-enabled
 * user manager, and wraps it in a FieldValue. Subclasses choose group key, field key and priority,
 * with "fieldtype_string" as the default display type.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.usersandgroups.api.user;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api.ui.fields.user
{
    [Signature("Lcom/solrivik/usersandgroups/api/ui/fields/user/UserFieldDefinition<Ljava/lang/String;>;")]
    [SourceFile("SourceFile")]
    public abstract class StringUserFieldDefinition : UserFieldDefinition
    {
        [LineNumberTable(new byte[]
        {
            159, 137, 66,
            113
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringUserFieldDefinition(string groupKey, string fieldKey, int prio) : base(groupKey, fieldKey,
            "fieldtype_string", prio)
        {
        }

        [LineNumberTable(new byte[]
        {
            159, 135, 162,
            110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringUserFieldDefinition(string groupKey, string fieldKey, string displayType, int prio) : base(groupKey,
            fieldKey, displayType, prio)
        {
        }

        [LineNumberTable(53)]
        public override string convertFromString(string value)
        {
            // No trimming and no checks: null stays null and "  " stays as two spaces.
            return value;
        }

        [LineNumberTable(new byte[]
        {
            159, 133, 162,
            103, 100, 157,
            104, 118
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override cytanor.usersandgroups.api.ui.fields.values.FieldValue getFieldValue(UserAccount userAccount)
        {
            // Starts as "", so without an account the value is empty and the field is hidden.
            string text = "";
            if (userAccount != null)
            {
                // The stored value may be null; it is passed to FieldValue unchanged.
                text = (string) userAccount.getValue(
                    UserManager.getRecoveryEnabledInstance().getField(this.getFieldKey()));
            }

            cytanor.usersandgroups.api.ui.fields.values.FieldValue fieldValue =
                new cytanor.usersandgroups.api.ui.fields.values.FieldValue(text);
            // Hidden for null or ""; any other text shows, including spaces only, since "  " has
            // length 2.
            fieldValue.setVisibleInPreview(text != null && !java.lang.String.instancehelper_isEmpty(text));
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
