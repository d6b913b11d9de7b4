/*
 * Represents one client connection: either a live websocket Session, or an HTTP session plus a
 * polling ID for clients that fetch events by polling. sendEvent serializes an event name and its
 * data to JSON in memory. When the socket is open, the bytes go out as a binary message; otherwise
 * the event is queued in the HTTP session's event cache under the polling ID. The class also keeps
 * a list of resources that closeCloseables closes together, and sets the thread locale from
 * whichever session it holds.
 */
using java.io;
using java.lang;
using java.net;
using java.nio;
using java.util;
using javax.servlet.http;
using javax.websocket;
using System.Runtime.CompilerServices;
using cytanor.http.servlet;
using cytanor.http.websocket;
using cytanor.lib.io;
using cytanor.lib.json;
using cytanor.lib.util;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using Exception = System.Exception;
using Object = java.lang.Object;
using Throwable = java.lang.Throwable;

namespace cytanor.http.websocket
{
	
	[SourceFile("SourceFile")]
	public class WebsocketConnection : Object
	{
		
		/// <summary>
		/// Null when the connection was built from an HttpSession.
		/// </summary>
		private Session session;
		
		/// <summary>
		/// Null when the connection was built from a websocket Session; getActiveHttpSession then
		/// finds it through the socket's user properties.
		/// </summary>
		private HttpSession httpSession;
		
		private string pollingID;
		
