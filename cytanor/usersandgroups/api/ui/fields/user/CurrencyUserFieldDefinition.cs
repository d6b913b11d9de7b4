/*
 * Builds the displayed value of a currency user field: the account's stored double together with a
 * currency symbol chosen from locale settings. Parsing comes from DoubleUserFieldDefinition, and
 * the constructor fixes the display type as "fieldtype_currency". The field appears in preview
 * only when the amount is above zero.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.usersandgroups.api.ui.fields.values;
using cytanor.usersandgroups.api.user;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api.ui.fields.user
{
    [SourceFile("SourceFile")]
    public abstract class CurrencyUserFieldDefinition : DoubleUserFieldDefinition
    {
        [LineNumberTable(new byte[]
        {
            159, 134, 66,
            127, 1, 108,
            100, 157, 116,
            123
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual cytanor.usersandgroups.api.ui.fields.values.CurrencyFieldValue getFieldValue(
            UserAccount userAccout)
        {
            // Combines the language of the current thread's client locale with the JVM default
            // country. The currency therefore follows the default country, not the client: with
            // client language "de" and default country "US", it is the US dollar, with its symbol
            // as written for German.
            Locale locale = new Locale(cytanor.http.servlet.ClientLocale.getThreadLocale().getLanguage(),
                Locale.getDefault().getCountry());
            // Starts at 0.0, so without an account the amount is zero and the field stays out of
            // the preview.
            java.lang.Double @double = java.lang.Double.valueOf(0.0);

            if (userAccout != null)
            {
                // The stored value may be null; it is passed on unchanged, and the null check
                // below keeps it out of the preview.
                @double = (java.lang.Double) userAccout.getValue(
                    UserManager.getRecoveryEnabledInstance().getField(this.getFieldKey()));
            }

            CurrencyFieldValue currencyFieldValue = new CurrencyFieldValue(@double,
                Currency.getInstance(locale).getSymbol(locale));
            // Example: 12.5 shows in preview; 0.0 and any negative amount do not.
            currencyFieldValue.setVisibleInPreview(@double != null && @double.doubleValue() > 0.0);
            return currencyFieldValue;
        }

        [LineNumberTable(new byte[]
        {
            159, 136, 66,
            113
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CurrencyUserFieldDefinition(string groupKey, string fieldKey, int prio) : base(groupKey, fieldKey,
            "fieldtype_currency", prio)
        {
        }

        /// <summary>
        /// Exposes getFieldValue with the base FieldValue return type and adds no logic.
        /// </summary>
        [LineNumberTable(15)]
        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FieldValue __na4cab722c7fc3095fb0cd52c(UserAccount ua)
        {
            return this.getFieldValue(ua);
        }
    }
}
