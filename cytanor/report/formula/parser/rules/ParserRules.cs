/*
 * Builds the shared parse rules once, in the static constructor, and exposes the starting rule
 * through Root. Most operator rules are chained: each UnaryOperatorRule or BinaryOperatorRule
 * receives the rule built just before it, together with the token types it accepts. There are two
 * chains. One rises from TerminalRule to AdditiveRule, and the other rises from
 * ConcatenationOperandRule to AssignmentRule. The remaining fields are single rule instances that
 * other rules read directly, such as SequenceRule using ExpressionRule.
 */
using cytanor.report;
using cytanor.report.formula.ast;
using java.lang;

namespace cytanor.report.formula.parser.rules
{
	public abstract class ParserRules
	{
		internal static readonly ParseRule PrimaryRule;

		internal static readonly ParseRule ListRule;

		internal static readonly ParseRule IdentifierRule;

		internal static readonly ParseRule ExpressionRule;

		internal static readonly ParseRule ConstantRule;

		internal static readonly ParseRule BooleanRule;

		internal static readonly ParseRule StringRule;

		internal static readonly ParseRule NumberRule;

		internal static readonly ParseRule RangeRule;

		internal static readonly ParseRule ParenthesisRule;

		internal static readonly ParseRule PostfixRule;

		internal static readonly ParseRule FieldAccessRule;

		internal static readonly ParseRule IndexRule;

		internal static readonly ParseRule CastRule;

		internal static readonly ParseRule EmptyRule;

		internal static readonly ParseRule NamedOrCallRule;

		internal static readonly ParseRule NotRule;

		internal static readonly ParseRule NegateRule;

		internal static readonly ParseRule TerminalRule;

		internal static readonly ParseRule PowerRule;

		internal static readonly ParseRule UnaryMinusRule;

		internal static readonly ParseRule UnaryPlusRule;

		internal static readonly ParseRule AdditiveOperandRule;

		internal static readonly ParseRule MultiplicativeRule;

		internal static readonly ParseRule IntegerDivisionRule;

		internal static readonly ParseRule ModuloRule;

		internal static readonly ParseRule AdditiveRule;

		internal static readonly ParseRule ConcatenationOperandRule;

		internal static readonly ParseRule ConcatenationRule;

		internal static readonly ParseRule AndRule;

		internal static readonly ParseRule OrRule;

		internal static readonly ParseRule ComparisonOperatorRule;

		internal static readonly ParseRule LikeRule;

		internal static readonly ParseRule IsRule;

		internal static readonly ParseRule InRule;

		internal static readonly ParseRule BetweenRule;

		internal static readonly ParseRule ConditionRule;

		internal static readonly ParseRule ElseRule;

		internal static readonly ParseRule AssignmentRule;

		/// <summary>
		/// Returns EntryRule, which the static constructor sets to the same FunctionCallRule2
		/// instance as PrimaryRule.
		/// </summary>
		public static ParseRule Root
		{
			get
			{
				return EntryRule;
			}
		}

		internal static readonly ParseRule EntryRule;

		/// <summary>
		/// Assignment order matters. Each chained rule is passed fields assigned on earlier lines,
		/// and a static readonly field read before its assignment is still null. Moving a line up
		/// would therefore hand a null operand rule to its wrapper.
		/// </summary>
		static ParserRules()
		{
			PrimaryRule = new FunctionCallRule2();
			ListRule = new SequenceRule();
			IdentifierRule = new ExpressionListRule();
			ExpressionRule = new ExpressionDispatchRule();
			ConstantRule = new AssignmentRule();
			BooleanRule = new IdentifierCallRule(false);
			StringRule = new FunctionCallRule4();
			NumberRule = new IfRule();
			RangeRule = new LoopRule3();
			ParenthesisRule = new ForLoopRule();
			PostfixRule = new SelectCaseRule2();
			FieldAccessRule = new FunctionCallRule3();
			IndexRule = new ParenthesizedRule();
			CastRule = new ParenthesesRule();
			EmptyRule = new OptionRule();
			// This is the only FunctionCallRule built here, and it has basicSyntax on, with
			// IdentifierCallRule(true) reading each parameter. BooleanRule holds an
			// IdentifierCallRule built with false.
			NamedOrCallRule = new FunctionCallRule(new IdentifierCallRule(true), true);
			NotRule = new ListRule();
			NegateRule = new PostfixChainRule();
			TerminalRule = new PrimaryRule();
			PowerRule = new BinaryOperatorRule(TerminalRule, new int[1] { 94 });
			// The three UnaryOperatorRule layers each accept one prefix token, 36, 45 and 43 in
			// turn, and pass anything else down to the layer beneath.
			UnaryMinusRule = new UnaryOperatorRule(PowerRule, 36);
			UnaryPlusRule = new UnaryOperatorRule(UnaryMinusRule, 45);
			AdditiveOperandRule = new UnaryOperatorRule(UnaryPlusRule, 43);
			MultiplicativeRule = new BinaryOperatorRule(AdditiveOperandRule, new int[3] { 42, 47, 37 });
			IntegerDivisionRule = new BinaryOperatorRule(MultiplicativeRule, new int[1] { 92 });
			ModuloRule = new BinaryOperatorRule(IntegerDivisionRule, new int[1] { 712 });
			AdditiveRule = new BinaryOperatorRule(ModuloRule, new int[2] { 43, 45 });
			// The second chain starts from a ComparisonRule2 instance, so ConcatenationRule and
			// every rule built after it wrap this instance.
			ConcatenationOperandRule = new ComparisonRule2();
			ConcatenationRule = new BinaryOperatorRule(ConcatenationOperandRule, new int[1] { 38 });
			AndRule = new BinaryOperatorRule(ConcatenationRule, new int[1] { 700 });
			OrRule = new BinaryOperatorRule(AndRule, new int[1] { 701 });
			// This single layer accepts six token types, so all six are handled at the same level
			// of the chain.
			ComparisonOperatorRule = new BinaryOperatorRule(OrRule, new int[6] { 61, 709, 60, 710, 62, 711 });
			LikeRule = new BinaryOperatorRule(ComparisonOperatorRule, new int[1] { 714 });
			IsRule = new UnaryOperatorRule(LikeRule, 702);
			InRule = new BinaryOperatorRule(IsRule, new int[1] { 703 });
			BetweenRule = new BinaryOperatorRule(InRule, new int[1] { 704 });
			ConditionRule = new BinaryOperatorRule(BetweenRule, new int[1] { 705 });
			ElseRule = new BinaryOperatorRule(ConditionRule, new int[1] { 706 });
			AssignmentRule = new BinaryOperatorRule(ElseRule, new int[1] { 707 });
			// EntryRule shares the PrimaryRule instance instead of building a new one.
			EntryRule = PrimaryRule;
		}
	}
}
