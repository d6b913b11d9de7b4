/*
 * Parses a type-263 token as a constant of kind 11 that holds the token text. Each following match
 * of RuleRegistry.IndexRule is then folded into a left-nested BinaryOperation of kind 134. It
 * returns null when the first token is not type 263.
 */
using IKVM.Attributes;
using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using java.lang;
using java.util;

namespace cytanor.report.formula.parser.rules
{
	[SourceFile("SourceFile")]
	public class PostfixChainRule : ParseRule
	{
		public static void InitializeStatics()
		{
		}

		[LineNumberTable(21)]
		public PostfixChainRule()
		{
		}

		[ThrowsAttribute(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[]
		{
			159, 135, 66, 104, 110, 113, 127, 1, 99, 133,
			117, 107, 127, 36, 108, 102, 131
		})]
		public override EvaluableSlot Parse(int num, IdentifierResolver resolver)
		{
			List list = resolver.GetTokens();
			Token token = (Token)list.get(num);
			if (token.getType() == 263)
			{
				int num2 = 1;
				ConstantNode.InitializeStatics();
				EvaluableSlot i = new EvaluableSlot(num2, new ConstantNode(token.GetText(), 11, token.getPosition()));
				int num3 = num + 1;
				EvaluableSlot j;
				// Each pass wraps the previous result, with the index expression as the first
				// operand and the previous result as the second, and widens the span and token
				// count. For example, two three-token suffixes move num3 from num+1 to num+7, for
				// a count of 7. The loop ends at the first position where IndexRule returns null.
				while ((j = ParserRules.IndexRule.Parse(num3, resolver)) != null)
				{
					num3 += j.GetIndex();
					BinaryOperation.InitializeStatics();
					int ofType = 134;
					Evaluable operand = j.GetEvaluable();
					Evaluable operand2 = i.GetEvaluable();
					SourceSpan.InitializeStatics();
					BinaryOperation node = new BinaryOperation(ofType, operand, operand2, new SourceSpan((Token)list.get(num), (Token)list.get(num3 - 1)));
					i.Update(num3 - num, node);
				}
				return i;
			}
			return null;
		}

		[HideFromJava]
		static PostfixChainRule() => ParseRule.EnsureInitialized();
	}
}
