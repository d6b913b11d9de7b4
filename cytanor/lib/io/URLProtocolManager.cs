/*
 * Registers custom URL protocol handlers in a shared map and makes java.net.URL resolve them.
 * register tries successive methods and checks each by building a test URL. It first relies on
 * what is already installed, then installs a stream handler factory, and finally copies the map
 * into URL's private handlers table by reflection, logging an error if all of these fail.
 */
namespace cytanor.lib.io
{
	public class URLProtocolManager : global::java.lang.Object
	{
		private static global::java.util.Map streamHandlers;
		
		public static void  register(string protocol, global::java.net.URLStreamHandler handler)
		{
			global::cytanor.logging.Logger logger = global::cytanor.logging.LogManager.getConfigLogger();
			streamHandlers.put(protocol, handler);
			// On Java 8 and older, the reflective table is filled at once, before the first test.
			if (global::cytanor.shared.utils.Version.getJavaVersion().getMajor() <= 8)
			{
				registerHandlers(logger);
			}
			try
			{
				testURL(protocol, logger);
				return ;
			}
			catch (global::java.net.MalformedURLException e)
			{
				try
				{
					// Installing the factory is allowed only once per JVM; if it fails, the
					// reflective path is tried.
					new URLProtocolManager.MyFactory().run();
					testURL(protocol, logger);
					return ;
				}
				catch (global::System.Exception e2)
				{
					registerHandlers(logger);
					try
					{
						testURL(protocol, logger);
						return ;
					}
					catch (global::java.net.MalformedURLException e1)
					{
						logger.error("Could not register the URL protocol: " + protocol);
						logger.error(e1);
						return ;
					}
				}
			}
		}
		
		private static void  registerHandlers(global::cytanor.logging.Logger logger)
		{
			try
			{
				global::java.lang.reflect.Field field = global::ikvm.@internal.ClassLiteral<global::java.net.URL>.Value.getDeclaredField("handlers");
				field.setAccessible(true);
				global::java.util.Hashtable map = (global::java.util.Hashtable) field.get(null);
				map.putAll(streamHandlers);
				return ;
			}
			catch (global::System.Exception e)
			{
				logger.error(e);
				return ;
			}
		}
		
		private static void  testURL(string str, global::cytanor.logging.Logger logger)
		{
			// A protocol with no handler makes the URL constructor throw MalformedURLException,
			// which is how register detects failure.
			new global::java.net.URL(str + ":x.rpt");
			if (logger.isDebug())
			{
				logger.debug("URL protocol " + str + " registered.");
			}
		}
		
		public URLProtocolManager()
		{
		}
		
		internal static global::java.net.URLStreamHandler  getStreamHandlerStatic(string str)
		{
			return (global::java.net.URLStreamHandler) streamHandlers.get(str);
		}
		
		static URLProtocolManager()
		{
			streamHandlers = new global::java.util.concurrent.ConcurrentHashMap();
		}
		
		internal sealed class MyFactory : global::java.lang.Object, global::java.lang.Runnable
		{
			internal MyFactory()
			{
			}
			
			public void  run()
			{
				global::java.net.URL.setURLStreamHandlerFactory(new global::cytanor.lib.io.URLProtocolManagerURLStreamHandlerProvider());
			}
		}
	}
}
