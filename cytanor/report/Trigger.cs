/*
 * Holds a formula together with the result last stored for it, and reads that result as a Boolean.
 * The hasResult flag tells "never set" apart from a stored null. Serialization goes through the
 * runtime's Java-style object writer and reader.
 */
using System;

using System.Runtime.CompilerServices;

using System.Runtime.Serialization;

using System.Security;

using IKVM.Attributes;


namespace cytanor.report
{
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	[SourceFile("SourceFile")]
	public class Trigger : java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private FormulaField formula;

		// Set only by SetResult and never cleared, so once a result is stored getValue stops
		// returning null.
		private bool hasResult;

		private object result;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 98, 105
		})]
		internal Trigger()
		{
		}

		[LineNumberTable(61)]
		public virtual FormulaField getFormula()
		{
			return formula;
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 130, 104, 
			104
		})]
		internal virtual void SetResult(object obj)
		{
			hasResult = true;
			result = obj;
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 130, 104
		})]
		public virtual void setFormula(FormulaField formula)
		{
			this.formula = formula;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 162, 105, 
			131, 110, 141
		})]
		public virtual java.lang.Boolean getValue()
		{
			// Returns null before any result is stored. After that, a Boolean result is returned
			// as it is, and anything else, including a stored null, counts as FALSE.
			if (!hasResult)
			{
				return null;
			}
			if (result is java.lang.Boolean)
			{
				return (java.lang.Boolean)result;
			}
			return java.lang.Boolean.FALSE;
		}

		[LineNumberTable(88)]
		public virtual object getResult()
		{
			// Gives the raw value, which is null both before SetResult and after storing null; use
			// getValue to tell those apart.
			return result;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected Trigger(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
