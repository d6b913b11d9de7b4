/*
 * Signals a field value that fails validation. It is an unchecked exception that extends
 * IllegalArgumentException, so any handler for that base type also catches it, and its message
 * goes straight to the base constructor.
 */
using System;

namespace cytanor.usersandgroups.api
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class FieldValidationException : global::java.lang.IllegalArgumentException
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 98, 106 })]
		public FieldValidationException(global::System.String message) : base(message)
		{
		}

		[global::IKVM.Attributes.HideFromJava]
		protected FieldValidationException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
