/*
 * Parses a select construct into a ConditionalNode of kind Select. After the opening type-410
 * token it reads a subject, any number of case clauses led by type-411 tokens, and an optional
 * default clause led by a type-412 token. Values and results come from RuleRegistry.ArrayRule, or
 * from ParenthesizedRule when a value begins with a type-713 token. Each clause is gathered on its
 * own, then all are flattened into two parallel arrays on the node, and the subject's slot is
 * returned carrying the node and the total token count.
 */
using IKVM.Attributes;
using java.util;


using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using cytanor.report.i18n;

namespace cytanor.report.formula.parser.rules
{
	[JavaFlags(32)]
	public class SelectCaseRule : ParseRule
	{
		static SelectCaseRule()
		{
			ParseRule.EnsureInitialized();
		}

		public static void InitSelectCase()
		{
		}

		[LineNumberTable(23)]
		public SelectCaseRule()
		{
		}

		/// <summary>
		/// No closing token is consumed: the construct ends at the first token that continues
		/// neither a case nor the default clause, and the span closes at the token before it.
		/// </summary>
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[]
		{
			159, 135, 130, 104, 131, 110, 104, 140, 133, 109,
			164, 168, 136, 132, 111, 101, 223, 5, 108, 112,
			146, 167, 136, 99, 122, 146, 144, 101, 191, 6,
			109, 112, 135, 112, 143, 103, 122, 146, 144, 101,
			159, 6, 109, 112, 135, 213, 108, 223, 22, 103,
			112, 101, 223, 6, 173, 107, 144, 112, 166, 157,
			103, 119, 223, 22, 103, 112, 101, 159, 6, 109,
			111, 196, 142, 223, 14, 207, 106, 106, 114, 113,
			113, 127, 2, 107, 107, 227, 58, 236, 72, 127,
			1, 127, 1, 159, 14, 110, 132
		})]
		public override EvaluableSlot Parse(int i, IdentifierResolver resolver)
		{
			List tokens = resolver.GetTokens();
			int pos = i;
			Token token = (Token)tokens.get(pos);
			int type = token.getType();
			if (type == 410)
			{
				pos++;
				ConditionalNode node = new ConditionalNode(ConditionalNode.ConditionalKind.Select);
				// caseCount counts values across all clauses, not clauses, and only sizes the
				// flattened lists.
				int caseCount = 0;
				// caseValueLists[k] holds the values of clause k and caseResults[k] its result;
				// both grow together once each clause is complete.
				ArrayList caseValueLists = new ArrayList();
				ArrayList caseResults = new ArrayList();
				bool hasDefault = false;
				EvaluableSlot subject = RuleRegistry.ArrayRule.Parse(pos, resolver);
				if (subject == null)
				{
					throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(pos), new object[0]);
				}
				int current = pos + subject.GetIndex();
				Token next = (Token)tokens.get(current);
				while (next.getType() == 411)
				{
					current++;
					ArrayList values = new ArrayList();
					EvaluableSlot value;
					if (((Token)tokens.get(current)).getType() == 713)
					{
						value = RuleRegistry.ParenthesizedRule.Parse(current, resolver);
					}
					else
					{
						value = RuleRegistry.ArrayRule.Parse(current, resolver);
					}
					if (value == null)
					{
						throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(current), new object[0]);
					}
					current += value.GetIndex();
					values.add(value.GetEvaluable());
					caseCount++;
					Token separator;
					// Further values in the same clause follow type-44 separators; a missing value
					// after a separator is reported with code fic rather than fib.
					for (separator = (Token)tokens.get(current); separator.getType() == 44; separator = (Token)tokens.get(current))
					{
						current++;
						EvaluableSlot moreValue;
						if (((Token)tokens.get(current)).getType() == 713)
						{
							moreValue = RuleRegistry.ParenthesizedRule.Parse(current, resolver);
						}
						else
						{
							moreValue = RuleRegistry.ArrayRule.Parse(current, resolver);
						}
						if (moreValue == null)
						{
							throw FormulaParserException.create(ReportErrorCode.fic, true, (Token)tokens.get(current), new object[0]);
						}
						current += moreValue.GetIndex();
						values.add(moreValue.GetEvaluable());
						caseCount++;
					}
					// A clause's values must be followed by a type-58 token, whose display name
					// for the error comes from the listener.
					if (separator.getType() != 58)
					{
						throw FormulaParserException.create(ReportErrorCode.fia, false, (Token)tokens.get(current), new object[]
						{
							resolver.GetListener().GetTokenName(58)
						});
					}
					current++;
					EvaluableSlot result = RuleRegistry.ArrayRule.Parse(current, resolver);
					if (result == null)
					{
						throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(current), new object[0]);
					}
					current += result.GetIndex();
					caseValueLists.add(values);
					caseResults.add(result.GetEvaluable());
					next = (Token)tokens.get(current);
				}
				// Only one default clause is read; it must follow all case clauses because the
				// case loop has already stopped.
				bool flag = ((Token)tokens.get(current)).getType() == 412;
				if (flag)
				{
					current++;
					if (((Token)tokens.get(current)).getType() != 58)
					{
						throw FormulaParserException.create(ReportErrorCode.fia, false, (Token)tokens.get(current), new object[]
						{
							resolver.GetListener().GetTokenName(58)
						});
					}
					current++;
					EvaluableSlot defaultValue = RuleRegistry.ArrayRule.Parse(current, resolver);
					if (defaultValue == null)
					{
						throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)tokens.get(current), new object[0]);
					}
					current += defaultValue.GetIndex();
					node.SetDefaultValue(defaultValue.GetEvaluable());
					hasDefault = true;
				}
				// A select with neither a case clause nor a default fails with a message naming
				// 'case'.
				if (caseValueLists.size() == 0 && !hasDefault)
				{
					throw FormulaParserException.create(ReportErrorCode.fif, true, (Token)tokens.get(current), new object[]
					{
						"case"
					});
				}
				node.SetCondition(subject.GetEvaluable());
				ArrayList allValues = new ArrayList(caseCount);
				ArrayList allResults = new ArrayList(caseCount);
				// Flattening pairs each value with its clause's result: clauses 1, 2 : x and 3 : y
				// give values [1, 2, 3] and results [x, x, y], so index k of both arrays belongs
				// together.
				for (int j = 0; j < caseResults.size(); j++)
				{
					Evaluable caseResult = (Evaluable)caseResults.get(j);
					ArrayList caseValues = (ArrayList)caseValueLists.get(j);
					Iterator iterator = caseValues.iterator();
					while (iterator.hasNext())
					{
						Evaluable caseValue = (Evaluable)iterator.next();
						allValues.add(caseValue);
						allResults.add(caseResult);
					}
				}
				node.SetCaseValues((Evaluable[])allValues.toArray(new Evaluable[allValues.size()]));
				node.SetCaseResults((Evaluable[])allResults.toArray(new Evaluable[allResults.size()]));
				SourceSpan.InitializeStatics();
				node.setPosition(new SourceSpan((Token)tokens.get(i), (Token)tokens.get(current - 1)));
				// The subject slot is reused as the result; current - i counts every token from
				// the opening one.
				subject.Update(current - i, node);
				return subject;
			}
			return null;
		}
	}
}