		/// <summary>
		/// Resources closed together by closeCloseables; duplicates are allowed, and
		/// removeCloseable drops only the first equal entry.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/List<Ljava/io/Closeable;>;")]
		private List closeables;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 121, 162, 105, 136, 105, 159, 2
		})]
		public virtual HttpSession getActiveHttpSession()
		{
			if (this.httpSession != null)
			{
				return this.httpSession;
			}
			if (this.session != null)
			{
				return (HttpSession)this.session.getUserProperties().get(ClassLiteral<HttpSession>.Value.getName());
			}
			return null;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 117, 162, 112, 109, 104, 127, 160,
			79, 172, 105, 104, 109, 127, 9, 31,
			160, 65, 159, 19, 223, 121, 227, 60, 99, 109,
			115, 130, 110, 159, 4, 127, 3, 106, 110, 108,
			113, 101, 104, 141, 107, 106, 177
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void sendEvent(string eventName, object data)
		{
			// Logs only for socket connections, in an access-log-like line whose status and size
			// fields are fixed at -1. A missing HTTP session or attribute is written as "null".
			if (session != null && WebSocketServlet.LOGGER.isInfo())
			{
				URI requestURI = getSession().getRequestURI();
				HttpSession activeHttpSession = getActiveHttpSession();
				string text = new StringBuilder().append(activeHttpSession?.getAttribute("RemoteAddr")).append(" \"WSOUT ").append(eventName).append("@").append(requestURI.getPath())
					.append(" ")
					.append(global::java.lang.String.instancehelper_toUpperCase(requestURI.getScheme()))
					.append("/")
					.append(getSession().getProtocolVersion())
					.append("\" -1 -1 \"")
					.append(getPollingID())
					.append("\" \"")
					.append(activeHttpSession?.getAttribute("user-agent"))
					.append("\"")
					.toString();
				WebSocketServlet.LOGGER.info(text);
			}
			WebSocketEventData webSocketEventData = new WebSocketEventData(eventName, data);
			// Serializing into memory first means a failure happens before anything is sent or
			// queued.
			FastByteArrayOutputStream fastByteArrayOutputStream = new FastByteArrayOutputStream();
			try
			{				
				EncodedWriter encodedWriter = new EncodedWriter(fastByteArrayOutputStream);
				Exception primaryException = null;
				try
				{
					new Json().toJson(webSocketEventData, encodedWriter);
				}
				catch (Exception ex)
				{
					primaryException = ex;
					throw;
				}
				finally
				{
					// The writer is always closed; if serializing threw, a failure while closing
					// is attached to the first exception as suppressed instead of replacing it.
					if (primaryException == null)
					{
						encodedWriter.close();
					}
					else
					{
						try
						{
							((Closeable)encodedWriter).close();
						}
						catch (Exception ex2)
						{
							Throwable.instancehelper_addSuppressed(primaryException, ex2);
						}
					}
				}
			}
			catch (IOException ex3)
			{
				WebSocketServlet.LOGGER.error(ex3);
				// The original event is dropped, and an "error" event carrying a user-friendly
				// message is sent in its place.
				sendEvent("error", StringFunctions.getUserFriendlyErrorMessage(ex3));
				return;
			}
			if (session != null && session.isOpen())
			{
				// The send is asynchronous, so this returns without waiting for delivery.
				session.getAsyncRemote().sendBinary(ByteBuffer.wrap(fastByteArrayOutputStream.toByteArray()));
				return;
			}
			HttpSession sessionOfSocket = getActiveHttpSession();
			HashMap hashMap = WebSocketServlet.getEventCache(sessionOfSocket);
			// A socket connection whose socket is closed takes its polling ID from the websocket
			// session; a polling connection uses the stored ID.
			string pollingIDFromSession = session != null ? WebSocketEndpoint.getPollingIDFromSession(session) : pollingID;
			// Without a polling ID or an event cache, the event is discarded.
			if (pollingIDFromSession != null && hashMap != null)
			{
				ArrayList arrayList = (ArrayList)hashMap.get(pollingIDFromSession);
				if (arrayList == null)
				{
					// The first queued event for a polling ID creates its list.
					arrayList = new ArrayList();
					hashMap.put(pollingIDFromSession, arrayList);
				}
				// Additions are made under the list's own monitor.
				lock (arrayList)
				{
					arrayList.add(webSocketEventData);
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 130, 233, 56, 236, 73, 104,
			104
		})]
		public WebsocketConnection(Session session, string pollingID)
		{
			this.closeables = new ArrayList();
			this.session = session;
			this.pollingID = pollingID;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 129, 98, 233, 45, 236, 84, 104,
			104
		})]
		public WebsocketConnection(HttpSession httpSession, string pollingID)
		{
			this.closeables = new ArrayList();
			this.httpSession = httpSession;
			this.pollingID = pollingID;
		}
		
		[LineNumberTable(79)]
		public virtual HttpSession getHttpSession()
		{
			return this.httpSession;
		}
		
		[LineNumberTable(71)]
		public virtual Session getSession()
		{
			return this.session;
		}
		
		[LineNumberTable(63)]
		public virtual string getPollingID()
		{
			return this.pollingID;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 107, 130, 105, 109, 103, 107, 119,
			105, 174
		})]
		public virtual void setSessionLocale()
		{
			if (this.session != null)
			{
				Locale localeFromSession = WebSocketEndpoint.getLocaleFromSession(this.session);
				ClientLocale.setThreadLocale(localeFromSession);
				return;
			}
			if (this.httpSession != null)
			{
				object attribute = this.httpSession.getAttribute(ClassLiteral<Locale>.Value.getName());
				// A missing or non-Locale attribute leaves the thread locale unchanged.
				if (attribute is Locale)
				{
					ClientLocale.setThreadLocale((Locale)attribute);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 98, 159, 2, 185, 3, 162,
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void closeCloseables()
		{
			Iterator iterator = this.closeables.iterator();
			while (iterator.hasNext())
			{
				Closeable closeable = (Closeable)iterator.next();
				try
				{
					// An IOException from one resource is ignored so the rest still get closed.
					// The list is not cleared, so a second call closes everything again.
					closeable.close();
				}
				catch (IOException)
				{
				}
			}
		}
		
		[LineNumberTable(new byte[]
		{
			159, 100, 162, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void addCloseable(Closeable c)
		{
			this.closeables.add(c);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 98, 162, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void removeCloseable(Closeable c)
		{
			this.closeables.remove(c);
		}
	}
}
