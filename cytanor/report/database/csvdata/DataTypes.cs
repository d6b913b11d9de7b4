/*
 * Narrows down the possible types of a sequence of values fed one at a time to scanValue. The
 * candidates are boolean, number, time, date and IPv4. A flag starts true and is only ever
 * cleared, because reset clears just the per-value counters. Across values the class tracks
 * minimum and maximum length, the largest separator count, and a merged number-format state that
 * NumberValueConverter reads. Date checks go to a LocaleDateParser, which the date converter later
 * reads from getDateTimeScanner.
 */
namespace cytanor.report.database.csvdata
{
	public class DataTypes : java.lang.Object
	{
		private bool booleanPossible;
		private bool numberPossible;
		private bool timePossible;
		private bool datePossible;
		private bool ipv4Possible;
		private int separatorCount;
		private int length;
		private int valueNumberType;
		private int minLength;
		private int maxLength;
		private int maxSeparatorCount;
		private int numberType;
		private java.util.Locale locale;
		private LocaleDateParser dateParser;

		public DataTypes(java.util.Locale locale)
		{
			this.booleanPossible = true;
			this.numberPossible = true;
			this.timePossible = true;
			this.datePossible = true;
			this.ipv4Possible = true;
			this.locale = locale;
		}

		public virtual int getMaxLength()
		{
			return this.maxLength;
		}

		public virtual bool isBooleanPossible()
		{
			return this.booleanPossible;
		}

		public virtual bool isDatePossible()
		{
			return this.datePossible;
		}

		public virtual bool isIPv4Possible()
		{
			return this.ipv4Possible;
		}

		public virtual bool isNumberPossible()
		{
			return this.numberPossible;
		}

		public virtual bool isTimePossible()
		{
			return this.timePossible;
		}

		/// <summary>
		/// A null value is skipped entirely and changes no flag or statistic.
		/// </summary>
		public virtual void scanValue(string value)
		{
			if (value == null)
				return;
			this.reset();
			this.length = java.lang.String.instancehelper_length(value);
			for (int i = 0; i < this.length; i++)
			{
				int ch = java.lang.String.instancehelper_charAt(value, i);
				this.ScanChar((char) ch, i);
			}
			this.FinishValue();
			if (this.datePossible && this.length > 0)
			{
				// Built on first need with a fixed locale list and four English patterns. It stays
				// null until a non-empty value arrives while dates are still possible.
				if (this.dateParser == null)
				{
					this.dateParser = new LocaleDateParser(new java.util.Locale[]
					{
						java.util.Locale.ENGLISH,
						java.util.Locale.getDefault(),
						this.locale
					});
					this.dateParser.AddPattern("yyyy-MM-dd", java.util.Locale.ENGLISH);
					this.dateParser.AddPattern("yyyy-MM-dd HH:mm:ss.S", java.util.Locale.ENGLISH);
					this.dateParser.AddPattern("dd/MMM/yyyy:HH:mm:ss Z", java.util.Locale.ENGLISH);
					this.dateParser.AddPattern("yyyy-MM-dd'T'HH:mm:ss", java.util.Locale.ENGLISH);
				}
				this.dateParser.scanValue(value);
				// Date stays possible only while the parser still holds at least one pattern.
				this.datePossible = this.dateParser.GetPatternCount() > 0;
			}
		}

		internal virtual bool IsStringOnly()
		{
			// Non-short-circuit OR of all five flags; true once every type has been ruled out.
			return !(this.booleanPossible | this.numberPossible | this.timePossible | this.datePossible | this.ipv4Possible);
		}

		internal virtual int GetMinLength()
		{
			return this.minLength;
		}

		internal virtual int GetMaxSeparatorCount()
		{
			return this.maxSeparatorCount;
		}

		internal virtual int GetNumberType()
		{
			return this.numberType;
		}

		public virtual LocaleDateParser getDateTimeScanner()
		{
			return this.dateParser;
		}

