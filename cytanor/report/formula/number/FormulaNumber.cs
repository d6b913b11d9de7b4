/*
 * Turns strings, doubles and arbitrary java.lang.Number values into formula numbers, choosing
 * between BigNumber and DoubleNumber representations according to a static compatibility flag. A
 * configuration setting drives the flag: its setValue stores the flag and then rebuilds the
 * converters map, so each mode switch registers the converters again. ToFormulaNumber looks up a
 * converter by the value's runtime class and falls back to the one registered for Double, so the
 * map must have been filled through Setup before those lookups are made. Subclasses supply the
 * arithmetic, comparison and rounding operations.
 */
using cytanor.config;
using cytanor.report.i18n;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.math;
using java.util;
using java.util.concurrent;

namespace cytanor.report.formula.number
{
	[System.Serializable]
	public abstract class FormulaNumber : Number, Comparable
	{
		public int CompareTo(object k)
		{
			// Delegates to the abstract compareTo that subclasses implement.
			return compareTo(k);
		}

		static FormulaNumber()
		{
			// The map starts empty here, and only RegisterConverters, reached through Setup, fills
			// it.
			FormulaNumber.converters = new ConcurrentHashMap();
			FormulaNumber.CompatibilityLevelSetting.Initialize();
			// Binds the compatibility setting to its config key; its setValue override is what
			// switches the mode and rebuilds the converters.
			new FormulaNumber.CompatibilityLevelSetting(ConfigKey.COMPATIBILITY_LEVEL);
		}

		public static Number ParseNumber(string str)
		{
			if (FormulaNumber.compatibilityMode)
			{
				return BigNumber.Parse2(str, false);
			}
			// In plain mode, a string holding any of three given characters is read as a double,
			// with the last two counted only past the first position; anything else is first tried
			// as a long, so "42" comes back as a Long rather than a FormulaNumber.
			if (java.lang.String.instancehelper_indexOf(str, 46) >= 0 || java.lang.String.instancehelper_indexOf(str, 101) > 0 || java.lang.String.instancehelper_indexOf(str, 69) > 0)
			{
				DoubleNumber.Touch();
				return new DoubleNumber(Double.parseDouble(str), false);
			}
			// Long.valueOf rejects values outside the long range, so a 20-digit integer string
			// falls through to the double parse below.
			try
			{
				return Long.valueOf(str);
			}
			catch (NumberFormatException)
			{
				DoubleNumber.Touch();
				return new DoubleNumber(Double.parseDouble(str), false);
			}
		}

		internal static bool SetCompatibilityMode(bool b)
		{
			bool b2 = b;
			// Returns the value just stored.
			return FormulaNumber.compatibilityMode = b2;
		}

		public static bool IsCompatibilityMode()
		{
			return FormulaNumber.compatibilityMode;
		}

		public static FormulaNumber FromDouble(double d, bool b)
		{
			// BigNumber.FromDouble2 can return null, and the DoubleNumber below is then used even
			// in compatibility mode.
			if (FormulaNumber.compatibilityMode)
			{
				BigNumber number = BigNumber.FromDouble2(d, b);
				if (number != null)
				{
					return number;
				}
			}
			return new DoubleNumber(d, b);
		}

		public static FormulaNumber Parse(string str, bool b)
		{
			if (FormulaNumber.compatibilityMode)
			{
				return BigNumber.Parse2(str, b);
			}
			DoubleNumber.Touch();
			return new DoubleNumber(Double.parseDouble(str), b);
		}

		public static FormulaNumber ToFormulaNumber(Number n, bool b)
		{
			// Lookup is by exact runtime class, so a Number subclass not registered here uses the
			// Double converter.
			FormulaNumber.NumberConverter converter = (FormulaNumber.NumberConverter)FormulaNumber.converters.@get(java.lang.Object.instancehelper_getClass(n));
			if (converter == null)
			{
				converter = (FormulaNumber.NumberConverter)FormulaNumber.converters.@get(ClassLiteral<Double>.Value);
			}
			return converter.Convert(n, b);
		}

		public static FormulaNumber ToFormulaNumber(Number n)
		{
			FormulaNumber.NumberConverter converter = (FormulaNumber.NumberConverter)FormulaNumber.converters.@get(java.lang.Object.instancehelper_getClass(n));
			if (converter == null)
			{
				converter = (FormulaNumber.NumberConverter)FormulaNumber.converters.@get(ClassLiteral<Double>.Value);
			}
			// Wrap takes no currency flag; the converters defined here either return the value
			// unchanged or build a non-currency number.
			return converter.Wrap(n);
		}

