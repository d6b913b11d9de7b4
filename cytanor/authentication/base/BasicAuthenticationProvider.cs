/*
 * Base class for authentication providers that accept HTTP Basic credentials. Subclasses supply
 * the processor factory, name, priority, display name and settings handling. This class turns a
 * "Basic " Authorization header into a processor that has already read the client's login data.
 * Each description it builds uses the provider's name and BasicSupport.acv.
 */
using System.Runtime.CompilerServices;
using cytanor.authentication;
using cytanor.config;
using cytanor.http.servlet;
using IKVM.Attributes;
using java.lang;
using java.util;
using javax.servlet.http;

namespace cytanor.authentication.@base
{
	[SourceFile("SourceFile")]
	public abstract class BasicAuthenticationProvider : Object, AuthenticationProvider
	{
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract LoginProcessor create(AuthenticationDescription p0);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract string name();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract int getPriority();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract string getDisplayName(HashMap p0);

		/// <summary>
		/// Forwards to the AuthenticationProvider interface's default implementation.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual void transformGuiProperties(Map a)
		{
			AuthenticationProvider.__DefaultMethods.transformGuiProperties(this, a);
		}

		/// <summary>
		/// Forwards to the interface's default implementation.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual bool isMultipleDescriptionSupported()
		{
			return AuthenticationProvider.__DefaultMethods.isMultipleDescriptionSupported(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract Map applySettings(Map p0, Configuration p1);

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		public BasicAuthenticationProvider()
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
			159,
			135,
			66,
			113,
			131,
			110,
			110,
			110,
			131
		})]
		public virtual LoginProcessor createLoginProcessor(AuthenticationDescription description, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})] string authorization, HttpServletRequest request, bool isApplication)
		{
			// Returns null when there is no header or the description's basic support is acu;
			// description must be non-null, or the call throws.
			if (authorization == null || description.getBasicSupport() == AuthenticationDescription.BasicSupport.acu)
			{
				return null;
			}
			// The prefix test is case-sensitive and includes the space, so "basic ..." or other
			// schemes return null.
			if (String.instancehelper_startsWith(authorization, "Basic "))
			{
				// The cast requires create to return a RemoteLoginProcessor; any other type throws
				// an InvalidCastException.
				RemoteLoginProcessor remoteLoginProcessor = (RemoteLoginProcessor)(object)create(description);
				// Only a NopHttpServletResponse is passed here, because this method has no real
				// response to give.
				remoteLoginProcessor.transferClientLoginData(request, new NopHttpServletResponse());
				return remoteLoginProcessor;
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;ZZ)Lcom/solrivik/authen" +
		"tication/AuthenticationDescription;")]
		[LineNumberTable(45)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})]
		public virtual AuthenticationDescription getAuthenticationDescription(HashMap settings, bool isApplication, bool isProxy)
		{
			// isApplication and isProxy are ignored, so every call yields the same kind of
			// description.
			return new AuthenticationDescription(this, settings, name(), AuthenticationDescription.BasicSupport.acv);
		}
	}
}
