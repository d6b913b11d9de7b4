/*
 * Handles the form-login post: it rejects requests that lack a RequestPage parameter and finds the
 * login processor stored in the session under "WebUserInfo". That processor takes the submitted
 * form data, and the browser is then redirected to the requested page. A StayLoggedInTask is
 * handed to the processor's getUserAccountID, so the stay-logged-in cookie is written by that task
 * when it runs. A query string inside RequestPage is split off and supplied through
 * QueryStringRequestWrapper to the redirect URL builder. Failures are reported through
 * ServletErrorHandler's error page, not by throwing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.authentication.stayloggedin;
using cytanor.http;
using cytanor.http.error;
using cytanor.shared.servlet;
using IKVM.Attributes;
using java.lang;
using javax.servlet;
using javax.servlet.http;

namespace cytanor.authentication
{
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"cytanor.http.PluginServlet"
	})]
	[Serializable]
	public class FormLoginServlet : HttpServlet, PluginServlet
	{
		// Captures the processor, request and response so that handleStayLoggedIn can run later,
		// whenever the processor invokes this task.
		[SpecialName]
		private sealed class StayLoggedInTask : Runnable
		{
			private readonly RemoteLoginProcessor processor;

			private readonly HttpServletRequest request;

			private readonly HttpServletResponse response;

			internal StayLoggedInTask(RemoteLoginProcessor b, HttpServletRequest c, HttpServletResponse d)
			{
				processor = b;
				request = c;
				response = d;
			}

			public void run()
			{
				handleStayLoggedIn(processor, request, response);
			}
		}

		// Wraps a request and overrides only getQueryString; every other call goes to the wrapped
		// request.
		[SpecialName]
		[InnerClass(null, 0)]
		[EnclosingMethod(null, "service", "(Ljavax.servlet.http.HttpServletRequest;Ljavax.servlet.http.HttpServletResponse;" +
")V")]
		internal class QueryStringRequestWrapper : HttpServletRequestWrapper
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal string queryString;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal FormLoginServlet servlet;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(88)]
			internal QueryStringRequestWrapper(FormLoginServlet fls, HttpServletRequest hsr, string str)
				: base(hsr)
			{
				servlet = fls;
				queryString = str;
			}

			[LineNumberTable(91)]
			public override string getQueryString()
			{
				return queryString;
			}
		}

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EnsureStaticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(27)]
		public FormLoginServlet()
		{
		}

		[ThrowsAttribute(new string[]
		{
			"javax.servlet.ServletException",
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			130,
			161,
			67,
			114,
			100,
			108,
			112,
			162,
			110,
			142,
			100,
			131,
			120,
			106,
			147,
			109,
			113,
			162,
			104,
			101,
			105,
			248,
			72,
			107,
			102,
			109,
			107,
			240,
			71,
			127,
			2,
			139
		})]
		public override void service(HttpServletRequest request, HttpServletResponse response)
		{
			// A missing RequestPage means the URL was reached without the login form, so an error
			// page is sent and nothing else happens.
			string requestPage = request.getParameter("RequestPage");
			if (requestPage == null)
			{
				ServletException javaThrowable = new ServletException("Do not call this URL directly.");
				ServletErrorHandler.sendErrorPage(request, response, javaThrowable);
				return;
			}
			// Passing true creates a session if there is none; a new session has no WebUserInfo
			// and so leads to the "Session lost" error below.
			HttpSession httpSession = request.getSession(true);
			object attribute = httpSession.getAttribute("WebUserInfo");
			// The as cast yields null both when the attribute is absent and when it holds another
			// type, and both cases count as a lost session.
			RemoteLoginProcessor remoteLoginProcessor = attribute as RemoteLoginProcessor;
			if (remoteLoginProcessor == null || !remoteLoginProcessor.supportsFormLogin())
			{
				ServletException javaThrowable2 = new ServletException("Session lost. You need to enable cookies.");
				ServletErrorHandler.sendErrorPage(request, response, javaThrowable2);
				return;
			}
			// On false this method returns at once, without registering the task and without
			// redirecting.
			if (!remoteLoginProcessor.transferFormLoginData(request, response))
			{
				return;
			}
			StayLoggedInTask runnable = new StayLoggedInTask(remoteLoginProcessor, request, response);
			remoteLoginProcessor.getUserAccountID(runnable);
			// Example: "main.jsp?tab=2" gives queryStart 8, text "tab=2" and requestPage
			// "main.jsp". Because the test is greater than zero, a '?' at index 0 is left in
			// place.
			int queryStart = java.lang.String.instancehelper_indexOf(requestPage, '?');
			if (queryStart > 0)
			{
				string text = java.lang.String.instancehelper_substring(requestPage, queryStart + 1);
				requestPage = java.lang.String.instancehelper_substring(requestPage, 0, queryStart);
				request = new QueryStringRequestWrapper(this, request, text);
			}
			// The URL is built from the possibly wrapped request, so its query string is the one
			// taken from RequestPage, not the one on this post.
			string location = ServletUtils.createRedirectURL(request, requestPage);
			response.sendRedirect(location);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Synthetic)]
		[LineNumberTable(new byte[]
		{
			159,
			123,
			98,
			104,
			115,
			100,
			139
		})]
		private static void handleStayLoggedIn(RemoteLoginProcessor rlp, HttpServletRequest request, HttpServletResponse response)
		{
			// The description's name is used when there is one, otherwise the login source; if the
			// chosen name is null, no cookie is set.
			AuthenticationDescription authenticationDescription = rlp.getAuthenticationDescription();
			string name = authenticationDescription == null ? rlp.getLoginSource() : authenticationDescription.getName();
			if (name != null)
			{
				StayLoggedInHandler.handleCookie(name, request, response, true);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]
		{
			"javax.servlet.ServletException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			162,
			106
		})]
		public override void init(ServletConfig config)
		{
			base.init(config);
		}

		[LineNumberTable(35)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual string getPathSpec()
		{
			return "/formlogin";
		}

		[HideFromJava]
		static FormLoginServlet()
		{
			HttpServlet.__clinit__();
		}

		// Explicit interface member that forwards to the servlet's own destroy.
		void PluginServlet.destroy()
		{
			this.destroy();
		}

		[HideFromJava]
		protected FormLoginServlet(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
