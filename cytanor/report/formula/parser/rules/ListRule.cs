/*
 * Parses a type 300 token as a FieldNode and reports it to the profile through
 * VisitFieldReference. It then folds any following ParserRules.IndexRule suffixes onto it as
 * BinaryOperation nodes with code 134, with the index first and the accumulated value second. Any
 * other token yields null.
 */
#region

using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using java.lang;
using java.util;

#endregion

namespace cytanor.report.formula.parser.rules
{
	public class ListRule : ParseRule
	{
		public static void InitListHook()
		{
		}

		public ListRule()
		{
		}

		public override EvaluableSlot Parse(int index, IdentifierResolver resolver)
		{
			List tokens = resolver.GetTokens();
			Token token = (Token)tokens.get(index);
			if (token.getType() == 300)
			{
				FieldNode field = new FieldNode(token.GetText(), token.getPosition());
				// The field is reported before any suffix is parsed, so the profile sees the bare
				// FieldNode rather than the indexed result.
				resolver.GetProfile().VisitFieldReference(field);
				EvaluableSlot slot = new EvaluableSlot(1, field);
				int position = index + 1;
				EvaluableSlot next;
				while ((next = ParserRules.IndexRule.Parse(position, resolver)) != null)
				{
					position += next.GetIndex();
					BinaryOperation.InitializeStatics();
					int operatorCode = 134;
					Evaluable indexValue = next.GetEvaluable();
					Evaluable target = slot.GetEvaluable();
					SourceSpan.InitializeStatics();
					Evaluable operation = new BinaryOperation(operatorCode, indexValue, target, new SourceSpan((Token)tokens.get(index), (Token)tokens.get(position - 1)));
					slot.Update(position - index, operation);
				}
				return slot;
			}
			return null;
		}

		static ListRule()
		{
			ParseRule.EnsureInitialized();
		}
	}
}
