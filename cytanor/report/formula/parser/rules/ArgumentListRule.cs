/*
 * Parses a group that opens with a type 40 token, holds items separated by type 59 or 58 tokens,
 * and closes with type 41, followed by any index suffixes. It returns null when the first token is
 * not type 40, so the caller can try another rule. Once that token matches, any later misfit
 * throws a FormulaParserException. The first item's slot is reused and updated to cover the whole
 * group.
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
	public class ArgumentListRule : ParseRule
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitArgumentList()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override EvaluableSlot Parse(int index, IdentifierResolver resolver)
		{
			java.util.List tokens = resolver.GetTokens();
			if (((Token)tokens.get(index)).getType() == 40)
			{
				int start = index + 1;
				if (((Token)tokens.get(start)).getType() == 41)
				{
					// An empty pair yields a constant of kind 2500 spanning two tokens, placed at
					// the closing token's position.
					return new EvaluableSlot(2, new ConstantNode(2500, ((Token)tokens.get(start)).getPosition()));
				}
				EvaluableSlot slot = RuleRegistry.ArrayRule.Parse(start, resolver);
				if (slot != null)
				{
					int pos = start + slot.GetIndex();
					object expression = null;
					EvaluableSlot itemSlot = slot;
					// Runs of separators are skipped without adding items, and a separator just
					// before the type 41 token is accepted.
					while (((Token)tokens.get(pos)).getType() == 59 || ((Token)tokens.get(pos)).getType() == 58)
					{
						pos++;
						int type = ((Token)tokens.get(pos)).getType();
						if (type != 41 && type != 59 && type != 58)
						{
							itemSlot = RuleRegistry.ArrayRule.Parse(pos, resolver);
							if (itemSlot == null)
							{
								break;
							}
							// A single item stays a plain evaluable. The sequence is created only
							// when a second item appears, and it receives the first item before
							// that one.
							if (expression == null)
							{
								expression = new EvaluableSequence();
								((EvaluableSequence)expression).Add(slot.GetEvaluable());
							}
							((EvaluableSequence)expression).Add(itemSlot.GetEvaluable());
							pos += itemSlot.GetIndex();
						}
					}
					if (expression == null)
					{
						expression = slot.GetEvaluable();
					}
					Token token;
					if (((Token)tokens.get(pos)).getType() != 41)
					{
						// itemSlot starts as the first slot, so it is null only when a later item
						// failed to parse. That case reports ")", while any other stray token
						// reports ";".
						if (itemSlot == null)
						{
							throw FormulaParserException.create(ReportErrorCode.fia, false, (Token)tokens.get(pos), new object[]
							{
								")"
							});
						}
						throw FormulaParserException.create(ReportErrorCode.fia, false, (Token)tokens.get(pos), new object[]
						{
							";"
						});
					}
					pos++;
					EvaluableSlot indexSlot = RuleRegistry.IndexRule.Parse(pos, resolver);
					// Each index suffix wraps the current expression as operation 134 with the
					// index first, so a second suffix nests the first one inside it.
					while (indexSlot != null)
					{
						token = (Token)tokens.get(pos);
						BinaryOperation.InitializeStatics();
						int type = 134;
						Evaluable indexExpression = indexSlot.GetEvaluable();
						Evaluable operand = (Evaluable)expression;
						SourceSpan position = token.getPosition();
						expression = new BinaryOperation(type, indexExpression, operand, position);
						pos += indexSlot.GetIndex();
						indexSlot = RuleRegistry.IndexRule.Parse(pos, resolver);
					}
					// For example, one-token items a and b at index 0 put the closing token at 4,
					// so pos becomes 5; a three-token suffix then moves pos to 8, and the slot
					// covers 8 tokens.
					slot.Update(pos - index, (Evaluable)expression);
					if (expression is IAstNode node)
					{
						IAstNode positioned = node;
						SourceSpan.InitializeStatics();
						positioned.setPosition(new SourceSpan((Token)tokens.get(index), (Token)tokens.get(pos - 1)));
					}
					return slot;
				}
				throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(start), new object[0]);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ArgumentListRule()
		{
		}

		[HideFromJava]
		static ArgumentListRule()
		{
			ParseRule.EnsureInitialized();
		}
	}
}
