/*
 * Wraps a double amount and a currency flag as a FormulaNumber for formula arithmetic. Add,
 * Subtract, Multiply, Divide, Remainder, Power, Round and Negate return new instances, except that
 * Negate returns this for a zero amount. Max, Min and IntegerDivide change this instance's amount
 * and flag in place and return it, so anyone holding the receiver sees the change. Multiply and
 * Min throw a FormulaException when both operands are currency, and mark the result as currency
 * when exactly one is. Divide, Remainder, Power and IntegerDivide take the result's flag from
 * ValidateDivisor. Equality compares the exact double bits plus the flag.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.i18n;
using IKVM.Attributes;
using IKVM.Runtime;


namespace cytanor.report.formula.number
{
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"java.lang.Cloneable"
	})]
	internal class DoubleNumber : FormulaNumber, java.lang.Cloneable.__Interface
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Touch()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 97, 67, 105, 
			106, 104
		})]
		internal DoubleNumber(double @double, bool flag)
		{
			int num = flag ? 1 : 0;
			this.amount = @double;
			this.isCurrency = num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(93)]
		public virtual int CompareWith(FormulaNumber other)
		{
			// Uses Java's Double.compare, so NaN sorts above every value and -0.0 sorts below 0.0.
			// The currency flag is ignored.
			return java.lang.Double.compare(this.amount, other.doubleValue());
		}

		[LineNumberTable(58)]
		public override double doubleValue()
		{
			return this.amount;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(266)]
		public virtual DoubleNumber CloneNumber2()
		{
			// The base call reaches FormulaNumber's CloneNumber directly, not the override in this
			// class, which calls back here.
			return (DoubleNumber)base.CloneNumber();
		}

		[LineNumberTable(34)]
		public override int intValue()
		{
			// Uses JVM double-to-int rules: the fraction is cut toward zero (2.9 becomes 2, -2.9
			// becomes -2), NaN becomes 0, and out-of-range values clamp to the int limits.
			return ByteCodeHelper.d2i(this.amount);
		}

		[LineNumberTable(42)]
		public override long longValue()
		{
			return ByteCodeHelper.d2l(this.amount);
		}

		[LineNumberTable(50)]
		public override float floatValue()
		{
			return (float)this.amount;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(66)]
		public override string toString()
		{
			return java.lang.Double.toString(this.amount);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 130, 109
		})]
		public override int hashCode()
		{
			long num = java.lang.Double.doubleToLongBits(this.doubleValue());
			// XORs the high and low 32 bits of the double's bit pattern. The flag is left out,
			// which still keeps equal objects with equal hashes.
			return (int)((ulong)num ^ (ulong)num >> 32);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 122, 162, 111, 63, 
			16
		})]
		public override bool equals(object obj)
		{
			// Comparing bit patterns makes NaN equal to NaN and makes 0.0 differ from -0.0.
			return (!(obj is DoubleNumber && java.lang.Double.doubleToLongBits(((DoubleNumber)obj).doubleValue()) == java.lang.Double.doubleToLongBits(this.doubleValue()) && this.isCurrency == ((DoubleNumber)obj).isCurrency) ? 0 : 1) != 0;
		}

		[LineNumberTable(101)]
		public override bool IsCurrency()
		{
			return this.isCurrency;
		}

		[LineNumberTable(109)]
		public override bool IsIntegral()
		{
			// True only for an amount of exactly zero; for example, 3.0 gives false.
			return this.amount == 0.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(117)]
		public override FormulaNumber Add(java.lang.Number number)
		{
			return new DoubleNumber(this.amount + number.doubleValue(), this.isCurrency);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(125)]
		public override FormulaNumber Subtract(java.lang.Number number)
		{
			return new DoubleNumber(this.amount - number.doubleValue(), this.isCurrency);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.formula.FormulaException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 109, 130, 118, 105, 
			152, 133, 136, 112, 137, 
			135
		})]
		public override FormulaNumber Multiply(java.lang.Number number)
		{
			int num;
			// num becomes the result's flag: set when either operand is currency, with two
			// currency operands rejected.
			if (number is FormulaNumber && ((FormulaNumber)number).IsCurrency())
			{
				if (this.isCurrency)
				{
					throw FormulaException.create(ReportErrorCode.fgy, null, new object[0]);
				}
				num = 1;
			}
			else
			{
				num = (this.isCurrency ? 1 : 0);
			}
			double num2 = this.amount * number.doubleValue();
			// This turns -0.0 into 0.0, because -0.0 == 0.0 holds. For example, -2 times 0.0
			// yields 0.0, which matters because equals compares bits.
			if (num2 == 0.0)
			{
				num2 = 0.0;
			}
			return new DoubleNumber(num2, num != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 104, 162, 110, 131
		})]
		public override FormulaNumber Negate()
		{
			// A zero amount, including -0.0, is returned as is rather than flipping its sign.
			if (this.amount == 0.0)
			{
				return this;
			}
			return new DoubleNumber(-this.amount, this.isCurrency);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 99, 130, 119, 101, 
			110, 106, 144, 138
		})]
		public override FormulaNumber Round(int digits, int roundingMode)
		{
			// Building from Double.toString rounds the printed decimal, not the binary value:
			// 2.675 with HALF_UP and 2 digits gives 2.68. A NaN or infinite amount makes the
			// BigDecimal constructor throw NumberFormatException.
			java.math.BigDecimal bigDecimal = new java.math.BigDecimal(java.lang.Double.toString(this.amount));
			java.math.BigDecimal bigDecimal2;
			java.math.BigDecimal bigDecimal3;
			java.math.BigDecimal val;
			if (digits < 0)
			{
				// Negative digits round to the left of the point. For example, 1234.5 with -2
				// becomes 12.345, then 12 under HALF_UP, then 1200.
				bigDecimal2 = bigDecimal.movePointLeft(java.lang.Math.abs(digits));
				bigDecimal3 = bigDecimal2.setScale(0, roundingMode);
				val = bigDecimal3.movePointRight(java.lang.Math.abs(digits));
			}
			else
			{
				val = bigDecimal.setScale(digits, roundingMode);
			}
			return new DoubleNumber(val.doubleValue(), this.isCurrency);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.formula.FormulaException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 95, 130, 105
		})]
		public override FormulaNumber Divide(java.lang.Number number)
		{
			double @double = number.doubleValue();
			// The arguments are evaluated left to right, so the division is computed first.
			// ValidateDivisor then decides the result's flag and may throw a FormulaException.
			return new DoubleNumber(this.amount / @double, this.ValidateDivisor(number, @double));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.formula.FormulaException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 93, 162, 105, 110, 
			134, 121
		})]
		public override FormulaNumber Remainder(java.lang.Number number)
		{
			double @double = number.doubleValue();
			// The amount is rounded with rint (ties to even), divided by the unrounded divisor,
			// and truncated toward zero. For example, 7.6 by 2 gives 8/2 = 4, and -7 by 2 gives
			// -3.
			double value = java.lang.Math.rint(this.amount);
			double d = value / @double;
			double value2 = (d >= 0.0) ? java.lang.Math.floor(d) : java.lang.Math.ceil(d);
			return new DoubleNumber(value2, this.ValidateDivisor(number, @double));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.formula.FormulaException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 89, 66, 110, 110
		})]
		public override FormulaNumber Power(java.lang.Number number)
		{
			// Both operands are rounded with rint before applying %, whose result takes the
			// dividend's sign: 7.4 and 2.6 give 7 % 3 = 1. ValidateDivisor receives the rounded
			// divisor.
			double value = java.lang.Math.rint(this.amount);
			double value2 = java.lang.Math.rint(number.doubleValue());
			return new DoubleNumber(value % value2, this.ValidateDivisor(number, value2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 87, 130, 117
		})]
		public override FormulaNumber Max(java.lang.Number number)
		{
			// Adds into this instance; the flag is unchanged.
			this.amount += number.doubleValue();
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.formula.FormulaException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 82, 66, 118, 105, 
			152, 136, 117
		})]
		public override FormulaNumber Min(java.lang.Number number)
		{
			if (number is FormulaNumber && ((FormulaNumber)number).IsCurrency())
			{
				if (this.isCurrency)
				{
					throw FormulaException.create(ReportErrorCode.fgy, null, new object[0]);
				}
				// With exactly one currency operand, this instance becomes currency before its
				// amount is multiplied in place. Unlike Multiply, a -0.0 product is kept.
				this.isCurrency = true;
			}
			this.amount *= number.doubleValue();
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.formula.FormulaException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 79, 162, 105, 111, 
			112
		})]
		public override FormulaNumber IntegerDivide(java.lang.Number number)
		{
			double @double = number.doubleValue();
			// The flag is replaced before dividing. The amount is divided as a double with no
			// truncation, so 7 by 2 leaves 3.5.
			this.isCurrency = this.ValidateDivisor(number, @double);
			this.amount /= @double;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
		[LineNumberTable(15)]
		public override FormulaNumber CloneNumber()
		{
			return this.CloneNumber2();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
		[LineNumberTable(15)]
		public override int compareTo(object obj)
		{
			// A non-FormulaNumber argument fails the cast with InvalidCastException.
			return this.CompareWith((FormulaNumber)obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.CloneNotSupportedException"
		})]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
		[LineNumberTable(15)]
		public override object clone()
		{
			return this.CloneNumber2();
		}

		[HideFromJava]
		static DoubleNumber()
		{
			// Runs FormulaNumber.InitializeTypes the first time this class is used; calling the
			// empty Touch method is enough to trigger it.
			FormulaNumber.InitializeTypes();
		}

		[HideFromJava]
		protected DoubleNumber(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		// Mutable: Max, Min and IntegerDivide rewrite it in place.
		private double amount;

		private bool isCurrency;
	}
}
