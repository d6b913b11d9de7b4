/*
 * Finds the persistence URI once, when the class is first used. It tries a JVM system property
 * first, then an environment variable of the same name, then a persistence.properties file in the
 * plugins/persistence folder under the base directory. The value is null if none of these gives
 * one.
 */
using System.Runtime.CompilerServices;

namespace cytanor.persistence.spi
{
	public class PersistenceURI : java.lang.Object
	{
		private static string persistenceUri;

		static PersistenceURI()
		{
			string text = java.lang.System.getProperty("solrivik_persistence");
			if (text == null)
			{
				text = java.lang.System.getenv("solrivik_persistence");
				if (text == null)
				{
					java.io.File file = new java.io.File(getPersistenceLibDir(), "persistence.properties");
					if (file.exists())
					{
						java.util.Properties properties = new java.util.Properties();
						// Any failure opening or reading the file is swallowed, so a bad file
						// behaves like a missing one.
						try
						{
							java.io.FileInputStream fileInputStream = new java.io.FileInputStream(file);
							try
							{
								properties.load(fileInputStream);
								text = properties.getProperty("solrivik_persistence");
							}
							finally
							{
								fileInputStream.close();
							}
						}
						catch (System.Exception)
						{
						}
					}
				}
			}
			// Can be null, and getPersistenceURI returns it unchecked.
			persistenceUri = text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PersistenceURI()
		{
		}

		public static string getPersistenceURI()
		{
			return persistenceUri;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getPersistenceLibDir()
		{
			// A base directory of "/opt/app" gives "/opt/app/plugins/persistence".
			return new java.lang.StringBuilder().append(cytanor.classloader.BaseLocator.getBaseDirectory(new ConsoleLogger("Config"))).append("/plugins/persistence").toString();
		}

		internal sealed class ConsoleLogger : cytanor.logging.StaticLogger
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ConsoleLogger(string name)
				: base(name)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override void log(cytanor.logging.LogLevel level, object message)
			{
				// Exceptions always print with their stack trace to stderr, whatever the level.
				if (message is System.Exception)
				{
					java.lang.Throwable.instancehelper_printStackTrace((System.Exception)message, java.lang.System.err);
					return;
				}
				// Other messages print to stdout only when the level's value is 1 or below.
				if (level.getValue() <= 1)
				{
					java.lang.System.@out.println(message);
				}
			}
		}
	}
}
