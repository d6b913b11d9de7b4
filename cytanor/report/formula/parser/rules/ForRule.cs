/*
 * Parses a counted loop into a LoopExpression: a counter, a type-708 token, a start value, a 'to'
 * token, an end value, an optional step clause, a 'do' token and a body. Parse walks the
 * resolver's token list from position i. It hands the start value to RuleRegistry.SumRule and the
 * end, step and body to RuleRegistry.ArrayRule, advancing by each returned slot's GetIndex count.
 * It returns null when the first token is not type 420, so another rule can try; once that token
 * is seen, every missing part throws a FormulaParserException.
 */
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using cytanor.report.i18n;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.report.formula.parser.rules
{
	[JavaFlags(32)]
	public class ForRule : ParseRule
	{
		static ForRule()
		{
			ParseRule.EnsureInitialized();
		}

		public static void InitFor()
		{
		}

		[LineNumberTable(27)]
		public ForRule()
		{
		}

		/// <summary>
		/// Returns the body slot, reused to carry the loop and the token count from i. Example: if
		/// each value and the body is one token, the counter is at i+1, type 708 at i+2, start at
		/// i+3, 'to' at i+4, end at i+5, 'do' at i+6 and the body at i+7, so the slot is updated to
		/// 8.
		/// </summary>
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[]
		{
			159, 134, 130, 104, 163, 114, 113, 178, 110, 153,
			131, 191, 0, 3, 99, 156, 179, 111, 159, 14,
			175, 101, 159, 5, 108, 182, 111, 223, 3, 112,
			101, 154, 109, 112, 164, 111, 103, 112, 101, 154,
			141, 182, 111, 191, 3, 112, 101, 154, 173, 111,
			116, 174, 106, 111, 111, 111, 106, 127, 14, 101,
			145, 159, 1, 110, 164
		})]
		public override EvaluableSlot Parse(int i, IdentifierResolver resolver)
		{
			List tokens = resolver.GetTokens();
			int pos = i;
			Token token = (Token)tokens.get(pos++);
			if (token.getType() == 420)
			{
				Token counterToken = (Token)tokens.get(pos++);
				// The counter token's type is checked before resolution, so this error points at
				// that token rather than at a resolver failure.
				if (counterToken.getType() != 301)
				{
					throw FormulaParserException.create(ReportErrorCode.fig, true, counterToken, new object[0]);
				}
				IAstNode2 counter;
				try
				{
					// Resolution errors are rethrown as parser errors that keep the original
					// message and error code and are anchored to the counter token.
					counter = resolver.ResolveIdentifier(counterToken, false);
				}
				catch (ReportException ex)
				{
					throw FormulaParserException.create(ex.getMessage(), false, counterToken, ex.getErrorCode());
				}
				Token assignToken = (Token)tokens.get(pos++);
				if (assignToken.getType() != 708)
				{
					throw FormulaParserException.create(ReportErrorCode.fia, false, assignToken, new object[]
					{
						resolver.GetListener().GetTokenName(708)
					});
				}
				// The start value is parsed with SumRule, unlike the later parts; GetIndex counts
				// its tokens, so toPos lands on the token right after it.
				EvaluableSlot startValue = RuleRegistry.SumRule.Parse(pos, resolver);
				if (startValue == null)
				{
					throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(pos), new object[0]);
				}
				int toPos = pos + startValue.GetIndex();
				Token toToken = (Token)tokens.get(toPos++);
				if (toToken.getType() != 500)
				{
					throw FormulaParserException.create(ReportErrorCode.fif, true, toToken, new object[]
					{
						"to"
					});
				}
				EvaluableSlot endValue = RuleRegistry.ArrayRule.Parse(toPos, resolver);
				if (endValue == null)
				{
					throw FormulaParserException.create(ReportErrorCode.fib, true, toToken, new object[0]);
				}
				int next = toPos + endValue.GetIndex();
				// The step clause is optional: the token after the end value is only consumed when
				// it has type 421, otherwise it must be the 'do' token checked below.
				Token stepToken = (Token)tokens.get(next);
				EvaluableSlot stepValue = null;
				if (stepToken.getType() == 421)
				{
					next++;
					stepValue = RuleRegistry.ArrayRule.Parse(next, resolver);
					if (stepValue == null)
					{
						throw FormulaParserException.create(ReportErrorCode.fib, true, stepToken, new object[0]);
					}
					next += stepValue.GetIndex();
				}
				Token doToken = (Token)tokens.get(next++);
				if (doToken.getType() != 422)
				{
					throw FormulaParserException.create(ReportErrorCode.fif, true, doToken, new object[]
					{
						"do"
					});
				}
				EvaluableSlot body = RuleRegistry.ArrayRule.Parse(next, resolver);
				if (body == null)
				{
					throw FormulaParserException.create(ReportErrorCode.fib, true, doToken, new object[0]);
				}
				// end is one past the last body token, which is why the source span below closes
				// at tokens[end - 1].
				int end = next + body.GetIndex();
				Token firstToken = (Token)tokens.get(i);
				LoopExpression loop = new LoopExpression(LoopExpression.LoopKind.ForLoop, firstToken.getPosition());
				// The profile is given the new loop before its counter, bounds and body are
				// attached.
				resolver.GetProfile().VisitOperator(loop);
				loop.SetCounter(counter);
				loop.SetStart(startValue.GetEvaluable());
				loop.SetEnd(endValue.GetEvaluable());
				loop.SetBody(body.GetEvaluable());
				loop.SetCounter(counter);
				SourceSpan.InitializeStatics();
				loop.setPosition(new SourceSpan((Token)tokens.get(i), (Token)tokens.get(end - 1)));
				if (stepValue != null)
				{
					loop.SetStep(stepValue.GetEvaluable());
				}
				else
				{
					ConstantNode.InitializeStatics();
					// Without a step clause the step defaults to a constant integer 1 positioned
					// at the loop's first token.
					loop.SetStep(new ConstantNode(Integer.valueOf(1), 6, firstToken.getPosition()));
				}
				// Update swaps the body's evaluable for the loop, so the caller receives the loop
				// in place of the body.
				body.Update(end - i, loop);
				return body;
			}
			return null;
		}
	}
}
