/*
 * Parses a basic-syntax declaration that starts at a token index. It returns a slot holding the
 * number of tokens consumed and the reference node built by resolver.CreateReference. A
 * declaration needs a scope token 600 to 603 first (otherwise the method returns null), while a
 * parameter takes none. Then come identifier 301, an optional 40 41 pair, 604, a type token 610 to
 * 616 and an optional 620.
 */
using cytanor.report.formula.ast;
using cytanor.report.i18n;

namespace cytanor.report.formula.parser.rules
{
	/// <summary>
	/// The basic syntax's declaration: "Dim|Local|Global|Shared name[()] As Type [Range]", or, as
	/// a function parameter (parameter true), "name[()] As Type [Range]" without a scope keyword.
	/// "()" declares an array, "Range" a range variable.
	/// </summary>
	public class IdentifierCallRule : ParseRule
	{
		private readonly bool parameter;

		public IdentifierCallRule(bool parameter)
		{
			this.parameter = parameter;
		}

		public override EvaluableSlot Parse(int start, IdentifierResolver resolver)
		{
			java.util.List tokens = resolver.GetTokens();
			int pos = start;
			Token token = (Token)tokens.get(pos);
			int scope = 0;
			if (!parameter)
			{
				switch (token.getType())
				{
				case 600:
				case 601:
				case 602:
				case 603:
					scope = token.getType();
					token = (Token)tokens.get(++pos);
					break;
				default:
					return null;
				}
			}
			// In parameter mode a missing identifier yields null instead of an error.
			if (token.getType() != 301)
			{
				if (parameter)
				{
					return null;
				}
				throw FormulaParserException.create(ReportErrorCode.fig, true, token, new object[0]);
			}
			Token name = token;
			pos++;
			bool array = false;
			// A lone 40 not followed by 41 is left unconsumed and then fails the 604 check.
			if (((Token)tokens.get(pos)).getType() == 40 && ((Token)tokens.get(pos + 1)).getType() == 41)
			{
				array = true;
				pos += 2;
			}
			if (((Token)tokens.get(pos)).getType() != 604)
			{
				throw FormulaParserException.create(ReportErrorCode.fia, false, (Token)tokens.get(pos), new object[] { resolver.GetListener().GetTokenName(604) });
			}
			Token type = (Token)tokens.get(++pos);
			if (type.getType() < 610 || type.getType() > 616)
			{
				throw FormulaParserException.create(ReportErrorCode.fij, true, type, new object[0]);
			}
			pos++;
			bool range = false;
			if (((Token)tokens.get(pos)).getType() == 620)
			{
				range = true;
				pos++;
			}
			IAstNode2 reference = resolver.CreateReference(scope, type.getType(), array, null, range, name, parameter, false);
			// For "Dim x As T", pos moves from start to start + 4, so the slot covers 4 tokens.
			return new EvaluableSlot(pos - start, reference);
		}
	}
}