		/// <summary>
		/// Throws when the divisor's double value is zero. Otherwise it returns true only when this
		/// value is currency and the divisor is not: currency by currency gives false, plain by
		/// plain gives false, and plain divided by currency throws.
		/// </summary>
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		internal virtual bool ValidateDivisor(Number n, double d)
		{
			if (d == 0.0)
			{
				throw FormulaException.create(ReportErrorCode.ffv, null, new object[] { "divide" });
			}
			if (IsCurrencyValue(n))
			{
				if (this.IsCurrency())
				{
					return false;
				}
				throw FormulaException.create(ReportErrorCode.fgh, null, new object[]
				{
					"divide",
					"NUMBER",
					new StringBuilder().append("NUMBER ").append(Msg.getMsg("or", new object[0])).append(" CURRENCY").toString()
				});
			}
			return this.IsCurrency();
		}

		public static bool IsCurrencyValue(object obj)
		{
			return obj is FormulaNumber && ((FormulaNumber)obj).IsCurrency();
		}

		private static void RegisterConverters()
		{
			// BigNumber supplies its own per-class converters, and which of them are copied
			// depends on the mode.
			HashMap hashMap = BigNumber.CreateConverterMap();
			FormulaNumber.converters.put(ClassLiteral<BigNumber>.Value, hashMap.@get(ClassLiteral<BigNumber>.Value));
			// DoubleNumber values are kept as they are unless their currency flag must change.
			FormulaNumber.converters.put(ClassLiteral<DoubleNumber>.Value, new FormulaNumber.PassThroughConverter());
			// Both branches register the same seven classes, so switching mode overwrites every
			// earlier entry instead of leaving stale ones.
			if (FormulaNumber.compatibilityMode)
			{
				FormulaNumber.converters.put(ClassLiteral<Integer>.Value, hashMap.@get(ClassLiteral<Integer>.Value));
				FormulaNumber.converters.put(ClassLiteral<Short>.Value, hashMap.@get(ClassLiteral<Short>.Value));
				FormulaNumber.converters.put(ClassLiteral<Byte>.Value, hashMap.@get(ClassLiteral<Byte>.Value));
				FormulaNumber.converters.put(ClassLiteral<Long>.Value, hashMap.@get(ClassLiteral<Long>.Value));
				FormulaNumber.converters.put(ClassLiteral<BigDecimal>.Value, hashMap.@get(ClassLiteral<BigDecimal>.Value));
				// One instance serves both Double and Float, since it reads only doubleValue.
				FormulaNumber.CurrencyConverter value = new FormulaNumber.CurrencyConverter();
				FormulaNumber.converters.put(ClassLiteral<Double>.Value, value);
				FormulaNumber.converters.put(ClassLiteral<Float>.Value, value);
			}
			else
			{
				// Plain mode turns every listed class into a DoubleNumber, so a Long above 2^53
				// may be rounded.
				FormulaNumber.PlainDoubleConverter value2 = new FormulaNumber.PlainDoubleConverter();
				FormulaNumber.converters.put(ClassLiteral<Integer>.Value, value2);
				FormulaNumber.converters.put(ClassLiteral<Short>.Value, value2);
				FormulaNumber.converters.put(ClassLiteral<Byte>.Value, value2);
				FormulaNumber.converters.put(ClassLiteral<Long>.Value, value2);
				FormulaNumber.converters.put(ClassLiteral<BigDecimal>.Value, value2);
				FormulaNumber.converters.put(ClassLiteral<Double>.Value, value2);
				FormulaNumber.converters.put(ClassLiteral<Float>.Value, value2);
			}
		}

		internal static void Setup()
		{
			FormulaNumber.RegisterConverters();
		}

		[Throws(new string[] { "java.lang.CloneNotSupportedException" })]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override object clone()
		{
			return this.CloneNumber();
		}

		public virtual FormulaNumber CloneNumber()
		{
			try
			{
				// A CloneNotSupportedException is rethrown as an Error, so callers of CloneNumber
				// need not handle a checked exception.
				return (FormulaNumber)base.clone();
			}
			catch (CloneNotSupportedException ex)
			{
				throw new Error(ex);
			}
		}

