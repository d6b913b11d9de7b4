/*
 * Builds the shared parse-rule instances once, when the type loads, and exposes the entry rule
 * through Root. The operator rules form a chain with UnitRule, a PrimaryRule2, at the bottom. Each
 * BinaryOperatorRule or UnaryOperatorRule wraps a field that was assigned before it, so a rule
 * built later sits further from the operand. Every wrapper needs its inner field already set, so
 * the assignments must stay in their present order. PrimaryRule2 reads several of these fields, so
 * the instances are shared between rules.
 */
using IKVM.Attributes;
using java.lang;

namespace cytanor.report.formula.parser.rules
{
	[SourceFile("SourceFile")]
	public abstract class RuleRegistry : Object
	{
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule PrimaryRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule IdentifierRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule ReferenceRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule ArrayRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule NotRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule UnaryMinusRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule StringRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule BooleanRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule NumberRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule ParenthesizedRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule ConditionRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule CallRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule LiteralRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule IndexRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule ListRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule ChoiceRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule IfRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule ForRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule UnitRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule PowerRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule MultiplyRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule ModuloRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule DivideRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule AddRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule ProductRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule ConcatRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule RangeRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule SumRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule TermRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule AndRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule CompareRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule EqualityRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule RelationRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule ComparisonRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule ShiftRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule BitRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule BitAndRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule BitOrRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule BitXorRule;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static ParseRule BitNotRule;

		/// <summary>
		/// Unlike the other fields, this one has no final modifier. It is assigned last, to the
		/// same instance as PrimaryRule.
		/// </summary>
		internal static ParseRule RootRule;

		/// <summary>
		/// The body is empty. Calling it forces the static constructor to run, which builds every
		/// rule.
		/// </summary>
		public static void InitializeRules()
		{
		}

		/// <summary>
		/// This returns the StatementSequenceRule held in PrimaryRule, not the top of the operator
		/// chain.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static ParseRule Root
		{
			[HideFromJava]
			get => RootRule;
		}

		[LineNumberTable(new byte[]
		{
			159, 139, 162, 139, 107, 107, 107, 107, 107, 107,
			107, 107, 107, 107, 107, 107, 107, 107, 182, 107,
			107, 107, 127, 1, 119, 119, 119, 119, 127, 11,
			127, 1, 127, 4, 127, 6, 107, 127, 1, 127,
			4, 127, 4, 127, 35, 127, 4, 122, 127, 4,
			127, 4, 127, 4, 127, 4, 191, 4
		})]
		static RuleRegistry()
		{
			// None of these rules takes another rule, except ChoiceRule. It is given NotRule, so
			// it must be built after that field is set.
			PrimaryRule = new StatementSequenceRule();
			IdentifierRule = new ArgumentListRule();
			ReferenceRule = new PostfixRule();
			ArrayRule = new LoopRule();
			NotRule = new ReferenceRule();
			UnaryMinusRule = new IndexAccessRule();
			StringRule = new IfRule2();
			BooleanRule = new LoopRule2();
			NumberRule = new ForRule();
			ParenthesizedRule = new ComparisonRule();
			ConditionRule = new SelectCaseRule();
			CallRule = new FunctionCallRule5();
			LiteralRule = new ArrayLiteralRule();
			IndexRule = new BracketIndexRule();
			ListRule = new OptionRule();
			ChoiceRule = new FunctionCallRule(NotRule, false);
			IfRule = new IdentifierRule();
			ForRule = new ChainedOperatorRule();
			// This PrimaryRule2 is the bottom of the operator chain built below. It also reads
			// ForRule, IfRule, LiteralRule, CallRule and ReferenceRule, which are already set
			// above.
			UnitRule = new PrimaryRule2();
			// InitBinaryOperatorHook is called before each BinaryOperatorRule is constructed in
			// this method. Keep that pairing when adding a level.
			BinaryOperatorRule.InitBinaryOperatorHook();
			// Each BinaryOperatorRule gets its inner rule and the token types it accepts as
			// operators at that level. Each UnaryOperatorRule gets its inner rule and a single
			// token type. For example, ProductRule wraps AddRule with three token types, and
			// ConcatRule then wraps ProductRule.
			PowerRule = new BinaryOperatorRule(UnitRule, new int[] { 94 });
			MultiplyRule = new UnaryOperatorRule(PowerRule, 45);
			ModuloRule = new UnaryOperatorRule(MultiplyRule, 36);
			DivideRule = new UnaryOperatorRule(ModuloRule, 45);
			AddRule = new UnaryOperatorRule(DivideRule, 43);
			BinaryOperatorRule.InitBinaryOperatorHook();
			ProductRule = new BinaryOperatorRule(AddRule, new int[] { 42, 47, 37 });
			BinaryOperatorRule.InitBinaryOperatorHook();
			ConcatRule = new BinaryOperatorRule(ProductRule, new int[] { 92 });
			BinaryOperatorRule.InitBinaryOperatorHook();
			RangeRule = new BinaryOperatorRule(ConcatRule, new int[] { 712 });
			BinaryOperatorRule.InitBinaryOperatorHook();
			SumRule = new BinaryOperatorRule(RangeRule, new int[] { 43, 45 });
			// TermRule takes no inner rule, so the chain from AndRule upward builds on TermRule
			// rather than on SumRule.
			TermRule = new OperatorRule();
			BinaryOperatorRule.InitBinaryOperatorHook();
			AndRule = new BinaryOperatorRule(TermRule, new int[] { 38 });
			BinaryOperatorRule.InitBinaryOperatorHook();
			CompareRule = new BinaryOperatorRule(AndRule, new int[] { 700 });
			BinaryOperatorRule.InitBinaryOperatorHook();
			EqualityRule = new BinaryOperatorRule(CompareRule, new int[] { 701 });
			BinaryOperatorRule.InitBinaryOperatorHook();
			RelationRule = new BinaryOperatorRule(EqualityRule, new int[]
				{
					61,
					709,
					60,
					710,
					62,
					711
				});
			BinaryOperatorRule.InitBinaryOperatorHook();
			ComparisonRule = new BinaryOperatorRule(RelationRule, new int[] { 714 });
			// ShiftRule is the only unary level in the upper chain, placed between ComparisonRule
			// and BitRule.
			ShiftRule = new UnaryOperatorRule(ComparisonRule, 702);
			BinaryOperatorRule.InitBinaryOperatorHook();
			BitRule = new BinaryOperatorRule(ShiftRule, new int[] { 703 });
			BinaryOperatorRule.InitBinaryOperatorHook();
			BitAndRule = new BinaryOperatorRule(BitRule, new int[] { 704 });
			BinaryOperatorRule.InitBinaryOperatorHook();
			BitOrRule = new BinaryOperatorRule(BitAndRule, new int[] { 705 });
			BinaryOperatorRule.InitBinaryOperatorHook();
			BitXorRule = new BinaryOperatorRule(BitOrRule, new int[] { 706 });
			BinaryOperatorRule.InitBinaryOperatorHook();
			// BitNotRule is the outermost rule of this chain.
			BitNotRule = new BinaryOperatorRule(BitXorRule, new int[] { 707 });
			// Root returns this StatementSequenceRule rather than BitNotRule.
			RootRule = PrimaryRule;
		}
	}
}
