/*
 * Pools JDBC connections per distinct driver, URL and properties combination and hands them out
 * wrapped in PoolConnection objects. getConnection resolves and caches the Driver, finds or
 * creates the entry list for the data source, and then either reuses an idle, valid entry through
 * FindIdleConnection or connects a new PoolEntry. When a configured maximum is reached, it waits
 * on a shared lock object that entries notify from connectionClosed and close. A background reaper
 * thread, started by the constructor, closes entries left idle past the idle timeout, and three
 * configuration values update the limit, the idle timeout and the login timeout. Changes to entry
 * lists are made under the pool's own monitor.
 */
using System.Runtime.CompilerServices;
using cytanor.classloader;
using cytanor.config;
using cytanor.logging;
using cytanor.report;
using cytanor.report.i18n;
using ikvm.@internal;
using java.lang;
using java.sql;
using java.util;
using java.util.concurrent;

namespace cytanor.report.pool
{
	public class InternalConnectionPool : object, ConnectionPool
	{
		/// <summary>
		/// Static, so it holds the reaper threads started by every pool instance; shutdown
		/// interrupts each of them.
		/// </summary>
		private static Vector poolThreads = new Vector();

		/// <summary>
		/// Maps each DataSource key to an ArrayList of PoolEntry objects; lookups use DataSource
		/// equality, so requests with the same driver, URL and properties share one list.
		/// </summary>
		private ConcurrentHashMap poolsByDataSource;

		/// <summary>
		/// Driver instances keyed by the requested class name, so a named driver is instantiated
		/// once per pool; read and filled under the pool lock.
		/// </summary>
		private Hashtable drivers;

		/// <summary>
		/// Milliseconds an unused entry may stay open before the reaper closes it; a value of zero
		/// or less ends the reaper loop.
		/// </summary>
		private long idleTimeout;

		/// <summary>
		/// Upper bound on entries in one data source list; zero means no limit.
		/// </summary>
		private int maxConnections;

		/// <summary>
		/// Milliseconds getConnection waits for a free entry once the limit is reached; zero means
		/// waiting with no time bound.
		/// </summary>
		private long loginTimeout;

		/// <summary>
		/// Monitor that getConnection waits on and that entries notify when they become free or are
		/// closed.
		/// </summary>
		private object waitLock;

		private InternalConnectionPool.IdleConnectionReaper reaperTask;

		/// <summary>
		/// Created lazily by GetCallerId and passed to driver lookup and instantiation.
		/// </summary>
		private static CallerID callerId;

		internal static object GetWaitLock(InternalConnectionPool pool)
		{
			return pool.waitLock;
		}

