/*
 * Forwards servlet request start and end events to ServletRequestListener plugins, loading them
 * from ServerPluginManager only once the manager reports the INIT state. Until then each event is
 * dropped, and loading is tried again on the next event. Once a list is loaded it is kept and
 * never refreshed.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using cytanor.plugin;
using javax.servlet;


namespace cytanor.http
{

	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"javax.servlet.ServletRequestListener"
	})]
	public class ExpandableServletRequestListener : java.lang.Object, ServletRequestListener, java.util.EventListener
	{
		[Signature("Ljava/util/List<Ljavax/servlet/ServletRequestListener;>;")]
		private java.util.List listeners;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 136, 130, 122, 150 })]
		private void initListeners()
		{
			// Both conditions must hold: a list already loaded is never replaced, and a manager in
			// any state other than INIT leaves listeners null.
			if (listeners == null && ServerPluginManager.getInstance().getState() == ServerPluginManager.ServerPluginManagerState.INIT)
			{
				listeners = ServerPluginManager.getInstance().get(ikvm.@internal.ClassLiteral<ServletRequestListener>.Value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(18)]
		public ExpandableServletRequestListener()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 66, 103, 105, 127, 2, 104, 131 })]
		public virtual void requestDestroyed(ServletRequestEvent @event)
		{
			initListeners();
			// Null means the plugins could not be loaded yet, so this request end reaches no
			// plugin.
			if (listeners == null) return;
			var iterator = listeners.iterator();
			while (iterator.hasNext())
			{
				var servletRequestListener = (ServletRequestListener)iterator.next();
				servletRequestListener.requestDestroyed(@event);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 98, 103, 105, 127, 2, 104, 131 })]
		public virtual void requestInitialized(ServletRequestEvent @event)
		{
			initListeners();
			// Same guard as requestDestroyed: without a loaded list the start of this request is
			// not forwarded.
			if (listeners == null) return;
			var iterator = listeners.iterator();
			while (iterator.hasNext())
			{
				var servletRequestListener = (ServletRequestListener)iterator.next();
				servletRequestListener.requestInitialized(@event);
			}
		}
	}
}
