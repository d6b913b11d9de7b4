/*
 * Registers a WebSocket endpoint at the handler's path and an anonymous copy under "/public", and
 * also serves an HTTP polling fallback. For requests under either path, requestInitialized stores
 * the locale, client address and user agent in the session. The polling path has the form
 * "<connectionId>/<action>". "polling_sendevent" opens a PollingConnection on first use, hands the
 * request body to the handler, then drains queued events. "polling_getevents" only drains queued
 * events. The queued events live in the session's "eventCache" map, which holds one list per
 * connection id. When a session is destroyed, every connection with an entry in that map is
 * closed.
 */
using javax.servlet;
using javax.servlet.http;
using cytanor.http.servlet;
using cytanor.authentication;
using java.util;
using cytanor.lib.io;
using cytanor.logging;
using cytanor.plugin;
using javax.websocket;
using javax.websocket.server;
using java.io;
using java.lang;
using java.nio.charset;
using cytanor.lib.json;
using cytanor.http;
using cytanor.authentication.@base;
using cytanor.lib.util;
using ikvm.@internal;

namespace cytanor.http.websocket
{
	public class WebSocketServlet : java.lang.Object, PluginServlet, ServletRequestListener, EventListener, HttpSessionListener
	{
		public const string REMOTE_ADDR = "RemoteAddr";

		public const string USER_AGENT = "user-agent";

		public const string CURRENT_LOCALE = "currentlocale";

		internal static readonly Logger LOGGER;

		protected internal WebSocketEventHandler eventHandler;

		/// <summary>
		/// Returns null if the attribute is missing, or if the session is invalidated and
		/// getAttribute throws IllegalStateException.
		/// </summary>
		internal static HashMap getEventCache(HttpSession hs)
		{
			try
			{
				return (HashMap)hs.getAttribute("eventCache");
			}
			catch (IllegalStateException)
			{
			}
			return null;
		}

		/// <summary>
		/// The constructor calls this, so each servlet instance registers itself as a listener once
		/// and adds one ping handler.
		/// </summary>
		internal virtual void registerExtensions(ServerPluginManager spm)
		{
			spm.register(ClassLiteral<HttpSessionListener>.Value, this);
			spm.register(ClassLiteral<ServletRequestListener>.Value, this);
			spm.register(ClassLiteral<WebSocketEvent>.Value, new PingWebSocketEvent());
		}

		/// <summary>
		/// Moves every event queued for connection str into a local list and writes it as JSON. If
		/// nothing is queued, an empty list is written.
		/// </summary>
		private void writeEvents(HttpServletRequest request, HttpServletResponse response, string str)
		{
			response.setContentType("application/binary-json");
			ArrayList arrayList = new ArrayList();
			HttpSession hs = request.getSession(true);
			HashMap hashMap = getEventCache(hs);
			// sessionCreated normally creates the map. This covers a session that exists without
			// it.
			if (hashMap == null)
			{
				initEventCache(hs);
				hashMap = getEventCache(hs);
			}
			ArrayList arrayList2;
			// The map lock is held only for the lookup. The list lock is then held while copying
			// and clearing, the same order sendEvent uses. An event added concurrently is
			// therefore either in this reply or kept for the next poll.
			lock (hashMap)
			{
				arrayList2 = (ArrayList)hashMap.get(str);
			}
			if (arrayList2 != null)
			{
				lock (arrayList2)
				{
					arrayList.addAll(arrayList2);
					arrayList2.clear();
				}
			}
			EncodedWriter writer = new EncodedWriter(response.getOutputStream());
			new Json().toJson(new WebSocketEventDataList(arrayList), writer);
		}

		private void initEventCache(HttpSession hs)
		{
			// Locking the session makes the null check and the insert atomic, so two threads
			// cannot each install a map and lose events queued in the other.
			lock (hs)
			{
				object attribute = hs.getAttribute("eventCache");
				if (attribute == null)
				{
					HashMap value = new HashMap();
					hs.setAttribute("eventCache", value);
				}
			}
		}