		/// <summary>
		/// Claims the first entry that is not in use by marking it in use and stamping the time
		/// under the pool lock, then checks its JDBC connection. Entries with no connection, or
		/// with an invalid one, are dropped from the list (invalid ones are closed first) and the
		/// scan goes on. Returns null when nothing usable is found.
		/// </summary>
		private PoolConnection FindIdleConnection(ArrayList entries)
		{
			for (int index = 0; index < entries.size(); index++)
			{
				InternalConnectionPool.PoolEntry entry;
				// Read under the pool lock, since other callers and the reaper remove entries.
				lock (this)
				{
					// The size is checked again because entries may have been removed between the
					// loop test and taking the lock.
					if (index >= entries.size())
					{
						break;
					}
					entry = (InternalConnectionPool.PoolEntry)entries.get(index);
				}
				// This unlocked check only skips busy entries quickly; it is repeated under the
				// lock before the entry is claimed.
				if (InternalConnectionPool.PoolEntry.IsInUse(entry))
				{
					continue;
				}
				lock (this)
				{
					if (InternalConnectionPool.PoolEntry.IsInUse(entry))
					{
						continue;
					}
					// If the entry's last connect failed under 30000 ms ago, that SQLException is
					// rethrown. For example, a failure at t=0 is rethrown to a caller at t=20000,
					// while at t=31000 the entry is claimed and then removed below, because it has
					// no connection.
					if (InternalConnectionPool.PoolEntry.GetLastError(entry) != null && InternalConnectionPool.PoolEntry.GetLastUsedTime(entry) + 30000L > java.lang.System.currentTimeMillis())
					{
						throw InternalConnectionPool.PoolEntry.GetLastError(entry);
					}
					InternalConnectionPool.PoolEntry.SetInUse(entry, true);
					InternalConnectionPool.PoolEntry.SetLastUsedTime(entry, java.lang.System.currentTimeMillis());
				}
				if (InternalConnectionPool.PoolEntry.GetJdbcConnection(entry) == null)
				{
					lock (this)
					{
						entries.remove(entry);
					}
				}
				else
				{
					Connection cachedConnection = InternalConnectionPool.PoolEntry.GetJdbcConnection(entry);
					bool invalid = true;
					try
					{
						// The driver is asked to validate within 5 seconds. If that throws,
						// isClosed decides instead, and if isClosed throws too, invalid stays
						// true.
						invalid = !cachedConnection.isValid(5);
					}
					catch (System.Exception)
					{
						try
						{
							invalid = cachedConnection.isClosed();
						}
						catch (System.Exception)
						{
						}
					}
					if (invalid)
					{
						try
						{
							entry.close();
						}
						catch (System.Exception)
						{
						}
						lock (this)
						{
							entries.remove(entry);
						}
					}
					else
					{
						// The entry stays claimed until connectionClosed or close clears its
						// in-use flag.
						return new PoolConnection(cachedConnection, entry);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Defaults are a 10-minute idle timeout, no connection limit and a 10-second wait for a
		/// free entry. The reaper thread starts here, and the three configuration value objects are
		/// bound to this pool so that their setValue writes into its fields.
		/// </summary>
		public InternalConnectionPool()
		{
			this.poolsByDataSource = new ConcurrentHashMap();
			this.drivers = new Hashtable();
			this.idleTimeout = 600000L;
			this.maxConnections = 0;
			this.loginTimeout = 10000L;
			this.waitLock = new object();
			this.reaperTask = new InternalConnectionPool.IdleConnectionReaper(this);
			new InternalConnectionPool.MaxConnectionsValue(this, ConfigKey.MAX_CONNECTIONS);
			new InternalConnectionPool.PoolTimeoutValue(this, ConfigKey.CONNECTION_POOL_TIMEOUT);
			new InternalConnectionPool.LoginTimeoutValue(this, ConfigKey.LOGIN_TIMEOUT);
		}

		/// <summary>
		/// Failures while resolving the driver are wrapped in a report exception that names the
		/// driver class. A null class name lets DriverManager pick a driver by URL, and that
		/// driver's class name becomes the key. Otherwise the cached or newly created Driver is
		/// used.
		/// </summary>
		public virtual PoolConnection getConnection(string driverClassName, string connectionUrl, Properties properties)
		{
			Driver value;
			try
			{
				if (driverClassName == null)
				{
					value = DriverManager.getDriver(connectionUrl, InternalConnectionPool.GetCallerId());
					driverClassName = java.lang.Object.instancehelper_getClass(value).getName();
				}
				else
				{
					lock (this)
					{
						value = (Driver)this.drivers.get(driverClassName);
						if (value == null)
						{
							try
							{
								value = (Driver)LoaderUtils.classForName(driverClassName, this).newInstance(InternalConnectionPool.GetCallerId());
							}
							catch (ClassNotFoundException exception)
							{
								// Only for this one class name, a missing class is replaced by a
								// fallback ODBC driver class; any other missing class is rethrown.
								if (driverClassName.Equals("sun.jdbc.odbc.JdbcOdbcDriver"))
								{
									if (BaseUtils.isDebug())
									{
										BaseUtils.debug(exception);
									}
									value = (Driver)LoaderUtils.classForName("cytanor.odbc.OdbcDriver", this).newInstance(InternalConnectionPool.GetCallerId());
								}
								else
								{
									throw;
								}
							}
							// The instance is cached under the requested name, even when the
							// fallback class was loaded.
							this.drivers.put(driverClassName, value);
						}
					}
				}
			}
			catch (java.lang.Exception exception)
			{
				object[] args = new object[]
				{
					driverClassName
				};
				throw ReportExceptionFactory.createReportExceptionWithCause(exception, ReportErrorCode.fkh, args);
			}
			// Driver is resolved by this point, so the constructor here can only reject a null
			// URL.
			InternalConnectionPool.DataSource dataSource = new InternalConnectionPool.DataSource(this, driverClassName, connectionUrl, properties);
			ArrayList arrayList;
			lock (this)
			{
				arrayList = (ArrayList)this.poolsByDataSource.get(dataSource);
				if (arrayList == null)
				{
					arrayList = new ArrayList();
					this.poolsByDataSource.put(dataSource, arrayList);
				}
			}
			PoolConnection poolConnection = this.FindIdleConnection(arrayList);
			if (poolConnection != null)
			{
				return poolConnection;
			}
			// A new entry starts in use with the current time, before the limit check decides
			// whether it can be added.
			InternalConnectionPool.PoolEntry poolEntry = new InternalConnectionPool.PoolEntry(this);
			if (this.maxConnections != 0)
			{
				int num;
				lock (arrayList)
				{
					num = arrayList.size();
				}
				if (this.maxConnections <= num)
				{
					long num2 = java.lang.System.currentTimeMillis();
					long num3 = 0L;
					lock (this.waitLock)
					{
						// An entry released between the search above and taking this lock sent its notify
						// before anyone waited, so the search is repeated under the lock first.
						poolConnection = this.FindIdleConnection(arrayList);
						if (poolConnection != null)
						{
							return poolConnection;
						}
						// The wait ends when the elapsed time reaches loginTimeout (unless it is
						// zero), when the limit is set to zero, or when the list has shrunk below
						// the limit. For example, with loginTimeout 10000, a wake-up at 4000 ms
						// elapsed leads to a next wait of 6000 ms.
						while ((num3 < this.loginTimeout || this.loginTimeout == 0L) && this.maxConnections != 0 && this.maxConnections <= arrayList.size())
						{
							try
							{
								// Waiting releases waitLock so entries can notify; an interrupt is
								// ignored and the loop re-checks its conditions.
								java.lang.Object.instancehelper_wait(this.waitLock, (this.loginTimeout != 0L) ? (this.loginTimeout - num3) : 0L);
							}
							catch (InterruptedException)
							{
							}
							poolConnection = this.FindIdleConnection(arrayList);
							if (poolConnection != null)
							{
								return poolConnection;
							}
							num3 = java.lang.System.currentTimeMillis() - num2;
						}
					}
				}
				// Reached after the wait times out while still at the limit; a loginTimeout of
				// 10000 is reported as "10 s." together with the limit.
				if (this.maxConnections != 0 && this.maxConnections <= arrayList.size())
				{
					object[] args2 = new object[]
					{
						this.loginTimeout / 1000L + " s.",
						new Integer(this.maxConnections)
					};
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fki, args2);
				}
			}
			try
			{
				// The entry goes into the list before connecting, starting in use, so concurrent
				// callers count it toward the limit while the connect is in progress. The list is
				// changed only under the pool lock, as FindIdleConnection and the reaper do.
				lock (this)
				{
					arrayList.add(poolEntry);
				}
				// If Connect throws an SQLException, RecordError frees the entry and stores the
				// error, so FindIdleConnection rethrows it for 30 seconds.
				return poolEntry.Connect(dataSource, value);
			}
			catch (SQLException sqlException)
			{
				poolEntry.RecordError(sqlException);
				throw;
			}
		}

		/// <summary>
		/// Returns a copy of the map; the entry lists inside it are the live lists.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual HashMap getPoolDS()
		{
			return new HashMap(this.poolsByDataSource);
		}

		/// <summary>
		/// Interrupts every registered reaper thread, including those of other pool instances; an
		/// interrupted reaper leaves its sweep loop.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void shutdown()
		{
			Iterator iterator = InternalConnectionPool.poolThreads.iterator();
			while (iterator.hasNext())
			{
				Thread thread = (Thread)iterator.next();
				if (thread != null)
				{
					thread.interrupt();
				}
			}
		}

		/// <summary>
		/// These static accessors let the nested classes read and write the pool's private fields;
		/// each setter returns the value it stored.
		/// </summary>
		internal static int SetMaxConnections(InternalConnectionPool pool, int value)
		{
			pool.maxConnections = value;
			return value;
		}

		internal static long GetIdleTimeout(InternalConnectionPool pool)
		{
			return pool.idleTimeout;
		}

		internal static long SetIdleTimeout(InternalConnectionPool pool, long value)
		{
			pool.idleTimeout = value;
			return value;
		}

		internal static InternalConnectionPool.IdleConnectionReaper SetReaperTask(InternalConnectionPool pool, InternalConnectionPool.IdleConnectionReaper task)
		{
			pool.reaperTask = task;
			return task;
		}

		internal static long SetLoginTimeout(InternalConnectionPool pool, long value)
		{
			pool.loginTimeout = value;
			return value;
		}

		internal static Vector GetPoolThreads()
		{
			return InternalConnectionPool.poolThreads;
		}

		internal static ConcurrentHashMap GetPoolsByDataSource(InternalConnectionPool pool)
		{
			return pool.poolsByDataSource;
		}

		/// <summary>
		/// Creates the DefaultCallerId on first use and returns the same instance after that.
		/// </summary>
		internal static CallerID GetCallerId()
		{
			if (InternalConnectionPool.callerId == null) InternalConnectionPool.callerId = new InternalConnectionPool.DefaultCallerId();
			return InternalConnectionPool.callerId;
		}

		/// <summary>
		/// One physical connection in a data source list, with its in-use flag, last-use time and
		/// last connect error.
		/// </summary>
		public class PoolEntry : object
		{
			private Connection connection;

			private bool inUse;

			private long lastUsedTime;

			private SQLException lastError;

			internal InternalConnectionPool OwnerPool;

			/// <summary>
			/// Starts in use, so a concurrent caller does not claim it and it counts toward the
			/// limit while it connects.
			/// </summary>
			public PoolEntry(InternalConnectionPool ownerPool)
			{
				this.OwnerPool = ownerPool;
				this.inUse = true;
				this.lastUsedTime = java.lang.System.currentTimeMillis();
			}

			/// <summary>
			/// The driver receives a clone of the properties, so changes it makes do not alter the
			/// DataSource key. A null result from the driver frees the entry and raises a report
			/// error that names the URL and driver.
			/// </summary>
			internal virtual PoolConnection Connect(InternalConnectionPool.DataSource icpds, Driver d)
			{
				this.connection = d.connect(InternalConnectionPool.DataSource.ReadUrl(icpds), (Properties)InternalConnectionPool.DataSource.ReadProperties(icpds).clone());
				if (this.connection == null)
				{
					this.inUse = false;
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fkk, new object[]
					{
						InternalConnectionPool.DataSource.ReadUrl(icpds),
						d.ToString()
					});
				}
				return new PoolConnection(this.connection, this);
			}

			/// <summary>
			/// Errors from closing are swallowed. The connection is cleared so FindIdleConnection
			/// drops the entry, and one waiting caller is woken.
			/// </summary>
			internal virtual void close()
			{
				try
				{
					this.connection.close();
				}
				catch (System.Exception)
				{
				}
				this.connection = null;
				this.inUse = false;
				lock (InternalConnectionPool.GetWaitLock(this.OwnerPool))
				{
					java.lang.Object.instancehelper_notify(InternalConnectionPool.GetWaitLock(this.OwnerPool));
				}
			}

			/// <summary>
			/// Returns the entry to the pool. The timestamp restarts the idle timer, and the notify
			/// wakes one caller waiting in getConnection.
			/// </summary>
			public virtual void connectionClosed()
			{
				this.inUse = false;
				this.lastUsedTime = java.lang.System.currentTimeMillis();
				lock (InternalConnectionPool.GetWaitLock(this.OwnerPool))
				{
					java.lang.Object.instancehelper_notify(InternalConnectionPool.GetWaitLock(this.OwnerPool));
				}
			}

			public virtual bool isUsing()
			{
				return this.inUse;
			}

			/// <summary>
			/// Frees the entry and stamps the failure time, which starts the 30-second window in
			/// which FindIdleConnection rethrows this error.
			/// </summary>
			internal virtual void RecordError(SQLException lastError)
			{
				this.lastError = lastError;
				this.inUse = false;
				this.lastUsedTime = java.lang.System.currentTimeMillis();
			}

			internal static bool IsInUse(InternalConnectionPool.PoolEntry icppe)
			{
				return icppe.inUse;
			}

			internal static SQLException GetLastError(InternalConnectionPool.PoolEntry icppe)
			{
				return icppe.lastError;
			}

			internal static long GetLastUsedTime(InternalConnectionPool.PoolEntry icppe)
			{
				return icppe.lastUsedTime;
			}

			internal static bool SetInUse(InternalConnectionPool.PoolEntry icppe, bool b)
			{
				icppe.inUse = b;
				return b;
			}

			internal static long SetLastUsedTime(InternalConnectionPool.PoolEntry icppe, long l)
			{
				icppe.lastUsedTime = l;
				return l;
			}

			internal static Connection GetJdbcConnection(InternalConnectionPool.PoolEntry icppe)
			{
				return icppe.connection;
			}
		}

		/// <summary>
		/// The configured value is in minutes as a double and is converted to milliseconds, so 1.5
		/// becomes 90000. A negative result is logged and ignored. A change from zero to a positive
		/// value starts a new reaper, because a zero timeout makes the running reaper leave its
		/// loop.
		/// </summary>
		internal class PoolTimeoutValue : ConfigValue
		{
			internal InternalConnectionPool OwnerPool;

			internal PoolTimeoutValue(InternalConnectionPool icp, ConfigKey ck) : base(Outer(icp, ck))
			{
			}

			protected override void setOuter(object state)
			{
				this.OwnerPool = (InternalConnectionPool)state;
			}

			protected internal override void setValue(string strValue)
			{
				base.setValue(strValue);
				long num = (long)(((Double)this.get()).doubleValue() * 60000.0);
				if (num < 0L)
				{
					LogManager.getConfigLogger().error(new IllegalArgumentException("[Pool Manager] Negative timeout value"));
					return;
				}
				long num2 = InternalConnectionPool.GetIdleTimeout(this.OwnerPool);
				InternalConnectionPool.SetIdleTimeout(this.OwnerPool, num);
				if (num2 == 0L && InternalConnectionPool.GetIdleTimeout(this.OwnerPool) != 0L)
				{
					InternalConnectionPool.SetReaperTask(this.OwnerPool, new InternalConnectionPool.IdleConnectionReaper(this.OwnerPool));
				}
			}
		}

		/// <summary>
		/// Each reaper runs on a low-priority daemon thread named PoolManager, registered in the
		/// shared thread list so shutdown can interrupt it.
		/// </summary>
		internal class IdleConnectionReaper : object, Runnable
		{
			internal InternalConnectionPool OwnerPool;

			internal IdleConnectionReaper(InternalConnectionPool ownerPool)
			{
				this.OwnerPool = ownerPool;
				Thread thread = new Thread(this, "PoolManager");
				try
				{
					thread.setPriority(1);
				}
				catch (java.lang.Exception)
				{
				}
				try
				{
					thread.setDaemon(true);
				}
				catch (java.lang.Exception)
				{
				}
				thread.start();
				InternalConnectionPool.GetPoolThreads().add(thread);
			}

			/// <summary>
			/// Sweeps every list once per idleTimeout/10 ms. With 600000 ms that is every 60000 ms,
			/// so an entry last used at t is closed between t+600000 and about t+660000. The loop
			/// ends when the timeout drops to zero or the thread is interrupted.
			/// </summary>
			public virtual void run()
			{
				while (InternalConnectionPool.GetIdleTimeout(this.OwnerPool) > 0L)
				{
					Iterator iterator = InternalConnectionPool.GetPoolsByDataSource(this.OwnerPool).values().iterator();
					while (iterator.hasNext())
					{
						ArrayList arrayList = (ArrayList)iterator.next();
						int i = 0;
						while (i < arrayList.size())
						{
							InternalConnectionPool.PoolEntry poolEntry;
							lock (this.OwnerPool)
							{
								if (i >= arrayList.size())
								{
									break;
								}
								poolEntry = (InternalConnectionPool.PoolEntry)arrayList.get(i);
							}
							if (!InternalConnectionPool.PoolEntry.IsInUse(poolEntry) && InternalConnectionPool.GetIdleTimeout(this.OwnerPool) > 0L && InternalConnectionPool.PoolEntry.GetLastUsedTime(poolEntry) + InternalConnectionPool.GetIdleTimeout(this.OwnerPool) < java.lang.System.currentTimeMillis())
							{
								int num = 0;
								lock (this.OwnerPool)
								{
									// The test is repeated under the pool lock because a caller
									// may have claimed the entry since the unlocked check.
									if (!InternalConnectionPool.PoolEntry.IsInUse(poolEntry) && InternalConnectionPool.GetIdleTimeout(this.OwnerPool) > 0L && InternalConnectionPool.PoolEntry.GetLastUsedTime(poolEntry) + InternalConnectionPool.GetIdleTimeout(this.OwnerPool) < java.lang.System.currentTimeMillis())
									{
										num = (arrayList.remove(poolEntry) ? 1 : 0);
									}
									// Empty lists are removed from the map through its values
									// iterator, so a later getConnection creates a fresh list.
									if (arrayList.size() == 0)
									{
										iterator.remove();
									}
								}
								if (num != 0)
								{
									// Closed outside the pool lock; close then notifies waiters.
									poolEntry.close();
								}
							}
							i++;
						}
					}
					try
					{
						long num2 = InternalConnectionPool.GetIdleTimeout(this.OwnerPool) / 10L;
						Thread.sleep(num2);
					}
					catch (InterruptedException)
					{
						break;
					}
				}
				// Reached with a positive timeout only when the thread was interrupted; every
				// remaining entry is then closed.
				if (InternalConnectionPool.GetIdleTimeout(this.OwnerPool) > 0L)
				{
					Iterator iterator2 = InternalConnectionPool.GetPoolsByDataSource(this.OwnerPool).values().iterator();
					while (iterator2.hasNext())
					{
						ArrayList arrayList2 = (ArrayList)iterator2.next();
						int num3 = 0;
						while (num3 < arrayList2.size())
						{
							InternalConnectionPool.PoolEntry poolEntry2 = (InternalConnectionPool.PoolEntry)arrayList2.get(num3);
							poolEntry2.close();
							num3++;
						}
					}
				}
			}
		}

		/// <summary>
		/// The configured value is in seconds and is converted to milliseconds, so 10 becomes
		/// 10000. A negative result is logged and ignored.
		/// </summary>
		internal class LoginTimeoutValue : ConfigValue
		{
			internal InternalConnectionPool OwnerPool;

			internal LoginTimeoutValue(InternalConnectionPool icp, ConfigKey ck) : base(Outer(icp, ck))
			{
			}

			protected override void setOuter(object state)
			{
				this.OwnerPool = (InternalConnectionPool)state;
			}

			protected internal override void setValue(string strValue)
			{
				base.setValue(strValue);
				long num = ((Integer)this.get()).intValue() * 1000;
				if (num < 0L)
				{
					LogManager.getConfigLogger().error(new IllegalArgumentException("[Pool Manager] Negative login timeout value"));
					return;
				}
				InternalConnectionPool.SetLoginTimeout(this.OwnerPool, num);
			}
		}

		/// <summary>
		/// Key for the pool map. Equality compares driver, URL and properties, while the hash uses
		/// only driver and URL, so entries with the same URL but different properties share a
		/// bucket and still stay distinct.
		/// </summary>
		public class DataSource : object
		{
			private string driver;

			private string url;

			private Properties properties;

			internal InternalConnectionPool OwnerPool;

			internal static string ReadUrl(InternalConnectionPool.DataSource icpds)
			{
				return icpds.url;
			}

			internal static Properties ReadProperties(InternalConnectionPool.DataSource icpds)
			{
				return icpds.properties;
			}

			/// <summary>
			/// Rejects a null driver or URL with an error that names the missing field.
			/// </summary>
			internal DataSource(InternalConnectionPool ownerPool, string driver, string url, Properties props)
			{
				this.OwnerPool = ownerPool;
				if (driver == null)
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fkj, new object[]
					{
						"\"driver\""
					});
				}
				if (url == null)
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fkj, new object[]
					{
						"\"url\""
					});
				}
				this.driver = driver;
				this.url = url;
				this.properties = props;
			}

