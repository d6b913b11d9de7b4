/*
 * Parses a whole formula body and requires that nothing follows it. When the environment has
 * formula text, the body must sit inside a header that starts with a type 350 token and must be
 * closed by a type 404 token and then a type 350 token. The header's declarations are placed first
 * in an EvaluableSequence, ahead of the body.
 */
#region

using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using cytanor.report.i18n;
using java.lang;
using java.util;

#endregion

namespace cytanor.report.formula.parser.rules
{
	public class FunctionCallRule2 : ParseRule
	{
		public static void InitFunctionCallHook()
		{
		}

		public FunctionCallRule2()
		{
		}

		public override EvaluableSlot Parse(int index, IdentifierResolver resolver)
		{
			List tokens = resolver.GetTokens();
			VariableDeclarations declarations = null;
			bool isFunction = resolver.GetEnvironment().GetFormulaText() != null;
			if (isFunction)
			{
				if (((Token)tokens.get(index)).getType() == 350)
				{
					EvaluableSlot header = ParserRules.NamedOrCallRule.Parse(index, resolver);
					declarations = (VariableDeclarations)header.GetEvaluable();
					index += header.GetIndex();
				}
				else
				{
					throw FormulaParserException.create(ReportErrorCode.TokenExpected, false, (Token)tokens.get(index), new object[] { "function" });
				}
			}
			EvaluableSlot body = ParserRules.ListRule.Parse(index, resolver);
			if (body != null)
			{
				if (declarations != null && body.GetEvaluable() != null)
				{
					EvaluableSequence sequence = new EvaluableSequence();
					sequence.Add(declarations);
					sequence.Add(body.GetEvaluable());
					// The returned length counts only the body's tokens; header and closing tokens
					// are not included.
					body = new EvaluableSlot(body.GetIndex(), sequence);
				}
				if (isFunction)
				{
					// The post-increments step past the two closing tokens. With a 3-token header
					// and a 5-token body, index is 3 and tokens 8 and 9 are checked. Index then
					// ends at 5, so the final check reads token 10.
					Token endToken = (Token)tokens.get(index++ + body.GetIndex());
					if (endToken.getType() != 404)
					{
						throw FormulaParserException.create(ReportErrorCode.TokenExpected, false, endToken, new object[] { "end" });
					}
					Token functionToken = (Token)tokens.get(index++ + body.GetIndex());
					if (functionToken.getType() != 350)
					{
						throw FormulaParserException.create(ReportErrorCode.TokenExpected, false, functionToken, new object[] { "function" });
					}
				}
				Token lastToken = (Token)tokens.get(index + body.GetIndex());
				if (lastToken.getType() != 1000)
				{
					FormulaParserException cause = FormulaParserException.create(ReportErrorCode.UnexpectedTokenAfterEnd, true, lastToken, new object[0]);
					SourceSpan.InitializeStatics();
					// The error span covers the unexpected token through the last token in the
					// list.
					throw FormulaComparer.WrapAsFormulaException(cause, new SourceSpan(lastToken, (Token)tokens.get(tokens.size() - 1)));
				}
				return body;
			}
			return body;
		}

		static FunctionCallRule2()
		{
			ParseRule.EnsureInitialized();
		}
	}
}
