/*
 * Exact decimal arithmetic for formula values. A number is held as a sign flag, an array of
 * unsigned 32-bit words (most significant first) and a decimal scale, so its value is ±words ×
 * 10^-scale. Other Number types enter through a map from Java class to converter; when a type has
 * no converter, or its value cannot be held exactly, the operation falls back to a DoubleNumber
 * built from double arithmetic. Addition, subtraction and multiplication first align scales by
 * multiplying or dividing the word array by powers of ten, then run carry and borrow loops in
 * place. Values too large for the long or double fast paths go through java.math BigInteger and
 * BigDecimal, using a two's-complement byte array.
 */
using System.Runtime.Serialization;
using cytanor.report.i18n;
using IKVM.Runtime;
using java.math;
using java.util;
using java.lang;

namespace cytanor.report.formula.number
{
	/// <summary>
	/// Mutable decimal number. The in-place helpers overwrite magnitude, scale and sign directly,
	/// so the public operations either work on a Copy or on an operand created just for that call.
	/// </summary>
	[System.Serializable]
	internal class BigNumber : FormulaNumber, Cloneable.__Interface
	{
		/// <summary>
		/// Unsigned words, index 0 most significant; leading zero words may be present. Zero uses
		/// the shared empty array, so this array may be shared and must be cloned before writing
		/// into it in place.
		/// </summary>
		private int[] magnitude;
		/// <summary>
		/// Count of decimal digits right of the point: 15 with scale 1 is 1.5, and 15 with scale -2
		/// is 1500.
		/// </summary>
		private int scale;
		/// <summary>
		/// int.MinValue marks the cached hash as not computed; every in-place mutator resets it to
		/// that value.
		/// </summary>
		private int hashCache = -2147483648;
		private bool positive;
		private bool currency;
		/// <summary>
		/// BigDecimal rounding mode used when rescaling divides. RoundsUpOnTie treats 4 as
		/// round-half-up; any other value breaks ties on the parity of the last word.
		/// </summary>
		private byte roundingMode = 0;
		private static int[] emptyMagnitude;
		private static double[] doublePowers;
		private static int maxDoublePower;
		private static double maxDoubleFactor;
		private static float[] floatPowers;
		private static int maxFloatPower;
		private static double maxFloatFactor;
		private static HashMap converters;

		/// <summary>
		/// Empty on purpose: calling any static member runs the static constructor first, so the
		/// converters call this to make sure the power tables and the converter map exist.
		/// </summary>
		public static void EnsureInitialized()
		{
		}

		/// <summary>
		/// The SelfConverter argument is ignored; the call only forwards to the private BigDecimal
		/// constructor.
		/// </summary>
		internal BigNumber(BigDecimal bigDecimal, SelfConverter unused)
			: this(bigDecimal)
		{
		}

		/// <summary>
		/// Writes the currency flag into the number and returns the same flag.
		/// </summary>
		internal static bool SetExact(BigNumber number, bool isCurrency)
		{
			bool value = isCurrency;
			number.currency = value;
			return value;
		}

		/// <summary>
		/// Finds the smallest scale from 0 to 7 at which value × 10^scale is an integer that fits
		/// in a long, and returns null if there is none.
		/// </summary>
		internal static BigNumber FromDouble2(double value, bool isCurrency)
		{
			// Bounds of ±2^63. NaN and the infinities fail this test and yield null.
			if (9.223372036854776E+18 >= value && value >= -9.223372036854776E+18)
			{
				for (int i = 0; i < doublePowers.Length; i++)
				{
					double scaled = doublePowers[i] * value;
					long unscaled = ByteCodeHelper.d2l(scaled);
					// Equal only when the scaled product had no fractional part. For 1.25: 1.25
					// and 12.5 fail, 125.0 matches, giving 125 at scale 2.
					if (scaled == unscaled)
					{
						return new BigNumber(unscaled, i)
						{
							currency = isCurrency
						};
					}
				}
			}
			return null;
		}

		internal static BigNumber Parse2(string text, bool isCurrency)
		{
			// Fast path: split off the exponent, drop the point and parse the remaining digits as
			// a long. "1.5e3" gives scale -3, then +1 for the single fraction digit, so 15 at
			// scale -2, which is 1500.
			try
			{
				int exponentIndex = text.IndexOf('e');
				if (exponentIndex < 0)
				{
					exponentIndex = text.IndexOf('E');
				}
				int newScale;
				string digits;
				if (exponentIndex < 0)
				{
					newScale = 0;
					digits = text;
				}
				else
				{
					// The exponent is negated because scale counts digits to the right of the
					// point.
					newScale = -Integer.parseInt(text.Substring(exponentIndex + 1));
					digits = text.Substring(0, exponentIndex);
				}
				int pointIndex = digits.IndexOf('.');
				if (pointIndex >= 0)
				{
					newScale += digits.Length - pointIndex - 1;
					digits = digits.Replace(".", "");
				}
				return new BigNumber(Long.parseLong(digits), newScale)
				{
					currency = isCurrency
				};
			}
			catch (NumberFormatException)
			{
			}
			// Reached when the digits overflow a long or do not parse; BigDecimal handles
			// arbitrary length and throws its own NumberFormatException for text it rejects.
			return new BigNumber(new BigDecimal(text))
			{
				currency = isCurrency
			};
		}

