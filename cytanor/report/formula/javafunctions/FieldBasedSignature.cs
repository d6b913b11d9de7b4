using java.lang;
using java.lang.reflect;
using java.net;

namespace cytanor.report.formula.javafunctions
{
	/// <summary>
	/// A public static field of a formula expander class, offered to formulas as a constant. It has
	/// no parameters: a null parameter-class array marks a field.
	/// </summary>
	public class FieldBasedSignature : Object, Signature
	{
		private readonly java.lang.reflect.Field field;

		private readonly URL helpUrl;

		public FieldBasedSignature(java.lang.reflect.Field field, URL help)
		{
			this.field = field;
			this.helpUrl = help;
		}

		public virtual string getName()
		{
			return field.getName();
		}

		public virtual Class[] getParameterClasses()
		{
			return null;
		}

		public virtual int[] getParameterTypes()
		{
			return null;
		}

		public virtual int getReturnType()
		{
			return ast.UserDefinedFunction2.GetValueTypeCode(getReturnClass());
		}

		public virtual Class getReturnClass()
		{
			return field.getType();
		}

		/// <summary>Reads the static field; arguments are ignored.</summary>
		public virtual object invoke(params object[] args)
		{
			return field.get(null, ConfigBasedMethodProvider.GetCallerId());
		}

		public virtual string getSourceClassName()
		{
			return field.getDeclaringClass().getName();
		}

		public virtual URL getHelpUrl()
		{
			return helpUrl;
		}

		public virtual bool isDeprecated()
		{
			return field.getAnnotation(ikvm.@internal.ClassLiteral<Deprecated>.Value) != null;
		}

		public override string toString()
		{
			return field.toString();
		}
	}
}
