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

		/// <summary>
		/// Returns null when nothing parsed or the result is a constant of kind 2500. Otherwise
		/// wraps it in a scope spanning the first to last token, so the list must not be empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[Signature("(Ljava/util/List<Lcom/solrivik/report/formula/parser/Token;>;Lcom/solrivik/report/formula/parser/h;)Lcom/solrivik/report/formula/Evaluable;")]
		[LineNumberTable(new byte[]
		{
			159, 134, 66, 142, 108, 131, 232, 70, 105, 115,
			163, 127, 18, 100, 137, 109
		})]
		private Evaluable BuildExpression(java.util.List l, IdentifierResolver j)
		{
			// Parsing always starts at token 0 from the root rule.
			EvaluableSlot k = rules.RuleRegistry.RootRule.Parse(0, j);
			if (k == null || k.GetEvaluable() == null)
			{
				return null;
			}
			Evaluable evaluable = k.GetEvaluable();
			if (evaluable is cytanor.report.formula.ast.ConstantNode && ((cytanor.report.formula.ast.ConstantNode)evaluable).GetConstantType() == 2500)
			{
				return null;
			}
			cytanor.report.formula.SourceSpan.InitializeStatics();
			cytanor.report.formula.ast.ScopedExpression cil = new cytanor.report.formula.ast.ScopedExpression(new cytanor.report.formula.SourceSpan((Token)l.get(0), (Token)l.get(l.size() - 1)), (string)null);
			cil.SetOperand(k.GetEvaluable());
			return cil;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[Signature("(Ljava/util/List<Lcom/solrivik/report/formula/parser/Token;>;Lcom/solrivik/report/formula/parser/h;)Lcom/solrivik/report/formula/Evaluable;")]
		[LineNumberTable(new byte[] { 159, 122, 130, 108, 104, 104 })]
		public virtual Evaluable ParseTokenList(java.util.List l, IdentifierResolver j)
		{
			// A fresh 1001 tokenizer is made only to act as the resolver's listener; the tokens
			// passed in are used unchanged.
			FormulaTokenizer tokenizer = FormulaTokenizer.Create(1001);
			j.SetListener(tokenizer);
			j.SetTokens(l);
			return BuildExpression(l, j);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		[LineNumberTable(new byte[]
		{
			159, 127, 130, 108, 104, 105, 104
		})]
		public override Evaluable ParseText(string str, IdentifierResolver j)
		{
			FormulaTokenizer tokenizer = FormulaTokenizer.Create(1001);
			j.SetListener(tokenizer);
			// Tokenizing is not lenient here, so unterminated input throws FormulaParserException.
			java.util.List l = tokenizer.Tokenize(str);
			j.SetTokens(l);
			return ParseTokenList(l, j);
		}
	}
}