		/// <summary>
		/// Built once and reused. Integer, Short and Byte share one IntConverter, and Double and
		/// Float share one DoubleConverter2.
		/// </summary>
		internal static HashMap CreateConverterMap()
		{
			if (converters == null)
			{
				converters = new HashMap();
				converters.put(ikvm.runtime.Util.getClassFromTypeHandle(typeof(BigNumber).TypeHandle), new SelfConverter());
				IntConverter intConverter = new IntConverter();
				converters.put(ikvm.runtime.Util.getClassFromTypeHandle(typeof(Integer).TypeHandle), intConverter);
				converters.put(ikvm.runtime.Util.getClassFromTypeHandle(typeof(Short).TypeHandle), intConverter);
				converters.put(ikvm.runtime.Util.getClassFromTypeHandle(typeof(Byte).TypeHandle), intConverter);
				converters.put(ikvm.runtime.Util.getClassFromTypeHandle(typeof(Long).TypeHandle), new LongConverter());
				DoubleConverter2 doubleConverter = new DoubleConverter2();
				converters.put(ikvm.runtime.Util.getClassFromTypeHandle(typeof(Double).TypeHandle), doubleConverter);
				converters.put(ikvm.runtime.Util.getClassFromTypeHandle(typeof(Float).TypeHandle), doubleConverter);
				converters.put(ikvm.runtime.Util.getClassFromTypeHandle(typeof(BigDecimal).TypeHandle), new BigDecimalConverter());
			}
			return converters;
		}

		/// <summary>
		/// Zero gets the shared empty magnitude and a positive sign. For int.MinValue, -i stays
		/// int.MinValue, whose unsigned word 0x80000000 is exactly 2^31.
		/// </summary>
		private BigNumber(int i)
		{
			if (i == 0)
			{
				positive = true;
				magnitude = emptyMagnitude;
				return;
			}
			magnitude = new int[1];
			if (i < 0)
			{
				magnitude[0] = -i;
				positive = false;
			}
			else
			{
				magnitude[0] = i;
				positive = true;
			}
		}

		private BigNumber(long l)
		{
			SetLong(l);
		}

		private BigNumber(long l, int i)
		{
			SetLong(l);
			scale = i;
		}

		/// <summary>
		/// BigDecimal's unscaled value becomes the words; the scales share the same meaning.
		/// </summary>
		private BigNumber(BigDecimal bigDecimal)
		{
			SetFromBytes(bigDecimal.unscaledValue().toByteArray());
			scale = bigDecimal.scale();
		}

		/// <summary>
		/// Aligns scales before adding, so that 1.5 (15, scale 1) + 2.25 (225, scale 2) rescales
		/// this to 150 at scale 2 and yields 375, which is 3.75.
		/// </summary>
		private BigNumber AddInPlace(BigNumber other)
		{
			hashCache = int.MinValue;
			if (other.scale < scale)
			{
				// Other's words are cloned because ScaleMagnitude writes into the array it is
				// given.
				AddSigned(other.positive, ScaleMagnitude((int[])other.magnitude.Clone(), scale - other.scale));
			}
			else if (other.scale > scale)
			{
				ChangeScale(other.scale);
				AddSigned(other.positive, other.magnitude);
			}
			else
			{
				AddSigned(other.positive, other.magnitude);
			}
			return this;
		}

		/// <summary>
		/// Non-BigNumber operands are compared as doubles. Otherwise, opposite signs decide at
		/// once; for equal scales the words are compared as unsigned numbers, and for different
		/// scales the operand with the smaller scale is rescaled upward exactly, then compared
		/// again.
		/// </summary>
		public virtual int CompareValue(FormulaNumber o)
		{
			if (o.GetType() != typeof(BigNumber))
			{
				return Double.compare(doubleValue(), o.doubleValue());
			}
			BigNumber other = (BigNumber)o;
			if (positive != other.positive)
			{
				return positive ? 1 : (-1);
			}
			if (scale == other.scale)
			{
				int[] otherMagnitude = other.magnitude;
				int length = magnitude.Length;
				int otherLength = otherMagnitude.Length;
				int common = Math.min(length, otherLength);
				// The extra high words of the longer array decide the order as soon as any of them
				// is nonzero.
				if (length > otherLength)
				{
					for (int i = length - common - 1; i >= 0; i--)
					{
						if (magnitude[i] != 0)
						{
							return positive ? 1 : (-1);
						}
					}
				}
				else if (length < otherLength)
				{
					for (int i = otherLength - common - 1; i >= 0; i--)
					{
						if (otherMagnitude[i] != 0)
						{
							return positive ? (-1) : 1;
						}
					}
				}
				// Walks the aligned words from the most significant one; the first difference
				// decides.
				for (int i = common; i > 0; i--)
				{
					if (magnitude[length - i] != otherMagnitude[otherLength - i])
					{
						// Masking with 0xFFFFFFFFL compares the words as unsigned values. The
						// result is flipped when both numbers are negative.
						int result = Long.compare(magnitude[length - i] & 0xFFFFFFFFL, otherMagnitude[otherLength - i] & 0xFFFFFFFFL);
						if (!positive)
						{
							return -result;
						}
						return result;
					}
				}
				return 0;
			}
			// For example, 1.5 against 1.25: 15 at scale 1 becomes 150 at scale 2, which is then
			// compared word by word with 125.
			if (scale >= other.scale)
			{
				BigNumber rescaled = other.Copy();
				rescaled.ChangeScale(scale);
				return CompareValue(rescaled);
			}
			BigNumber copy = Copy();
			copy.ChangeScale(other.scale);
			return copy.CompareValue(o);
		}

		/// <summary>
		/// Adds a signed magnitude to this number.
		/// </summary>
		private void AddSigned(bool otherPositive, int[] words)
		{
			// The carry and borrow loops need magnitude to be at least as long as words. A longer
			// words array becomes the accumulator (cloned so the caller's array is not written),
			// and the signs are swapped so that positive still labels the accumulator.
			if (words.Length > magnitude.Length)
			{
				int[] longer = (int[])words.Clone();
				words = magnitude;
				magnitude = longer;
				bool ownSign = positive;
				positive = otherPositive;
				otherPositive = ownSign;
			}
			if (positive != otherPositive)
			{
				SubtractMagnitude(words);
			}
			else
			{
				AddMagnitude(words);
			}
		}

