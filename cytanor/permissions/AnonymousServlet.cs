/*
 * Handles requests under the "/public" path spec. A caller who is not the guest account is
 * redirected to the same address with "/public" removed. For a guest, the servlet makes sure an
 * AnonymousLoginProcessor is current. It then forwards the path info through the plugin
 * dispatcher, wrapped so that the context path includes "/public".
 */
using System;
using System.Runtime.Serialization;
using cytanor.authentication;
using cytanor.authentication.@base;
using cytanor.http;
using cytanor.lib.util;
using cytanor.shared.servlet;
using java.lang;
using javax.servlet;
using javax.servlet.http;

namespace cytanor.permissions
{

	[Serializable]
	public class AnonymousServlet : HttpServlet, PluginServlet
	{
		void PluginServlet.init(ServletConfig config)
		{
			this.init(config);
		}

		void PluginServlet.destroy()
		{
			this.destroy();
		}

		static AnonymousServlet()
		{
			// The length of "/public" (7) is cached because service strips exactly that many
			// characters from request URLs.
			AnonymousServlet.PUBLIC_LENGTH = AnonymousServlet.PUBLIC.Length;
		}

		/// <summary>
		/// The forwarded target sees "/public" as part of the context path, so "/ctx" becomes
		/// "/ctx/public".
		/// </summary>
		internal class PublicRequestWrapper : HttpServletRequestWrapper
		{
			internal AnonymousServlet servlet;

			internal PublicRequestWrapper(AnonymousServlet anonymousServlet, HttpServletRequest httpServletRequest) : base(httpServletRequest)
			{
				this.servlet = anonymousServlet;
			}

			public override string getContextPath()
			{
				return new StringBuilder().append(base.getContextPath()).append(AnonymousServlet.PUBLIC).toString();
			}
		}

		public AnonymousServlet()
		{
		}

		/// <summary>
		/// This is virtual so that dispatch can be replaced; by default it goes through
		/// PluginDispatcherServlet.
		/// </summary>
		protected internal virtual void forward(string path, HttpServletRequest request, HttpServletResponse response)
		{
			PluginDispatcherServlet.forward(path, request, response);
		}

		public virtual string getPathSpec()
		{
			return AnonymousServlet.PUBLIC;
		}

		protected AnonymousServlet(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public override void service(HttpServletRequest request, HttpServletResponse response)
		{
			if (!LoginManager.isGuestAccount())
			{
				string url = request.getRequestURL().toString();
				string text = request.getPathInfo();
				if (text != null)
				{
					string text2 = EncodingFunctions.encodeUrlPath(text);
					int num = url.Length - text2.Length;
					url = new StringBuilder().append(url.Substring(0, num - AnonymousServlet.PUBLIC_LENGTH)).append(text2).toString();
				}
				else
				{
					url = url.Substring(0, url.Length - AnonymousServlet.PUBLIC_LENGTH);
				}
				string redirectURL = ServletUtils.createRedirectURL(request, url);
				response.sendRedirect(redirectURL);
				// Returning here keeps a non-guest request from also being forwarded.
				return;
			}
			LoginProcessor loginProcessor = LoginProcessor.getCurrent();
			// A wrapped processor is unwrapped to the anonymous type first. A null or
			// non-anonymous result fails the check below, and a new AnonymousLoginProcessor is
			// installed for this request.
			if (loginProcessor != null)
			{
				loginProcessor = (LoginProcessor)loginProcessor.unwrap(ikvm.@internal.ClassLiteral<AnonymousLoginProcessor>.Value);
			}
			if (!(loginProcessor is AnonymousLoginProcessor))
			{
				AnonymousLoginProcessor anonymousLoginProcessor = new AnonymousLoginProcessor();
				LoginManager.setCurrentLoginProcessor(request, anonymousLoginProcessor);
			}
			string text3 = request.getPathInfo();
			// A request to "/public" itself is forwarded to "/".
			if (text3 == null)
			{
				text3 = "/";
			}
			PublicRequestWrapper theVal = new PublicRequestWrapper(this, request);
			forward(text3, theVal, response);
		}

		public const string PUBLIC = "/public";

		private static int PUBLIC_LENGTH;
	}
}
