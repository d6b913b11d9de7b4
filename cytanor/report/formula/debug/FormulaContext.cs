/*
 * Gathers what one formula evaluation needs: its text, formula and null-handling type codes, a
 * default attribute, the current field, and the object it came from. The constructor for a user
 * function leaves both type codes at zero and the attribute and field null. The constructor for a
 * formula field normalizes line endings and copies the field's settings. After construction,
 * values are only read through getters.
 */
namespace cytanor.report.formula.debug
{
	
	public class FormulaContext : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 130, 105, 109, 104, 104, 104, 104, 104 })]
		public FormulaContext(global::cytanor.report.formula.userfunctions.UserFunction function)
		{
			this.formula = function.getFormula();
			this.formulaType = 0;
			this.nullType = 0;
			this.defaultAttribute = null;
			this.currentField = null;
			this.source = function;
		}
		
		[global::IKVM.Attributes.LineNumberTable(95)]
		public virtual object getDefaultAttribute()
		{
			return defaultAttribute;
		}
		
		[global::IKVM.Attributes.LineNumberTable(76)]
		public virtual int getFormulaType()
		{
			return formulaType;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(119)]
		public virtual string getName()
		{
			// Asks the source on each call instead of storing the name, so the result reflects the
			// source at call time.
			return source.getName();
		}
		
		[global::IKVM.Attributes.LineNumberTable(111)]
		public virtual IFormulaData getSource()
		{
			return source;
		}
		
		[global::IKVM.Attributes.LineNumberTable(103)]
		public virtual Field getCurrentField()
		{
			return currentField;
		}
		
		[global::IKVM.Attributes.LineNumberTable(87)]
		public virtual int getNullType()
		{
			return nullType;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(64)]
		public virtual bool isBasic()
		{
			// True only when the source's getSyntax returns exactly 1002; any other code gives
			// false.
			return source.getSyntax() == 1002;
		}
		
		[global::IKVM.Attributes.LineNumberTable(56)]
		public virtual string getFormula()
		{
			return formula;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 130, 105, 109, 105, 159, 31, 109, 109, 104, 104, 104 })]
		public FormulaContext(FormulaField field, object defaultAttribute, Field currentField)
		{
			this.formula = field.getFormula();
			// Skips normalizing when the field has no formula, leaving formula null instead of
			// calling Replace on null.
			if (formula != null)
			{
				// Turns each "\r\n" into a single "\n", e.g. "a\r\nb" becomes "a\nb"; a lone "\r"
				// is left as it is.
				this.formula = this.formula.Replace("\r\n", "\n");
			}
			this.formulaType = field.getFormulaType();
			// The field's null behavior is stored as nullType and later returned by getNullType.
			this.nullType = field.getNullBehavior();
			this.defaultAttribute = defaultAttribute;
			this.currentField = currentField;
			this.source = field;
		}
		
		private string formula;
		
		private int formulaType;
		
		private int nullType;
		
		private object defaultAttribute;
		
		/// <summary>
		/// Null when the context is built from a user function.
		/// </summary>
		private Field currentField;
		
		private IFormulaData source;
		
	}
	
}