		/// <summary>
		/// Multiplies the words in place by factor and prepends a word only when a carry leaves the
		/// top word. For example, [0x80000000] × 4: product 2^33, low word 0, carry 2, giving [2,
		/// 0].
		/// </summary>
		private static int[] MultiplyMagnitude(int[] words, long factor)
		{
			long carry = 0L;
			for (int i = words.Length - 1; i >= 0; i--)
			{
				long product = (words[i] & 0xFFFFFFFFL) * factor + carry;
				words[i] = (int)product;
				carry = (product >> 32) & 0xFFFFFFFFL;
			}
			if (carry > 0)
			{
				return Prepend(words, (int)carry);
			}
			return words;
		}

		/// <summary>
		/// Reads big-endian two's-complement bytes, as produced by BigInteger.toByteArray, into a
		/// sign and unsigned words. A negative input is negated in the caller's array.
		/// </summary>
		private void SetFromBytes(byte[] bytes)
		{
			int remaining = bytes.Length;
			// Rounds up to whole words: 5 bytes need 2 words.
			magnitude = new int[(remaining + 3) / 4];
			if (((sbyte)bytes[0]) < 0)
			{
				NegateBytes(bytes);
				positive = false;
			}
			else
			{
				positive = true;
			}
			for (int index = magnitude.Length - 1; index >= 0; index--)
			{
				int word = 0;
				for (int i = 0; i < 4; i++)
				{
					if (0 < remaining)
					{
						remaining--;
						// Bytes are taken from the end, least significant first; C# byte is
						// unsigned, so the shift does not sign-extend.
						word |= (bytes[remaining] << i * 8);
						continue;
					}
					break;
				}
				magnitude[index] = word;
			}
		}

		/// <summary>
		/// Two's-complement negation in place: every byte is inverted and one is added. The last
		/// byte takes -b, which equals ~b + 1.
		/// </summary>
		private static void NegateBytes(byte[] bytes)
		{
			int last = bytes.Length - 1;
			for (int i = 0; i <= last; i++)
			{
				bytes[i] = ((i != last) ? ((byte)(~bytes[i])) : ((byte)(-bytes[i])));
			}
			// A last byte that becomes 0 means the +1 overflowed, so it carries into the byte
			// before, repeating while bytes wrap to zero. For {0x01,0x00} (256): {0xFE,0x00}, then
			// the carry gives {0xFF,0x00}, which is -256.
			while (bytes[last] == 0)
			{
				last--;
				bytes[last] = (byte)(bytes[last] + 1);
			}
		}

		/// <summary>
		/// Returns this unchanged when the scale already matches, so callers may receive the same
		/// instance.
		/// </summary>
		public virtual BigNumber SetScale(int newScale, int mode)
		{
			if (scale == newScale)
			{
				return this;
			}
			// Mode 4, BigDecimal's ROUND_HALF_UP, is handled natively by CopyWithScale. Every
			// other mode is delegated to BigDecimal.setScale.
			if (mode == 4)
			{
				return CopyWithScale(newScale);
			}
			return new BigNumber(new BigDecimal(new BigInteger(ToByteArray()), scale).setScale(newScale, mode))
			{
				currency = currency
			};
		}

		private BigNumber SubtractInPlace(BigNumber other)
		{
			hashCache = int.MinValue;
			if (other.scale < scale)
			{
				other.ChangeScale(scale);
			}
			else if (other.scale > scale)
			{
				ChangeScale(other.scale);
			}
			// Subtraction reuses the signed add with other's sign inverted.
			AddSigned(!other.positive, other.magnitude);
			return this;
		}

		/// <summary>
		/// Returns a new array one longer, with word in front of a copy of words.
		/// </summary>
		private static int[] Prepend(int[] words, int word)
		{
			int[] array = new int[words.Length + 1];
			array[0] = word;
			ByteCodeHelper.arraycopy_primitive_4(words, 0, array, 1, words.Length);
			return array;
		}

		private BigNumber MultiplyInPlace(BigNumber other)
		{
			hashCache = int.MinValue;
			// Only one operand may be currency; the product takes the flag of whichever operand
			// has it.
			if (currency)
			{
				if (other.currency)
				{
					throw FormulaException.create(ReportErrorCode.fgy, null, new object[0]);
				}
			}
			else
			{
				currency = other.currency;
			}
			// Single-word multiplier: scales add and signs multiply. For example, 1.5 (15, scale
			// 1) × 0.25 (25, scale 2) gives 375 at scale 3, which is 0.375.
			if (other.magnitude.Length == 1)
			{
				long factor = other.magnitude[0] & 0xFFFFFFFFL;
				MultiplyBy(factor);
				scale += other.scale;
				positive = (positive == other.positive);
				return this;
			}
			scale += other.scale;
			BigNumber result = new BigNumber(0L, scale);
			for (int i = other.magnitude.Length - 1; i >= 0; i--)
			{
				BigNumber part = Copy();
				long factor = other.magnitude[i] & 0xFFFFFFFFL;
				part.MultiplyBy(factor);
				if (i != 0)
				{
					int[] array = new int[magnitude.Length + 1];
					ByteCodeHelper.arraycopy_primitive_4(magnitude, 0, array, 0, magnitude.Length);
					magnitude = array;
				}
				result.AddSigned(true, part.magnitude);
			}
			result.positive = (positive == other.positive);
			result.currency = currency;
			return result;
		}

