/*
 * Parses integer attribute values from CSS or HTML text. A strict Integer.parseInt is tried first;
 * if it fails, a locale integer NumberFormat reads a leading numeric prefix instead. HTML parsing
 * takes the CSS path with important set to false. Each instance keeps its own thread-local
 * formatter, created lazily. A successful parse returns a new instance holding the int and the
 * source text.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.text;
using IKVM.Attributes;

namespace cytanor.html.parser.converter
{
	public class IntegerValue : HtmlAttribute
	{
		[LineNumberTable(new byte[] {159, 123, 129, 67, 110, 137, 252, 73, 227, 56, 
			99, 105, 105, 109, 112, 106, 163, 104, 105, 105, 105})]
		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			int num = important ? 1 : 0;
			int parsed;
			try
			{
				if (String.instancehelper_equalsIgnoreCase("inherit", valueStr))
				{
					return AttributeValue.INHERIT;
				}
				parsed = Integer.parseInt(valueStr);
			}
			catch (NumberFormatException)
			{
				// If strict parsing fails, the formatter reads as much as it can from index 0, so
				// "12abc" stops after 12 and keeps 12. If it reads nothing, the index stays 0 and
				// null marks the text as unparsable.
				NumberFormat formatter = getFormatter();
				ParsePosition parsePosition = new ParsePosition(0);
				Number number = formatter.parse(valueStr, parsePosition);
				parsed = number == null ? 0 : number.intValue();
				if (parsePosition.getIndex() == 0)
				{
					return null;
				}
			}
			// The result keeps valueStr as its string, so "12abc" gives getInt() 12 with the
			// string "12abc".
			IntegerValue integerValue = new IntegerValue();
			integerValue.value = parsed;
			integerValue.setString(valueStr);
			integerValue.setImportant(num != 0);
			return integerValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 131, 162, 114, 100, 103, 141})]
		private NumberFormat getFormatter()
		{
			// NumberFormat instances are not thread-safe, so each thread creates and caches its
			// own integer formatter on first use.
			NumberFormat numberFormat = (NumberFormat)nf.get();
			if (numberFormat == null)
			{
				numberFormat = NumberFormat.getIntegerInstance();
				nf.set(numberFormat);
			}
			return numberFormat;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 135, 130, 233, 56, 236, 73})]
		public IntegerValue()
		{
			nf = new ThreadLocal();
		}

		[LineNumberTable(60)]
		public virtual int getInt()
		{
			return value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 133, 98, 233, 49, 236, 80, 104, 111})]
		public IntegerValue(int preset)
		{
			nf = new ThreadLocal();
			value = preset;
			setString(Integer.toString(preset));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(68)]
		internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string valueStr)
		{
			return parseCssValue(valueStr, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 117, 162, 105, 104, 111, 131, 111, 131, 131})]
		public override bool equals(object obj)
		{
			// Equality ignores the stored string, so "12" and "12abc" are equal when their
			// important flags match.
			if (!(obj is IntegerValue))
			{
				return false;
			}
			IntegerValue integerValue = (IntegerValue)obj;
			return integerValue.getInt() == getInt() && integerValue.isImportant() == isImportant();
		}

		[LineNumberTable(24)]
		static IntegerValue()
		{
			PARSER = new IntegerValue();
		}

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		
		internal static readonly IntegerValue PARSER;

		private int value;

		[Signature("Ljava/lang/ThreadLocal<Ljava/text/NumberFormat;>;")]
		private readonly ThreadLocal nf;
	}
}
