namespace cytanor.report.formula.parser
{
	/// <summary>
	/// Turns formula text into an evaluable tree. CreateParser picks the parser for a syntax:
	/// 1001 is the default syntax, 1002 the basic syntax.
	/// </summary>
	public abstract class FormulaParserBase : java.lang.Object
	{
		public abstract Evaluable ParseText(string text, IdentifierResolver resolver);

		public static FormulaParserBase CreateParser(int syntax)
		{
			return syntax == 1002 ? new BasicSyntaxParser() : new FormulaParser();
		}

		/// <summary>The basic syntax: its own tokenizer (1002) and rule set (ParserRules).</summary>
		private sealed class BasicSyntaxParser : FormulaParserBase
		{
			public override Evaluable ParseText(string text, IdentifierResolver resolver)
			{
				FormulaTokenizer tokenizer = FormulaTokenizer.Create(1002);
				resolver.SetListener(tokenizer);
				java.util.List tokens = tokenizer.Tokenize(text);
				resolver.SetTokens(tokens);
				EvaluableSlot slot = rules.ParserRules.EntryRule.Parse(0, resolver);
				if (slot == null || slot.GetEvaluable() == null)
				{
					return null;
				}
				Evaluable evaluable = slot.GetEvaluable();
				if (evaluable is ast.ConstantNode && ((ast.ConstantNode)evaluable).GetConstantType() == 2500)
				{
					return null;
				}
				ast.ScopedExpression scope = new ast.ScopedExpression(new SourceSpan((Token)tokens.get(0), (Token)tokens.get(tokens.size() - 1)), null);
				scope.SetOperand(evaluable);
				return scope;
			}
		}
	}
}
