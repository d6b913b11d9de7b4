/*
 * Parses a conditional that starts with a type 400 token, in a form chosen after each type 401
 * token. If a type 59 token follows, it is the block form: branches are parsed by
 * ParserRules.ListRule and closed by 404 then 400. Otherwise it is the inline form, with branches
 * from ParserRules.IdentifierRule. In either form, a type 403 token chains another condition. One
 * condition yields a ConditionalNode of kind If, and a chain yields MultiIf with parallel
 * condition and result lists plus an optional default.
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
	public class IfRule : ParseRule
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitIf()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override EvaluableSlot Parse(int index, IdentifierResolver resolver)
		{
			java.util.List tokens = resolver.GetTokens();
			int pos = index;
			Token token = (Token)tokens.get(pos++);
			ConditionalNode node = null;
			java.util.ArrayList conditions = null;
			java.util.ArrayList results = null;
			if (token.getType() == 400)
			{
				bool more = false;
				EvaluableSlot elseSlot = null;
				do
				{
					EvaluableSlot condition = ParserRules.AssignmentRule.Parse(pos, resolver);
					if (condition == null)
					{
						throw FormulaParserException.create(ReportErrorCode.fic, false, (Token)tokens.get(pos), new object[0]);
					}
					int next = pos + condition.GetIndex();
					// The post-increment steps past the expected 401 token, and on a mismatch it
					// is undone so the error points at the offending token.
					if (((Token)tokens.get(next++)).getType() != 401)
					{
						next--;
						throw FormulaParserException.create(ReportErrorCode.fif, true, (Token)tokens.get(next), new object[]
						{
							"then"
						});
					}
					EvaluableSlot body;
					if (((Token)tokens.get(next)).getType() == 59)
					{
						int start = FindExpressionEnd(next, resolver);
						body = ParserRules.ListRule.Parse(start, resolver);
						if (body == null)
						{
							throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(start), new object[0]);
						}
						pos = start + body.GetIndex();
						switch (((Token)tokens.get(pos++)).getType())
						{
						// A 404 must be followed by 400, which closes the block without an else
						// branch.
						case 404:
							if (((Token)tokens.get(pos++)).getType() != 400)
							{
								pos--;
								throw FormulaParserException.create(ReportErrorCode.fif, true, (Token)tokens.get(pos), new object[]
								{
									"if"
								});
							}
							more = false;
							break;
						case 402:
						{
							// A type 59 token after the 402 is skipped through FindExpressionEnd
							// before the else list, as after the 401.
							if (((Token)tokens.get(pos)).getType() == 59)
							{
								pos = FindExpressionEnd(pos, resolver);
							}
							more = false;
							elseSlot = ParserRules.ListRule.Parse(pos, resolver);
							if (elseSlot == null)
							{
								throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(pos), new object[0]);
							}
							pos += elseSlot.GetIndex();
							Token endToken = (Token)tokens.get(pos++);
							if (endToken.getType() != 404)
							{
								throw FormulaParserException.create(ReportErrorCode.fif, true, endToken, new object[]
								{
									"end"
								});
							}
							// token now holds this closing 400, so a null body below gets its
							// placeholder at this position instead of the leading token's.
							token = (Token)tokens.get(pos++);
							if (token.getType() != 400)
							{
								throw FormulaParserException.create(ReportErrorCode.fif, true, token, new object[]
								{
									"if"
								});
							}
							break;
						}
						case 403:
							more = true;
							break;
						default:
							pos--;
							throw FormulaParserException.create(ReportErrorCode.fif, true, (Token)tokens.get(pos), new object[]
							{
								"end if",
								"else",
								"elseif"
							});
						}
					}
					else
					{
						body = ParserRules.IdentifierRule.Parse(next, resolver);
						// A zero-length inline branch is rejected like a missing one.
						if (body == null || body.GetIndex() == 0)
						{
							throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(next), new object[0]);
						}
						pos = next + body.GetIndex();
						int type = ((Token)tokens.get(pos)).getType();
						if (type == 402)
						{
							pos++;
							elseSlot = ParserRules.IdentifierRule.Parse(pos, resolver);
							if (elseSlot == null || elseSlot.GetIndex() == 0)
							{
								throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(pos), new object[0]);
							}
							pos += elseSlot.GetIndex();
						}
						else if (type == 403)
						{
							pos++;
							more = true;
						}
						else
						{
							// Without 402 or 403, the inline form ends after its body and needs no
							// closing tokens.
							more = false;
						}
					}
					// The first condition enters MultiIf mode only when 403 follows it, and later
					// ones stay there because conditions is no longer null. The node and both
					// lists are created once and then reused.
					if (more || conditions != null)
					{
						if (node == null || conditions == null || results == null)
						{
							node = new ConditionalNode(ConditionalNode.ConditionalKind.MultiIf);
							conditions = new java.util.ArrayList();
							results = new java.util.ArrayList();
						}
						conditions.add(condition.GetEvaluable());
						if (body.GetEvaluable() != null)
						{
							results.add(body.GetEvaluable());
						}
						else
						{
							// A null body is replaced by a constant of kind 2400, which keeps
							// conditions and results the same length.
							results.add(new ConstantNode(2400, token.getPosition()));
						}
						if (elseSlot != null)
						{
							more = false;
							if (elseSlot.GetEvaluable() != null)
							{
								node.SetDefaultValue(elseSlot.GetEvaluable());
							}
							else
							{
								node.SetDefaultValue(new ConstantNode(2400, token.getPosition()));
							}
						}
					}
					else
					{
						node = new ConditionalNode(ConditionalNode.ConditionalKind.If);
						node.SetCondition(condition.GetEvaluable());
						if (body.GetEvaluable() != null)
						{
							node.SetTrueValue(body.GetEvaluable());
						}
						else
						{
							node.SetTrueValue(new ConstantNode(2400, token.getPosition()));
						}
						if (elseSlot != null)
						{
							// In the If form the else evaluable is passed on even when null,
							// unlike the MultiIf default.
							node.SetFalseValue(elseSlot.GetEvaluable());
						}
					}
				}
				while (more);
				// The lists become arrays only after the loop, when no further condition can be
				// added.
				if (conditions != null && results != null)
				{
					node.SetCaseResults((Evaluable[])results.toArray(new Evaluable[results.size()]));
					node.SetCaseValues((Evaluable[])conditions.toArray(new Evaluable[conditions.size()]));
				}
				ConditionalNode positioned = node;
				SourceSpan.InitializeStatics();
				positioned.setPosition(new SourceSpan((Token)tokens.get(index), (Token)tokens.get(pos - 1)));
				return new EvaluableSlot(pos - index, node);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IfRule()
		{
		}

		[HideFromJava]
		static IfRule()
		{
			ParseRule.EnsureInitialized();
		}
	}
}
