/*
 * Resolves the formatting settings of a value element (field clipping, boolean output,
 * suppress-if-zero, date-time order and separator, currency symbol), each from its formula when
 * one is set and from the stored property otherwise. GetBooleanFormatText then maps an output type
 * code and a boolean to the text shown for it.
 */
using System.Runtime.CompilerServices;
using cytanor.report;
using cytanor.report.i18n;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.report.renderer
{
	[SourceFile("SourceFile")]
	public class FormatFormulaResolver : FormulaEvaluator
	{
		[LineNumberTable(48)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetAllowFieldClipping(ValueProperties vp)
		{
			// Each getter here uses the formula when there is one and the fixed property value
			// otherwise, with the element's field as formula context; vp must also be an Element
			// or the cast throws.
			return FormulaEvaluator.EvaluateBool(vp.getAllowFieldClippingFormula(), vp.isAllowFieldClipping(), ((Element)vp).getField());
		}

		[LineNumberTable(39)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetBooleanFormatOutputType(ValueProperties vp)
		{
			// The result is a plain int code; GetBooleanFormatText accepts only codes 0 to 4 and
			// throws for any other.
			return FormulaEvaluator.EvaluateInt(vp.getBooleanFormatOutputTypeFormula(), vp.getBooleanFormatOutputType(), ((Element)vp).getField());
		}

		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		[LineNumberTable(new byte[] { 159, 118, 65, 67, 159, 1, 159, 12, 159, 12, 159, 12,
			159, 12, 145 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetBooleanFormatText(Locale locale, int outputType, bool value)
		{
			// Output types are 0 True/False, 1 T/F, 2 Yes/No, 3 Y/N, 4 digits; all but 4 are
			// looked up by locale.
			int state = value ? 1 : 0;
			// The boolean is first reduced to 0 or 1, and each case returns its false wording for
			// 0 and its true wording for 1. For example, output type 2 with true gives the
			// locale's message for Yes.
			switch (outputType)
			{
				case 0:
					return state == 0 ? Msg.getMsg(locale, "False", new object[0]) : Msg.getMsg(locale, "True", new object[0]);
				case 1:
					return state == 0 ? Msg.getMsg(locale, "F", new object[0]) : Msg.getMsg(locale, "T", new object[0]);
				case 2:
					return state == 0 ? Msg.getMsg(locale, "No", new object[0]) : Msg.getMsg(locale, "Yes", new object[0]);
				case 3:
					return state == 0 ? Msg.getMsg(locale, "N", new object[0]) : Msg.getMsg(locale, "Y", new object[0]);
				case 4:
					return state == 0 ? "0" : "1";
				// Any other output type throws instead of falling back to a default wording.
				default:
					// The rejected code is put into the message, so output type 7 gives the text
					// "Unknown boolean output format: 7".
					string message = new StringBuilder().append("Unknown boolean output format: ").append(outputType).toString();
					Throwable t = new IllegalArgumentException(message);
					throw t;
			}
		}

		[LineNumberTable(57)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetSuppressIfZero(ValueProperties vp)
		{
			return FormulaEvaluator.EvaluateBool(vp.getSuppressIfZeroFormula(), vp.getSuppressIfZero(), ((Element)vp).getField());
		}

		[LineNumberTable(66)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetDateTimeOrder(ValueProperties vp)
		{
			return FormulaEvaluator.EvaluateInt(vp.getDateTimeOrderFormula(), vp.getDateTimeOrder(), ((Element)vp).getField());
		}

		[LineNumberTable(75)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetDateTimeSeparator(ValueProperties vp)
		{
			// Unlike the int and bool getters, this one goes through EvaluateString, with the
			// stored separator as the fallback.
			return FormulaEvaluator.EvaluateString(vp.getDateTimeSeparatorFormula(), vp.getDateTimeSeparator(), ((Element)vp).getField());
		}

		[LineNumberTable(84)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetCurrencySymbolType(ValueProperties vp)
		{
			// Resolved like the date-time order: an int code, with the element's field as formula
			// context.
			return FormulaEvaluator.EvaluateInt(vp.getCurrencySymbolTypeFormula(), vp.getCurrencySymbolType(), ((Element)vp).getField());
		}
	}
}
