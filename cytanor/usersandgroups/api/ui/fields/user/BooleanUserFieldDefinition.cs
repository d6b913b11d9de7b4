/*
 * Turns a user's stored boolean field into display text and parses text into a boolean for that
 * field. Subclasses supply the group key, field key and priority. The three-argument constructor
 * fixes the display type as "fieldtype_boolean", and the four-argument one lets a subclass pass
 * its own. getFieldValue finds the field by its key through the recovery-enabled user manager,
 * reads the account's stored value and falls back to false when there is no account or no stored
 * value.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api.ui.fields.user
{
    [Signature("Lcom/solrivik/usersandgroups/api/ui/fields/user/UserFieldDefinition<Ljava/lang/Boolean;>;")]
    [SourceFile("SourceFile")]
    public abstract class BooleanUserFieldDefinition : UserFieldDefinition
    {
        [LineNumberTable(new byte[]
        {
            159, 137, 66,
            113
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BooleanUserFieldDefinition(string groupKey, string fieldKey, int prio) : base(groupKey, fieldKey,
            "fieldtype_boolean", prio)
        {
        }

        [LineNumberTable(new byte[]
        {
            159, 135, 162,
            110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BooleanUserFieldDefinition(string groupKey, string fieldKey, string displayType, int prio) : base(
            groupKey, fieldKey, displayType, prio)
        {
        }

        [LineNumberTable(55)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override java.lang.Boolean convertFromString(string value)
        {
            // Boolean.valueOf(String) gives true only for "true" in any letter case; any other
            // text, including null, gives false, so this never throws.
            return java.lang.Boolean.valueOf(value);
        }

        [LineNumberTable(new byte[]
        {
            159, 133, 162,
            99, 100, 157,
            100, 135, 109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override cytanor.usersandgroups.api.ui.fields.values.FieldValue getFieldValue(
            cytanor.usersandgroups.api.user.UserAccount userAccount)
        {
            java.lang.Boolean boolean = null;
            if (userAccount != null)
            {
                // The cast needs the stored value to be a java.lang.Boolean or null; any other
                // type throws here.
                boolean = (java.lang.Boolean) userAccount.getValue(
                    cytanor.usersandgroups.api.user.UserManager.getRecoveryEnabledInstance().getField(
                        this.getFieldKey()));
            }

            // Covers both a null account and an account with no stored value, so the resulting
            // text is always "true" or "false".
            if (boolean == null)
            {
                boolean = java.lang.Boolean.FALSE;
            }

            return new cytanor.usersandgroups.api.ui.fields.values.FieldValue(boolean.toString());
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
            return this.convertFromString(str);
        }
    }
}
