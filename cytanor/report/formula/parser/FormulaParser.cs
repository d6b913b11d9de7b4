/*
 * Turns formula text or a ready token list into an evaluable tree. ParseText tokenizes with a
 * syntax-1001 tokenizer, gives the tokens to the resolver and delegates to ParseTokenList, which
 * sets a fresh tokenizer as the resolver's listener, stores the tokens again and calls
 * BuildExpression. BuildExpression runs the registry's root rule from token 0 and wraps its result
 * in a scope that spans the whole token list. It yields null when nothing usable was parsed.
 */
using System.Runtime.CompilerServices;
using cytanor.report.i18n;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.formula.parser
{
	[SourceFile("SourceFile")]
	public class FormulaParser : FormulaParserBase
	{
		[LineNumberTable(21)]
		public FormulaParser()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[Signature("(Ljava/util/List<Lcom/solrivik/report/formula/parser/Token;>;Lcom/solrivik/report/formula/parser/h;)Lcom/solrivik/report/formula/Evaluable;")]
		[LineNumberTable(new byte[]
		{
			159, 134, 66, 142, 108, 131, 232, 70, 105, 115,
			163, 127, 18, 100, 137, 109
		})]
		private Evaluable BuildExpression(java.util.List tokens, IdentifierResolver resolver)
		{
			// The root rule reads tokens through the resolver, not through the tokens argument, so
			// SetTokens must already hold this list; here the argument only supplies the span
			// below.
			EvaluableSlot slot = rules.RuleRegistry.RootRule.Parse(0, resolver);
			if (slot == null || slot.GetEvaluable() == null)
			{
				return null;
			}
			Evaluable evaluable = slot.GetEvaluable();
			// A constant node of type 2500 counts as no result and yields null instead of being
			// wrapped.
			if (evaluable is cytanor.report.formula.ast.ConstantNode && ((cytanor.report.formula.ast.ConstantNode)evaluable).GetConstantType() == 2500)
			{
				return null;
			}
			cytanor.report.formula.SourceSpan.InitializeStatics();
			// The scope spans from the first to the last token of the list, however many tokens
			// the root rule actually consumed.
			cytanor.report.formula.ast.ScopedExpression scope = new cytanor.report.formula.ast.ScopedExpression(new cytanor.report.formula.SourceSpan((Token)tokens.get(0), (Token)tokens.get(tokens.size() - 1)), null);
			scope.SetOperand(slot.GetEvaluable());
			return scope;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[Signature("(Ljava/util/List<Lcom/solrivik/report/formula/parser/Token;>;Lcom/solrivik/report/formula/parser/h;)Lcom/solrivik/report/formula/Evaluable;")]
		[LineNumberTable(new byte[] { 159, 122, 130, 108, 104, 104 })]
		public virtual Evaluable ParseTokenList(java.util.List tokens, IdentifierResolver resolver)
		{
			// This replaces the resolver's listener, including the tokenizer ParseText just used,
			// with a new tokenizer of the same syntax.
			FormulaTokenizer tokenizer = FormulaTokenizer.Create(1001);
			resolver.SetListener(tokenizer);
			resolver.SetTokens(tokens);
			return BuildExpression(tokens, resolver);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[]
		{
			159, 127, 130, 108, 104, 105, 104
		})]
		public override Evaluable ParseText(string str, IdentifierResolver resolver)
		{
			FormulaTokenizer tokenizer = FormulaTokenizer.Create(1001);
			resolver.SetListener(tokenizer);
			java.util.List tokens = tokenizer.Tokenize(str);
			resolver.SetTokens(tokens);
			return ParseTokenList(tokens, resolver);
		}
	}
}
