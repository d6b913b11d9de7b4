/*
 * Puts an in-memory cache of UserAccount objects, keyed by GUID, in front of another
 * UserPersistence and forwards each operation to it. One ReentrantReadWriteLock coordinates the
 * work: account changes, deletes and cache clears take the write lock and then refresh or drop
 * cache entries, while loads and binary-data calls share the read lock. Binary-data calls also
 * hold a ServerLock for the account and key. For loadBinaryData, that lock stays held by the
 * returned stream until the caller closes it. init must run once, with the user field list, before
 * use.
 */
using cytanor.cache;
using cytanor.id;
using cytanor.thread;
using cytanor.usersandgroups.api.user;
using cytanor.usersandgroups.user.persistence;
using java.io;
using java.lang;
using java.util;
using java.util.concurrent.locks;

namespace cytanor.usersandgroups.api.user.persistence
{
	public class UserPersistenceWithCache : Object, UserPersistence
	{
		/// <summary>
		/// Stream wrapper that keeps the per-account-and-key ServerLock held for as long as the
		/// caller is reading the binary data.
		/// </summary>
		internal class LockedInputStream : FilterInputStream
		{
			internal ServerLock serverLock;

			internal UserPersistenceWithCache owner;

			internal LockedInputStream(UserPersistenceWithCache upwc, InputStream @is, ServerLock sl)
				: base(@is)
			{
				owner = upwc;
				serverLock = sl;
			}

			/// <summary>
			/// Closes the wrapped stream first and releases the ServerLock in finally, so the lock
			/// is freed even if closing throws; a caller that never closes the stream leaves the
			/// lock held.
			/// </summary>
			public override void close()
			{
				try
				{
					base.close();
				}
				finally
				{
					serverLock.close();
				}
			}
		}

		/// <summary>
		/// readLock and writeLock are the two views of this single lock, so a write-locked call
		/// waits for every read-locked call and excludes all others.
		/// </summary>
		private ReadWriteLock readWriteLock;

		private Lock readLock;

		private Lock writeLock;

		/// <summary>
		/// Entries expire after the timeout passed to the constructor, 900 when the one-argument
		/// constructor is used.
		/// </summary>
		private SessionSafeStoreMap cache;

		private UserPersistence persistence;

		/// <summary>
		/// Stays null until init runs; a non-null value is what makes a second init fail.
		/// </summary>
		private List userFields;

		/// <summary>
		/// Passes a null key; iteration goes straight to the wrapped store, without the lock or the
		/// cache.
		/// </summary>
		public virtual Iterator getUserAccountIdIterator()
		{
			return getUserAccountIdIterator(null);
		}

		public virtual Iterator getUserAccountIdIterator(string key)
		{
			return persistence.getUserAccountIdIterator(key);
		}

		public UserPersistenceWithCache(UserPersistence persistence)
			: this(persistence, 900)
		{
		}

		/// <summary>
		/// The store is deleted first and the cache entry dropped after, both under the write lock,
		/// so no concurrent load can re-cache the account between the two steps.
		/// </summary>
		public virtual void delete(GUID accountID)
		{
			try
			{
				writeLock.@lock();
				persistence.delete(accountID);
				cache.@remove(accountID);
			}
			finally
			{
				writeLock.unlock();
			}
		}

		public virtual void deleteBinaryData(GUID accountID, string key)
		{
			try
			{
				readLock.@lock();
				// The read lock lets calls for different keys run together, while this ServerLock
				// serializes access to the same account and key.
				ServerLock serverLock = ThreadUtils.getLock(BinaryDataSyncObject.of(accountID, key));
				try
				{
					persistence.deleteBinaryData(accountID, key);
				}
				finally
				{
					if (serverLock != null)
					{
						serverLock.close();
					}
				}
			}
			finally
			{
				readLock.unlock();
			}
		}

		public virtual long getAccountFileSize(GUID accountId)
		{
			try
			{
				readLock.@lock();
				return persistence.getAccountFileSize(accountId);
			}
			finally
			{
				readLock.unlock();
			}
		}

		/// <summary>
		/// Clears only the cache; stored data is untouched and the next load reads it again from
		/// the store.
		/// </summary>
		public virtual void hardReset()
		{
			try
			{
				writeLock.@lock();
				cache.clear();
			}
			finally
			{
				writeLock.unlock();
			}
		}

		public virtual bool hasUserDataFor(GUID accountID)
		{
			try
			{
				readLock.@lock();
				// A cache hit answers without querying the store.
				return cache.containsKey(accountID) || persistence.hasUserDataFor(accountID);
			}
			finally
			{
				readLock.unlock();
			}
		}

