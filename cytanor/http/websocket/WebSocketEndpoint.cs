/*
 * Accepts WebSocket connections and ties each one to a polling ID, which is derived from the
 * session by the same helper on open, message and close. Opening registers a WebsocketConnection
 * with the shared WebSocketEventHandler, attaches a handler for text messages and one for stream
 * messages, replays events cached in the HTTP session for that ID as JSON, and logs an access
 * line. Each message first checks that the HTTP session is still valid, binds the session, locale
 * and user account to the thread, and passes the payload to the event handler. The thread state is
 * cleared afterwards. Closing logs a line and releases the connection by the same ID.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using ikvm.@internal;

namespace cytanor.http.websocket
{
	[SourceFile("SourceFile")]
	public class WebSocketEndpoint : javax.websocket.Endpoint
	{
		/// <summary>
		/// Picks a locale in three steps. The first non-empty "currentlocale" request parameter
		/// wins, then a Locale attribute of the HTTP session, then the thread's current locale,
		/// which is also used for a null session. Example: for ?currentlocale=&amp;currentlocale=de
		/// the empty value is skipped and "de" goes to LocaleUtils.valueOf.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 122, 66, 100, 169, 104, 100, 114, 100, 124,
			105, 138, 227, 69, 125, 101, 121, 101, 164
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.util.Locale getLocaleFromSession(javax.websocket.Session session)
		{
			if (session == null)
			{
				return cytanor.http.servlet.ClientLocale.getThreadLocale();
			}
			java.util.Map requestParameterMap = session.getRequestParameterMap();
			if (requestParameterMap != null)
			{
				java.util.List list = (java.util.List)requestParameterMap.get("currentlocale");
				if (list != null)
				{
					java.util.Iterator iterator = list.iterator();
					while (iterator.hasNext())
					{
						string text = (string)iterator.next();
						if (!cytanor.lib.util.StringFunctions.isEmpty(text))
						{
							return cytanor.lib.util.LocaleUtils.valueOf(text);
						}
					}
				}
			}
			// The HTTP session is read from the user properties under the HttpSession class name,
			// so whatever stores it there must use that same key.
			javax.servlet.http.HttpSession httpSession = (javax.servlet.http.HttpSession)session.getUserProperties().get(ClassLiteral<javax.servlet.http.HttpSession>.Value.getName());
			if (httpSession != null)
			{
				// The locale attribute is likewise keyed by the Locale class name; a missing or
				// null attribute falls through to the thread locale.
				java.util.Locale locale = (java.util.Locale)httpSession.getAttribute(ClassLiteral<java.util.Locale>.Value.getName());
				if (locale != null)
				{
					return locale;
				}
			}
			return cytanor.http.servlet.ClientLocale.getThreadLocale();
		}

		/// <summary>
		/// Starts from the raw query string, or the session id when there is no query string. The
		/// first non-null, non-empty "id" parameter then overrides it. Only a null session yields
		/// "". Example: for ?id=&amp;id=abc the empty value is skipped and "abc" is returned; for
		/// ?x=1 the whole string "x=1" is returned.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 131, 130, 103, 100, 131, 104, 164, 168, 104,
			100, 131, 114, 108, 131, 127, 1, 110, 100, 131,
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getPollingIDFromSession(javax.websocket.Session session)
		{
			string text = "";
			if (session == null)
			{
				return text;
			}
			text = session.getQueryString();
			if (text == null)
			{
				text = session.getId();
			}
			java.util.Map requestParameterMap = session.getRequestParameterMap();
			if (requestParameterMap == null)
			{
				return text;
			}
			java.util.List list = (java.util.List)requestParameterMap.get("id");
			if (list == null || list.isEmpty())
			{
				return text;
			}
			java.util.Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				string text2 = (string)iterator.next();
				if (text2 != null && !global::java.lang.String.instancehelper_isEmpty(text2))
				{
					text = text2;
					break;
				}
			}
			return text;
		}

		[LineNumberTable(38)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WebSocketEndpoint()
		{
		}

		/// <summary>
		/// Logs before calling connectionClosed, so the connection is still registered when its
		/// session and polling ID are read for the log line.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 113, 162, 103, 104, 137, 112, 109, 105, 127,
			160, 92, 173, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onClose(javax.websocket.Session session, javax.websocket.CloseReason closeReason)
		{
			WebSocketEventHandler instance = WebSocketEventHandler.getInstance();
			string pollingIDFromSession = getPollingIDFromSession(session);
			WebsocketConnection connection = instance.getConnection(pollingIDFromSession);
			if (WebSocketServlet.LOGGER.isInfo())
			{
				java.net.URI requestURI = connection.getSession().getRequestURI();
				javax.servlet.http.HttpSession activeHttpSession = connection.getActiveHttpSession();
				// Builds an access-style line: remote address, then quoted "WSCLOSE path
				// SCHEME/version", the close code, -1, the quoted polling ID and the quoted user
				// agent. Without an active HTTP session the Java StringBuilder appends "null" for
				// both attributes.
				string s = new global::java.lang.StringBuilder().append(activeHttpSession?.getAttribute("RemoteAddr")).append(" \"WSCLOSE ").append(requestURI.getPath()).append(" ").append(global::java.lang.String.instancehelper_toUpperCase(requestURI.getScheme())).append("/")
					.append(connection.getSession().getProtocolVersion())
					.append("\" ")
					.append(closeReason.getCloseCode().getCode())
					.append(" -1 \"")
					.append(connection.getPollingID())
					.append("\" \"")
					.append(activeHttpSession?.getAttribute("user-agent"))
					.append("\"")
					.toString();
				WebSocketServlet.LOGGER.info(s);
			}
			instance.connectionClosed(pollingIDFromSession);
		}

		/// <summary>
		/// Registers the connection with the event handler before adding message handlers, so the
		/// first message can already find it through getConnection by the same polling ID.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 108, 130, 135, 104, 105, 169, 239, 111, 239,
			106, 124, 105, 104, 112, 104, 127, 5, 104, 109,
			127, 10, 31, 160, 65, 159, 19, 255, 121, 69,
			227, 59, 99, 109, 100, 179, 106, 99, 111, 102,
			200, 112, 110, 105, 127, 160, 68, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onOpen(javax.websocket.Session session, javax.websocket.EndpointConfig config)
		{
			WebSocketEventHandler instance = WebSocketEventHandler.getInstance();
			string pollingIDFromSession = getPollingIDFromSession(session);
			WebsocketConnection websocketConnection = new WebsocketConnection(session, pollingIDFromSession);
			instance.connectionOpened(pollingIDFromSession, websocketConnection);
			// The text handler gets whole text messages; the stream handler gets whole binary
			// messages as an InputStream.
			session.addMessageHandler(new WebSocketEndpoint.TextMessageHandler(this, session, instance));
			session.addMessageHandler(new WebSocketEndpoint.StreamMessageHandler(this, session, instance));
			javax.servlet.http.HttpSession httpSession = (javax.servlet.http.HttpSession)session.getUserProperties().get(ClassLiteral<javax.servlet.http.HttpSession>.Value.getName());
			// The event cache maps polling IDs to lists of events queued for that ID. Each event
			// is serialized to JSON and sent in list order.
			java.util.HashMap hashMap = WebSocketServlet.getEventCache(httpSession);
			if (hashMap != null)
			{
				java.util.ArrayList arrayList = (java.util.ArrayList)hashMap.get(pollingIDFromSession);
				if (arrayList != null)
				{
					java.util.Iterator iterator = arrayList.iterator();
					while (iterator.hasNext())
					{
						WebSocketEventData webSocketEventData = (WebSocketEventData)iterator.next();
						cytanor.lib.io.StringBuilderWriter stringWriter = new cytanor.lib.io.StringBuilderWriter();
						try
						{
							// The writer is closed in finally, so it is released even when
							// serialization throws.
							cytanor.lib.json.EncodedWriter encodedWriter = new cytanor.lib.json.EncodedWriter(stringWriter);
							try
							{
								new cytanor.lib.json.Json().toJson(webSocketEventData, encodedWriter);
							}
							finally
							{
								encodedWriter.close();
							}
						}
						catch (global::java.io.IOException ex)
						{
							// A serialization failure is logged and reported to the client as an
							// "error" event; the text collected so far is still sent below.
							WebSocketServlet.LOGGER.error(ex);
							if (websocketConnection != null)
							{
								websocketConnection.sendEvent("error", cytanor.lib.util.StringFunctions.getUserFriendlyErrorMessage(ex));
							}
						}
						string @string = stringWriter.toString();
						// Sends through the async remote, so this loop does not block on delivery.
						session.getAsyncRemote().sendText(@string);
					}
					// Empties the cached list once it has been sent, so the same events are not
					// replayed when this polling ID opens again.
					arrayList.clear();
				}
			}
			if (WebSocketServlet.LOGGER.isInfo())
			{
				java.net.URI requestURI = websocketConnection.getSession().getRequestURI();
				javax.servlet.http.HttpSession activeHttpSession = websocketConnection.getActiveHttpSession();
				// Uses the same format as the close line, with "WSOPEN" and -1 in place of the
				// close code.
				string s = new global::java.lang.StringBuilder().append(activeHttpSession?.getAttribute("RemoteAddr")).append(" \"WSOPEN ").append(requestURI.getPath()).append(" ").append(global::java.lang.String.instancehelper_toUpperCase(requestURI.getScheme())).append("/")
					.append(websocketConnection.getSession().getProtocolVersion())
					.append("\" -1 -1 \"")
					.append(websocketConnection.getPollingID())
					.append("\" \"")
					.append(activeHttpSession?.getAttribute("user-agent"))
					.append("\"")
					.toString();
				WebSocketServlet.LOGGER.info(s);
			}
		}

		/// <summary>
		/// Handles whole text messages for one session. It holds the session and event handler it
		/// was built with in onOpen.
		/// </summary>
		[SpecialName]
		[InnerClass(null, default(Modifiers))]
		[Signature("Ljava/lang/Object;Ljavax/websocket/MessageHandler$Whole<Ljava/lang/String;>;")]
		[EnclosingMethod(null, "onOpen", "(Ljavax.websocket.Session;Ljavax.websocket.EndpointConfig;)V")]
		[Implements(new string[]
		{
			"javax.websocket.MessageHandler$Whole"
		})]
		internal class TextMessageHandler : global::java.lang.Object, javax.websocket.MessageHandler.Whole, javax.websocket.MessageHandler
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal javax.websocket.Session session;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal WebSocketEventHandler eventHandler;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal WebSocketEndpoint endpoint;

			[LineNumberTable(145)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal TextMessageHandler(WebSocketEndpoint wse, javax.websocket.Session s, WebSocketEventHandler wseh)
			{
				endpoint = wse;
				session = s;
				eventHandler = wseh;
			}

			// Every message first checks that the HTTP session is valid, then binds the thread
			// context, resolves the connection and hands it the payload wrapped in a
			// FastStringReader.
			[LineNumberTable(new byte[]
			{
				159, 104, 98, 191, 2, 247, 73, 255, 2, 83,
				102, 102, 255, 3, 35, 163, 191, 12, 255, 4,
				85, 102, 102, 255, 6, 39, 99, 255, 13, 86,
				102, 102, 16, 102, 230, 43, 130, 108, 113, 103,
				110, 112, 133, 255, 5, 69, 255, 4, 70, 102,
				102, 255, 6, 52, 99, 109, 255, 23, 72, 102,
				102, 12, 102, 230, 56, 226, 71, 102, 102, 231,
				58, 99, 109, 137, 102, 102, 98
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void handleMessage(string str)
			{
				try
				{
					javax.servlet.http.HttpSession httpSession = (javax.servlet.http.HttpSession)session.getUserProperties().get(ClassLiteral<javax.servlet.http.HttpSession>.Value.getName());
					try
					{
						// Called only as a probe: an invalidated servlet session throws
						// IllegalStateException. In that case the socket is closed with
						// CLOSED_ABNORMALLY and "Session expired", and the message is not
						// processed. A null session instead throws NullPointerException, which the
						// outer catch logs and rethrows.
						httpSession.getCreationTime();
					}
					catch (global::java.lang.IllegalStateException)
					{
						try
						{
							session.close(new javax.websocket.CloseReason(javax.websocket.CloseReason.CloseCodes.CLOSED_ABNORMALLY, "Session expired"));
						}
						catch (global::java.io.IOException ex)
						{
							throw new global::java.lang.RuntimeException(ex);
						}
						return;
					}
					// The WebSocket session, locale and user account are bound to this thread
					// before handleEvent, so the code it calls can read them. The finally block
					// below undoes this.
					cytanor.http.servlet.SessionStore.setWebSocketSession(session);
					cytanor.http.servlet.ClientLocale.setThreadLocale(WebSocketEndpoint.getLocaleFromSession(session));
					cytanor.authentication.@base.LoginManager.initUserAccount(httpSession);
					string pollingIDFromSession = WebSocketEndpoint.getPollingIDFromSession(session);
					WebsocketConnection connection = eventHandler.getConnection(pollingIDFromSession);
					// A message whose polling ID has no registered connection is dropped without a
					// reply.
					if (connection != null)
					{
						try
						{
							eventHandler.handleEvent(new cytanor.lib.json.FastStringReader(str), connection);
						}
						catch (Exception ex)
						{
							WebSocketServlet.LOGGER.error(ex);
							connection.sendEvent("error", cytanor.lib.util.StringFunctions.getUserFriendlyErrorMessage(ex));
						}
					}
				}
				catch (Exception ex)
				{
					WebSocketServlet.LOGGER.error(ex);
					throw;
				}
				finally
				{
					// Runs on every exit, including the early return after an expired session, so
					// thread-bound session state from this message does not carry over to the next
					// task on the thread.
					cytanor.http.servlet.SessionStore.reset();
					cytanor.thread.SessionLocal.allRemoveThreadFromSession();
				}
			}

			// Untyped entry point of MessageHandler.Whole; casts the payload to a string and
			// delegates.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(145)]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
			public virtual void onMessage(object obj)
			{
				handleMessage((string)obj);
			}
		}

		/// <summary>
		/// Same flow as TextMessageHandler for binary messages, except the InputStream goes to
		/// handleEvent as is instead of being wrapped in a reader.
		/// </summary>
		[SpecialName]
		[InnerClass(null, default(Modifiers))]
		[Signature("Ljava/lang/Object;Ljavax/websocket/MessageHandler$Whole<Ljava/io/InputStream;>;")]
		[EnclosingMethod(null, "onOpen", "(Ljavax.websocket.Session;Ljavax.websocket.EndpointConfig;)V")]
		[Implements(new string[]
		{
			"javax.websocket.MessageHandler$Whole"
		})]
		internal class StreamMessageHandler : global::java.lang.Object, javax.websocket.MessageHandler.Whole, javax.websocket.MessageHandler
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal javax.websocket.Session session;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal WebSocketEventHandler eventHandler;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal WebSocketEndpoint endpoint;

			[LineNumberTable(192)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal StreamMessageHandler(WebSocketEndpoint wse, javax.websocket.Session s, WebSocketEventHandler wseh)
			{
				endpoint = wse;
				session = s;
				eventHandler = wseh;
			}

			[LineNumberTable(new byte[]
			{
				159, 93, 98, 191, 2, 247, 73, 255, 2, 83,
				102, 102, 255, 3, 35, 163, 191, 12, 255, 4,
				85, 102, 102, 255, 6, 39, 99, 255, 13, 86,
				102, 102, 16, 102, 230, 43, 130, 108, 113, 103,
				110, 112, 133, 255, 0, 69, 255, 4, 70, 102,
				102, 255, 6, 52, 99, 109, 255, 23, 72, 102,
				102, 12, 102, 230, 56, 226, 71, 102, 102, 231,
				58, 99, 109, 137, 102, 102, 98
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void handleMessage(global::java.io.InputStream @is)
			{
				try
				{
					javax.servlet.http.HttpSession httpSession = (javax.servlet.http.HttpSession)session.getUserProperties().get(ClassLiteral<javax.servlet.http.HttpSession>.Value.getName());
					try
					{
						// Called only as a probe: an invalidated servlet session throws
						// IllegalStateException, and the socket is then closed with "Session
						// expired" without reading the stream.
						httpSession.getCreationTime();
					}
					catch (global::java.lang.IllegalStateException)
					{
						try
						{
							session.close(new javax.websocket.CloseReason(javax.websocket.CloseReason.CloseCodes.CLOSED_ABNORMALLY, "Session expired"));
						}
						catch (global::java.io.IOException ex)
						{
							throw new global::java.lang.RuntimeException(ex);
						}
						return;
					}
					cytanor.http.servlet.SessionStore.setWebSocketSession(session);
					cytanor.http.servlet.ClientLocale.setThreadLocale(WebSocketEndpoint.getLocaleFromSession(session));
					cytanor.authentication.@base.LoginManager.initUserAccount(httpSession);
					string pollingIDFromSession = WebSocketEndpoint.getPollingIDFromSession(session);
					WebsocketConnection connection = eventHandler.getConnection(pollingIDFromSession);
					if (connection != null)
					{
						try
						{
							// The stream is passed straight to the event handler; this method
							// neither reads nor closes it.
							eventHandler.handleEvent(@is, connection);
						}
						catch (Exception ex)
						{
							WebSocketServlet.LOGGER.error(ex);
							connection.sendEvent("error", cytanor.lib.util.StringFunctions.getUserFriendlyErrorMessage(ex));
						}
					}
				}
				catch (Exception ex)
				{
					WebSocketServlet.LOGGER.error(ex);
					throw;
				}
				finally
				{
					// Clears the thread-bound state on every exit, just as the text handler does.
					cytanor.http.servlet.SessionStore.reset();
					cytanor.thread.SessionLocal.allRemoveThreadFromSession();
				}
			}

			// Untyped entry point of MessageHandler.Whole; casts the payload to an InputStream and
			// delegates.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(192)]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
			public virtual void onMessage(object obj)
			{
				handleMessage((global::java.io.InputStream)obj);
			}
		}
	}
}
