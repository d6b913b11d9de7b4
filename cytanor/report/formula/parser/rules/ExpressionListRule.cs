/*
 * Parses a run of expressions from ParserRules.ExpressionRule separated by type 58 tokens, ending
 * at type 1000 or at any other token. One expression is returned as is and several as an
 * EvaluableSequence. Constants that evaluate to null are consumed but left out. Separators are
 * stepped over through the inherited FindExpressionEnd.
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
	public class ExpressionListRule : ParseRule
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitExpressionList()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override EvaluableSlot Parse(int index, IdentifierResolver resolver)
		{
			java.util.List tokens = resolver.GetTokens();
			int pos = index;
			Token token = (Token)tokens.get(pos);
			if (token.getType() == 58)
			{
				pos = FindExpressionEnd(pos, resolver);
			}
			EvaluableSequence sequence = null;
			Evaluable first = null;
			EvaluableSlot slot;
			// If nothing parses at the current position, the loop stops and returns whatever was
			// gathered, possibly a null evaluable covering only the tokens already skipped.
			do
			{
				slot = ParserRules.ExpressionRule.Parse(pos, resolver);
				if (slot != null)
				{
					try
					{
						// Evaluating a constant uses the resolver's environment, and a
						// ReportException from it is rethrown as a parser error at the current
						// token with the same message and code.
						if (slot.GetEvaluable() is ConstantNode && slot.GetEvaluable().Evaluate(resolver.GetEnvironment()) == null)
						{
							pos += slot.GetIndex();
							token = (Token)tokens.get(pos);
							if (token.getType() != 58 && token.getType() != 1000)
							{
								throw FormulaParserException.create(ReportErrorCode.fie, true, token, new object[0]);
							}
							if (token.getType() == 58)
							{
								pos = FindExpressionEnd(pos, resolver);
								token = (Token)tokens.get(pos);
							}
							// In a do-while, continue jumps to the loop condition, so parsing
							// resumes at the new position unless it now sits on a type 1000 token.
							continue;
						}
					}
					catch (ReportException ex)
					{
						throw FormulaParserException.create(ex.getMessage(), false, (Token)tokens.get(pos), ex.getErrorCode());
					}
					pos += slot.GetIndex();
					token = (Token)tokens.get(pos);
					if (first == null)
					{
						first = slot.GetEvaluable();
					}
					else
					{
						if (sequence == null)
						{
							sequence = new EvaluableSequence();
							sequence.Add(first);
						}
						sequence.Add(slot.GetEvaluable());
					}
					// Only a sequence is given a fresh span here, because a lone expression keeps
					// its own.
					if (token.getType() != 58 && token.getType() != 1000)
					{
						if (sequence != null)
						{
							EvaluableSequence positioned = sequence;
							SourceSpan.InitializeStatics();
							positioned.setPosition(new SourceSpan((Token)tokens.get(index), (Token)tokens.get(pos - 1)));
							return new EvaluableSlot(pos - index, sequence);
						}
						return new EvaluableSlot(pos - index, first);
					}
					if (token.getType() == 58)
					{
						pos = FindExpressionEnd(pos, resolver);
						token = (Token)tokens.get(pos);
					}
				}
			}
			while (slot != null && token.getType() != 1000);
			if (sequence != null)
			{
				return new EvaluableSlot(pos - index, sequence);
			}
			return new EvaluableSlot(pos - index, first);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExpressionListRule()
		{
		}

		[HideFromJava]
		static ExpressionListRule()
		{
			ParseRule.EnsureInitialized();
		}
	}
}