		public virtual void init(List userFields)
		{
			try
			{
				writeLock.@lock();
				// A second init throws before the wrapped store's init is called again.
				if (this.userFields != null)
				{
					throw new IllegalStateException("list of fields is already set");
				}
				this.userFields = userFields;
				persistence.init(userFields);
			}
			finally
			{
				writeLock.unlock();
			}
		}

		/// <summary>
		/// Cache hits are collected first, then all misses go to the store in one batched call and
		/// are cached. The result follows the input order and omits IDs the store did not return,
		/// e.g. ids [A,B,C] with A cached and the store returning only C gives [A,C]. An ID listed
		/// twice appears twice in the result.
		/// </summary>
		public virtual List load(List accountIDs)
		{
			try
			{
				readLock.@lock();
				HashMap found = new HashMap();
				ArrayList missing = new ArrayList();
				for (int i = 0; i < accountIDs.size(); i++)
				{
					GUID accountID = (GUID)accountIDs.@get(i);
					UserAccount account = (UserAccount)cache.@get(accountID);
					if (account != null)
					{
						found.put(accountID, account);
					}
					else
					{
						missing.@add(accountID);
					}
				}
				if (!missing.isEmpty())
				{
					List loaded = persistence.load(missing);
					Iterator iterator = loaded.iterator();
					while (iterator.hasNext())
					{
						UserAccount account = (UserAccount)iterator.next();
						found.put(account.getID(), account);
						cache.put(account.getID(), account);
					}
				}
				ArrayList result = new ArrayList();
				Iterator ids = accountIDs.iterator();
				while (ids.hasNext())
				{
					GUID accountID = (GUID)ids.next();
					UserAccount account = (UserAccount)found.@get(accountID);
					if (account != null)
					{
						result.@add(account);
					}
				}
				return result;
			}
			finally
			{
				readLock.unlock();
			}
		}

		public virtual List load(List accountIDs, int limit)
		{
			try
			{
				readLock.@lock();
				ArrayList result = new ArrayList();
				ArrayList missing = new ArrayList();
				Iterator iterator = accountIDs.iterator();
				while (iterator.hasNext())
				{
					GUID accountID = (GUID)iterator.next();
					// Checked before each ID, so once the cache alone fills the limit the store is
					// never called; a limit of 0 returns an empty list.
					if (result.size() == limit)
					{
						return result;
					}
					UserAccount account = (UserAccount)cache.@get(accountID);
					if (account != null)
					{
						result.@add(account);
					}
					else
					{
						missing.@add(accountID);
					}
				}
				// Remaining capacity for the store. E.g. limit 3, ids [A,B,C,D], A and C cached:
				// result [A,C], limit becomes 1, and the store is asked for one of [B,D]. Loaded
				// accounts are appended after cached ones, so the order can differ from the input.
				limit -= result.size();
				if (!missing.isEmpty() && limit > 0)
				{
					List loaded = persistence.load(missing, limit);
					Iterator loadedIterator = loaded.iterator();
					while (loadedIterator.hasNext())
					{
						UserAccount account = (UserAccount)loadedIterator.next();
						result.@add(account);
						cache.put(account.getID(), account);
					}
				}
				return result;
			}
			finally
			{
				readLock.unlock();
			}
		}

		/// <summary>
		/// A null from the store is not cached, so an unknown account is looked up in the store
		/// again on every call.
		/// </summary>
		public virtual UserAccount load(GUID accountID)
		{
			try
			{
				readLock.@lock();
				UserAccount account = (UserAccount)cache.@get(accountID);
				if (account != null)
				{
					return account;
				}
				account = persistence.load(accountID);
				if (account != null)
				{
					cache.put(accountID, account);
				}
				return account;
			}
			finally
			{
				readLock.unlock();
			}
		}

		public virtual List loadLoginSettings(GUID accountID)
		{
			// Reads straight from the wrapped store, bypassing the cache and the lock.
			return persistence.load(accountID).getLoginSettings();
		}

		/// <summary>
		/// The ServerLock is released here if loading throws or yields null. Otherwise ownership
		/// passes to the returned LockedInputStream. The read lock is released on return even
		/// though the stream still holds the ServerLock.
		/// </summary>
		public virtual InputStream loadBinaryData(GUID accountID, string key)
		{
			try
			{
				readLock.@lock();
				ServerLock serverLock = ThreadUtils.getLock(BinaryDataSyncObject.of(accountID, key));
				InputStream stream;
				try
				{
					stream = persistence.loadBinaryData(accountID, key);
				}
				catch (System.Exception)
				{
					serverLock.close();
					throw;
				}
				if (stream == null)
				{
					serverLock.close();
					return null;
				}
				return new LockedInputStream(this, stream, serverLock);
			}
			finally
			{
				readLock.unlock();
			}
		}

