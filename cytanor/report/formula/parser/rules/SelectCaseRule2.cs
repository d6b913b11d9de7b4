/*
 * Parses a Select block starting at token 410 into a ConditionalNode of kind Select with parallel
 * case-value and case-result arrays. The subject and each case value are parsed by AssignmentRule,
 * and each body by ListRule, with FindExpressionEnd applied before a body is parsed. A Case Else
 * clause (411 then 402) becomes the default value and ends the clause loop.
 */
using cytanor.report.formula.ast;
using cytanor.report.i18n;

namespace cytanor.report.formula.parser.rules
{
	/// <summary>
	/// The basic syntax's Select block: "Select Case subject", clauses "Case v1, v2" each followed
	/// by statements, an optional "Case Else" with statements, and "End Select"; built into one
	/// conditional node like the default syntax's SelectCaseRule.
	/// </summary>
	public class SelectCaseRule2 : ParseRule
	{
		public override EvaluableSlot Parse(int start, IdentifierResolver resolver)
		{
			java.util.List tokens = resolver.GetTokens();
			if (((Token)tokens.get(start)).getType() != 410)
			{
				return null;
			}
			int pos = start + 1;
			if (((Token)tokens.get(pos)).getType() != 411)
			{
				// Select must be followed directly by 411; the error names the missing "case".
				throw FormulaParserException.create(ReportErrorCode.fif, true, (Token)tokens.get(pos), new object[] { "case" });
			}
			pos++;
			EvaluableSlot subject = ParserRules.AssignmentRule.Parse(pos, resolver);
			if (subject == null)
			{
				throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(pos), new object[0]);
			}
			pos = FindExpressionEnd(pos + subject.GetIndex(), resolver);
			ConditionalNode node = new ConditionalNode(ConditionalNode.ConditionalKind.Select);
			java.util.ArrayList values = new java.util.ArrayList();
			java.util.ArrayList results = new java.util.ArrayList();
			bool hasDefault = false;
			while (((Token)tokens.get(pos)).getType() == 411)
			{
				pos++;
				if (((Token)tokens.get(pos)).getType() == 402)
				{
					EvaluableSlot defaultBody = ParserRules.ListRule.Parse(FindExpressionEnd(pos + 1, resolver), resolver);
					if (defaultBody == null)
					{
						throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(pos + 1), new object[0]);
					}
					pos = FindExpressionEnd(pos + 1, resolver) + defaultBody.GetIndex();
					node.SetDefaultValue(defaultBody.GetEvaluable());
					hasDefault = true;
					// Clauses after Case Else are not read; a 411 left there then fails the End
					// Select check.
					break;
				}
				java.util.ArrayList clauseValues = new java.util.ArrayList();
				while (true)
				{
					EvaluableSlot value = ParserRules.AssignmentRule.Parse(pos, resolver);
					if (value == null)
					{
						throw FormulaParserException.create(ReportErrorCode.fic, true, (Token)tokens.get(pos), new object[0]);
					}
					clauseValues.add(value.GetEvaluable());
					pos += value.GetIndex();
					// Values are separated by 44 tokens; the first other token ends the clause's
					// value list.
					if (((Token)tokens.get(pos)).getType() != 44)
					{
						break;
					}
					pos++;
				}
				pos = FindExpressionEnd(pos, resolver);
				EvaluableSlot body = ParserRules.ListRule.Parse(pos, resolver);
				if (body == null)
				{
					throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(pos), new object[0]);
				}
				pos += body.GetIndex();
				// Each value is paired with the clause's single body, so "Case 1, 2" with body B
				// adds values 1, 2 and results B, B.
				for (java.util.Iterator it = clauseValues.iterator(); it.hasNext();)
				{
					values.add(it.next());
					results.add(body.GetEvaluable());
				}
			}
			// A block needs at least one case value or a Case Else.
			if (values.size() == 0 && !hasDefault)
			{
				throw FormulaParserException.create(ReportErrorCode.fif, true, (Token)tokens.get(pos), new object[] { "case" });
			}
			// End Select is the two tokens 404 and 410.
			if (((Token)tokens.get(pos)).getType() != 404 || ((Token)tokens.get(pos + 1)).getType() != 410)
			{
				throw FormulaParserException.create(ReportErrorCode.fif, true, (Token)tokens.get(pos), new object[] { "end select" });
			}
			pos += 2;
			node.SetCondition(subject.GetEvaluable());
			node.SetCaseValues((Evaluable[])values.toArray(new Evaluable[values.size()]));
			node.SetCaseResults((Evaluable[])results.toArray(new Evaluable[results.size()]));
			// The span runs from the opening 410 to the 410 of End Select, which pos - 1 points at
			// after the += 2.
			node.setPosition(new SourceSpan((Token)tokens.get(start), (Token)tokens.get(pos - 1)));
			return new EvaluableSlot(pos - start, node);
		}
	}
}
