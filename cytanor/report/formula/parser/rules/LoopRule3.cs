/*
 * Parses two keyword-led loop shapes into LoopExpression nodes of kind DoLoop. A type-422 token
 * starts a loop closed by a 'loop' token, whose while/until condition (type 430 or 431) sits
 * either right after the opening token or after the closing one. A type-430 token on its own
 * starts a loop closed by 'wend'. Conditions are parsed with ParserRules.AssignmentRule and bodies
 * with ParserRules.ListRule, beginning where FindExpressionEnd points. The condition slot is
 * returned, updated to span every consumed token, and null is returned when the first token starts
 * neither shape.
 */
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using cytanor.report.i18n;
using IKVM.Attributes;
using java.util;

namespace cytanor.report.formula.parser.rules
{
	[JavaFlags(32)]
	public class LoopRule3 : ParseRule
	{
		static LoopRule3()
		{
			ParseRule.EnsureInitialized();
		}

		public static void InitLoop()
		{
		}

		[LineNumberTable(20)]
		public LoopRule3()
		{
		}

		/// <summary>
		/// SetLoopForm records where the condition sits and which token introduced it: 0 or 1 for a
		/// leading 430 or 431 condition, 2 or 3 for a trailing one; the 'wend' shape uses 0.
		/// </summary>
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[]
		{
			159, 136, 162, 104, 131, 114, 104, 140, 115, 110,
			116, 150, 101, 106, 139, 201, 111, 101, 159, 5,
			172, 172, 112, 133, 159, 6, 173, 127, 1, 191,
			20, 106, 111, 111, 127, 14, 176, 141, 228, 69,
			171, 112, 101, 159, 6, 173, 127, 1, 191, 20,
			123, 115, 106, 139, 171, 223, 20, 112, 101, 159,
			6, 173, 106, 111, 111, 110, 191, 16, 141, 164,
			140, 115, 174, 111, 101, 159, 5, 172, 172, 112,
			101, 159, 6, 173, 127, 1, 191, 20, 109, 105,
			111, 111, 110, 191, 16, 141, 132
		})]
		public override EvaluableSlot Parse(int i, IdentifierResolver resolver)
		{
			List tokens = resolver.GetTokens();
			int pos = i;
			Token token = (Token)tokens.get(pos++);
			int type = token.getType();
			if (type == 422)
			{
				LoopExpression loop = new LoopExpression(LoopExpression.LoopKind.DoLoop, token.getPosition());
				resolver.GetProfile().VisitOperator(loop);
				// A condition token directly after the opening token selects the leading-condition
				// form; otherwise the body comes first and a trailing condition is required.
				int conditionKind = ((Token)tokens.get(pos)).getType();
				if (conditionKind == 430 || conditionKind == 431)
				{
					pos++;
					if (conditionKind == 430)
					{
						loop.SetLoopForm(0);
					}
					else
					{
						loop.SetLoopForm(1);
					}
					EvaluableSlot condition = ParserRules.AssignmentRule.Parse(pos, resolver);
					if (condition == null)
					{
						throw FormulaParserException.create(ReportErrorCode.fic, false, (Token)tokens.get(pos), new object[0]);
					}
					// The body does not start at the token after the condition; that position is
					// passed to FindExpressionEnd and ListRule starts at the result.
					int bodyStart = FindExpressionEnd(pos + condition.GetIndex(), resolver);
					EvaluableSlot body = ParserRules.ListRule.Parse(bodyStart, resolver);
					if (body == null)
					{
						throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(bodyStart), new object[0]);
					}
					int end = bodyStart + body.GetIndex();
					// end is advanced past the closing token, so the error and the source span
					// refer to end - 1.
					if (((Token)tokens.get(end++)).getType() != 432)
					{
						throw FormulaParserException.create(ReportErrorCode.fif, true, (Token)tokens.get(end - 1), new object[]
						{
							"loop"
						});
					}
					// When ListRule yields no evaluable, the loop node is dropped; the slot still
					// reports end - i tokens, so the caller skips the whole construct but receives
					// no expression.
					if (body.GetEvaluable() != null)
					{
						loop.SetBody(body.GetEvaluable());
						loop.SetCondition(condition.GetEvaluable());
						SourceSpan.InitializeStatics();
						loop.setPosition(new SourceSpan((Token)tokens.get(i), (Token)tokens.get(end - 1)));
						condition.Update(end - i, loop);
					}
					else
					{
						condition.Update(end - i, null);
					}
					// The condition slot, not the body slot, carries the result back to the
					// caller.
					return condition;
				}
				int loopBodyStart = FindExpressionEnd(pos, resolver);
				EvaluableSlot loopBody = ParserRules.ListRule.Parse(loopBodyStart, resolver);
				if (loopBody == null)
				{
					throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(loopBodyStart), new object[0]);
				}
				int loopEnd = loopBodyStart + loopBody.GetIndex();
				if (((Token)tokens.get(loopEnd++)).getType() != 432)
				{
					throw FormulaParserException.create(ReportErrorCode.fif, true, (Token)tokens.get(loopEnd - 1), new object[]
					{
						"loop"
					});
				}
				// One more token after the closing token is consumed and must be 430 or 431; any
				// other token fails with a message naming both keywords.
				int trailingKind = ((Token)tokens.get(loopEnd++)).getType();
				if (trailingKind == 430 || trailingKind == 431)
				{
					if (trailingKind == 430)
					{
						loop.SetLoopForm(2);
					}
					else
					{
						loop.SetLoopForm(3);
					}
				}
				else
				{
					throw FormulaParserException.create(ReportErrorCode.fif, true, (Token)tokens.get(loopEnd - 1), new object[]
					{
						"while / until"
					});
				}
				// Example: opening token at i, FindExpressionEnd returning i+1 for a one-token
				// body, closing token at i+2, condition token at i+3 and a one-token condition at
				// i+4 give last = i+5, so the slot reports 5 tokens.
				EvaluableSlot trailingCondition = ParserRules.AssignmentRule.Parse(loopEnd, resolver);
				if (trailingCondition == null)
				{
					throw FormulaParserException.create(ReportErrorCode.fic, false, (Token)tokens.get(loopEnd), new object[0]);
				}
				int last = loopEnd + trailingCondition.GetIndex();
				if (loopBody.GetEvaluable() != null)
				{
					loop.SetBody(loopBody.GetEvaluable());
					loop.SetCondition(trailingCondition.GetEvaluable());
					trailingCondition.Update(last - i, loop);
					SourceSpan.InitializeStatics();
					loop.setPosition(new SourceSpan((Token)tokens.get(i), (Token)tokens.get(last - 1)));
				}
				else
				{
					trailingCondition.Update(last - i, null);
				}
				return trailingCondition;
			}
			if (type == 430)
			{
				// This shape is also built as kind DoLoop; it differs by loop form 0 and its
				// type-433 closing token.
				LoopExpression whileLoop = new LoopExpression(LoopExpression.LoopKind.DoLoop, token.getPosition());
				resolver.GetProfile().VisitOperator(whileLoop);
				EvaluableSlot whileCondition = ParserRules.AssignmentRule.Parse(pos, resolver);
				if (whileCondition == null)
				{
					throw FormulaParserException.create(ReportErrorCode.fic, false, (Token)tokens.get(pos), new object[0]);
				}
				int whileBodyStart = FindExpressionEnd(pos + whileCondition.GetIndex(), resolver);
				EvaluableSlot whileBody = ParserRules.ListRule.Parse(whileBodyStart, resolver);
				if (whileBody == null)
				{
					throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(whileBodyStart), new object[0]);
				}
				int whileEnd = whileBodyStart + whileBody.GetIndex();
				if (((Token)tokens.get(whileEnd++)).getType() != 433)
				{
					throw FormulaParserException.create(ReportErrorCode.fif, true, (Token)tokens.get(whileEnd - 1), new object[]
					{
						"wend"
					});
				}
				// The loop form is only set when the body produced an evaluable; otherwise the
				// node is discarded, as in the other shapes.
				if (whileBody.GetEvaluable() != null)
				{
					whileLoop.SetLoopForm(0);
					whileLoop.SetBody(whileBody.GetEvaluable());
					whileLoop.SetCondition(whileCondition.GetEvaluable());
					whileCondition.Update(whileEnd - i, whileLoop);
					SourceSpan.InitializeStatics();
					whileLoop.setPosition(new SourceSpan((Token)tokens.get(i), (Token)tokens.get(whileEnd - 1)));
				}
				else
				{
					whileCondition.Update(whileEnd - i, null);
				}
				return whileCondition;
			}
			return null;
		}
	}
}
