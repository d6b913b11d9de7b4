/*
 * Parses statement-level forms by peeking at the token at i and the one after it, which counts as
 * type -1 when i is the last token: 423 followed by 420 or 430 yields a two-token ReturnStatement,
 * an identifier of type 301 followed by 708, optionally with an index group opened by type 91,
 * yields a FormulaAssignment whose value comes from ArrayRule, and anything else is handed to
 * BitNotRule, whose null result raises fib.
 */
using java.util;

namespace cytanor.report.formula.parser.rules
{
	public class LoopRule : ParseRule
	{
		public static void EnsureInitialized2()
		{
		}
		public LoopRule()
		{
		}
		public override EvaluableSlot Parse(int i, IdentifierResolver resolver)
		{
			var list = resolver.GetTokens();
			var token = (Token) list.get(i);
			int type = token.getType();
			Token token2 = null;
			int type2 = -1;
			if (list.size() > i + 1)
			{
				token2 = (Token) list.get(i + 1);
				type2 = token2.getType();
			}
			if (type == 423)
			{
				if (type2 == 420)
					return new EvaluableSlot(2, new cytanor.report.formula.ast.ReturnStatement(new global::cytanor.report.formula.SourceSpan(token, token2), false));
				if (type2 == 430)
					return new EvaluableSlot(2, new cytanor.report.formula.ast.ReturnStatement(new global::cytanor.report.formula.SourceSpan(token, token2), false));
				// Any follower other than 420 or 430 raises fif, whose arguments name "for" and
				// "while".
				throw FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fif, true, token, new object[] { "for", "while" });
			}
			if (type == 301 && type2 == 708)
			{
				cytanor.report.formula.ast.IAstNode2 n = resolver.ResolveIdentifier(token, false);
				var i2 = RuleRegistry.ArrayRule.Parse(i + 2, resolver);
				if (i2 != null)
				{
					// The value starts at i + 2, so i + 1 + GetIndex() is its last token; with a
					// one-token value the span ends at i + 2 and the count is 3.
					var b = new cytanor.report.formula.ast.FormulaAssignment(n, i2.GetEvaluable(), new global::cytanor.report.formula.SourceSpan(token, (Token) list.get(i + 1 + i2.GetIndex())));
					i2.Update(2 + i2.GetIndex(), b);
					return i2;
				}
				throw FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, token, new object[0]);
			}
			else if (type == 301 && type2 == 91)
			{
				int j = i + 1;
				var i3 = RuleRegistry.IndexRule.Parse(j, resolver);
				if (i3 != null)
				{
					int k = j + i3.GetIndex();
					var token3 = (Token) list.get(k++);
					// If no 708 follows the index group, nothing is thrown and the whole sequence
					// is re-parsed from i by BitNotRule below.
					if (token3.getType() == 708)
					{
						cytanor.report.formula.ast.IAstNode2 n2 = resolver.ResolveIdentifier(token, false);
						var i4 = RuleRegistry.ArrayRule.Parse(k, resolver);
						if (i4 != null)
						{
							int m = k + i4.GetIndex();
							var b2 = new cytanor.report.formula.ast.FormulaAssignment(n2, i4.GetEvaluable(), i3.GetEvaluable(), new global::cytanor.report.formula.SourceSpan(token, (Token) list.get(m - 1)));
							i4.Update(m - i, b2);
							return i4;
						}
						throw FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, token3, new object[0]);
					}
				}
				else
					throw FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fih, true, token2, new object[0]);
			}
			var i5 = RuleRegistry.BitNotRule.Parse(i, resolver);
			if (i5 != null)
				return i5;
			throw FormulaParserException.create(global::cytanor.report.i18n.ReportErrorCode.fib, true, token, new object[0]);
		}
	}
}