		private void ScanChar(char ch, int i)
		{
			int c = ch;
			switch (c)
			{
				// A minus sign keeps number possible only at index 0, so "-5" stays numeric but
				// "5-3" does not. It counts as a separator, so dates such as "yyyy-MM-dd" remain
				// possible.
				case 45:
					this.ipv4Possible = false;
					this.booleanPossible = false;
					this.timePossible = false;
					++this.separatorCount;
					if (i <= 0)
						break;
					this.numberPossible = false;
					break;
				// Number state changes on a period: 0 becomes 1 and 1 becomes 2. After commas (3
				// or 4) it becomes 6, and once a comma follows a period (5 or 6) another period
				// rules out a number. IPv4 is left possible.
				case 46:
					if (this.numberPossible)
					{
						switch (this.valueNumberType)
						{
							case 0:
								this.valueNumberType = 1;
								break;
							case 1:
								this.valueNumberType = 2;
								break;
							case 3:
							case 4:
								this.valueNumberType = 6;
								break;
							case 5:
							case 6:
								this.numberPossible = false;
								break;
						}
					}
					this.booleanPossible = false;
					this.timePossible = false;
					++this.separatorCount;
					break;
				case 48:
				case 49:
				case 50:
				case 51:
				case 52:
				case 53:
				case 54:
				case 55:
				case 56:
				case 57:
					this.booleanPossible = false;
					break;
				// Space and slash leave only date open.
				case 32:
				case 47:
					this.ipv4Possible = false;
					this.numberPossible = false;
					this.timePossible = false;
					this.booleanPossible = false;
					++this.separatorCount;
					break;
				// Number state changes on a comma: 0 becomes 3 and 3 becomes 4. After periods (1
				// or 2) it becomes 5, and 5 or 6 rules out a number.
				case 44:
					if (this.numberPossible)
					{
						switch (this.valueNumberType)
						{
							case 0:
								this.valueNumberType = 3;
								break;
							case 1:
							case 2:
								this.valueNumberType = 5;
								break;
							case 3:
								this.valueNumberType = 4;
								break;
							case 5:
							case 6:
								this.numberPossible = false;
								break;
						}
					}
					this.ipv4Possible = false;
					this.booleanPossible = false;
					this.timePossible = false;
					++this.separatorCount;
					break;
				// A colon leaves only time and date open.
				case 58:
					this.ipv4Possible = false;
					this.numberPossible = false;
					this.booleanPossible = false;
					++this.separatorCount;
					break;
				// Any other character (a letter, say) leaves boolean and date open.
				default:
					this.ipv4Possible = false;
					this.numberPossible = false;
					this.timePossible = false;
					break;
			}
		}

		private void reset()
		{
			this.separatorCount = 0;
			this.valueNumberType = 0;
		}

		private void FinishValue()
		{
			// Empty values are ignored here, so they never lower minLength and never break the
			// separator rule; 0 in minLength means no value has been seen yet.
			if (this.length > 0)
			{
				// Time and date need separators, and every non-empty value must match the earlier
				// separator count. Example: "12:30" sets the maximum to 1, so a later "12:30:15"
				// with 2 drops time. The maximum is updated only afterwards.
				if (this.separatorCount != this.maxSeparatorCount && this.maxLength > 0 || this.separatorCount == 0)
				{
					this.timePossible = false;
					this.datePossible = false;
				}
				this.minLength = this.minLength > 0 ? java.lang.Math.min(this.minLength, this.length) : this.length;
			}
			if (this.booleanPossible)
			{
				int length = this.length;
				// Lengths 4 and 5 are those of "true" and "false"; empty values keep boolean open.
				if (length != 0 && length != 4 && length != 5)
					this.booleanPossible = false;
			}
			if (this.ipv4Possible && this.length > 0 && this.separatorCount != 3)
				this.ipv4Possible = false;
			this.maxLength = java.lang.Math.max(this.maxLength, this.length);
			this.maxSeparatorCount = java.lang.Math.max(this.maxSeparatorCount, this.separatorCount);
			// Merges this value's number state into the running numberType; 0 simply adopts it.
			// Example: "1.5" gives 1, then "1,000" gives 3, and 1 merged with 3 gives 6. By
			// contrast, "1,5" gives 3 and "1.000,5" gives 5, which merge to 5. Combinations listed
			// as conflicting clear numberPossible.
			if (!this.numberPossible || this.numberType == this.valueNumberType)
				return;
			switch (this.numberType)
			{
				case 0:
					this.numberType = this.valueNumberType;
					break;
				case 1:
					switch (this.valueNumberType)
					{
						case 2:
							this.numberType = 2;
							break;
						case 3:
						case 4:
						case 6:
							this.numberType = 6;
							break;
						case 5:
							this.numberType = 5;
							break;
					}
					break;
				case 2:
					switch (this.valueNumberType)
					{
						case 3:
						case 5:
							this.numberType = 5;
							break;
						case 4:
						case 6:
							this.numberPossible = false;
							break;
					}
					break;
				case 3:
					switch (this.valueNumberType)
					{
						case 1:
						case 6:
							this.numberType = 6;
							break;
						case 2:
						case 5:
							this.numberType = 5;
							break;
						case 4:
							this.numberType = 4;
							break;
					}
					break;
				case 4:
					switch (this.valueNumberType)
					{
						case 1:
						case 6:
							this.numberType = 6;
							break;
						case 2:
						case 5:
							this.numberPossible = false;
							break;
					}
					break;
				case 5:
					int current = this.valueNumberType;
					if (current != 4 && current != 6)
						break;
					this.numberPossible = false;
					break;
				case 6:
					int current1 = this.valueNumberType;
					if (current1 != 2 && current1 != 5)
						break;
					this.numberPossible = false;
					break;
			}
		}

		public virtual java.util.Locale getLocale()
		{
			return this.locale;
		}
	}
}