		public virtual string getPathSpec()
		{
			return eventHandler.getPath();
		}

		public WebSocketServlet(WebSocketEventHandler eventHandler, ServerPluginManager spm)
		{
			this.eventHandler = eventHandler;
			registerExtensions(spm);
		}

		public virtual void init(ServletConfig config)
		{
			object attribute = config.getServletContext().getAttribute("javax.websocket.server.ServerContainer");
			// Without a WebSocket ServerContainer, no endpoint is registered and only the polling
			// paths work.
			if (!(attribute is ServerContainer))
			{
				return;
			}
			try
			{
				ServerContainer serverContainer = (ServerContainer)attribute;
				ServerEndpointConfig obj = new WebSocketServerEndpoint(getPathSpec());
				serverContainer.addEndpoint(obj);
				// For a path spec of "/ws", the endpoints are "/ws" and "/public/ws".
				ServerEndpointConfig obj2 = new PublicServerEndpoint("/public" + getPathSpec());
				serverContainer.addEndpoint(obj2);
			}
			catch (DeploymentException x)
			{
				LOGGER.error(x);
			}
		}

		public virtual void requestInitialized(ServletRequestEvent @event)
		{
			HttpServletRequest hsr = (HttpServletRequest)@event.getServletRequest();
			string servletPath = hsr.getServletPath();
			// Requests outside both endpoint paths are ignored.
			if (!java.lang.String.instancehelper_startsWith(servletPath, getPathSpec()) && !java.lang.String.instancehelper_startsWith(servletPath, "/public" + getPathSpec()))
			{
				return;
			}
			HttpSession session = hsr.getSession();
			string parameter = hsr.getParameter("currentlocale");
			Locale toLocale = null;
			// A non-empty "currentlocale" parameter overrides the locale taken from the request.
			// The chosen locale is stored in the session under the Locale class name.
			if (parameter != null && parameter.Length > 0)
			{
				toLocale = LocaleUtils.valueOf(parameter);
			}
			if (toLocale != null)
			{
				ClientLocale.setThreadLocale(toLocale);
			}
			else
			{
				ClientLocale.setThreadLocale(hsr);
			}
			session.setAttribute(ClassLiteral<Locale>.Value.getName(), ClientLocale.getThreadLocale());
			// The X-Forwarded-For header is stored as received, and the remote address is used
			// only when the header is absent.
			string text = hsr.getHeader("X-Forwarded-For");
			if (text == null)
			{
				text = hsr.getRemoteAddr();
			}
			session.setAttribute("RemoteAddr", text);
			session.setAttribute("user-agent", hsr.getHeader("user-agent"));
			// When no login processor is current, login initialisation runs against a response
			// that discards its output.
			if (LoginProcessor.getCurrent() == null)
			{
				LoginManager.initHttpRequest(hsr, new NopHttpServletResponse());
			}
		}

		public virtual void requestDestroyed(ServletRequestEvent @event)
		{
		}

		public virtual void sessionCreated(HttpSessionEvent @event)
		{
			initEventCache(@event.getSession());
		}

		/// <summary>
		/// The map's keys are connection ids, so this closes every connection that queued an event
		/// in this session.
		/// </summary>
		public virtual void sessionDestroyed(HttpSessionEvent @event)
		{
			HttpSession session = @event.getSession();
			HashMap hashMap = (HashMap)session.getAttribute("eventCache");
			if (hashMap != null)
			{
				Iterator iterator = hashMap.keySet().iterator();
				while (iterator.hasNext())
				{
					string connectionId = (string)iterator.next();
					eventHandler.connectionClosed(connectionId);
				}
			}
		}

		public virtual void destroy()
		{
		}