		public abstract bool IsCurrency();

		public abstract bool IsIntegral();

		public abstract FormulaNumber Add(Number n);

		public abstract FormulaNumber Subtract(Number n);

		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		public abstract FormulaNumber Multiply(Number n);

		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		public abstract FormulaNumber Divide(Number n);

		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		public abstract FormulaNumber Remainder(Number n);

		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		public abstract FormulaNumber Power(Number n);

		public abstract FormulaNumber Negate();

		public abstract int compareTo(object p0);

		public abstract FormulaNumber Round(int i1, int i2);

		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		public abstract FormulaNumber Min(Number n);

		public abstract FormulaNumber Max(Number n);

		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		public abstract FormulaNumber IntegerDivide(Number n);

		public FormulaNumber()
		{
		}

		/// <summary>
		/// Read by the parse and conversion helpers and by RegisterConverters; it is written only
		/// through SetCompatibilityMode.
		/// </summary>
		private static bool compatibilityMode;

		private static Map converters;

		protected internal static void InitializeTypes()
		{
		}

		[HideFromJava]
		protected FormulaNumber(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Wrap has no currency argument, while Convert takes the currency flag from the caller.
		/// </summary>
		internal abstract class NumberConverter : Object
		{
			internal NumberConverter()
			{
			}

			internal abstract FormulaNumber Wrap(Number n);

			internal abstract FormulaNumber Convert(Number n, bool b);
		}

		internal sealed class PassThroughConverter : FormulaNumber.NumberConverter
		{
			internal PassThroughConverter()
			{
			}

			internal override FormulaNumber Wrap(Number n)
			{
				// Registered only for DoubleNumber, so the cast holds for values reached by class
				// lookup.
				return (FormulaNumber)n;
			}

			internal override FormulaNumber Convert(Number n, bool b)
			{
				// Returns the same instance when the currency flag already matches; otherwise it
				// copies the double value into a new DoubleNumber with the requested flag.
				bool flag = ((FormulaNumber)n).IsCurrency();
				bool flag2 = flag == b;
				FormulaNumber result;
				if (flag2)
				{
					result = (FormulaNumber)n;
				}
				else
				{
					DoubleNumber.Touch();
					result = new DoubleNumber(n.doubleValue(), b);
				}
				return result;
			}
		}

		internal sealed class PlainDoubleConverter : FormulaNumber.NumberConverter
		{
			internal PlainDoubleConverter()
			{
			}

			internal override FormulaNumber Wrap(Number n)
			{
				DoubleNumber.Touch();
				return new DoubleNumber(n.doubleValue(), false);
			}

			internal override FormulaNumber Convert(Number n, bool b)
			{
				DoubleNumber.Touch();
				return new DoubleNumber(n.doubleValue(), b);
			}
		}

		internal sealed class CompatibilityLevelSetting : ConfigValue
		{
			public static void Initialize()
			{
			}

			internal CompatibilityLevelSetting(ConfigKey ck) : base(ck)
			{
			}

			[Throws(new string[] { "java.lang.IllegalArgumentException" })]
			protected internal override void setValue(string strValue)
			{
				base.setValue(strValue);
				// Reads the stored value back as an Integer after base.setValue has handled the
				// string. Levels of 13 and above turn compatibility mode on, so a level of 12
				// keeps plain doubles.
				int num = ((Integer)this.get()).intValue();
				FormulaNumber.SetCompatibilityMode(num >= 13);
				// Setup must run after the flag changes, because RegisterConverters reads the flag
				// to pick the converter set.
				FormulaNumber.Setup();
			}
		}

		internal sealed class CurrencyConverter : FormulaNumber.NumberConverter
		{
			internal CurrencyConverter()
			{
			}

			internal override FormulaNumber Convert(Number n, bool b)
			{
				double num = n.doubleValue();
				// Falls back to a DoubleNumber with the same flag when FromDouble2 returns null.
				BigNumber number = BigNumber.FromDouble2(num, b);
				FormulaNumber result;
				if (number != null)
				{
					result = number;
				}
				else
				{
					result = new DoubleNumber(num, b);
				}
				return result;
			}

			internal override FormulaNumber Wrap(Number n)
			{
				// Wrapping always produces a non-currency number.
				return this.Convert(n, false);
			}
		}
	}
}
