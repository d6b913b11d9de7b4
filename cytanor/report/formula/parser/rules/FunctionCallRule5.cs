using cytanor.report.formula.ast;
using cytanor.report.i18n;
using FunctionReference = cytanor.report.formula.parser.FormulaNodeBuilder.FunctionReference;

namespace cytanor.report.formula.parser.rules
{
	/// <summary>
	/// The default syntax's name rule: a built-in, user or Java function with an optional argument
	/// list in parentheses, or a declared variable; either may be followed by [index] accesses.
	/// Returns null when the token cannot start a name. (The basic syntax has FunctionCallRule3.)
	/// </summary>
	public class FunctionCallRule5 : ParseRule
	{
		public override EvaluableSlot Parse(int start, IdentifierResolver resolver)
		{
			java.util.List tokens = resolver.GetTokens();
			Token token = (Token)tokens.get(start);
			switch (token.getType())
			{
			case 301:
			case 613:
			case 614:
			case 615:
			case 621:
				break;
			default:
				return null;
			}
			int pos = start + 1;
			FunctionReference reference = resolver.GetFunctionFactory().ResolveReference(token.GetText());
			Evaluable[] args = null;
			if (reference != null && ((Token)tokens.get(pos)).getType() == 40)
			{
				pos++;
				java.util.ArrayList list = new java.util.ArrayList();
				Token next = (Token)tokens.get(pos);
				while (next.getType() != 41)
				{
					EvaluableSlot slot = RuleRegistry.BitNotRule.Parse(pos, resolver);
					if (slot == null)
					{
						throw FormulaParserException.create(ReportErrorCode.fib, true, next, new object[0]);
					}
					list.add(slot.GetEvaluable());
					pos += slot.GetIndex();
					next = (Token)tokens.get(pos);
					if (next.getType() == 44)
					{
						next = (Token)tokens.get(++pos);
					}
					else if (next.getType() != 41)
					{
						throw FormulaParserException.create(ReportErrorCode.fia, false, next, new object[] { resolver.GetListener().GetTokenName(41) });
					}
				}
				pos++;
				args = (Evaluable[])list.toArray(new Evaluable[list.size()]);
			}
			Evaluable node;
			if (reference != null)
			{
				try
				{
					node = resolver.GetFunctionFactory().CreateFunctionNode(reference, args, token);
				}
				catch (ReportException ex)
				{
					throw FormulaParserException.create(ex, token);
				}
				if (node is IAstNode)
				{
					((IAstNode)node).setPosition(new SourceSpan(token, (Token)tokens.get(pos - 1)));
				}
			}
			else
			{
				node = resolver.ResolveIdentifier(token, false);
			}
			resolver.GetProfile().Validate(node);
			// Index accesses chain left to right: a[1][2] applies [1] first.
			for (EvaluableSlot index = RuleRegistry.IndexRule.Parse(pos, resolver); index != null; index = RuleRegistry.IndexRule.Parse(pos, resolver))
			{
				Token bracket = (Token)tokens.get(pos);
				node = new BinaryOperation(134, index.GetEvaluable(), node, bracket.getPosition());
				pos += index.GetIndex();
			}
			return new EvaluableSlot(pos - start, node);
		}
	}
}
