/*
 * Parses a run of expressions separated by 58 or 59 tokens, up to a token of type 1000, reading
 * each one with ParserRules.ExpressionRule. A single kept expression is returned as it is, and two
 * or more are gathered into an EvaluableSequence. Constant nodes that evaluate to null are
 * consumed but not kept.
 */
using cytanor.report;
using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using cytanor.report.i18n;
using java.lang;
using java.util;

namespace cytanor.report.formula.parser.rules
{
	public class SequenceRule : ParseRule
	{
		public SequenceRule()
		{
		}

		public override EvaluableSlot Parse(int start, IdentifierResolver resolver)
		{
			List list = resolver.GetTokens();
			int pos = start;
			Token token = (Token)list.get(pos);
			// Leading separators are skipped through FindExpressionEnd before the first
			// expression.
			if (token.getType() == 59 || token.getType() == 58)
			{
				pos = FindExpressionEnd(pos, resolver);
			}
			EvaluableSequence sequence = null;
			Evaluable evaluable = null;
			EvaluableSlot slot;
			do
			{
				slot = ParserRules.ExpressionRule.Parse(pos, resolver);
				if (slot != null)
				{
					try
					{
						// The constant is evaluated here, at parse time, against the resolver's
						// environment; a constant that yields null is stepped over and not added.
						if (slot.GetEvaluable() is ConstantNode && slot.GetEvaluable().Evaluate(resolver.GetEnvironment()) == null)
						{
							pos += slot.GetIndex();
							token = (Token)list.get(pos);
							if (token.getType() != 58 && token.getType() != 59 && token.getType() != 1000)
							{
								throw FormulaParserException.create(ReportErrorCode.fie, true, token, new object[0]);
							}
							if (token.getType() == 59 || token.getType() == 58)
							{
								pos = FindExpressionEnd(pos, resolver);
								token = (Token)list.get(pos);
							}
							// In a do-while loop, continue jumps to the loop condition, so the
							// updated token still decides whether to stop.
							continue;
						}
					}
					catch (ReportException ex)
					{
						// Errors raised here are rethrown as parser errors positioned at the token
						// where the expression began.
						throw FormulaParserException.create(ex.getMessage(), false, (Token)list.get(pos), ex.getErrorCode());
					}
					pos += slot.GetIndex();
					token = (Token)list.get(pos);
					if (token.getType() != 58 && token.getType() != 59 && token.getType() != 1000)
					{
						throw FormulaParserException.create(ReportErrorCode.fie, true, token, new object[0]);
					}
					if (token.getType() == 59 || token.getType() == 58)
					{
						pos = FindExpressionEnd(pos, resolver);
						token = (Token)list.get(pos);
					}
					// The first kept expression is held alone. The sequence is created only when a
					// second one arrives, and the first expression is added to it before the
					// second.
					if (evaluable == null)
					{
						evaluable = slot.GetEvaluable();
					}
					else
					{
						if (sequence == null)
						{
							sequence = new EvaluableSequence();
							sequence.Add(evaluable);
						}
						sequence.Add(slot.GetEvaluable());
					}
				}
			}
			while (slot != null && token.getType() != 1000);
			if (sequence != null)
			{
				sequence.setPosition(new SourceSpan((Token)list.get(start), (Token)list.get(pos - 1)));
				return new EvaluableSlot(pos - start, sequence);
			}
			// If ExpressionRule matched nothing, or every match was a null constant, the slot
			// carries a null evaluable but still counts the skipped tokens.
			return new EvaluableSlot(pos - start, evaluable);
		}
	}
}
