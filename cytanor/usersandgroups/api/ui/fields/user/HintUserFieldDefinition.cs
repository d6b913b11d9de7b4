/*
 * Defines a user field that only shows a hint text supplied by the subclass through getHint. It
 * has no field key and no label, and its value never depends on the account. The constructor fixes
 * the display type as "fieldtype_hint", and the subclass provides only the group and the priority.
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
    public abstract class HintUserFieldDefinition : UserFieldDefinition
    {
        /// <summary>
        /// Passes null as the field key; getFieldValue below never reads a stored account value.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 138, 130,
            113
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HintUserFieldDefinition(string groupKey, int prio) : base(groupKey, null, "fieldtype_hint", prio)
        {
        }

        public abstract string getHint();

        [LineNumberTable(37)]
        public override string convertFromString(string value)
        {
            return value;
        }

        [LineNumberTable(new byte[]
        {
            159, 136, 130,
            104, 104, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override cytanor.usersandgroups.api.ui.fields.values.FieldValue getFieldValue(UserAccount userAccount)
        {
            // The account argument is ignored, even when null. getHint is asked again on each
            // call, so a subclass that computes the text can return different text each time.
            string hint = this.getHint();
            cytanor.usersandgroups.api.ui.fields.values.FieldValue fieldValue =
                new cytanor.usersandgroups.api.ui.fields.values.FieldValue(hint);
            // Hints are always kept out of the preview.
            fieldValue.setVisibleInPreview(false);
            return fieldValue;
        }

        [LineNumberTable(45)]
        public override string getLabel()
        {
            // Returns null, so the field carries no label of its own.
            return null;
        }

        /// <summary>
        /// Exposes convertFromString with an object return type and adds no logic of its own.
        /// </summary>
        [LineNumberTable(10)]
        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object __n7fc0b8c2546d97bcc132cacb(string str)
        {
            return convertFromString(str);
        }
    }
}
