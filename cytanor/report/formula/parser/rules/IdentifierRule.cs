/*
 * Turns a type 300 token into a FieldNode named by the token text and reports it to the resolver's
 * profile. It then wraps the node in any index suffixes that follow. Any other token gives null.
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
	public class IdentifierRule : ParseRule
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitIdentifier()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override EvaluableSlot Parse(int index, IdentifierResolver resolver)
		{
			java.util.List tokens = resolver.GetTokens();
			Token token = (Token)tokens.get(index);
			if (token.getType() == 300)
			{
				FieldNode field = new FieldNode(token.GetText(), token.getPosition());
				resolver.GetProfile().VisitFieldReference(field);
				EvaluableSlot slot = new EvaluableSlot(1, field);
				int pos = index + 1;
				// Each suffix wraps the current node as operation 134 with the index first,
				// spanning from the identifier to the suffix's last token. For example, a
				// three-token suffix after an identifier at 0 gives pos 4, length 4 and span 0..3.
				while (true)
				{
					EvaluableSlot indexSlot;
					if ((indexSlot = RuleRegistry.IndexRule.Parse(pos, resolver)) == null)
					{
						break;
					}
					pos += indexSlot.GetIndex();
					BinaryOperation.InitializeStatics();
					int type = 134;
					Evaluable indexExpression = indexSlot.GetEvaluable();
					Evaluable operand = slot.GetEvaluable();
					SourceSpan.InitializeStatics();
					BinaryOperation operation = new BinaryOperation(type, indexExpression, operand, new SourceSpan((Token)tokens.get(index), (Token)tokens.get(pos - 1)));
					slot.Update(pos - index, operation);
				}
				return slot;
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IdentifierRule()
		{
		}

		[HideFromJava]
		static IdentifierRule()
		{
			ParseRule.EnsureInitialized();
		}
	}
}
