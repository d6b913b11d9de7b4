/*
 * A field value whose text is the number's toString form, with the currency symbol kept beside it.
 * The Double passed in must not be null.
 */
namespace cytanor.usersandgroups.api.ui.fields.values
{
	using JsonData = cytanor.annotations.JsonDataAttribute;
	using Double = java.lang.Double;

	[JsonData]
	public class CurrencyFieldValue : FieldValue
	{
		private string currencysymbol;

		public CurrencyFieldValue(Double value, string currencySymbol):base(value.toString())
		{
			this.currencysymbol = currencySymbol;
		}

		public virtual string getCurrencysymbol()
		{
			return currencysymbol;
		}
	}
}
