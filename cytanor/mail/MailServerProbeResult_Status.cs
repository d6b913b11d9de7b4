/*
 * Defines the fixed set of outcomes a mail server probe can report, built as a Java-style enum: a
 * sealed class whose eight instances are created once by the static constructor and never by
 * callers. Each instance carries a name and an ordinal, and the nested __Enum lists the same eight
 * names in the same order, so position, ordinal and __Enum value line up. The public properties
 * hand out the shared instances, values returns a copy of the ordered array, and valueOf finds an
 * instance by its exact name, so callers can compare results by reference.
 */
namespace cytanor.mail
{
	public partial class MailServerProbeResult
	{
	/// <summary>
	/// Extends java.lang.Enum, which stores the name and ordinal passed to the private constructor
	/// and supplies name, ordinal, ordering and equality.
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.InnerClassAttribute(null, global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/solrivik/mail/MailServerProbeResult$Status;>;")]
	[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class Status : global::java.lang.Enum
	{
		/// <summary>
		/// Plain .NET enum with the same names in the same order as the instances below; its
		/// default values 0 to 7 match the ordinals the static constructor assigns, so adding or
		/// reordering a member here means changing the static constructor too.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJavaAttribute]
		public enum __Enum
		{
			OK,
			
			UNKNOWN_HOST_POP3,
			
			UNKNOWN_HOST_SMTP,
			
			LOGIN_FAILURE_POP3,
			
			LOGIN_FAILURE_SMTP,
			
			INVALID_SENDER,
			
			INTERNAL_FAILURE,
			
			/// <summary>
			/// Last member, value 7, matching the ordinal of starttlsRequired and its index in
			/// allValues.
			/// </summary>
			STARTTLS_REQUIRED
		}

		/// <summary>
		/// Backing fields for the eight instances, each assigned once in the static constructor;
		/// the public properties below return them.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.mail.MailServerProbeResult.Status ok;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.mail.MailServerProbeResult.Status unknownHostPop3;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.mail.MailServerProbeResult.Status unknownHostSmtp;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.mail.MailServerProbeResult.Status loginFailurePop3;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.mail.MailServerProbeResult.Status loginFailureSmtp;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.mail.MailServerProbeResult.Status invalidSender;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.mail.MailServerProbeResult.Status internalFailure;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.mail.MailServerProbeResult.Status starttlsRequired;

		/// <summary>
		/// All instances in ordinal order; its length of eight has to match the number of
		/// instances, and it is never handed out directly.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::cytanor.mail.MailServerProbeResult.Status[] allValues;

		/// <summary>
		/// The body is empty because the call itself is the point: invoking a static member makes
		/// the runtime run the static constructor first, so calling this forces every instance to
		/// exist before other code reads the fields.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ensureInitialized()
		{
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(12)]
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::cytanor.mail.MailServerProbeResult.Status[] values()
		{
			// Returns a clone so a caller that writes into the array cannot change what later
			// calls see; each call allocates a new eight-element array holding the same shared
			// instances.
			return (global::cytanor.mail.MailServerProbeResult.Status[])allValues.Clone();
		}

		/// <summary>
		/// Private so the static constructor is the only place instances are made; str becomes the
		/// name and i the ordinal kept by java.lang.Enum.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute(12)]
		[global::IKVM.Attributes.Signature("()V")]
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Status(global::System.String str, global::System.Int32 i) : 
				base(str, i)
		{
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(12)]
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::cytanor.mail.MailServerProbeResult.Status valueOf(global::System.String name)
		{
			// Looks the name up among this type's constants through its class literal; the match
			// is on the exact constant name, so valueOf("OK") returns OK, while "ok" or an unknown
			// name is rejected by java.lang.Enum.valueOf with an exception rather than a null
			// result.
			return (global::cytanor.mail.MailServerProbeResult.Status)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.mail.MailServerProbeResult.Status>.Value, name);
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 139, 98, 63, 98 })]
		static Status()
		{
			// Each instance gets its constant name and the next ordinal, starting at zero; for
			// example LOGIN_FAILURE_SMTP receives 4, which is also its index in allValues and the
			// value of __Enum.LOGIN_FAILURE_SMTP.
			ok = new global::cytanor.mail.MailServerProbeResult.Status("OK", 0);
			unknownHostPop3 = new global::cytanor.mail.MailServerProbeResult.Status("UNKNOWN_HOST_POP3", 1);
			unknownHostSmtp = new global::cytanor.mail.MailServerProbeResult.Status("UNKNOWN_HOST_SMTP", 2);
			loginFailurePop3 = new global::cytanor.mail.MailServerProbeResult.Status("LOGIN_FAILURE_POP3", 3);
			loginFailureSmtp = new global::cytanor.mail.MailServerProbeResult.Status("LOGIN_FAILURE_SMTP", 4);
			invalidSender = new global::cytanor.mail.MailServerProbeResult.Status("INVALID_SENDER", 5);
			internalFailure = new global::cytanor.mail.MailServerProbeResult.Status("INTERNAL_FAILURE", 6);
			starttlsRequired = new global::cytanor.mail.MailServerProbeResult.Status("STARTTLS_REQUIRED", 7);
			// Built after all eight instances exist so no slot is null; the array order, not the
			// field order, is what values returns.
			allValues = new global::cytanor.mail.MailServerProbeResult.Status[8]
				{
					ok,
					unknownHostPop3,
					unknownHostSmtp,
					loginFailurePop3,
					loginFailureSmtp,
					invalidSender,
					internalFailure,
					starttlsRequired
				};
		}
		/// <summary>
		/// Each property only returns the instance made in the static constructor, so repeated
		/// reads give the same object and reference comparisons between results are reliable.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.mail.MailServerProbeResult.Status OK
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get { return ok; }
		}
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.mail.MailServerProbeResult.Status UNKNOWN_HOST_POP3
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get { return unknownHostPop3; }
		}
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.mail.MailServerProbeResult.Status UNKNOWN_HOST_SMTP
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get { return unknownHostSmtp; }
		}
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.mail.MailServerProbeResult.Status LOGIN_FAILURE_POP3
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get { return loginFailurePop3; }
		}
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.mail.MailServerProbeResult.Status LOGIN_FAILURE_SMTP
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get { return loginFailureSmtp; }
		}
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.mail.MailServerProbeResult.Status INVALID_SENDER
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get { return invalidSender; }
		}
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.mail.MailServerProbeResult.Status INTERNAL_FAILURE
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get { return internalFailure; }
		}
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.mail.MailServerProbeResult.Status STARTTLS_REQUIRED
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get { return starttlsRequired; }
		}
	}
	}
}