		/// <summary>
		/// Divides the words in place by divisor, which is at most 10^9, and rounds to the nearest
		/// value.
		/// </summary>
		private int[] DivideMagnitude(int[] words, int divisor)
		{
			if (divisor == 1)
			{
				return words;
			}
			int length = words.Length;
			long remainder = 0L;
			// Schoolbook long division from the most significant word; the remainder is shifted up
			// 32 bits to join the next word.
			for (int i = 0; i < length; i++)
			{
				long current = (words[i] & 0xFFFFFFFFL) + remainder;
				words[i] = (int)(current / divisor);
				remainder = (current % divisor) << 32;
			}
			// Scales the final remainder to 2^32, so 2^31 marks exactly half. For example, [25] /
			// 10 gives word 2 and remainder 5, and rest = 5·2^32/10 = 2^31, a tie.
			long rest = remainder / divisor;
			// Above half always rounds up; an exact half follows RoundsUpOnTie. The increment
			// carries through words that wrap to zero.
			if (rest > 2147483648L || (rest == 2147483648L && RoundsUpOnTie(words)))
			{
				int index = length - 1;
				bool carry = true;
				while (index >= 0 && carry)
				{
					words[index]++;
					carry = words[index] == 0;
					index--;
				}
			}
			// Drops at most one leading zero word that the division left behind.
			if (length > 1 && words[0] == 0)
			{
				int[] trimmed = new int[length - 1];
				ByteCodeHelper.arraycopy_primitive_4(words, 1, trimmed, 0, length - 1);
				words = trimmed;
			}
			return words;
		}

		/// <summary>
		/// Splits a long into sign and one or two unsigned words; zero uses the shared empty array.
		/// </summary>
		private void SetLong(long value)
		{
			if (value == 0L)
			{
				positive = true;
				magnitude = emptyMagnitude;
				return;
			}
			int highWord;
			int lowWord;
			// Negating long.MinValue overflows, so its magnitude 2^63 is written directly as high
			// word 0x80000000 and low word 0.
			if (value == long.MinValue)
			{
				highWord = int.MinValue;
				lowWord = 0;
				positive = false;
			}
			else if (value < 0)
			{
				highWord = (int)((0L - value) >> 32);
				lowWord = (int)(0L - value);
				positive = false;
			}
			else
			{
				highWord = (int)(value >> 32);
				lowWord = (int)value;
				positive = true;
			}
			// Values below 2^32 are kept in a single word.
			if (highWord == 0)
			{
				magnitude = new int[1];
				magnitude[0] = lowWord;
			}
			else
			{
				magnitude = new int[2];
				magnitude[0] = highWord;
				magnitude[1] = lowWord;
			}
		}

		/// <summary>
		/// Multiplies the words by 10^digits when digits &gt; 0 and divides with rounding when
		/// digits &lt; 0; zero returns the words unchanged.
		/// </summary>
		private int[] ScaleMagnitude(int[] words, int digits)
		{
			int factor = 1;
			if (digits > 0)
			{
				while (digits > 0)
				{
					factor *= 10;
					// Multiplies in chunks of 10^9 so the factor stays inside an int. For digits =
					// 11: one chunk of 10^9, then 100 left for the final multiply.
					if (factor == 1000000000)
					{
						words = MultiplyMagnitude(words, factor);
						factor = 1;
					}
					digits--;
				}
				return MultiplyMagnitude(words, factor);
			}
			// Divisors beyond 10^9 do not fit DivideMagnitude, so BigDecimal shifts the point and
			// rounds with roundingMode. The temporary number is positive, so only the magnitude is
			// rounded.
			if (digits < -9)
			{
				BigNumber temp = new BigNumber(0)
				{
					magnitude = words
				};
				BigInteger bigInteger = new BigInteger(temp.ToByteArray());
				BigDecimal bigDecimal = new BigDecimal(bigInteger);
				BigDecimal shifted = bigDecimal.movePointLeft(-digits);
				BigDecimal rounded = shifted.setScale(0, roundingMode);
				temp.SetFromBytes(rounded.unscaledValue().toByteArray());
				return temp.magnitude;
			}
			while (digits < 0)
			{
				factor *= 10;
				digits++;
			}
			return DivideMagnitude(words, factor);
		}

		/// <summary>
		/// Zero returns 0.0. Magnitudes below 2^63 are converted directly and divided by powers of
		/// ten; anything larger goes through BigDecimal.
		/// </summary>
		public override double doubleValue()
		{
			if (IsIntegral())
			{
				return 0.0;
			}
			double value;
			if (magnitude.Length == 1)
			{
				value = magnitude[0] & 0xFFFFFFFFL;
			}
			else if (magnitude.Length == 2 && magnitude[0] > 0)
			{
				value = ((long)magnitude[0] << 32) | (magnitude[1] & 0xFFFFFFFFL);
			}
			else
			{
				return new BigDecimal(new BigInteger(ToByteArray()), scale).doubleValue();
			}
			// Reduces the scale in steps of 7 to index doublePowers. For 12345 at scale 9: one
			// division by 1e7, then by 100, gives 1.2345e-5. A scale of -3 multiplies by 1e7 and
			// then divides by 1e4.
			int exponent = scale;
			while (exponent >= maxDoublePower)
			{
				value = value / maxDoubleFactor;
				exponent -= maxDoublePower;
			}
			while (exponent < 0)
			{
				value = value * maxDoubleFactor;
				exponent += maxDoublePower;
			}
			return value / doublePowers[exponent] * (positive ? 1 : (-1));
		}

		private void MultiplyBy(long factor)
		{
			magnitude = MultiplyMagnitude(magnitude, factor);
		}