		/// <summary>
		/// The locks are created before the argument checks. Wrapping another
		/// UserPersistenceWithCache is rejected, so the cache is only one layer deep.
		/// </summary>
		public UserPersistenceWithCache(UserPersistence persistence, int cacheTimeout)
		{
			readWriteLock = new ReentrantReadWriteLock();
			readLock = readWriteLock.readLock();
			writeLock = readWriteLock.writeLock();
			if (persistence == null)
			{
				throw new IllegalArgumentException("persistence must not be null");
			}
			if (persistence is UserPersistenceWithCache)
			{
				throw new IllegalArgumentException("duplicate persistence cache");
			}
			this.persistence = persistence;
			cache = new SessionSafeStoreMap();
			cache.setTimeout(cacheTimeout, true);
		}

		public virtual void saveBinaryData(GUID accountID, string key, InputStream @in, int length)
		{
			try
			{
				readLock.@lock();
				// Same locking pattern as deleteBinaryData: read lock plus a per-account-and-key
				// ServerLock, released in finally.
				ServerLock serverLock = ThreadUtils.getLock(BinaryDataSyncObject.of(accountID, key));
				try
				{
					persistence.saveBinaryData(accountID, key, @in, length);
				}
				finally
				{
					if (serverLock != null)
					{
						serverLock.close();
					}
				}
			}
			finally
			{
				readLock.unlock();
			}
		}

		public virtual void deleteAll()
		{
			try
			{
				writeLock.@lock();
				// The store is wiped before the cache, so a failing store call leaves the cache as
				// it was.
				persistence.deleteAll();
				cache.clear();
			}
			finally
			{
				writeLock.unlock();
			}
		}

		public virtual UserAccount saveNew(GUID accountID, UserAccountType type, long lastModified, long lastAccess, bool active, MutableUserData userData)
		{
			try
			{
				writeLock.@lock();
				UserAccount userAccount = persistence.saveNew(accountID, type, lastModified, lastAccess, active, userData);
				// Caches under the ID of the returned account rather than the accountID argument.
				cache.put(userAccount.getID(), userAccount);
				return userAccount;
			}
			finally
			{
				writeLock.unlock();
			}
		}

		/// <summary>
		/// Like the other setters and updaters below, writes through to the store and replaces the
		/// cache entry with the account the store returns. The write lock keeps a concurrent load
		/// from caching an older copy in between.
		/// </summary>
		public virtual UserAccount setAccountActive(GUID accountID, long lastModified, bool active)
		{
			try
			{
				writeLock.@lock();
				UserAccount userAccount = persistence.setAccountActive(accountID, lastModified, active);
				cache.put(accountID, userAccount);
				return userAccount;
			}
			finally
			{
				writeLock.unlock();
			}
		}

		public virtual UserAccount setLastAccess(GUID accountID, long lastAccess)
		{
			try
			{
				writeLock.@lock();
				UserAccount userAccount = persistence.setLastAccess(accountID, lastAccess);
				cache.put(accountID, userAccount);
				return userAccount;
			}
			finally
			{
				writeLock.unlock();
			}
		}

		public virtual UserAccount setLastModified(GUID accountID, long lastModified)
		{
			try
			{
				writeLock.@lock();
				UserAccount userAccount = persistence.setLastModified(accountID, lastModified);
				cache.put(accountID, userAccount);
				return userAccount;
			}
			finally
			{
				writeLock.unlock();
			}
		}

		public virtual UserAccount updateData(GUID userID, long lastModified, MutableUserData userData)
		{
			try
			{
				writeLock.@lock();
				UserAccount userAccount = persistence.updateData(userID, lastModified, userData);
				cache.put(userID, userAccount);
				return userAccount;
			}
			finally
			{
				writeLock.unlock();
			}
		}

		public virtual UserAccount updateLoginSettings(GUID accountID, long lastModified, List settingsToAdd, List settingsToRemove)
		{
			try
			{
				writeLock.@lock();
				UserAccount userAccount = persistence.updateLoginSettings(accountID, lastModified, settingsToAdd, settingsToRemove);
				cache.put(accountID, userAccount);
				return userAccount;
			}
			finally
			{
				writeLock.unlock();
			}
		}

		public virtual UserAccount updatePermissions(GUID accountID, long lastModified, Set permissionsToAdd, Set permissionsToRemove)
		{
			try
			{
				writeLock.@lock();
				UserAccount userAccount = persistence.updatePermissions(accountID, lastModified, permissionsToAdd, permissionsToRemove);
				cache.put(accountID, userAccount);
				return userAccount;
			}
			finally
			{
				writeLock.unlock();
			}
		}

		/// <summary>
		/// Takes no lock and only drops the cache entry, so the next load reads the account from
		/// the store.
		/// </summary>
		internal virtual void removeFromCache(GUID guid)
		{
			cache.@remove(guid);
		}
	}
}
