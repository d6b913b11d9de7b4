/*
 * Parses a square-bracket array literal that starts at token i, and returns null when that token
 * is not '['. Elements are parsed with the registry's BitNotRule and separated by commas. The
 * resulting constant node is then wrapped by any index suffixes that IndexRule finds, and the slot
 * reports how many tokens were consumed in total.
 */
using System.Runtime.CompilerServices;
using cytanor.report.formula.ast;
using cytanor.report.i18n;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.formula.parser.rules
{
	[SourceFile("SourceFile")]
	public class ArrayLiteralRule : ParseRule
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeRule()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(25)]
		public ArrayLiteralRule()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[]
		{
			159, 134, 66, 104, 110, 142, 101, 227, 69, 118,
			127, 4, 148, 111, 133, 159, 5, 107, 111, 143,
			105, 144, 140, 159, 21, 101, 111, 133, 191, 5,
			112, 107, 111, 143, 127, 11, 131, 115, 180, 110,
			159, 20, 133, 111, 133, 111, 127, 1, 139, 145,
			108, 164
		})]
		public override EvaluableSlot Parse(int i, IdentifierResolver resolver)
		{
			java.util.List list = resolver.GetTokens();
			Token token = (Token)list.get(i);
			if (token.getType() == 91)
			{
				int num = i + 1;
				Evaluable evaluable;
				EvaluableSlot i2;
				// An immediate ']' gives an empty array constant in a new slot with count 2,
				// covering '[' and ']'.
				if (((Token)list.get(num)).getType() == 93)
				{
					cytanor.report.formula.ast.ConstantNode.InitializeStatics();
					evaluable = new cytanor.report.formula.ast.ConstantNode(new Evaluable[0], ((Token)list.get(num)).getPosition());
					i2 = new EvaluableSlot(2, (cytanor.report.formula.ast.ConstantNode)evaluable);
				}
				else
				{
					i2 = RuleRegistry.BitNotRule.Parse(num, resolver);
					if (i2 == null)
					{
						throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)list.get(num), new object[0]);
					}
					// Slot indexes are token counts, so adding one moves num to the token after
					// the element.
					num += i2.GetIndex();
					Token token2 = (Token)list.get(num);
					if (token2.getType() != 93)
					{
						java.util.ArrayList arrayList = new java.util.ArrayList(3);
						arrayList.add(i2.GetEvaluable());
						do
						{
							// After an element, any token other than a comma or ']' is an error.
							if (token2.getType() != 44)
							{
								throw FormulaParserException.create(ReportErrorCode.fia, false, (Token)list.get(num), new object[] { ")", "'" });
							}
							num++;
							EvaluableSlot i3 = RuleRegistry.BitNotRule.Parse(num, resolver);
							if (i3 == null)
							{
								throw FormulaParserException.create(ReportErrorCode.fib, true, (Token)list.get(num), new object[0]);
							}
							arrayList.add(i3.GetEvaluable());
							num += i3.GetIndex();
							token2 = (Token)list.get(num);
						}
						while (token2.getType() != 93);
						cytanor.report.formula.ast.ConstantNode.InitializeStatics();
						evaluable = new cytanor.report.formula.ast.ConstantNode((Evaluable[])arrayList.toArray(new Evaluable[arrayList.size()]), token.getPosition());
					}
					else
					{
						// A single element skips the list but still becomes a one-element array.
						Evaluable[] array = new Evaluable[] { i2.GetEvaluable() };
						cytanor.report.formula.ast.ConstantNode.InitializeStatics();
						evaluable = new cytanor.report.formula.ast.ConstantNode(array, token.getPosition());
					}
				}
				if (evaluable is cytanor.report.formula.ast.IAstNode)
				{
					cytanor.report.formula.ast.IAstNode e = (cytanor.report.formula.ast.IAstNode)evaluable;
					cytanor.report.formula.SourceSpan.InitializeStatics();
					// The node's span is widened to run from '[' to ']'.
					e.setPosition(new cytanor.report.formula.SourceSpan((Token)list.get(i), (Token)list.get(num)));
				}
				// Moves past ']'. For example, "[1,2]" at i=0 with one-token elements ends on ']'
				// at 4, so num becomes 5 and the slot reports 5 tokens.
				num++;
				for (EvaluableSlot i3 = RuleRegistry.IndexRule.Parse(num, resolver); i3 != null; i3 = RuleRegistry.IndexRule.Parse(num, resolver))
				{
					Token token3 = (Token)list.get(num);
					BinaryOperation.InitializeStatics();
					// Each index suffix wraps the previous result, with the index as the first
					// operand, so "[..][a][b]" nests the second index around the first.
					evaluable = new BinaryOperation(134, i3.GetEvaluable(), evaluable, token3.getPosition());
					num += i3.GetIndex();
				}
				// The returned slot is the first element's slot (or the empty-array slot), updated
				// with the total count and the final expression.
				i2.Update(num - i, evaluable);
				return i2;
			}
			return null;
		}

		[HideFromJava]
		static ArrayLiteralRule()
		{
			ParseRule.EnsureInitialized();
		}
	}
}
