/*
 * Parses a construct that starts with a type-720 token, has an optional type-721 token, then an
 * identifier token of type 301, then a parenthesised expression, and turns it into a
 * FormulaAssignment node. It returns null when the first token does not match, so the caller can
 * try other rules. Once the leading token has matched, any mismatch in the rest throws a
 * FormulaParserException. ParserRules.AssignmentRule parses the inner expression, and its slot is
 * reused to return the whole construct.
 */
using IKVM.Attributes;
using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using cytanor.report.i18n;
using java.lang;
using java.util;

namespace cytanor.report.formula.parser.rules
{
	[SourceFile("SourceFile")]
	public class FunctionCallRule4 : ParseRule
	{
		public static void InitializeStatics()
		{
		}

		[LineNumberTable(21)]
		public FunctionCallRule4()
		{
		}

		[ThrowsAttribute(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[]
		{
			159, 135, 66, 104, 156, 101, 99, 142, 142, 114,
			163, 145, 107, 147, 108, 159, 3, 101, 111, 101,
			154, 108, 112, 108, 159, 3, 103, 127, 24, 110,
			164, 185
		})]
		public override EvaluableSlot Parse(int num, IdentifierResolver resolver)
		{
			List list = resolver.GetTokens();
			if (((Token)list.get(num)).getType() == 720)
			{
				int num2 = num + 1;
				// This records whether the optional type-721 token was present, and
				// FormulaAssignment receives it as a boolean.
				int num3 = 0;
				Token token = (Token)list.get(num2);
				if (token.getType() == 721)
				{
					List list2 = list;
					num2++;
					token = (Token)list2.get(num2);
					num3 = 1;
				}
				Token token3;
				if (token.getType() == 301)
				{
					IAstNode2 n = resolver.ResolveIdentifier(token, false);
					List list2 = list;
					num2++;
					Token op = (Token)list2.get(num2);
					if (op.getType() != 40)
					{
						throw FormulaParserException.create(ReportErrorCode.fia, false, op, "(");
					}
					num2++;
					EvaluableSlot i = ParserRules.AssignmentRule.Parse(num2, resolver);
					if (i == null)
					{
						throw FormulaParserException.create(ReportErrorCode.fgv, true, op);
					}
					// GetIndex is the number of tokens the inner expression consumed, so this
					// index lands on the expected ")". For example, with 720, 301, "(", a
					// three-token expression and ")" starting at num, num2 is num+3 and num4 is
					// num+6.
					int num4 = num2 + i.GetIndex();
					Token token2 = (Token)list.get(num4);
					if (token2.getType() != 41)
					{
						throw FormulaParserException.create(ReportErrorCode.fia, false, token2, ")");
					}
					num4++;
					IAstNode2 n2 = n;
					Evaluable donotconvert = i.GetEvaluable();
					int num5 = num3;
					int num6 = num5;
					SourceSpan.InitializeStatics();
					FormulaAssignment b = new FormulaAssignment(n2, donotconvert, num6 != 0, new SourceSpan((Token)list.get(num), (Token)list.get(num4 - 1)));
					// The slot now covers everything from the leading token through ")". That is
					// seven tokens in the example above, or eight when the type-721 token is
					// present.
					i.Update(num4 - num, b);
					return i;
				}
				token3 = token;
				throw FormulaParserException.create(ReportErrorCode.fig, false, token3);
			}
			return null;
		}

		[HideFromJava]
		static FunctionCallRule4() => ParseRule.EnsureInitialized();
	}
}