		/// <summary>
		/// Moves to newScale by rescaling the words; rounding while dividing follows roundingMode.
		/// </summary>
		private void ChangeScale(int newScale)
		{
			magnitude = ScaleMagnitude(magnitude, newScale - scale);
			scale = newScale;
		}

		/// <summary>
		/// Rescales a copy with half-up rounding. A negative target is then brought back to scale
		/// 0, so 1234 with newScale -2 becomes 12 and then 1200 at scale 0. The copy is left with
		/// mode 6.
		/// </summary>
		public virtual BigNumber CopyWithScale(int newScale)
		{
			if (scale == newScale)
			{
				return this;
			}
			BigNumber copy = Copy();
			copy.roundingMode = 4;
			copy.ChangeScale(newScale);
			if (newScale < 0)
			{
				copy.ChangeScale(0);
			}
			copy.roundingMode = 6;
			return copy;
		}

		/// <summary>
		/// Only another BigNumber can be equal, and the currency flag is not compared. Values at
		/// different scales, such as 1.5 and 1.50, are rescaled to match before comparing.
		/// </summary>
		public override bool equals(object obj)
		{
			if (!(obj is BigNumber))
			{
				return false;
			}
			BigNumber other = (BigNumber)obj;
			if (positive != other.positive)
			{
				return false;
			}
			if (scale == other.scale)
			{
				int[] otherMagnitude = other.magnitude;
				int length = magnitude.Length;
				int otherLength = otherMagnitude.Length;
				int common = Math.min(length, otherLength);
				// Compares the aligned low-order words first; any extra high words of the longer
				// array must all be zero.
				for (int i = 1; i <= common; i++)
				{
					if (magnitude[length - i] != otherMagnitude[otherLength - i])
					{
						return false;
					}
				}
				if (length > otherLength)
				{
					for (int i = length - common - 1; i >= 0; i--)
					{
						if (magnitude[i] != 0)
						{
							return false;
						}
					}
				}
				else if (length < otherLength)
				{
					for (int i = otherLength - common - 1; i >= 0; i--)
					{
						if (otherMagnitude[i] != 0)
						{
							return false;
						}
					}
				}
				return true;
			}
			if (scale >= other.scale)
			{
				BigNumber rescaled = other.Copy();
				rescaled.ChangeScale(scale);
				return equals(rescaled);
			}
			BigNumber copy = Copy();
			copy.ChangeScale(other.scale);
			return other.equals(copy);
		}

		/// <summary>
		/// Same scheme as doubleValue, but the arithmetic uses float and floatPowers.
		/// </summary>
		public override float floatValue()
		{
			if (IsIntegral())
			{
				return 0f;
			}
			float value;
			if (magnitude.Length == 1)
			{
				value = magnitude[0] & 0xFFFFFFFFL;
			}
			else if (magnitude.Length == 2 && magnitude[0] > 0)
			{
				value = ((long)magnitude[0] << 32) | (magnitude[1] & 0xFFFFFFFFL);
			}
			else
			{
				return new BigDecimal(new BigInteger(ToByteArray()), scale).floatValue();
			}
			int exponent = scale;
			while (exponent >= maxFloatPower)
			{
				value = (float)(value / maxFloatFactor);
				exponent -= maxFloatPower;
			}
			while (exponent < 0)
			{
				value = (float)(value * maxFloatFactor);
				exponent += maxFloatPower;
			}
			return (float)(value / floatPowers[exponent]) * (positive ? 1 : (-1));
		}

		/// <summary>
		/// Looks up the converter by the exact runtime class of n, so unmapped classes, including
		/// subclasses of mapped ones, yield null. Wrap may also return null when a converter cannot
		/// represent the value.
		/// </summary>
		internal static BigNumber ToBigNumber(Number n)
		{
			NumberConverter converter = (NumberConverter)converters.get(ikvm.runtime.Util.getClassFromObject(n));
			if (converter == null)
			{
				return null;
			}
			return (BigNumber)converter.Wrap(n);
		}

		/// <summary>
		/// Adds words into magnitude from the least significant end. The unsigned shift carries bit
		/// 32 of each sum into the next word.
		/// </summary>
		private void AddMagnitude(int[] words)
		{
			long sum = 0L;
			int index = magnitude.Length;
			int otherIndex = words.Length;
			while (otherIndex > 0)
			{
				index--;
				otherIndex--;
				sum = (magnitude[index] & 0xFFFFFFFFL) + (words[otherIndex] & 0xFFFFFFFFL) + (long)((ulong)sum >> 32);
				magnitude[index] = (int)sum;
			}
			// After words runs out, any carry is propagated upward, and a carry out of the top
			// word becomes a new leading 1.
			bool carry = (long)((ulong)sum >> 32) != 0L;
			while (index > 0 && carry)
			{
				index--;
				magnitude[index]++;
				carry = magnitude[index] == 0;
			}
			if (carry)
			{
				magnitude = Prepend(magnitude, 1);
			}
		}

