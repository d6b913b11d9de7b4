/*
 * A login processor backed by the servlet container's own authentication. The login ID comes from
 * the request's user principal, and role checks go to the request's isUserInRole. The login source
 * is always SYSTEM_LOGIN_SOURCE.
 */
using System.Runtime.CompilerServices;
using cytanor.authentication;
using IKVM.Attributes;
using java.security;
using javax.servlet.http;

namespace cytanor.authentication.@base
{
	[SourceFile("SourceFile")]
	public class ServletLoginProcessor : LoginProcessor
	{
		private HttpServletRequest servletRequest;
		private string loginId;

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EnsureStaticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			134,
			66,
			104,
			105,
			104,
			100,
			173
		})]
		internal virtual void setRequest(HttpServletRequest hsr)
		{
			servletRequest = hsr;
			// Only the first non-null principal name is kept; later calls replace the request but
			// not an existing login ID. With no principal, getLoginID returns null.
			if (loginId == null)
			{
				Principal userPrincipal = hsr.getUserPrincipal();
				if (userPrincipal != null)
				{
					loginId = userPrincipal.getName();
				}
			}
		}

		[LineNumberTable(46)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public override string getLoginSource()
		{
			return SYSTEM_LOGIN_SOURCE;
		}

		[LineNumberTable(54)]
		public override string getLoginID()
		{
			return loginId;
		}

		[LineNumberTable(62)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isWebUserInRole(string role)
		{
			return servletRequest.isUserInRole(role);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			137,
			162,
			106,
			106
		})]
		public ServletLoginProcessor(HttpServletRequest request)
			: base(null)
		{
			// The base receives null, and the request is then stored and read through setRequest.
			setRequest(request);
		}

		[HideFromJava]
		static ServletLoginProcessor()
		{
			LoginProcessor.EnsureStaticInit();
		}
	}
}
