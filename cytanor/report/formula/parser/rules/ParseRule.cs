/*
 * Base class for the formula parser's rules. Each rule's Parse takes a start index into the
 * resolver's token list and returns an EvaluableSlot, or null when the rule does not apply there.
 * Subclasses also get two helpers: one skips a run of type-58 or type-59 tokens, and the other
 * turns a numeric token into a constant node. A static table, OperatorCodes, maps token types to
 * operator codes and is filled when the type loads.
 */
using IKVM.Attributes;
using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.number;
using cytanor.report.formula.parser;
using cytanor.report.i18n;
using java.lang;
using java.util;

namespace cytanor.report.formula.parser.rules
{
	[SourceFile("SourceFile")]
	public abstract class ParseRule : Object
	{
		/// <summary>
		/// The table is indexed by token type, so a lookup needs a type below 1000. Any type the
		/// static constructor does not list maps to 0.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static int[] OperatorCodes;

		/// <summary>
		/// The body is empty. Calling it from a subclass's static constructor runs ParseRule's
		/// static constructor first, so OperatorCodes is filled before the subclass is used.
		/// </summary>
		protected internal static void EnsureInitialized()
		{
		}

		[LineNumberTable(20)]
		public ParseRule()
		{
		}

		/// <summary>
		/// Returns the index of the first token at or after num whose type is neither 58 nor 59. It
		/// throws if the token at num is already neither. For example, with types 58, 59, x
		/// starting at num, the loop reads three tokens, leaves num2 at num+3 and returns num+2.
		/// </summary>
		[ThrowsAttribute(new string[] { "cytanor.report.formula.parser.FormulaParserException" })]
		[LineNumberTable(new byte[]
		{
			159, 113, 162, 131, 136, 119, 115, 103, 159, 5
		})]
		protected internal virtual int FindExpressionEnd(int num, IdentifierResolver resolver)
		{
			int num2 = num;
			List list = resolver.GetTokens();
			int type;
			do
			{
				List list2 = list;
				int num3 = num2;
				num2++;
				type = ((Token)list2.get(num3)).getType();
			}
			while (type == 58 || type == 59);
			if (num2 == num + 1)
			{
				throw FormulaParserException.create(ReportErrorCode.fie, true, (Token)list.get(num));
			}
			return num2 - 1;
		}

		[ThrowsAttribute(new string[] { "cytanor.report.formula.parser.FormulaParserException" })]
		[LineNumberTable(new byte[]
		{
			159, 107, 66, 104, 127, 21, 98
		})]
		public virtual EvaluableSlot ParseNumber(Token t)
		{
			// FormulaNumber.ParseNumber does the conversion. A NumberFormatException is reported
			// as a parser error that carries the token text. On success the slot counts exactly
			// one token and holds a constant of kind 0.
			string text;
			EvaluableSlot result;
			try
			{
				text = t.GetText();
				ConstantNode.InitializeStatics();
				result = new EvaluableSlot(1, new ConstantNode(FormulaNumber.ParseNumber(text), 0, t.getPosition()));
				return result;
			}
			catch (NumberFormatException)
			{
				throw FormulaParserException.create(ReportErrorCode.fjc, false, t, t.GetText());
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 162, 240, 69, 142, 110, 110, 110, 174,
			174, 113, 209, 177, 110, 113, 110, 113, 110, 177,
			238, 70, 113, 113, 113, 113, 113, 113, 113, 177,
			110, 142, 145, 142, 110, 110, 238, 71, 174, 110,
			110
		})]
		static ParseRule()
		{
			// These entries are written once, when the type loads, and ParseRule does not change
			// them afterwards.
			OperatorCodes = new int[1000];
			OperatorCodes[704] = 109;
			OperatorCodes[703] = 112;
			OperatorCodes[705] = 114;
			OperatorCodes[706] = 115;
			OperatorCodes[707] = 116;
			OperatorCodes[702] = 124;
			OperatorCodes[701] = 132;
			OperatorCodes[700] = 133;
			OperatorCodes[714] = 135;
			OperatorCodes[61] = 141;
			OperatorCodes[709] = 142;
			OperatorCodes[62] = 143;
			OperatorCodes[711] = 144;
			OperatorCodes[60] = 145;
			OperatorCodes[710] = 146;
			OperatorCodes[38] = 150;
			OperatorCodes[500] = 170;
			OperatorCodes[502] = 171;
			OperatorCodes[501] = 172;
			OperatorCodes[503] = 173;
			OperatorCodes[506] = 174;
			OperatorCodes[507] = 175;
			OperatorCodes[504] = 176;
			OperatorCodes[505] = 177;
			OperatorCodes[45] = 181;
			OperatorCodes[43] = 182;
			OperatorCodes[712] = 190;
			OperatorCodes[92] = 200;
			OperatorCodes[47] = 210;
			OperatorCodes[42] = 211;
			OperatorCodes[37] = 212;
			OperatorCodes[45] = 181;
			OperatorCodes[36] = 230;
			OperatorCodes[94] = 240;
		}

		[ThrowsAttribute(new string[] { "cytanor.report.formula.FormulaException" })]
		public abstract EvaluableSlot Parse(int p0, IdentifierResolver p1);
	}
}
