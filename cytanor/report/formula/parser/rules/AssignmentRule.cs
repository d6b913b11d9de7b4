/*
 * Parses an assignment, optionally introduced by a token of type 715, by reading a target through
 * FieldAccessRule, then a token of type 0x3d, then a value through a recursive call of this same
 * rule, so chained assignments nest to the right. When no 0x3d follows, the FieldAccessRule slot
 * is returned as is unless the 715 prefix or IsAssignmentTarget demands one, so this rule also
 * parses the plain operands and arguments that ComparisonRule2 and FunctionCallRule3 request from
 * it.
 */
using cytanor.report.formula.ast;
using cytanor.report.i18n;

namespace cytanor.report.formula.parser.rules
{
	public class AssignmentRule : ParseRule
	{
		public static void EnsureInitialized3()
		{
		}
		/// <summary>
		/// Accepts an IAstNode2, or an operator-134 BinaryOperation whose right operand is itself
		/// accepted, checked recursively; everything else is rejected.
		/// </summary>
		private bool IsAssignmentTarget(Evaluable e)
		{
			if (e is IAstNode2)
			{
				return true;
			}
			if (e is BinaryOperation && (((BinaryOperation)e).GetOperatorCode() == 134))
			{
				return IsAssignmentTarget(((BinaryOperation)e).GetRightOperand());
			}
			return false;
		}
		public AssignmentRule()
		{
		}
		public override EvaluableSlot Parse(int i, IdentifierResolver resolver)
		{
		    var list = resolver.GetTokens();
		    int index = i;
		    Token token = (Token)list.get(index);
		    int num2 = 0;
		    // After the 715 prefix the next token must be type 301, and a null target then throws
		    // fig instead of returning null.
		    if (token.getType() == 715)
		    {
		        index++;
		        token = (Token)list.get(index);
		        num2 = 1;
		    }
		    if ((num2 != 0) && (token.getType() != 301))
		    {
		        throw FormulaParserException.create(ReportErrorCode.fig, true, token, new object[0]);
		    }
		    EvaluableSlot i2 = ParserRules.FieldAccessRule.Parse(index, resolver);
		    if (i2 == null)
		    {
		        if (num2 != 0)
		        {
		            throw FormulaParserException.create(ReportErrorCode.fig, true, token, new object[0]);
		        }
		        return null;
		    }
		    int num3 = index + i2.GetIndex();
		    Token token3 = (Token)list.get(num3);
		    if (token3.getType() != 0x3d)
		    {
		        // Without 0x3d, an operand after the 715 prefix, or one that passes
		        // IsAssignmentTarget, raises fia naming the expected "=".
		        if ((num2 != 0) || this.IsAssignmentTarget(i2.GetEvaluable()))
		        {
		            throw FormulaParserException.create(ReportErrorCode.fia, false, token3, new object[] { "=" });
		        }
		        return i2;
		    }
		    num3++;
		    object evaluable = null;
		    Evaluable evaluable2 = null;
		    Evaluable evaluable3 = i2.GetEvaluable();
		    // An operator-134 operation, as FunctionCallRule3 builds for name(argument), holds the
		    // variable as right operand and the argument as left; the variable becomes the target
		    // and the argument is kept as evaluable2. Other BinaryOperation codes leave the target
		    // null.
		    if (evaluable3 is BinaryOperation)
		    {
		        BinaryOperation expression = (BinaryOperation)evaluable3;
		        if (expression.GetOperatorCode() == 134)
		        {
		            if (!(expression.GetRightOperand() is cytanor.report.formula.ast.VariableNode))
		            {
		                throw FormulaParserException.create(ReportErrorCode.fig, true, (Token)list.get(i), new object[0]);
		            }
		            evaluable = (cytanor.report.formula.ast.VariableNode)expression.GetRightOperand();
		            evaluable2 = expression.GetLeftOperand();
		        }
		    }
		    else if (evaluable3 is IAstNode2)
		    {
		        evaluable = (IAstNode2)evaluable3;
		    }
		    // Example: for x, =, 5 at i, num3 is i+2 here; the one-token value makes num3 i+3 and
		    // the slot is updated to 3 tokens.
		    EvaluableSlot i3 = ParserRules.AssignmentRule.Parse(num3, resolver);
		    if (i3 == null)
		    {
		        throw FormulaParserException.create(ReportErrorCode.fii, true, (Token)list.get(num3), new object[0]);
		    }
		    num3 += i3.GetIndex();
		    if (evaluable2 != null)
		    {
		        FormulaAssignment expression2 = new FormulaAssignment(evaluable as IAstNode2, i3.GetEvaluable(), evaluable2, new global::cytanor.report.formula.SourceSpan((Token)list.get(i), (Token)list.get(num3)));
		        expression2.setPosition(new global::cytanor.report.formula.SourceSpan((Token)list.get(i), (Token)list.get(num3 - 1)));
		        i3.Update(num3 - i, expression2);
		        return i3;
		    }
		    FormulaAssignment expression3 = new FormulaAssignment(evaluable as IAstNode2, i3.GetEvaluable(), new global::cytanor.report.formula.SourceSpan((Token)list.get(i), (Token)list.get(num3)));
		    expression3.setPosition(new global::cytanor.report.formula.SourceSpan((Token)list.get(i), (Token)list.get(num3 - 1)));
		    i3.Update(num3 - i, expression3);
		    return i3;
		}
	}
}