			public override bool Equals(object ds)
			{
				return ((InternalConnectionPool.DataSource)ds).driver.Equals(this.driver) && ((InternalConnectionPool.DataSource)ds).url.Equals(this.url) && ((InternalConnectionPool.DataSource)ds).properties.Equals(this.properties);
			}

			public override int GetHashCode()
			{
				return this.driver.GetHashCode() ^ this.url.GetHashCode();
			}

			public virtual string getDriver()
			{
				return this.driver;
			}

			public virtual string getUrl()
			{
				return this.url;
			}

			public virtual Properties getProperties()
			{
				return this.properties;
			}
		}

		internal class MaxConnectionsValue : ConfigValue
		{
			internal InternalConnectionPool OwnerPool;

			internal MaxConnectionsValue(InternalConnectionPool icp, ConfigKey ck) : base(Outer(icp, ck))
			{
			}

			protected override void setOuter(object state)
			{
				this.OwnerPool = (InternalConnectionPool)state;
			}

			/// <summary>
			/// The configured count is applied directly; zero disables the limit, and a negative
			/// count is reported to the config logger.
			/// </summary>
			protected internal override void setValue(string strValue)
			{
				base.setValue(strValue);
				int num = ((Integer)this.get()).intValue();
				if (num < 0)
				{
					LogManager.getConfigLogger().error(new IllegalArgumentException("[Pool Manager] Negative maximum connection count value"));
				}
				InternalConnectionPool.SetMaxConnections(this.OwnerPool, num);
			}
		}

		/// <summary>
		/// A CallerID with no added behavior, used as the identity passed to driver lookup and
		/// class instantiation.
		/// </summary>
		private sealed class DefaultCallerId : CallerID
		{
			internal DefaultCallerId() : base()
			{
			}
		}
	}
}