		public virtual void service(HttpServletRequest request, HttpServletResponse response)
		{
			ClientLocale.setThreadLocale(request);
			request.getSession().setAttribute(ClassLiteral<Locale>.Value.getName(), ClientLocale.getThreadLocale());
			string pathInfo = request.getPathInfo();
			if (pathInfo == null)
			{
				return;
			}
			// For example, "/abc/polling_getevents" becomes ["abc", "polling_getevents"]. Java's
			// split drops trailing empty strings, so "abc/x/" also gives two parts. Any other
			// number of segments ends the request with an empty response.
			if (pathInfo.IndexOf('/') == 0)
			{
				pathInfo = pathInfo.Substring(1);
			}
			string[] array = java.lang.String.instancehelper_split(pathInfo, "/");
			if (array.Length != 2)
			{
				return;
			}
			string text = array[0];
			string text2 = array[1];
			switch (text2)
			{
				case "polling_getevents":
					writeEvents(request, response, text);
					return;
				case "polling_sendevent":
					WebsocketConnection websocketConnection = eventHandler.getConnection(text);
					if (websocketConnection == null)
					{
						// The connection id also serves as the id passed to the base connection.
						websocketConnection = new PollingConnection(this, request.getSession(true), text, text);
						eventHandler.connectionOpened(text, websocketConnection);
					}
					eventHandler.handleEvent(new UTF8StreamReader(request.getInputStream()), websocketConnection);
					// The reply to a sent event carries any events it produced, such as a "pong".
					writeEvents(request, response, text);
					return;
			}
			// An unknown action gets a 500 page with the name HTML-escaped.
			string eventName = escapeHtml(text2);
			string html = "<html><head><title>No handler for event '" + eventName + "'</title></head>\n<body><h1>500 No handler for event '" + eventName + "'</h1></body></html>";
			try
			{
				response.setContentType("text/html");
				response.setStatus(HttpServletResponse__Fields.SC_INTERNAL_SERVER_ERROR);
			}
			catch (IllegalStateException)
			{
			}
			byte[] bytes = java.lang.String.instancehelper_getBytes(html, StandardCharsets.UTF_8);
			response.getOutputStream().write(bytes);
		}

		private static string escapeHtml(string s)
		{
			// "&" is replaced first so the entities added afterwards are not escaped again.
			return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
		}

		static WebSocketServlet()
		{
			LOGGER = LogManager.getLogger("Webserver");
		}

		/// <summary>
		/// Queues events in the session's event cache instead of sending them, and the next polling
		/// request for this connection id delivers them.
		/// </summary>
		internal class PollingConnection : WebsocketConnection
		{
			internal readonly string connectionId;

			internal readonly WebSocketServlet servlet;

			internal PollingConnection(WebSocketServlet servlet, HttpSession session, string id, string connectionId)
				: base(session, id)
			{
				this.servlet = servlet;
				this.connectionId = connectionId;
			}

			public override void sendEvent(string eventName, object data)
			{
				HashMap hashMap = getEventCache(getHttpSession());
				if (hashMap == null)
				{
					servlet.initEventCache(getHttpSession());
					hashMap = getEventCache(getHttpSession());
				}
				ArrayList arrayList;
				// Creates this connection's list on first use under the map lock, then adds under
				// the list lock, the same order writeEvents uses.
				lock (hashMap)
				{
					arrayList = (ArrayList)hashMap.get(connectionId);
					if (arrayList == null)
					{
						arrayList = new ArrayList();
						hashMap.put(connectionId, arrayList);
					}
				}
				lock (arrayList)
				{
					arrayList.add(new WebSocketEventData(eventName, data));
				}
			}
		}

		/// <summary>
		/// Uses the same path-based config, but makes the container instantiate
		/// AnonymousWebSocketEndpoint, which strips "/public" from the path again.
		/// </summary>
		internal class PublicServerEndpoint : WebSocketServerEndpoint
		{
			internal PublicServerEndpoint(string path)
				: base(path)
			{
			}

			public override Class getEndpointClass()
			{
				return ClassLiteral<AnonymousWebSocketEndpoint>.Value;
			}
		}
	}
}
