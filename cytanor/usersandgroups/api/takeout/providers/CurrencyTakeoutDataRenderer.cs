/*
 * Currency renderer, named "fieldtype_currency", that parses the field's raw value as a number and
 * prints it with two decimals followed by a space and the field's currency symbol. A zero amount
 * or a raw value that does not parse renders as null.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.plugin;
using cytanor.usersandgroups.api.ui.fields.values;
using java.text;

namespace cytanor.usersandgroups.api.takeout.providers
{
	[Implements(new string[]
	{
		"cytanor.usersandgroups.api.takeout.TakeoutDataRenderer"
	})]
	[SourceFile("SourceFile")]
	public class CurrencyTakeoutDataRenderer : global::java.lang.Object, TakeoutDataRenderer, NamedExtension
	{
		[LineNumberTable(12)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CurrencyTakeoutDataRenderer()
		{
		}

		[LineNumberTable(19)]
		public virtual string getExtensionName()
		{
			return "fieldtype_currency";
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			136,
			110,
			105,
			133,
			108,
			127,
			39,
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string render(FieldValue fieldValue)
		{
			// Assumes every value handed to this renderer is a CurrencyFieldValue; any other
			// FieldValue throws InvalidCastException before parsing.
			CurrencyFieldValue currencyFieldValue = (CurrencyFieldValue)(object)fieldValue;
			try
			{
				double num = (double)global::java.lang.Double.parseDouble(fieldValue.getValue());
				// Zero renders as null, so an amount of 0 produces no text rather than ".00".
				if (num == 0)
				{
					return null;
				}
				DecimalFormat decimalFormat = new DecimalFormat("#.00");
				// For raw value "12.5" and symbol "EUR", "#.00" gives "12.50" and the result is
				// "12.50 EUR"; 0.5 gives ".50 EUR", since the pattern has no required integer
				// digit.
				return decimalFormat.format(num) + " " + currencyFieldValue.getCurrencysymbol();
			}
			catch (global::java.lang.NumberFormatException ex)
			{
				// Text that is not a number ends here and falls through to the final return null;
				// a null raw value is not caught, because parseDouble throws NullPointerException
				// for null.
				ByteCodeHelper.MapException<global::java.lang.NumberFormatException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
			}
			return null;
		}
	}
}
