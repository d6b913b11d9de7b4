/*
 * Unchecked exception for persistence failures, built either around a cause or from a message;
 * unlike BaseException it carries no error code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;

namespace cytanor.error
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class PersistenceException : java.lang.RuntimeException
	{
		/// <summary>
		/// Java's cause-only constructor sets the message to the cause's toString.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 139, 162, 106
		})]
		public PersistenceException(System.Exception cause) : base(cause)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 130, 106
		})]
		public PersistenceException(string message) : base(message)
		{
		}

		[HideFromJava]
		protected PersistenceException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
