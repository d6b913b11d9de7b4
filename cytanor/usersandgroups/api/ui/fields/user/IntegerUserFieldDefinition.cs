/*
 * Handles user fields that hold an Integer and builds their displayed value from the account's
 * stored Integer. That value is found by field key through the recovery-enabled user manager.
 * Subclasses choose group key, field key and priority, with "fieldtype_integer" as the default
 * display type.
 */
using System.Runtime.CompilerServices;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api.ui.fields.user
{
    [Signature("Lcom/solrivik/usersandgroups/api/ui/fields/user/UserFieldDefinition<Ljava/lang/Integer;>;")]
    [SourceFile("SourceFile")]
    public abstract class IntegerUserFieldDefinition : UserFieldDefinition
    {
        [LineNumberTable(new byte[]
        {
            159, 137, 66,
            113
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IntegerUserFieldDefinition(string groupKey, string fieldKey, int prio) : base(groupKey, fieldKey,
            "fieldtype_integer", prio)
        {
        }

        [LineNumberTable(new byte[]
        {
            159, 135, 162,
            110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IntegerUserFieldDefinition(string groupKey, string fieldKey, string displayType, int prio) : base(
            groupKey, fieldKey, displayType, prio)
        {
        }

        [LineNumberTable(new byte[]
        {
            159, 133, 162,
            104, 100, 157,
            115, 119
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override cytanor.usersandgroups.api.ui.fields.values.FieldValue getFieldValue(UserAccount userAccount)
        {
            // Starts at 0, so with no account the text is "0" and the field stays out of the
            // preview.
            java.lang.Integer @int = java.lang.Integer.valueOf(0);
            if (userAccount != null)
            {
                // The stored value must be an Integer or null; the cast throws on any other type.
                @int = (java.lang.Integer) userAccount.getValue(
                    UserManager.getRecoveryEnabledInstance().getField(this.getFieldKey()));
            }

            // A null stored value gives null text rather than the word "null".
            cytanor.usersandgroups.api.ui.fields.values.FieldValue fieldValue =
                new cytanor.usersandgroups.api.ui.fields.values.FieldValue(@int == null ? null : @int.toString());
            // Shown only for positive numbers: 5 shows, while 0 and -3 stay hidden.
            fieldValue.setVisibleInPreview(@int != null && @int.intValue() > 0);
            return fieldValue;
        }
    }
}
