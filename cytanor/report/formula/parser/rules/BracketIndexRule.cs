/*
 * Parses an index suffix: a type 91 token, a term from RuleRegistry.TermRule, then a closing type
 * 93 token. It returns null when the first token is not type 91 and throws when the term or the
 * closing token is missing.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.formula.parser;
using cytanor.report.formula.ast;
using cytanor.report.i18n;

#pragma warning disable CS1717

namespace cytanor.report.formula.parser.rules
{
	[SourceFile("SourceFile")]
	public class BracketIndexRule : ParseRule
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitBracketIndex()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override EvaluableSlot Parse(int index, IdentifierResolver resolver)
		{
			java.util.List tokens = resolver.GetTokens();
			Token token = (Token)tokens.get(index);
			if (token.getType() == 91)
			{
				int start = index + 1;
				EvaluableSlot slot = RuleRegistry.TermRule.Parse(start, resolver);
				if (slot == null)
				{
					throw FormulaParserException.create(ReportErrorCode.fih, true, (Token)tokens.get(start), new object[0]);
				}
				int end = start + slot.GetIndex();
				Token closing = (Token)tokens.get(end);
				if (closing.getType() != 93)
				{
					throw FormulaParserException.create(ReportErrorCode.fia, false, (Token)tokens.get(end), new object[]
					{
						resolver.GetListener().GetTokenName(93)
					});
				}
				// The evaluable is only the inner term, while the length is widened to include
				// both enclosing tokens. For a one-token term at index 0, end is 2 and the length
				// is 3.
				slot.Update(end - index + 1, slot.GetEvaluable());
				return slot;
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BracketIndexRule()
		{
		}

		[HideFromJava]
		static BracketIndexRule()
		{
			ParseRule.EnsureInitialized();
		}
	}
}
