/*
 * Pairs a value with an error code so a code taken from a HasErrorCode source can travel with a
 * message object. create wraps only when the source has a code. toString returns the wrapped
 * value's text, so the wrapper prints like the value itself.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.plugin.veto;
using java.lang;

namespace cytanor.error
{
	[SourceFile("SourceFile")]
	public class ErrorCodeObject : java.lang.Object, HasErrorCode
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int errorCode;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private object value;

		/// <summary>
		/// A source that is not HasErrorCode, null included, returns message unchanged. Otherwise
		/// message is wrapped, and a null message then throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 162, 105, 149
		})]
		public static object create(object message, object mayHaveErrorCode)
		{
			bool hasErrorCode = mayHaveErrorCode is HasErrorCode;
			object result;
			if (hasErrorCode)
			{
				result = new ErrorCodeObject(((HasErrorCode)mayHaveErrorCode).getErrorCode(), message);
			}
			else
			{
				result = message;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 66, 105, 100,
			145, 104, 104
		})]
		public ErrorCodeObject(int errorCode, object @object)
		{
			// Rejecting null keeps toString from ever dereferencing a null value.
			bool isNull = @object == null;
			if (isNull)
			{
				throw new IllegalArgumentException("Object cannot be null");
			}
			this.errorCode = errorCode;
			this.value = @object;
		}

		[LineNumberTable(33)]
		public virtual int getErrorCode()
		{
			return this.errorCode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(41)]
		public override string toString()
		{
			return java.lang.Object.instancehelper_toString(this.value);
		}
	}
}
