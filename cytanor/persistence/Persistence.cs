/*
 * Supplies the process-wide storage object. It is built lazily, once for normal use and once for a
 * recovery configuration, and can be dropped and rebuilt. Singleton.create picks the backend: a
 * folder-based store when no persistence URI applies, or else the first service-loaded
 * PersistenceFactory found in the library folder's jars that accepts the URI. Creation runs under
 * the Singleton class monitor, and reset takes that same monitor. Log lines about the chosen store
 * are written on the common ForkJoinPool, so callers do not wait for them.
 */
using cytanor.config;
using cytanor.error;
using cytanor.lib.io;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.persistence.file;
using cytanor.persistence.spi;
using cytanor.thread;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.net;
using java.util;
using java.util.concurrent;
using java.util.prefs;
using System.Runtime.CompilerServices;

namespace cytanor.persistence
{
	[SourceFile("Persistence.java")]
	public partial interface Persistence
	{
		[Signature("<T:Ljava/lang/Object;>(Lcom/solrivik/persistence/PersistenceListener<TT;>;)V")]
		void registerListener(PersistenceListener pl);

		[Signature("<T:Ljava/lang/Object;>(TT;)V")]
		void sendEvent(object obj);

		[Modifiers(Modifiers.Public)]
		[Signature("<ID:Ljava/lang/Object;>(Ljava/lang/String;)Lcom/solrivik/persistence/SearchIndexPersistence<TID;>;")]
		SearchIndexPersistence getSearchIndexPersistence(string name);

		int getNodeCount();

		[Modifiers(Modifiers.Public)]
		string getUID();

		/// <summary>
		/// Declared to throw NullPointerException and IllegalArgumentException for paths it cannot
		/// accept.
		/// </summary>
		[Throws("java.lang.NullPointerException", "java.lang.IllegalArgumentException")]
		PersistenceEntry resolve(string str);

		EventLogPersistence getEventLogPersistence(string str);

		ServerLock tryLock(string str);

		/// <summary>
		/// Implementations may route this overload, and the Class overload below, through
		/// __DefaultMethods, which lock on the text form of the key.
		/// </summary>
		[Modifiers(Modifiers.Public)]
		ServerLock tryLock(cytanor.id.GUID uid);

		[Modifiers(Modifiers.Public)]
		ServerLock tryLock(Class key);

		ServerLock tryReadLock(string str);

		ServerLock tryWriteLock(string str);

		[SourceFile("Persistence.java")]
		public abstract class Singleton : Object
		{
			/// <summary>
			/// Read outside the lock first; only a null read takes the monitor and checks again, so
			/// at most one store is created while it stays null.
			/// </summary>
			private static Persistence instance;

