/*
 * Parses a parameter declaration list into a VariableDeclarations node: a 350 token, an opening
 * 40, then parameters separated by 44 up to a closing 41, each read by the injected parameter
 * rule. With basicSyntax set, a 301 token may come before the 40, and each parameter may carry a
 * default value introduced by 61. Also with basicSyntax, a trailing 604 followed by a type token
 * from 610 to 616 sets the buffer size. The returned slot counts every token consumed from the 350
 * token onward.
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
	public class FunctionCallRule : ParseRule
	{
		private readonly ParseRule parameterRule;

		private readonly bool basicSyntax;

		public FunctionCallRule(ParseRule parameterRule, bool flag)
		{
			this.parameterRule = parameterRule;
			basicSyntax = flag;
		}

		/// <summary>
		/// Wraps a parameter that has just been parsed in a FormulaAssignment when the token right
		/// after it is 61. The value is read with ParserRules.AssignmentRule. The count includes
		/// the 61 token, so a one-token parameter with a one-token value reports 3. The parameter's
		/// evaluable must be an IAstNode2, or the cast throws InvalidCastException.
		/// </summary>
		private EvaluableSlot ParseDefaultAssignment(EvaluableSlot slot, int pos, IdentifierResolver resolver)
		{
			List list = resolver.GetTokens();
			if (((Token)list.get(pos)).getType() == 61)
			{
				pos++;
				EvaluableSlot valueSlot = ParserRules.AssignmentRule.Parse(pos, resolver);
				if (valueSlot == null)
				{
					throw FormulaParserException.create(ReportErrorCode.fii, true, (Token)list.get(pos), new object[0]);
				}
				// After the increment, pos - slot.GetIndex() - 1 points back to the parameter's
				// first token.
				SourceSpan span = new SourceSpan((Token)list.get(pos - slot.GetIndex() - 1), (Token)list.get(pos + valueSlot.GetIndex()));
				FormulaAssignment evaluable = new FormulaAssignment((IAstNode2)slot.GetEvaluable(), valueSlot.GetEvaluable(), span);
				return new EvaluableSlot(slot.GetIndex() + valueSlot.GetIndex() + 1, evaluable);
			}
			return slot;
		}

		public override EvaluableSlot Parse(int start, IdentifierResolver resolver)
		{
			List list = resolver.GetTokens();
			int pos = start;
			Token token = (Token)list.get(pos++);
			// Returns null instead of throwing, so that other rules can be tried at this position.
			if (token.getType() != 350)
			{
				return null;
			}
			Token token2 = (Token)list.get(pos++);
			if (basicSyntax && token2.getType() != 40)
			{
				if (token2.getType() != 301)
				{
					throw FormulaParserException.create(ReportErrorCode.fia, false, token2, new object[]
					{
						resolver.GetEnvironment().GetFormulaText()
					});
				}
				token2 = (Token)list.get(pos++);
			}
			if (token2.getType() != 40)
			{
				throw FormulaParserException.create(ReportErrorCode.fia, false, token2, new object[]
				{
					resolver.GetListener().GetTokenName(40)
				});
			}
			// An empty list, 40 followed directly by 41, skips the block below, so Declare is
			// never called.
			VariableDeclarations declarations = new VariableDeclarations(null);
			bool optional = false;
			Token token3 = (Token)list.get(pos);
			if (token3.getType() != 41)
			{
				if (token3.getType() == 351)
				{
					optional = true;
					token3 = (Token)list.get(++pos);
				}
				EvaluableSlot slot = parameterRule.Parse(pos, resolver);
				if (slot == null)
				{
					throw FormulaParserException.create(ReportErrorCode.fib, true, token3, new object[0]);
				}
				if (basicSyntax)
				{
					slot = ParseDefaultAssignment(slot, pos + slot.GetIndex(), resolver);
				}
				pos += slot.GetIndex();
				declarations.Declare(slot.GetEvaluable(), optional);
				Token token4 = (Token)list.get(pos);
				while (token4.getType() != 41)
				{
					if (token4.getType() != 44)
					{
						throw FormulaParserException.create(ReportErrorCode.fia, false, token4, new object[]
						{
							resolver.GetListener().GetTokenName(44)
						});
					}
					Token token5 = (Token)list.get(++pos);
					// Once a parameter is marked optional with 351, the flag stays set. Every
					// later parameter must then also carry 351, or fif is thrown.
					if (token5.getType() == 351)
					{
						token5 = (Token)list.get(++pos);
						optional = true;
					}
					else if (optional)
					{
						throw FormulaParserException.create(ReportErrorCode.fif, true, token5, new object[]
						{
							"optional"
						});
					}
					EvaluableSlot slot2 = parameterRule.Parse(pos, resolver);
					if (slot2 == null)
					{
						throw FormulaParserException.create(ReportErrorCode.fib, true, token5, new object[0]);
					}
					if (basicSyntax)
					{
						slot2 = ParseDefaultAssignment(slot2, pos + slot2.GetIndex(), resolver);
					}
					pos += slot2.GetIndex();
					declarations.Declare(slot2.GetEvaluable(), optional);
					token4 = (Token)list.get(pos);
				}
			}
			// Steps past the closing 41 token.
			pos++;
			if (basicSyntax)
			{
				Token token6 = (Token)list.get(pos);
				if (token6.getType() == 604)
				{
					Token token7 = (Token)list.get(++pos);
					// After 604, only the type tokens 610 to 616 are accepted; any other token
					// raises fij.
					switch (token7.getType())
					{
					default:
						throw FormulaParserException.create(ReportErrorCode.fij, true, token7, new object[0]);
					case 610:
					case 611:
					case 612:
					case 613:
					case 614:
					case 615:
					case 616:
						declarations.SetBufferSize(resolver.MapTypeCode(token7.getType()));
						pos++;
						break;
					}
				}
			}
			declarations.setPosition(new SourceSpan((Token)list.get(start), (Token)list.get(pos)));
			// For the tokens 350 40 41 with no type clause, pos ends at start + 3 and the slot
			// reports 3.
			return new EvaluableSlot(pos - start, declarations);
		}
	}
}
