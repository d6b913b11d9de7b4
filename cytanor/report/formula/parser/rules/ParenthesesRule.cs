/*
 * Parses a single ParserRules.AssignmentRule expression between a type 40 token and a type 41
 * token, followed by any ParserRules.IndexRule suffixes. It returns null when the first token is
 * not type 40 and a constant of kind 2500 for an empty pair. It throws when the expression or the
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
	public class ParenthesesRule : ParseRule
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitParentheses()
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
					return new EvaluableSlot(2, new ConstantNode(2500, ((Token)tokens.get(start)).getPosition()));
				}
				EvaluableSlot slot = ParserRules.AssignmentRule.Parse(start, resolver);
				if (slot != null)
				{
					int pos = start + slot.GetIndex();
					object expression = slot.GetEvaluable();
					Token token = (Token)tokens.get(pos);
					if (token.getType() != 41)
					{
						throw FormulaParserException.create(ReportErrorCode.fia, false, (Token)tokens.get(pos), new object[]
						{
							")"
						});
					}
					pos++;
					// The inner node's span is widened to include both enclosing tokens before any
					// index is applied.
					if (expression != null && expression is IAstNode)
					{
						IAstNode node = (IAstNode)expression;
						SourceSpan.InitializeStatics();
						node.setPosition(new SourceSpan((Token)tokens.get(index), (Token)tokens.get(pos - 1)));
					}
					EvaluableSlot indexSlot = ParserRules.IndexRule.Parse(pos, resolver);
					// Each index wraps the expression as operation 134. Its span runs from the
					// opening token only to the suffix's first token, not to its end.
					while (indexSlot != null)
					{
						Token indexToken = (Token)tokens.get(pos);
						BinaryOperation.InitializeStatics();
						int type = 134;
						Evaluable indexExpression = indexSlot.GetEvaluable();
						Evaluable operand = (Evaluable)expression;
						SourceSpan.InitializeStatics();
						expression = new BinaryOperation(type, indexExpression, operand, new SourceSpan((Token)tokens.get(index), indexToken));
						pos += indexSlot.GetIndex();
						indexSlot = ParserRules.IndexRule.Parse(pos, resolver);
					}
					// The slot from AssignmentRule is reused, with its length set to cover the
					// group and every suffix.
					slot.Update(pos - index, (Evaluable)expression);
					return slot;
				}
				throw FormulaParserException.create(ReportErrorCode.fii, true, (Token)tokens.get(start), new object[0]);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ParenthesesRule()
		{
		}

		[HideFromJava]
		static ParenthesesRule()
		{
			ParseRule.EnsureInitialized();
		}
	}
}
