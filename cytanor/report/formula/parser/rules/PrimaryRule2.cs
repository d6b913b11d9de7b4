/*
 * Parses the innermost operand of an expression. Boolean, numeric and type-264 tokens are handled
 * directly. Otherwise RuleRegistry.ForRule, IfRule, LiteralRule, CallRule and ReferenceRule are
 * tried in that order, and the first non-null slot is returned. If none of them matches, it throws
 * a FormulaParserException tied to the token.
 */
using IKVM.Attributes;
using cytanor.report;
using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.parser;
using cytanor.report.i18n;
using java.lang;

namespace cytanor.report.formula.parser.rules
{
	[SourceFile("SourceFile")]
	public class PrimaryRule2 : ParseRule
	{
		/// <summary>
		/// The static constructor sets this once, after EnsureInitialized. Every type-264 token
		/// uses it as the function to build.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static FormulaNodeBuilder.FunctionReference TokenFunction;

		public static void InitializeStatics()
		{
		}

		[LineNumberTable(24)]
		public PrimaryRule2()
		{
		}

		[ThrowsAttribute(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[]
		{
			159, 134, 98, 115, 159, 29, 137, 255, 5, 69,
			104, 127, 16, 109, 127, 1, 99, 175, 163, 111,
			101, 164, 111, 101, 164, 111, 101, 164, 111, 101,
			196, 111, 101, 196
		})]
		public override EvaluableSlot Parse(int num, IdentifierResolver resolver)
		{
			Token token = (Token)resolver.GetTokens().get(num);
			int type = token.getType();
			if (type == 260)
			{
				ConstantNode.InitializeStatics();
				return new EvaluableSlot(1, new ConstantNode(Boolean.valueOf(token.GetText()), 8, token.getPosition()));
			}
			if (type == 261)
			{
				return ParseNumber(token);
			}
			// A type-264 token becomes a function node with one argument, a constant of kind 11
			// holding the token text. The resolver's profile must then accept the node. A
			// ReportException from building or validating it is rethrown as a parser error tied to
			// the token.
			if (type == 264)
			{
				FormulaNodeBuilder fieldsResolver;
				Evaluable evaluable;
				try
				{
					fieldsResolver = resolver.GetFunctionFactory();
					FormulaNodeBuilder.FunctionReference expression = TokenFunction;
					ConstantNode.InitializeStatics();
					Evaluable[] availables = new Evaluable[1] { new ConstantNode(token.GetText(), 11, token.getPosition()) };
					evaluable = fieldsResolver.CreateFunctionNode(expression, availables, token);
					resolver.GetProfile().Validate(evaluable);
					return new EvaluableSlot(1, evaluable);
				}
				catch (ReportException ex)
				{
					throw FormulaParserException.create(ex, token);
				}
			}
			// Type 1000 yields null without trying the sub-rules or throwing.
			if (type == 1000)
			{
				return null;
			}

			// The first rule that matches wins. Reordering these calls changes which rule claims a
			// token sequence that more than one of them accepts.
			EvaluableSlot result2;
			if ((result2 = RuleRegistry.ForRule.Parse(num, resolver)) != null)
			{
				return result2;
			}
			if ((result2 = RuleRegistry.IfRule.Parse(num, resolver)) != null)
			{
				return result2;
			}
			if ((result2 = RuleRegistry.LiteralRule.Parse(num, resolver)) != null)
			{
				return result2;
			}
			if ((result2 = RuleRegistry.CallRule.Parse(num, resolver)) != null)
			{
				return result2;
			}
			if ((result2 = RuleRegistry.ReferenceRule.Parse(num, resolver)) != null)
			{
				return result2;
			}

			throw FormulaParserException.create(ReportErrorCode.fib, true, token);
		}

		[LineNumberTable(26)]
		static PrimaryRule2()
		{
			ParseRule.EnsureInitialized();
			TokenFunction = new FormulaNodeBuilder.FunctionReference(1105);
		}
	}
}