		/// <summary>
		/// Zero returns 0. For scales 0 to 7, values below 2^63 are divided as doubles and
		/// truncated by d2l. Other scales are rescaled to 0 on a copy and retried.
		/// </summary>
		public override long longValue()
		{
			if (IsIntegral())
			{
				return 0L;
			}
			if (scale >= 0 && scale <= maxDoublePower)
			{
				if (magnitude.Length == 1 && magnitude[0] > 0)
				{
					return ByteCodeHelper.d2l(magnitude[0] / doublePowers[scale] * (positive ? 1 : (-1)));
				}
				if (magnitude.Length == 1)
				{
					long value = magnitude[0] & 0xFFFFFFFFL;
					return ByteCodeHelper.d2l(value / doublePowers[scale] * (positive ? 1 : (-1)));
				}
				if (magnitude.Length == 2 && magnitude[0] > 0)
				{
					long value = ((long)magnitude[0] << 32) | (magnitude[1] & 0xFFFFFFFFL);
					return ByteCodeHelper.d2l(value / doublePowers[scale] * (positive ? 1 : (-1)));
				}
			}
			if (scale != 0)
			{
				BigNumber copy = Copy();
				copy.ChangeScale(0);
				return copy.longValue();
			}
			// At scale 0 this is reached only for magnitudes of 2^63 or more, which saturate to
			// the long limits according to sign.
			return positive ? long.MaxValue : long.MinValue;
		}

		/// <summary>
		/// Subtracts words from magnitude with borrow. The arithmetic shift of a negative
		/// difference yields -1, which feeds the borrow into the next word.
		/// </summary>
		private void SubtractMagnitude(int[] words)
		{
			long difference = 0L;
			int index = magnitude.Length;
			int otherIndex = words.Length;
			while (otherIndex > 0)
			{
				index--;
				otherIndex--;
				difference = (magnitude[index] & 0xFFFFFFFFL) - (words[otherIndex] & 0xFFFFFFFFL) + (difference >> 32);
				magnitude[index] = (int)difference;
			}
			bool borrow = (difference >> 32) != 0L;
			while (index > 0 && borrow)
			{
				index--;
				magnitude[index]--;
				borrow = magnitude[index] == -1;
			}
			// A borrow out of the top word means words was larger: the result is in two's
			// complement, so it is negated and the sign flipped. For [3] - [5]: word 0xFFFFFFFE
			// plus borrow, which becomes 2 with the sign reversed.
			if (borrow)
			{
				positive = !positive;
				bool carry = true;
				for (int i = magnitude.Length - 1; i >= 0; i--)
				{
					magnitude[i] = ~magnitude[i];
					if (carry)
					{
						magnitude[i]++;
						carry = magnitude[i] == 0;
					}
				}
			}
			else if (!positive)
			{
				// A negative result with all words zero is normalized to positive zero.
				for (int i = 0; i < magnitude.Length; i++)
				{
					if (magnitude[i] != 0)
					{
						return;
					}
				}
				positive = true;
			}
		}

		private bool RoundsUpOnTie(int[] words)
		{
			// Mode 4 rounds every tie up; any other mode rounds a tie up only when the last word
			// is odd.
			if (((sbyte)roundingMode) == 4)
			{
				return true;
			}
			int last = words[words.Length - 1];
			return last % 2 == 1;
		}

