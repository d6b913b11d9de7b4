/*
 * Defines the integer-typed "active" search tag and converts a boolean flag into its two forms:
 * the Integer 1 or 0, and the string "1" or "0".
 */
using System.Runtime.CompilerServices;
using cytanor.search;
using cytanor.search.tokenizers;
using java.lang;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.user.search
{
	[SourceFile("SourceFile")]
	public class SearchTagActive : SearchTag
	{
		public const string KEY = "active";

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Integer falseValue;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Integer trueValue;

		private const string FALSE_STR = "0";

		private const string TRUE_STR = "1";

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 136, 98, 123})]
		public SearchTagActive() : base("active", SearchDataType.Integer, 100, "active", false)
		{

		}

		/// <summary>
		/// Returns one of the two Integer objects cached by the static constructor rather than
		/// boxing a new one, so true always gives the same instance holding 1.
		/// </summary>
		[LineNumberTable(new byte[] {159, 134, 161, 67})]
		public static Integer valueAsInt(bool value)
		{
			return value ? SearchTagActive.trueValue : SearchTagActive.falseValue;
		}

		[LineNumberTable(new byte[] {159, 131, 97, 67})]
		public static string valueAsString(bool value)
		{
			// Agrees with valueAsInt: true gives "1" and false gives "0".
			return value ? "1" : "0";
		}

		[LineNumberTable(new byte[] {159, 139, 98, 140})]
		static SearchTagActive()
		{
			SearchTagActive.falseValue = Integer.valueOf(0);
			SearchTagActive.trueValue = Integer.valueOf(1);
		}
	}
}
