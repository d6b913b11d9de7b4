using java.lang;
using java.net;

namespace cytanor.report.formula.javafunctions
{
	/// <summary>
	/// A signature kept by the JSON-based method provider: it carries the wrapped signature's
	/// description and hands calls on to it. Calls through it are not allowed while a formula is
	/// folded to a constant (see UserDefinedFunction2).
	/// </summary>
	public class JSONBasedSignature : Object, Signature, java.io.Serializable.__Interface
	{
		private readonly Signature signature;

		public JSONBasedSignature(Signature signature)
		{
			this.signature = signature;
		}

		public virtual string getName()
		{
			return signature.getName();
		}

		public virtual Class[] getParameterClasses()
		{
			return signature.getParameterClasses();
		}

		public virtual int[] getParameterTypes()
		{
			return signature.getParameterTypes();
		}

		public virtual int getReturnType()
		{
			return signature.getReturnType();
		}

		public virtual object invoke(params object[] args)
		{
			return signature.invoke(args);
		}

		public virtual string getSourceClassName()
		{
			return signature.getSourceClassName();
		}

		public virtual Class getReturnClass()
		{
			return signature.getReturnClass();
		}

		public virtual URL getHelpUrl()
		{
			return signature.getHelpUrl();
		}

		public virtual bool isDeprecated()
		{
			return signature.isDeprecated();
		}

		public override string toString()
		{
			return Object.instancehelper_toString(signature);
		}
	}
}
