/*
 * Parses a parenthesised expression. After an opening type-40 token, it parses the contents with
 * ParserRules.ConcatenationOperandRule and requires a type-41 token, reported as ')', right after
 * them. The inner slot is returned with its index extended to cover both delimiters.
 */
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using cytanor.report.i18n;
using IKVM.Attributes;
using java.util;

namespace cytanor.report.formula.parser.rules
{
	[JavaFlags(32)]
	public class ParenthesizedRule : ParseRule
	{
		static ParenthesizedRule()
		{
			ParseRule.EnsureInitialized();
		}

		public static void InitParenthesized()
		{
		}

		[LineNumberTable(22)]
		public ParenthesizedRule()
		{
		}

		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[]
		{
			159, 135, 98, 104, 110, 142, 101, 110, 135, 107,
			112, 111, 105, 110, 159, 17, 115, 163, 223, 14,
			191, 5
		})]
		public override EvaluableSlot Parse(int i, IdentifierResolver resolver)
		{
			List tokens = resolver.GetTokens();
			Token token = (Token)tokens.get(i);
			if (token.getType() == 40)
			{
				int start = i + 1;
				// Empty or unparsable contents fail at the first token after the opening one.
				EvaluableSlot inner = ParserRules.ConcatenationOperandRule.Parse(start, resolver);
				if (inner != null)
				{
					int end = start + inner.GetIndex();
					Token closing = (Token)tokens.get(end);
					if (closing.getType() == 41)
					{
						Evaluable evaluable = inner.GetEvaluable();
						// When the inner result is an AST node, its source span is widened to
						// include both delimiters; other evaluables keep their span.
						if (evaluable != null && evaluable is IAstNode)
						{
							IAstNode node = (IAstNode)evaluable;
							SourceSpan.InitializeStatics();
							node.setPosition(new SourceSpan((Token)tokens.get(i), (Token)tokens.get(end)));
						}
						// Example: with the opening token at i and a one-token interior, start is
						// i+1, end is i+2 and the slot reports 2 + 1 = 3 tokens.
						inner.Update(end - i + 1, inner.GetEvaluable());
						return inner;
					}
					throw FormulaParserException.create(ReportErrorCode.fia, false, (Token)tokens.get(end), new object[]
					{
						")"
					});
				}
				else
				{
					throw FormulaParserException.create(ReportErrorCode.fih, true, (Token)tokens.get(start), new object[0]);
				}
			}
			else
			{
				return null;
			}
		}
	}
}
