/*
 * Base for user fields whose value is picked from options. Subclasses supply the account's current
 * option through getValue and the available choices through getOptions, and may allow custom or
 * multiple values by overriding the two flags. getFieldValue turns the current option into JSON
 * and wraps it in a SelectFieldValue, together with the grouping type, group key, field key and
 * custom-value flag. The field shows in preview only when the chosen option has a non-empty value.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.annotations;
using cytanor.lib.json;
using cytanor.usersandgroups.api.ui.fields.values;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api.ui.fields.user
{
    [Signature("<T:Ljava/lang/Object;>Lcom/solrivik/usersandgroups/api/ui/fields/user/UserFieldDefinition<TT;>;")]
    [SourceFile("SourceFile")]
    public abstract class SelectUserFieldDefinition : UserFieldDefinition
    {
        /// <summary>
        /// Defaults to false; getFieldValue hands the result to the SelectFieldValue constructor.
        /// </summary>
        [LineNumberTable(78)]
        public virtual bool allowsCustomValue()
        {
            return false;
        }

        /// <summary>
        /// Defaults to false; getFieldValue copies it onto each SelectFieldValue it builds.
        /// </summary>
        [LineNumberTable(86)]
        public virtual bool allowsMultipleValues()
        {
            return false;
        }

        [LineNumberTable(new byte[]
        {
            159, 132, 98,
            103, 99, 105,
            108, 109, 138,
            155, 127, 2,
            119, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override SelectFieldValue getFieldValue(UserAccount userAccount)
        {
            // value2 starts empty and changes only when an option with a non-null value exists; it
            // decides preview visibility.
            string value = "";
            string value2 = value;
            SelectOption value3 = this.getValue(userAccount);
            string json;
            // An option whose value is null is treated the same as having no option at all.
            if (value3 != null && value3.getValue() != null)
            {
                json = new Json().toJson(value3);
                value2 = value3.getValue();
            }
            else
            {
                // Without a usable option, an empty SelectOption with both arguments "" is
                // serialized, so the JSON still has the form of an option.
                json = new Json().toJson(new SelectOption("", ""));
            }

            SelectFieldValue selectFieldValue = new SelectFieldValue(this.getGroupingType(), this.getGroupKey(),
                this.getFieldKey(), json,
                this.allowsCustomValue());
            // Example: option value "de" shows in preview. Value "" hides the field, although that
            // option's JSON is still sent.
            selectFieldValue.setVisibleInPreview(value2 != null && !java.lang.String.instancehelper_isEmpty(value2));
            selectFieldValue.setAllowsMultipleValues(this.allowsMultipleValues());
            return selectFieldValue;
        }

        [LineNumberTable(new byte[]
        {
            159, 137, 130,
            113
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SelectUserFieldDefinition(string groupKey, string fieldKey, int prio) : base(groupKey, fieldKey,
            "fieldtype_select", prio)
        {
        }

        [LineNumberTable(new byte[]
        {
            159, 134, 98,
            110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SelectUserFieldDefinition(string groupKey, string fieldKey, string displayType, int prio) : base(
            groupKey, fieldKey, displayType, prio)
        {
        }

        /// <summary>
        /// Returns the account's selected option, or null when there is none; getFieldValue handles
        /// both cases.
        /// </summary>
        public abstract SelectOption getValue(UserAccount ua);

        /// <summary>
        /// Abstract; each subclass decides how the account, the text and the two int arguments
        /// choose the options it returns.
        /// </summary>
        public abstract SelectOptionResult getOptions(UserAccount ua, string str, int i1, int i2);

        /// <summary>
        /// Exposes getFieldValue with the base FieldValue return type and adds no logic.
        /// </summary>
        [LineNumberTable(13)]
        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual cytanor.usersandgroups.api.ui.fields.values.FieldValue __na4cab722c7fc3095fb0cd52c(UserAccount ua)
        {
            return this.getFieldValue(ua);
        }
    }
}
