/*
 * Turns a group's stored number into a currency display value. The value is the amount read from
 * the group's field plus a currency symbol taken from a locale that joins the client thread's
 * language with the default country. A null group gives 0.0, and the value is shown in preview
 * only when the amount is above zero.
 */
using System;

namespace cytanor.usersandgroups.api.ui.fields.group
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public abstract class CurrencyGroupFieldDefinition : global::cytanor.usersandgroups.api.ui.fields.group.DoubleGroupFieldDefinition
	{
		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 134, 66, 127, 1,
			108, 100, 157, 116, 123
		})]
		public override global::cytanor.usersandgroups.api.ui.fields.values.CurrencyFieldValue getFieldValue(global::cytanor.usersandgroups.api.groups.UserGroupInfo userGroup)
		{
			// Only the language comes from the client; the country, and so the currency, comes
			// from the default locale, so every client gets the same currency with its symbol
			// written for its own language.
			global::java.util.Locale locale = new global::java.util.Locale(global::cytanor.http.servlet.ClientLocale.getThreadLocale().getLanguage(), global::java.util.Locale.getDefault().getCountry());
			global::java.lang.Double @double = global::java.lang.Double.valueOf(0.0);
			if (userGroup != null)
			{
				@double = (global::java.lang.Double)userGroup.getValue(global::cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getField(getFieldKey()));
			}
			var currencyFieldValue = new global::cytanor.usersandgroups.api.ui.fields.values.CurrencyFieldValue(@double, global::java.util.Currency.getInstance(locale).getSymbol(locale));
			currencyFieldValue.setVisibleInPreview(@double != null && @double.doubleValue() > 0.0);
			return currencyFieldValue;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 136, 66, 113
		})]
		public CurrencyGroupFieldDefinition(string groupKey, string fieldKey, int prio) : base(groupKey, fieldKey, "fieldtype_currency", prio)
		{
		}

		/// <summary>
		/// Returns the same result as getFieldValue, typed as the FieldValue base.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.Modifiers(4161)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(15)]
		public virtual global::cytanor.usersandgroups.api.ui.fields.values.FieldValue __na4cab722c7fc3095fb0cd52c(global::cytanor.usersandgroups.api.groups.UserGroupInfo ugi)
		{
			return getFieldValue(ugi);
		}
	}
}