		/// <summary>
		/// Returns true only when the sign is positive and every word is zero.
		/// </summary>
		public override bool IsIntegral()
		{
			if (!positive)
			{
				return false;
			}
			for (int i = 0; i < magnitude.Length; i++)
			{
				if (magnitude[i] != 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Builds a big-endian two's-complement array for new BigInteger(byte[]). Zero gives a
		/// single 0 byte.
		/// </summary>
		private byte[] ToByteArray()
		{
			int start = 0;
			while (start < magnitude.Length && magnitude[start] == 0)
			{
				start++;
			}
			if (start == magnitude.Length)
			{
				return new byte[1];
			}
			int position;
			byte[] array;
			// A set top bit would read as negative, so four leading zero bytes are added.
			if (magnitude[start] < 0)
			{
				array = new byte[(magnitude.Length - start) * 4 + 4];
				position = 4;
			}
			else
			{
				array = new byte[(magnitude.Length - start) * 4];
				position = 0;
			}
			for (int i = start; i <= magnitude.Length - 1; i++)
			{
				int word = magnitude[i];
				array[position++] = (byte)(word >> 24);
				array[position++] = (byte)(word >> 16);
				array[position++] = (byte)(word >> 8);
				array[position++] = (byte)word;
			}
			// Negative values are negated in place after the unsigned bytes are written.
			if (!positive)
			{
				NegateBytes(array);
			}
			return array;
		}

		public virtual BigNumber Copy()
		{
			BigNumber obj = (BigNumber)base.CloneNumber();
			// The copy gets its own magnitude array, so in-place arithmetic on it leaves this
			// instance's words alone.
			obj.magnitude = (int[])magnitude.Clone();
			return obj;
		}

		public override int intValue()
		{
			// The cast keeps the low 32 bits of longValue.
			return (int)longValue();
		}

		public override string toString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Magnitudes below 2^63 are printed as integer digits and then given a point or an
			// exponent; larger ones use BigDecimal's formatting.
			if (IsIntegral())
			{
				stringBuilder.append('0');
			}
			else if (magnitude.Length == 1 && magnitude[0] > 0)
			{
				stringBuilder.append(Integer.toString(magnitude[0]));
			}
			else if (magnitude.Length == 1)
			{
				long value = magnitude[0] & 0xFFFFFFFFL;
				stringBuilder.append(Long.toString(value));
			}
			else if (magnitude.Length == 2 && magnitude[0] > 0)
			{
				long value2 = ((long)magnitude[0] << 32) | (magnitude[1] & 0xFFFFFFFFL);
				stringBuilder.append(Long.toString(value2));
			}
			else
			{
				return new BigDecimal(new BigInteger(ToByteArray()), scale).toString();
			}
			// Pads with leading zeros so at least one digit stays before the point: 5 at scale 3
			// gives "0005" and then "0.005".
			if (scale > 0)
			{
				while (stringBuilder.length() <= scale)
				{
					stringBuilder.insert(0, '0');
				}
				stringBuilder.insert(stringBuilder.length() - scale, '.');
			}
			// A negative scale is shown as an exponent: 15 at scale -2 prints "15.0E2".
			if (scale < 0 && (stringBuilder.length() != 1 || stringBuilder.charAt(0) != '0'))
			{
				stringBuilder.append(".0E").append(-scale);
			}
			if (!positive)
			{
				stringBuilder.insert(0, '-');
			}
			return stringBuilder.toString();
		}

		public override int hashCode()
		{
			// Computed lazily from the bits of floatValue and kept until an in-place mutator
			// resets it.
			if (hashCache == int.MinValue)
			{
				float value = floatValue();
				hashCache = Float.floatToIntBits(value);
			}
			return hashCache;
		}

		public override FormulaNumber Add(Number n)
		{
			// Operands without a converter, or whose value the converter cannot hold, are added as
			// doubles, and the result keeps this number's currency flag.
			BigNumber converted = ToBigNumber(n);
			if (converted == null)
			{
				DoubleNumber.Touch();
				return new DoubleNumber(doubleValue() + n.doubleValue(), currency);
			}
			// SelfConverter hands back the very same BigNumber, so the sum goes into a copy of
			// this, leaving both operands unchanged.
			if (converted == n)
			{
				return Copy().AddInPlace(converted);
			}
			// Any other converter creates a new object, which can safely serve as the accumulator.
			return converted.AddInPlace(this);
		}

		public override bool IsCurrency()
		{
			return currency;
		}

		public override FormulaNumber Subtract(Number n)
		{
			BigNumber converted = ToBigNumber(n);
			if (converted == null)
			{
				DoubleNumber.Touch();
				return new DoubleNumber(doubleValue() - n.doubleValue(), currency);
			}
			if (converted == n)
			{
				return Copy().SubtractInPlace(converted);
			}
			// The new converted value is negated and this is added to it, giving this - n.
			converted.positive = !converted.positive;
			return converted.AddInPlace(this);
		}

		public override FormulaNumber Multiply(Number n)
		{
			BigNumber converted = ToBigNumber(n);
			if (converted == null)
			{
				DoubleNumber.Touch();
				return new DoubleNumber(doubleValue() * n.doubleValue(), currency);
			}
			// Same ownership rule as Add: the caller's BigNumber is never used as the accumulator.
			if (converted == n)
			{
				return Copy().MultiplyInPlace(converted);
			}
			return converted.MultiplyInPlace(this);
		}

		public override FormulaNumber Divide(Number n)
		{
			double divisor = n.doubleValue();
			// The currency flag of the quotient comes from ValidateDivisor.
			bool isCurrency = ValidateDivisor(n, divisor);
			double quotient = doubleValue() / divisor;
			// Kept exact only when the quotient has at most 7 decimals: 1/4 gives 25 at scale 2,
			// while 1/3 falls back to a DoubleNumber.
			BigNumber result = FromDouble2(quotient, isCurrency);
			if (result == null)
			{
				return new DoubleNumber(quotient, isCurrency);
			}
			return result;
		}

		public override FormulaNumber Remainder(Number n)
		{
			double divisor = n.doubleValue();
			double rounded = Math.rint(doubleValue());
			double quotient = rounded / divisor;
			double truncated = (!(quotient < 0.0)) ? Math.floor(quotient) : Math.ceil(quotient);
			bool isCurrency = ValidateDivisor(n, divisor);
			BigNumber result = FromDouble2(truncated, isCurrency);
			if (result == null)
			{
				return new DoubleNumber(truncated, isCurrency);
			}
			return result;
		}

		public override FormulaNumber Power(Number n)
		{
			double value = Math.rint(doubleValue());
			double divisor = Math.rint(n.doubleValue());
			double remainder = value % divisor;
			bool isCurrency = ValidateDivisor(n, divisor);
			BigNumber result = FromDouble2(remainder, isCurrency);
			if (result == null)
			{
				return new DoubleNumber(remainder, isCurrency);
			}
			return result;
		}

		public override FormulaNumber Negate()
		{
			// Zero is returned as is, so it keeps its positive sign.
			if (IsIntegral())
			{
				return this;
			}
			BigNumber copy = Copy();
			copy.positive = !copy.positive;
			return copy;
		}

		public override FormulaNumber Max(Number n)
		{
			BigNumber converted = ToBigNumber(n);
			if (converted == null)
			{
				DoubleNumber.Touch();
				return new DoubleNumber(doubleValue() + n.doubleValue(), currency);
			}
			return AddInPlace(converted);
		}

		public override FormulaNumber Min(Number n)
		{
			BigNumber converted = ToBigNumber(n);
			if (converted == null)
			{
				DoubleNumber.Touch();
				return new DoubleNumber(doubleValue() * n.doubleValue(), currency);
			}
			return MultiplyInPlace(converted);
		}

		public override FormulaNumber IntegerDivide(Number n)
		{
			double divisor = n.doubleValue();
			bool isCurrency = ValidateDivisor(n, divisor);
			double quotient = doubleValue() / divisor;
			// Same scale search as FromDouble2, but the result overwrites this instance.
			if (9.223372036854776E+18 >= quotient && quotient >= -9.223372036854776E+18)
			{
				for (int i = 0; i < doublePowers.Length; i++)
				{
					double scaled = doublePowers[i] * quotient;
					long unscaled = ByteCodeHelper.d2l(scaled);
					if (scaled == unscaled)
					{
						SetLong(unscaled);
						scale = i;
						currency = isCurrency;
						return this;
					}
				}
			}
			return new DoubleNumber(quotient, isCurrency);
		}

		public override FormulaNumber CloneNumber()
		{
			return Copy();
		}

		public override FormulaNumber Round(int newScale, int mode)
		{
			return SetScale(newScale, mode);
		}

		public override int compareTo(object obj)
		{
			// Throws InvalidCastException when obj is not a FormulaNumber.
			return CompareValue((FormulaNumber)obj);
		}

		public override object clone()
		{
			return Copy();
		}

		internal BigNumber(int i, SelfConverter unused)
			: this(i)
		{
		}

		internal BigNumber(long l, SelfConverter unused)
			: this(l)
		{
		}

		static BigNumber()
		{
			// Base-type setup runs before the tables and the converter map are filled.
			FormulaNumber.InitializeTypes();
			emptyMagnitude = new int[0];
			doublePowers = new double[8]
			{
				1.0,
				10.0,
				100.0,
				1000.0,
				10000.0,
				100000.0,
				1000000.0,
				10000000.0
			};
			// Index 7, so conversions scale in steps of 10^7.
			maxDoublePower = doublePowers.Length - 1;
			maxDoubleFactor = doublePowers[maxDoublePower];
			floatPowers = new float[8]
			{
				1f,
				10f,
				100f,
				1000f,
				10000f,
				100000f,
				1000000f,
				1E+07f
			};
			maxFloatPower = floatPowers.Length - 1;
			maxFloatFactor = floatPowers[maxFloatPower];
			// The static constructor is the first caller of CreateConverterMap, so ToBigNumber can
			// use the map directly.
			converters = CreateConverterMap();
		}

		/// <summary>
		/// Forwards the serialized state to the base constructor.
		/// </summary>
		protected BigNumber(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Turns a BigDecimal into a BigNumber at the same scale; Wrap leaves currency false.
		/// </summary>
		internal sealed class BigDecimalConverter : FormulaNumber.NumberConverter
		{
			internal BigNumber ToNumber(Number n)
			{
				EnsureInitialized();
				return new BigNumber((BigDecimal)n, null);
			}

			internal BigDecimalConverter()
			{
			}

			internal override FormulaNumber Convert(Number n, bool isCurrency)
			{
				EnsureInitialized();
				BigNumber number = new BigNumber((BigDecimal)n, null);
				SetExact(number, isCurrency);
				return number;
			}

			internal override FormulaNumber Wrap(Number n)
			{
				return ToNumber(n);
			}
		}

		/// <summary>
		/// Converts Double and Float through FromDouble2, so values that are not exact within 7
		/// decimals return null.
		/// </summary>
		internal sealed class DoubleConverter2 : NumberConverter
		{
			internal DoubleConverter2()
			{
			}

			internal BigNumber ConvertDoubleSigned(Number n, bool isCurrency)
			{
				return BigNumber.FromDouble2(n.doubleValue(), isCurrency);
			}

			internal BigNumber ToNumber(Number n)
			{
				return BigNumber.FromDouble2(n.doubleValue(), false);
			}

			internal override FormulaNumber Convert(Number n, bool isCurrency)
			{
				return ConvertDoubleSigned(n, isCurrency);
			}

			internal override FormulaNumber Wrap(Number n)
			{
				return ToNumber(n);
			}
		}

		/// <summary>
		/// Handles Integer, Short and Byte through intValue.
		/// </summary>
		internal sealed class IntConverter : NumberConverter
		{
			internal IntConverter()
			{
			}

			internal BigNumber ConvertIntSigned(Number n, bool isCurrency)
			{
				EnsureInitialized();
				BigNumber number = new BigNumber(n.intValue(), null);
				SetExact(number, isCurrency);
				return number;
			}

			internal BigNumber ToNumber(Number n)
			{
				EnsureInitialized();
				return new BigNumber(n.intValue(), null);
			}

			internal override FormulaNumber Convert(Number n, bool isCurrency)
			{
				return ConvertIntSigned(n, isCurrency);
			}

			internal override FormulaNumber Wrap(Number n)
			{
				return ToNumber(n);
			}
		}

		/// <summary>
		/// Wrap returns the same instance, which is what the identity checks in Add, Subtract and
		/// Multiply detect. Convert copies the number only when the currency flag must change.
		/// </summary>
		internal sealed class SelfConverter : NumberConverter
		{
			internal SelfConverter()
			{
			}

			internal BigNumber ConvertSelfSigned(Number n, bool isCurrency)
			{
				if (((BigNumber)n).IsCurrency() == isCurrency)
				{
					return (BigNumber)n;
				}
				BigNumber copy = ((BigNumber)n).Copy();
				SetExact(copy, isCurrency);
				return copy;
			}

			internal BigNumber ToNumber(Number n)
			{
				return (BigNumber)n;
			}

			internal override FormulaNumber Convert(Number n, bool isCurrency)
			{
				return ConvertSelfSigned(n, isCurrency);
			}

			internal override FormulaNumber Wrap(Number n)
			{
				return ToNumber(n);
			}
		}

		/// <summary>
		/// Handles Long through longValue, including long.MinValue.
		/// </summary>
		internal sealed class LongConverter : NumberConverter
		{
			internal LongConverter()
			{
			}

			internal BigNumber ConvertLongSigned(Number n, bool isCurrency)
			{
				EnsureInitialized();
				BigNumber number = new BigNumber(n.longValue(), null);
				SetExact(number, isCurrency);
				return number;
			}

			internal BigNumber ToNumber(Number n)
			{
				EnsureInitialized();
				return new BigNumber(n.longValue(), null);
			}

			internal override FormulaNumber Convert(Number n, bool isCurrency)
			{
				return ConvertLongSigned(n, isCurrency);
			}

			internal override FormulaNumber Wrap(Number n)
			{
				return ToNumber(n);
			}
		}
	}
}
