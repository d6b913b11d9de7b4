/*
 * Unchecked exception whose message comes either from the caller or, with the no-argument
 * constructor, from the veto that VetoManager reports as current when the exception is built.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.plugin.veto;
using java.lang;
using javax.annotation;

namespace cytanor.error
{
	/// <summary>
	/// Always reports the service-unavailable code, which getHttpStatusCode maps to 503.
	/// </summary>
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"cytanor.error.HasErrorCode"
	})]
	public class ServiceUnavailableException : java.lang.RuntimeException, HasErrorCode
	{
		// The message is read once, at construction, so a later change to the veto does not alter
		// it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 138, 162, 110
		})]
		public ServiceUnavailableException() : base(ServiceUnavailableException.getVetoMessage())
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})]
		[LineNumberTable(new byte[]
		{
			159, 135, 66, 108, 100,
			138
		})]
		private static string getVetoMessage()
		{
			VetoStatus currentVeto = VetoManager.getInstance().getCurrentVeto();
			bool hasVeto = currentVeto != null;
			string result;
			if (hasVeto)
			{
				result = currentVeto.getMessage();
			}
			else
			{
				// With no active veto the exception carries a null message.
				result = null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 66, 106
		})]
		public ServiceUnavailableException(string message) : base(message)
		{
		}

		// The code is fixed whichever constructor ran, so ErrorCodeHelper classifies every
		// instance the same way.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(48)]
		public virtual int getErrorCode()
		{
			return BaseErrorCode.ServiceUnavailable.getErrorCodeNumber();
		}

		// Used by .NET serialization to rebuild an instance from SerializationInfo.
		[HideFromJava]
		protected ServiceUnavailableException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
