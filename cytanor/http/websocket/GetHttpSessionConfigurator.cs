/*
 * Accepts websocket handshakes only from browser pages whose Origin matches the requested host,
 * then passes HTTP-side state to the websocket endpoint. In modifyHandshake, the HTTP session and
 * the client's locale are put into the endpoint config's user properties, keyed by class name.
 * WebsocketConnection.getActiveHttpSession later reads the session back from those properties. The
 * remaining overrides accept every origin at checkOrigin, build endpoints through their
 * no-argument constructor, and negotiate no extensions and no subprotocol.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using javax.servlet.http;
using javax.websocket;
using javax.websocket.server;
using Object = java.lang.Object;
using Throwable = java.lang.Throwable;

namespace cytanor.http.websocket
{
	
	[SourceFile("SourceFile")]
	public class GetHttpSessionConfigurator : ServerEndpointConfig.Configurator
	{
		
		[System.Runtime.CompilerServices.SpecialName]
		private static CallerID callerIDCache;
		
		[LineNumberTable(22)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GetHttpSessionConfigurator()
		{
		}

		
		[LineNumberTable(new byte[]
		{
			159, 135, 98, 106, 109, 104, 115, 119,
			100, 135, 115, 103, 125
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void modifyHandshake(ServerEndpointConfig config, HandshakeRequest request, HandshakeResponse response)
		{
			// A browser sends the Origin of the page that opens the websocket; it must name the host the request went
			// to (or the one a proxy forwarded), else a page of another site would use the user's session. Clients
			// that send no Origin are not browsers and pass.
			global::java.util.List origin = (global::java.util.List)request.getHeaders().get("Origin");
			if (origin != null && !origin.isEmpty())
			{
				string authority = (string)origin.get(0);
				authority = global::java.lang.String.instancehelper_substring(authority, global::java.lang.String.instancehelper_indexOf(authority, "://") + 3);
				global::java.util.List host = (global::java.util.List)request.getHeaders().get("Host");
				global::java.util.List forwardedHost = (global::java.util.List)request.getHeaders().get("X-Forwarded-Host");
				// Only the first value of each header is compared, ignoring case; the request is
				// refused only when neither Host nor X-Forwarded-Host matches.
				if ((host == null || !global::java.lang.String.instancehelper_equalsIgnoreCase(authority, (string)host.get(0))) && (forwardedHost == null || !global::java.lang.String.instancehelper_equalsIgnoreCase(authority, (string)forwardedHost.get(0))))
				{
					throw new global::java.lang.SecurityException(new global::java.lang.StringBuilder().append("Websocket refused for the origin ").append((string)origin.get(0)).toString());
				}
			}
			base.modifyHandshake(config, request, response);
			HttpSession httpSession = (HttpSession)request.getHttpSession();
			global::java.util.Map userProperties = config.getUserProperties();
			// The key is the fully qualified HttpSession class name, the same key
			// getActiveHttpSession uses to look the session up.
			userProperties.put(ClassLiteral<HttpSession>.Value.getName(), httpSession);
			// A locale stored in the HTTP session under the Locale class name wins; otherwise the
			// JVM default is used, so the property is never null.
			global::java.util.Locale locale = (global::java.util.Locale)httpSession.getAttribute(ClassLiteral<global::java.util.Locale>.Value.getName());
			if (locale == null)
			{
				locale = global::java.util.Locale.getDefault();
			}
			userProperties.put(ClassLiteral<global::java.util.Locale>.Value.getName(), locale);
			// Sets the locale on the thread running the handshake.
			global::cytanor.http.servlet.ClientLocale.setThreadLocale(locale);
			// Code later running on this thread then resolves classes through the loader that
			// loaded this configurator.
			global::java.lang.Thread.currentThread().setContextClassLoader(Object.instancehelper_getClass(this).getClassLoader(GetHttpSessionConfigurator.callerID()));
		}
		
		// The Origin alone does not tell whether it is this server's: modifyHandshake compares it with the request's host.
		[LineNumberTable(47)]
		public override bool checkOrigin(string originHeaderValue)
		{
			return true;
		}


		[Throws(new string[]
		{
			"java.lang.InstantiationException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 128, 66, 127, 3, 98, 109, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;)TT;")]
		public override object getEndpointInstance(global::java.lang.Class endpointClass)
		{
			try
			{
				// The endpoint class needs an accessible no-argument constructor.
				return endpointClass.newInstance(GetHttpSessionConfigurator.callerID());
			}
			catch (global::java.lang.IllegalAccessException ex)
			{
				// The access failure is rethrown as the InstantiationException this method
				// declares, with the original kept as its cause.
				global::java.lang.InstantiationException e = new global::java.lang.InstantiationException(Throwable.instancehelper_getMessage(ex));
				Throwable.instancehelper_initCause(e, ex);
				throw e;
			}
		}
		
		[LineNumberTable(70)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Ljavax/websocket/Extension;>;Ljava/util/List<Ljavax/websocket/Extension;>;)Ljava/util/List<Ljavax/websocket/Extension;>;")]
		public override global::java.util.List getNegotiatedExtensions(global::java.util.List installed, global::java.util.List requested)
		{
			// An empty list means no extension is enabled, whatever the client requested.
			return global::java.util.Collections.EMPTY_LIST;
		}
		
		[LineNumberTable(78)]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;Ljava/util/List<Ljava/lang/String;>;)Ljava/lang/String;")]
		public override string getNegotiatedSubprotocol(global::java.util.List supported, global::java.util.List requested)
		{
			// An empty string selects no subprotocol.
			return "";
		}

		internal static CallerID callerID()
		{
			// The caller identity is created on first use and reused afterwards.
			if (GetHttpSessionConfigurator.callerIDCache == null)
				GetHttpSessionConfigurator.callerIDCache = new LocalCallerID();
			return GetHttpSessionConfigurator.callerIDCache;
		}

		private sealed class LocalCallerID : CallerID
		{
			
			internal LocalCallerID()
			{
			}
		}
	}
}
