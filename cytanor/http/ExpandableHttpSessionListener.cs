/*
 * Tracks every live HTTP session in a process-wide map keyed by session ID and forwards container
 * session events to HttpSessionListener plugins obtained from ServerPluginManager. Plugin
 * listeners are fetched lazily, because initListeners runs at the top of each callback. On
 * creation the session is registered before plugins hear of it. On destruction the user account is
 * reset, a security event is logged and plugins are notified before the entry is removed, and
 * per-thread session state is cleared even if a step throws.
 */
using System.Runtime.CompilerServices;
using cytanor.authentication.@base;
using cytanor.http.servlet;
using cytanor.logging;
using cytanor.plugin;
using cytanor.thread;
using IKVM.Attributes;
using javax.servlet.http;
using java.util;
using java.util.concurrent;

namespace cytanor.http
{

	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"javax.servlet.http.HttpSessionListener"
	})]
	public class ExpandableHttpSessionListener : java.lang.Object, HttpSessionListener, EventListener
	{
		// Static, so every listener instance shares it; ConcurrentHashMap lets container threads
		// add and remove sessions while getActiveSessions is being read.
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljavax/servlet/http/HttpSession;>;")]
		private static Map activeSessions;

		[Signature("Ljava/util/List<Ljavax/servlet/http/HttpSessionListener;>;")]
		private List listeners;

		// Returns the map's live values view, not a copy, so it reflects later creations and
		// removals.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Collection<Ljavax/servlet/http/HttpSession;>;")]
		[LineNumberTable(40)]
		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public static Collection getActiveSessions()
		{
			return ExpandableHttpSessionListener.activeSessions.values();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 122, 162, 105, 150 })]
		private void initListeners()
		{
			// Loaded once; after the first non-null result the plugin list is reused for the life
			// of this instance.
			if (listeners == null)
			{
				var serverPluginManager = ServerPluginManager.getInstance();
				listeners = serverPluginManager.get(ikvm.@internal.ClassLiteral<HttpSessionListener>.Value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(27)]
		public ExpandableHttpSessionListener()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 66, 103, 104, 115, 127, 2, 104, 131 })]
		public virtual void sessionCreated(HttpSessionEvent @event)
		{
			initListeners();
			var session = @event.getSession();
			// Registered before plugins run, so a plugin already finds the new session in
			// getActiveSessions.
			ExpandableHttpSessionListener.activeSessions.put(session.getId(), session);
			var iterator = this.listeners.iterator();

			while (iterator.hasNext())
			{
				var httpSessionListener = (HttpSessionListener)iterator.next();
				httpSessionListener.sessionCreated(@event);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 127, 130, 167, 104, 103, 145, 127, 2, 104,
			99, 150, 102, 102, 4, 131, 99
		})]
		public virtual void sessionDestroyed(HttpSessionEvent @event)
		{
			initListeners();
			try
			{
				var session = @event.getSession();
				LoginManager.initUserAccount(session);
				SecurityEventLog.SessionDestroyed.log(new object[0]);
				var iterator = this.listeners.iterator();
				while (iterator.hasNext())
				{
					var httpSessionListener = (HttpSessionListener)iterator.next();
					httpSessionListener.sessionDestroyed(@event);
				}
				// Removed only after plugins are notified, so during their callbacks the session
				// is still returned by getActiveSessions.
				ExpandableHttpSessionListener.activeSessions.remove(session.getId());
			}
			finally
			{
				// Runs even when a plugin or the logging throws, so thread-bound session data is
				// cleared on every destroy event.
				SessionStore.reset();
				SessionLocal.allRemoveThreadFromSession();
			}
		}

		[LineNumberTable(29)]
		static ExpandableHttpSessionListener()
		{
			ExpandableHttpSessionListener.activeSessions = new ConcurrentHashMap();
		}
	}
}