			/// <summary>
			/// Holds the same object as instance when no recovery configuration exists, because
			/// create(true) then returns getInstance().
			/// </summary>
			private static Persistence recoveryInstance;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 67, 98, 103, 100, 109, 104, 140, 103, 144
			})]
			internal static Persistence getInstance()
			{
				Persistence persistence = instance;
				if (persistence == null)
				{
					Class clazz;
					System.Threading.Monitor.Enter(clazz = ClassLiteral<Persistence.Singleton>.Value);
					try
					{
						// Checked again under the monitor, because another thread may have created
						// the store between the first read and Monitor.Enter.
						if (instance == null)
						{
							instance = create(false);
						}
						persistence = instance;
					}
					finally
					{
						System.Threading.Monitor.Exit(clazz);
					}
				}
				return persistence;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(285)]
			internal static Persistence setInstance(Persistence p)
			{
				return instance = p;
			}

			[LineNumberTable(new byte[]
			{
				159, 63, 162, 103, 100, 109, 104, 140, 103, 144
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Persistence getRecoveryInstance()
			{
				Persistence persistence = recoveryInstance;
				if (persistence == null)
				{
					Class clazz;
					System.Threading.Monitor.Enter(clazz = ClassLiteral<Persistence.Singleton>.Value);
					try
					{
						if (recoveryInstance == null)
						{
							// getInstance, reached from inside create, enters the same monitor
							// again; .NET monitors are reentrant, so this cannot deadlock on its
							// own thread.
							recoveryInstance = create(true);
						}
						persistence = recoveryInstance;
					}
					finally
					{
						System.Threading.Monitor.Exit(clazz);
					}
				}
				return persistence;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(285)]
			internal static Persistence setRecoveryInstance(Persistence p)
			{
				return recoveryInstance = p;
			}

			[LineNumberTable(new byte[]
			{
				159, 39, 162, 248, 74
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private static void log(object message)
			{
				// The message is written later on a pool thread, so its order against other log
				// output is not fixed.
				ForkJoinPool.commonPool().execute(new LogTask(message));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 55, 65, 67, 103, 103, 103, 135, 103, 195,
				105, 115, 127, 6, 137, 114, 101, 205, 104, 119,
				101, 127, 28, 111, 143, 159, 6, 63, 1, 227,
				59, 255, 2, 76, 127, 8, 111, 104, 100, 127,
				2, 107, 101, 131, 117, 99, 101, 159, 41, 127,
				1, 158, 99, 109, 104, 104
			})]
			private static Persistence create(bool recovery)
			{
				string uri = PersistenceURI.getPersistenceURI();
				string recoveryConfiguration = ConfigurationManager.getRecoveryConfiguration();
				// With recovery requested but no recovery configuration, the recovery store is the
				// normal store.
				if (recovery && recoveryConfiguration == null)
				{
					return getInstance();
				}
				// While a recovery configuration is active, the normal store also drops the URI
				// and, as isFilePersistence assumes, becomes a folder store.
				if (!recovery && recoveryConfiguration != null)
				{
					uri = null;
				}
				try
				{
					if (StringFunctions.isEmpty(uri))
					{
						// The recovery store gets the recovery configuration; the normal store
						// passes null to the factory.
						FilePersistence filePersistence = new FilePersistenceFactory(recovery ? recoveryConfiguration : null).createInstance();
						log(new StringBuilder().append("Persistence: ").append(filePersistence.getPersistenceFolder()).toString());
						return filePersistence;
					}
					ClassLoader classLoader = ClassLiteral<Persistence.Singleton>.Value.getClassLoader();
					// getClassLoader may return null for the bootstrap loader, so the system
					// loader is used as the parent instead.
					if (classLoader == null)
					{
						classLoader = ClassLoader.getSystemClassLoader();
					}
					ArrayList libraries = new ArrayList();
					// listFiles returns null when the folder is missing or unreadable; then no
					// jars are added and only the parent loader's services are found.
					File[] files = new File(PersistenceURI.getPersistenceLibDir()).listFiles();
					if (files != null)
					{
						for (int i = 0; i < files.Length; i++)
						{
							File file = files[i];
							string name = file.getName().ToLower();
							// The name is lower-cased first, so "Store.JAR" counts as a jar too;
							// jars whose URL cannot be formed are skipped.
							if (name.EndsWith(".jar", System.StringComparison.Ordinal))
							{
								try
								{
									libraries.add(file.toURI().toURL());
								}
								catch (MalformedURLException)
								{
								}
							}
						}
					}
					URLClassLoader libraryClassLoader = new URLClassLoader((URL[])libraries.toArray(new URL[libraries.size()]), classLoader);
					ServiceLoader serviceLoader = ServiceLoader.load(ClassLiteral<PersistenceFactory>.Value, libraryClassLoader);
					ArrayList factoryNames = new ArrayList();
					Persistence persistence = null;
					Iterator iterator = serviceLoader.iterator();
					// Factories are tried in ServiceLoader order, and the first non-null result
					// wins. If two factories accept the URI, only the first is used.
					while (iterator.hasNext())
					{
						PersistenceFactory persistenceFactory = (PersistenceFactory)iterator.next();
						persistence = persistenceFactory.createPersistence(uri);
						if (persistence != null)
						{
							break;
						}
						// The names of declining factories are kept only for the error message
						// below.
						factoryNames.add(Object.instancehelper_getClass(persistenceFactory).getName());
					}
					if (persistence == null)
					{
						throw new Error(new StringBuilder().append("No Persistence loaded for config: ").append(uri).append("\n\tsearch in libraries: ").append(libraries)
							.append("\n\tfound factories: ")
							.append(factoryNames)
							.toString());
					}
					log(new StringBuilder().append("Persistence: ").append(uri).toString());
					return persistence;
				}
				catch (System.Exception exception)
				{
					// Every failure, including the Error above, is printed to standard error,
					// queued for the log, and then passed to ErrorCode.throwAny.
					System.Exception ex = ByteCodeHelper.MapException<System.Exception>(exception, ByteCodeHelper.MapFlags.None);
					Throwable.instancehelper_printStackTrace(ex, java.lang.System.err);
					log(ex);
					ErrorCode.throwAny(ex);
					return null;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 38, 66, 140, 191, 1, 3, 162, 113, 108
			})]
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
			private static void writeLog(object message)
			{
				// The current configuration is fetched, and its result discarded, before the short
				// pause and the two log writes.
				ConfigurationManager.getInstance().getCurrent();
				try
				{
					Thread.sleep(10L);
				}
				catch (InterruptedException)
				{
				}
				LogManager.getLogger("Persistence").info(message);
				LogManager.getConfigLogger().info(message);
			}

			[LineNumberTable(285)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Singleton()
				: base()
			{
			}

			[LineNumberTable(new byte[]
			{
				159, 69, 66, 114
			})]
			static Singleton()
			{
				// Runs once, before the first use of Singleton, so "persistence" URLs can be
				// resolved as soon as any store is requested.
				URLProtocolManager.register("persistence", new PersistenceURLHandler());
			}

			/// <summary>
			/// Carries one message from log to writeLog on a pool thread.
			/// </summary>
			private sealed class LogTask : Runnable
			{
				private readonly object message;

				internal LogTask(object message)
				{
					this.message = message;
				}

				public void run()
				{
					writeLog(message);
				}
			}
		}

		/// <summary>
		/// The store of this server, created on first use.
		/// </summary>
		public static Persistence getInstance()
		{
			return Singleton.getInstance();
		}

		/// <summary>
		/// The store of the recovery configuration while one is set, else the normal store.
		/// </summary>
		public static Persistence getRecoveryEnabledInstance()
		{
			return Singleton.getRecoveryInstance();
		}

		/// <summary>
		/// Drops both stores, so the next use creates them again.
		/// </summary>
		public static void reset()
		{
			// Takes the same monitor as creation, so a reset cannot interleave with a store being
			// built; the next getter call runs create again.
			lock (ClassLiteral<Persistence.Singleton>.Value)
			{
				Singleton.setInstance(null);
				Singleton.setRecoveryInstance(null);
			}
		}

		/// <summary>
		/// True when the normal store is the folder store, decided as Singleton.create decides it,
		/// without creating the store.
		/// </summary>
		public static bool isFilePersistence()
		{
			return ConfigurationManager.getRecoveryConfiguration() != null || StringFunctions.isEmpty(PersistenceURI.getPersistenceURI());
		}

		/// <summary>
		/// The root of the user (true) or system (false) preferences: Java's own preferences with
		/// the folder store, else preferences kept in the store.
		/// </summary>
		public static Preferences getPreferences(bool isUser)
		{
			if (isFilePersistence())
			{
				return new WrappedPeferences(isUser ? Preferences.userRoot() : Preferences.systemRoot());
			}
			return new WrappedPeferences(new PersistencePreferences(getInstance(), isUser));
		}

		[HideFromJava]
		public static class __DefaultMethods
		{
			public static ServerLock tryLock(Persistence self, cytanor.id.GUID uid)
			{
				// A GUID is locked by its string form, so it shares a lock with tryLock on the
				// same text.
				return self.tryLock(uid.toString());
			}

			public static ServerLock tryLock(Persistence self, Class key)
			{
				// A class is locked by its fully qualified name.
				return self.tryLock(key.getName());
			}
		}

		[HideFromJava]
		public static class __Methods
		{
			/// <summary>
			/// Static forwarders to the interface's static methods.
			/// </summary>
			public static Persistence getInstance()
			{
				return Persistence.getInstance();
			}

			public static Persistence getRecoveryEnabledInstance()
			{
				return Persistence.getRecoveryEnabledInstance();
			}

			public static void reset()
			{
				Persistence.reset();
			}

			public static bool isFilePersistence()
			{
				return Persistence.isFilePersistence();
			}

			public static Preferences getPreferences(bool apply)
			{
				return Persistence.getPreferences(apply);
			}
		}
	}
}
