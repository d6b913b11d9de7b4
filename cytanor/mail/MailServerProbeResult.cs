/*
 * Holds the outcome of probing a mail server: a Status value and an optional text message, set
 * only by the constructors and read back through the two getters. The type is exposed both as a
 * Java serializable object and as a .NET ISerializable. Both .NET serialization paths hand the
 * object to the IKVM runtime's serialization helper, so the write in GetObjectData and the read in
 * the protected constructor must stay paired.
 */
namespace cytanor.mail
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "java.io.Serializable" })]
	public partial class MailServerProbeResult : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		// Set by the one- and two-argument constructors; the parameterless constructor leaves it
		// null, so getStatus can return null.
		private global::cytanor.mail.MailServerProbeResult.Status status;

		// Only the two-argument constructor sets it, so a result built with a status alone reports
		// a null message.
		private global::System.String message;

		[global::IKVM.Attributes.LineNumberTableAttribute(56)]
		public virtual global::System.String getMessage()
		{
			return message;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(48)]
		public virtual global::cytanor.mail.MailServerProbeResult.Status getStatus()
		{
			return status;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 137, 130, 105 })]
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MailServerProbeResult()
		{
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 135, 98, 105, 104 })]
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MailServerProbeResult(global::cytanor.mail.MailServerProbeResult.Status status)
		{
			this.status = status;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 133, 130, 105, 104, 104 })]
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MailServerProbeResult(global::cytanor.mail.MailServerProbeResult.Status status, global::System.String message)
		{
			this.status = status;
			this.message = message;
		}

        [global::IKVM.Attributes.HideFromJavaAttribute]
		public static implicit operator global::java.io.Serializable(global::cytanor.mail.MailServerProbeResult o)
		{
            global::java.io.Serializable __result;
            // Wraps the reference in the Serializable interface struct; a null result gives a
            // wrapper holding null rather than an exception.
            __result.__ref__ = o;
            return __result;
        }

		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Security.SecurityCritical]
        [global::IKVM.Attributes.HideFromJavaAttribute]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Security.SecurityCritical]
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			// Forwards to the protected virtual overload so that a subclass can override how it
			// writes itself.
			GetObjectData(info, context);
		}
		
        [global::IKVM.Attributes.HideFromJavaAttribute]
		protected MailServerProbeResult(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
            // Counterpart of GetObjectData, filling the fields from the same SerializationInfo the
            // write side produced.
            global::ikvm.@internal.Serialization.readObject(this, info);
        }
	}
}
