/*
 * Stores user accounts under one persistence directory: each account's record is an encoded JSON
 * unit located through FileSystemPersistenceDirectoryStructure, and extra binary values sit beside
 * it as lowercase "<key>.binary" entries in the account's node directory. Reads go through
 * readUnit and then toUserAccount, which needs the field list given once to init before any load
 * or update. Every update follows one path: update reads the unit, applies a small Function object
 * that builds a changed copy through one of the static with* helpers, writes it back unless
 * maintenance mode is on, and returns the account built from the changed unit. Most exceptions
 * leave as PersistenceException.
 */
using cytanor.error;
using cytanor.id;
using cytanor.lib.json;
using cytanor.persistence;
using cytanor.permissions;
using cytanor.usersandgroups.user.persistence;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.extensions;
using java.io;
using java.util;
using java.util.function;

namespace cytanor.usersandgroups.api.user.persistence
{
	/// <summary>
	/// Carries mutable state only in userFields, which starts null and is set once by init.
	/// </summary>
	public class FileSystemUserPersistence : java.lang.Object, UserPersistence
	{
		private readonly FileSystemPersistenceDirectoryStructure directoryStructure;

		/// <summary>
		/// Root entry that deleteAll removes as a whole tree; directoryStructure is built over the
		/// same entry.
		/// </summary>
		private readonly PersistenceEntry usersDirectory;

		/// <summary>
		/// Field definitions used to turn stored string values into typed ones; stays null until
		/// init is called.
		/// </summary>
		private List userFields;

		public FileSystemUserPersistence(PersistenceEntry pE)
		{
			usersDirectory = pE;
			directoryStructure = new FileSystemPersistenceDirectoryStructure(pE);
		}

		/// <summary>
		/// Resolves the fixed relative path "usersandgroups/users" under the given persistence and
		/// delegates to the entry constructor.
		/// </summary>
		public FileSystemUserPersistence(Persistence persistence) : this(persistence.resolve("usersandgroups/users"))
		{
		}

		/// <summary>
		/// Unlike the other with* helpers, this one leaves lastModified as it was and changes only
		/// lastAccess.
		/// </summary>
		private static UserPersistenceUnit withLastAccess(long l, UserPersistenceUnit upu)
		{
			return new UserPersistenceUnit(upu.getAccountType(), upu.getLastModified(), l, upu.isActive(), upu.getFields(), upu.getLoginSettings(), upu.getPermissions());
		}

		private static UserPersistenceUnit withActive(long l, bool b, UserPersistenceUnit upu)
		{
			bool flag = b;
			return new UserPersistenceUnit(upu.getAccountType(), l, upu.getLastAccess(), flag, upu.getFields(), upu.getLoginSettings(), upu.getPermissions());
		}

		/// <summary>
		/// The key is lowercased, so "Avatar" and "avatar" name the same entry, "avatar.binary".
		/// </summary>
		private PersistenceEntry getBinaryDataEntry(GUID gUID, string text)
		{
			return directoryStructure.getNodeDirectory(gUID).resolve(new java.lang.StringBuilder().append(text.toLowerCase()).append(".binary").toString());
		}

		/// <summary>
		/// Only fields named in the list are read; stored keys with no matching UserField are
		/// ignored. Each stored value is a JSON string parsed into the field's value type.
		/// </summary>
		private UserAccount toUserAccount(GUID id, List list, UserPersistenceUnit upu)
		{
			HashMap fields = upu.getFields();
			HashMap hashMap = new HashMap();
			Iterator enumerator = list.iterator();
			while (enumerator.hasNext())
			{
				UserField userField = (UserField)enumerator.next();
				string key = userField.getKey();
				if (fields.containsKey(key))
				{
					string text = (string)fields.get(key);
					try
					{
						// A value that fails to parse is logged and left out of hashMap, so the
						// account is still built instead of the load failing.
						object value = new Json().fromJson(text, userField.getValueType());
						((Map)hashMap).put(userField, value);
					}
					catch (JsonException exception)
					{
						UsersAndGroups.LOGGER.warn(java.lang.String.format("Could not deserialize value of field \"%s\" defined for user account with ID \"%s\". Default value will be used instead.", new object[]
						{
							key,
							id
						}));
						UsersAndGroups.LOGGER.warn(exception);
					}
				}
			}
			// The map handed over holds only the values that parsed.
			MutableUserData mutableUserData = MutableUserData.createAndFillWithValidValues(id, list, hashMap);
			HashSet hashSet = new HashSet();
			Iterator enumerator2 = upu.getPermissions().iterator();
			while (enumerator2.hasNext())
			{
				string flag = (string)enumerator2.next();
				try
				{
					((Set)hashSet).add(Permission.valueOf(flag));
				}
				catch (java.lang.IllegalArgumentException)
				{
					// unknown permissions are skipped
				}
			}
			return UserAccount.create(id, upu.getAccountType(), upu.getLastModified(), upu.getLastAccess(), mutableUserData, upu.getLoginSettings(), hashSet, upu.isActive());
		}

		/// <summary>
		/// The function gets the unit as read and must return a UserPersistenceUnit. In maintenance
		/// mode nothing is written, yet the returned account still shows the change.
		/// </summary>
		private UserAccount update(GUID gUID, Function function_0)
		{
			PersistenceEntry jsonDataFile = directoryStructure.getJsonDataFile(gUID);
			try
			{
				// A corrupted file does not abort the update: readUnit hands back a replacement
				// unit and the function is applied to that.
				UserPersistenceUnit upu = readUnit(jsonDataFile);
				UserPersistenceUnit upu2 = (UserPersistenceUnit)function_0.apply(upu);
				if (!FileSystemPersistenceHelper.isMaintenanceMode())
				{
					byte[] encodedJsonized = FileSystemPersistenceHelper.toEncodedJsonized(upu2);
					jsonDataFile.setBytes(encodedJsonized);
				}
				return toUserAccount(gUID, userFields, upu2);
			}
			catch (JsonException exception_)
			{
				throw new PersistenceException(exception_);
			}
			catch (IOException exception_)
			{
				throw new PersistenceException(exception_);
			}
		}

		/// <summary>
		/// Parse failures are logged and turned into the replacement unit from
		/// createReplacementForCorruptedData; other exceptions, such as a failing input stream,
		/// propagate.
		/// </summary>
		private UserPersistenceUnit readUnit(PersistenceEntry pE)
		{
			try
			{
				EncodedReader encodedReader = new EncodedReader(pE.getInputStream());
				System.Exception ex = null;
				// The reader is always closed. If parsing already threw, a failure from close is
				// attached to that exception as suppressed rather than replacing it.
				try
				{
					return (UserPersistenceUnit)new Json().fromJson(encodedReader, ClassLiteral<UserPersistenceUnit>.Value, new HashMap());
				}
				catch (System.Exception exception)
				{
					ex = exception;
					throw;
				}
				finally
				{
					if (ex != null)
					{
						try
						{
							encodedReader.close();
						}
						catch (System.Exception exception2)
						{
							ex.addSuppressed(exception2);
						}
					}
					else
					{
						encodedReader.close();
					}
				}
			}
			catch (JsonException exception3)
			{
				UsersAndGroups.LOGGER.error(new java.lang.StringBuilder().append("Could not read persisted user data: ").append(pE).toString());
				UsersAndGroups.LOGGER.error(exception3);
			}
			return UserPersistenceUnit.createReplacementForCorruptedData();
		}

		/// <summary>
		/// Each included field is stored as its JSON text under its key, in the map from getFields,
		/// which is then passed to the new unit. Keys not included in mud keep their old stored
		/// value.
		/// </summary>
		private static UserPersistenceUnit withData(MutableUserData mud, long l, UserPersistenceUnit upu)
		{
			HashMap fields = upu.getFields();
			Iterator enumerator = mud.getIncludedFields().iterator();
			while (enumerator.hasNext())
			{
				UserField userField = (UserField)enumerator.next();
				object value = mud.get(userField);
				string value2 = new Json().toJson(value);
				fields.put(userField.getKey(), value2);
			}
			return new UserPersistenceUnit(upu.getAccountType(), l, upu.getLastAccess(), upu.isActive(), fields, upu.getLoginSettings(), upu.getPermissions());
		}

		/// <summary>
		/// Serializes the field values the same way as withData and encodes a full new unit.
		/// Exceptions that map to a Java exception come back as PersistenceException; others are
		/// rethrown unchanged.
		/// </summary>
		private static byte[] toEncodedBytes(UserAccountType accountType, long l1, long l2, bool b, MutableUserData mud, List list, Set set)
		{
			bool flag = b;
			byte[] result;
			try
			{
				Set includedFields = mud.getIncludedFields();
				HashMap hashMap = new HashMap(includedFields.size());
				Iterator enumerator = includedFields.iterator();
				while (enumerator.hasNext())
				{
					UserField userField = (UserField)enumerator.next();
					object value = mud.get(userField);
					string value2 = new Json().toJson(value);
					((Map)hashMap).put(userField.getKey(), value2);
				}
				UserPersistenceUnit obj = new UserPersistenceUnit(accountType, l1, l2, flag, hashMap, list, set);
				result = FileSystemPersistenceHelper.toEncodedJsonized(obj);
			}
			catch (System.Exception exception)
			{
				java.lang.Exception exception2 = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (exception2 == null)
				{
					throw;
				}
				throw new PersistenceException(exception2);
			}
			return result;
		}

		/// <summary>
		/// Merging the add and remove lists into the current settings is done by
		/// UserPersistenceUnit.updateLoginSettings.
		/// </summary>
		private static UserPersistenceUnit withLoginSettings(List list, List list2, long l, UserPersistenceUnit upu)
		{
			List loginSettings = UserPersistenceUnit.updateLoginSettings(upu.getLoginSettings(), list, list2);
			return new UserPersistenceUnit(upu.getAccountType(), l, upu.getLastAccess(), upu.isActive(), upu.getFields(), loginSettings, upu.getPermissions());
		}

		/// <summary>
		/// Additions are applied before removals, so a name in both sets ends up absent: current
		/// {A}, add {B, C}, remove {C} gives {A, B}.
		/// </summary>
		private static UserPersistenceUnit withPermissions(Set set, Set set2, long l, UserPersistenceUnit upu)
		{
			HashSet hashSet = new HashSet(upu.getPermissions());
			((Set)hashSet).addAll(set);
			((Set)hashSet).removeAll(set2);
			return new UserPersistenceUnit(upu.getAccountType(), l, upu.getLastAccess(), upu.isActive(), upu.getFields(), upu.getLoginSettings(), hashSet);
		}

		private static UserPersistenceUnit withLastModified(long l, UserPersistenceUnit upu)
		{
			return new UserPersistenceUnit(upu.getAccountType(), l, upu.getLastAccess(), upu.isActive(), upu.getFields(), upu.getLoginSettings(), upu.getPermissions());
		}

		/// <summary>
		/// Returns null when the account has no JSON data file. init must have been called first,
		/// since toUserAccount iterates userFields.
		/// </summary>
		public virtual UserAccount load(GUID accountID)
		{
			PersistenceEntry jsonDataFile = directoryStructure.getJsonDataFile(accountID);
			if (!jsonDataFile.exists())
			{
				return null;
			}
			try
			{
				UserPersistenceUnit upu = readUnit(jsonDataFile);
				return toUserAccount(accountID, userFields, upu);
			}
			catch (System.Exception exception)
			{
				java.lang.Exception exception2 = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (exception2 == null)
				{
					throw;
				}
				throw new PersistenceException(exception2);
			}
		}

		/// <summary>
		/// The limit is checked before each load, so 0 gives an empty list and -1 never matches a
		/// size, which means no limit. Missing accounts are skipped and do not count: ids a, b, c
		/// with b absent and limit 2 give a and c.
		/// </summary>
		public virtual List load(List accountIDs, int limit)
		{
			ArrayList arrayList = new ArrayList();
			Iterator enumerator = accountIDs.iterator();
			while (enumerator.hasNext())
			{
				GUID gUID = (GUID)enumerator.next();
				if (arrayList.size() == limit)
				{
					break;
				}
				UserAccount userAccount = load(gUID);
				if (userAccount != null)
				{
					((List)arrayList).add(userAccount);
				}
			}
			return arrayList;
		}

		/// <summary>
		/// May be called only once with a non-null list; a second call throws even if the list is
		/// the same.
		/// </summary>
		public virtual void init(List userFields)
		{
			if (userFields == null)
			{
				throw new java.lang.IllegalArgumentException("list of fields must not be null");
			}
			if (this.userFields != null)
			{
				throw new java.lang.IllegalStateException("list of fields is already set");
			}
			this.userFields = userFields;
		}

		/// <summary>
		/// The bytes are encoded before the maintenance check, so a serialization failure surfaces
		/// even when nothing will be written.
		/// </summary>
		public virtual UserAccount saveNew(GUID accountID, UserAccountType accountType, long lastModified, long lastAccess, bool active, MutableUserData userData)
		{
			bool flag = active;
			// A new account always starts with no login settings and no permissions.
			byte[] bytes = toEncodedBytes(accountType, lastModified, lastAccess, flag, userData, Collections.emptyList(), Collections.emptySet());
			PersistenceEntry jsonDataFile = directoryStructure.getJsonDataFile(accountID);
			UserAccount result;
			try
			{
				if (!FileSystemPersistenceHelper.isMaintenanceMode())
				{
					jsonDataFile.setBytes(bytes);
				}
				// The account is built from the caller's userData, not read back from the stored
				// file.
				result = UserAccount.create(accountID, accountType, lastModified, lastAccess, userData, Collections.emptyList(), Collections.emptySet(), flag);
			}
			catch (System.Exception exception)
			{
				java.lang.Exception exception2 = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (exception2 == null)
				{
					throw;
				}
				throw new PersistenceException(exception2);
			}
			return result;
		}

		public virtual UserAccount updateData(GUID accountID, long lastModified, MutableUserData userData)
		{
			return update(accountID, new DataUpdate(userData, lastModified));
		}

		public virtual UserAccount updateLoginSettings(GUID accountID, long lastModified, List settingsToAdd, List settingsToRemove)
		{
			return update(accountID, new LoginSettingsUpdate(settingsToAdd, settingsToRemove, lastModified));
		}

		public virtual UserAccount updatePermissions(GUID accountID, long lastModified, Set permissionsToAdd, Set permissionsToRemove)
		{
			return update(accountID, new PermissionsUpdate(permissionsToAdd, permissionsToRemove, lastModified));
		}

		public virtual UserAccount setAccountActive(GUID userID, long lastModified, bool active)
		{
			return update(userID, new ActiveUpdate(lastModified, active));
		}

		public virtual UserAccount setLastModified(GUID userID, long lastModified)
		{
			return update(userID, new LastModifiedUpdate(lastModified));
		}

		public virtual UserAccount setLastAccess(GUID userID, long lastAccess)
		{
			return update(userID, new LastAccessUpdate(lastAccess));
		}

		/// <summary>
		/// Removes the account's node directory tree, which holds its binary entries.
		/// </summary>
		public virtual void delete(GUID accountID)
		{
			directoryStructure.getNodeDirectory(accountID).deleteTree();
		}

		/// <summary>
		/// Removes every stored account at once by deleting the whole users directory tree.
		/// </summary>
		public virtual void deleteAll()
		{
			try
			{
				usersDirectory.deleteTree();
			}
			catch (System.Exception exception)
			{
				java.lang.Exception exception2 = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (exception2 == null)
				{
					throw;
				}
				throw new PersistenceException(exception2);
			}
		}

		/// <summary>
		/// Passes -1, which load(List, int) treats as no limit.
		/// </summary>
		public virtual List load(List accountIDs)
		{
			return load(accountIDs, -1);
		}

		/// <summary>
		/// A non-null key gets the same lowercase ".binary" form as getBinaryDataEntry, so it
		/// matches the names under which binary values are stored; a null key is passed on
		/// unchanged.
		/// </summary>
		public virtual Iterator getUserAccountIdIterator(string key)
		{
			if (key != null)
			{
				key = new java.lang.StringBuilder().append(key.toLowerCase()).append(".binary").toString();
			}
			return directoryStructure.getNodeIdIterator(key);
		}

		/// <summary>
		/// Returns null when no entry exists. The stream is opened here and not closed, so the
		/// caller owns it and must close it.
		/// </summary>
		public virtual InputStream loadBinaryData(GUID accountID, string key)
		{
			PersistenceEntry persistenceEntry = getBinaryDataEntry(accountID, key);
			if (!persistenceEntry.exists())
			{
				return null;
			}
			try
			{
				return persistenceEntry.getInputStream();
			}
			catch (System.Exception exception)
			{
				java.lang.Exception exception2 = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (exception2 == null)
				{
					throw;
				}
				throw new PersistenceException(exception2);
			}
		}

		/// <summary>
		/// In maintenance mode the stream is not read and nothing is stored.
		/// </summary>
		public virtual void saveBinaryData(GUID accountID, string key, InputStream inputStream, int length)
		{
			PersistenceEntry persistenceEntry = getBinaryDataEntry(accountID, key);
			try
			{
				if (!FileSystemPersistenceHelper.isMaintenanceMode())
				{
					persistenceEntry.setInputStream(inputStream);
				}
			}
			catch (System.Exception exception)
			{
				java.lang.Exception exception2 = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (exception2 == null)
				{
					throw;
				}
				throw new PersistenceException(exception2);
			}
		}

		/// <summary>
		/// In maintenance mode the entry stays in place.
		/// </summary>
		public virtual void deleteBinaryData(GUID accountID, string key)
		{
			PersistenceEntry persistenceEntry = getBinaryDataEntry(accountID, key);
			try
			{
				if (!FileSystemPersistenceHelper.isMaintenanceMode())
				{
					persistenceEntry.deleteValue();
				}
			}
			catch (System.Exception exception)
			{
				java.lang.Exception exception2 = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (exception2 == null)
				{
					throw;
				}
				throw new PersistenceException(exception2);
			}
		}

		/// <summary>
		/// Checks only the JSON data file; an account that has only binary entries returns false.
		/// </summary>
		public virtual bool hasUserDataFor(GUID accountID)
		{
			return directoryStructure.getJsonDataFile(accountID).exists();
		}

		/// <summary>
		/// Adds up the sizes of all entries that search("*") finds in the account's node directory:
		/// entries of 120 and 30 give 150. A missing directory gives 0.
		/// </summary>
		public virtual long getAccountFileSize(GUID accountId)
		{
			PersistenceEntry nodeDirectory = directoryStructure.getNodeDirectory(accountId);
			if (!nodeDirectory.exists())
			{
				return 0L;
			}
			long num = 0L;
			Iterator enumerator = nodeDirectory.search("*").iterator();
			while (enumerator.hasNext())
			{
				PersistenceEntry persistenceEntry = (PersistenceEntry)enumerator.next();
				num += persistenceEntry.size();
			}
			return num;
		}

		/// <summary>
		/// Delegates to the interface's default implementation, passing this instance.
		/// </summary>
		public virtual Iterator getUserAccountIdIterator()
		{
			return UserPersistence.__DefaultMethods.getUserAccountIdIterator(this);
		}

		/// <summary>
		/// Each update class holds the arguments of one public update call and applies them in
		/// apply through the matching static with* helper. compose and andThen use the Function
		/// defaults.
		/// </summary>
		private sealed class DataUpdate : Function
		{
			private readonly MutableUserData userData;

			private readonly long lastModified;

			internal DataUpdate(MutableUserData userData, long lastModified)
			{
				this.userData = userData;
				this.lastModified = lastModified;
			}

			public object apply(object unit)
			{
				return withData(userData, lastModified, (UserPersistenceUnit)unit);
			}

			public Function compose(Function before)
			{
				return Function.__DefaultMethods.compose(this, before);
			}

			public Function andThen(Function after)
			{
				return Function.__DefaultMethods.andThen(this, after);
			}
		}

		/// <summary>
		/// Holds both lists for withLoginSettings, which merges them into the stored settings.
		/// </summary>
		private sealed class LoginSettingsUpdate : Function
		{
			private readonly List settingsToAdd;

			private readonly List settingsToRemove;

			private readonly long lastModified;

			internal LoginSettingsUpdate(List settingsToAdd, List settingsToRemove, long lastModified)
			{
				this.settingsToAdd = settingsToAdd;
				this.settingsToRemove = settingsToRemove;
				this.lastModified = lastModified;
			}

			public object apply(object unit)
			{
				return withLoginSettings(settingsToAdd, settingsToRemove, lastModified, (UserPersistenceUnit)unit);
			}

			public Function compose(Function before)
			{
				return Function.__DefaultMethods.compose(this, before);
			}

			public Function andThen(Function after)
			{
				return Function.__DefaultMethods.andThen(this, after);
			}
		}

		/// <summary>
		/// Holds the add and remove sets; withPermissions applies additions first, then removals.
		/// </summary>
		private sealed class PermissionsUpdate : Function
		{
			private readonly Set permissionsToAdd;

			private readonly Set permissionsToRemove;

			private readonly long lastModified;

			internal PermissionsUpdate(Set permissionsToAdd, Set permissionsToRemove, long lastModified)
			{
				this.permissionsToAdd = permissionsToAdd;
				this.permissionsToRemove = permissionsToRemove;
				this.lastModified = lastModified;
			}

			public object apply(object unit)
			{
				return withPermissions(permissionsToAdd, permissionsToRemove, lastModified, (UserPersistenceUnit)unit);
			}

			public Function compose(Function before)
			{
				return Function.__DefaultMethods.compose(this, before);
			}

			public Function andThen(Function after)
			{
				return Function.__DefaultMethods.andThen(this, after);
			}
		}

		/// <summary>
		/// Sets the active flag and stamps lastModified through withActive.
		/// </summary>
		private sealed class ActiveUpdate : Function
		{
			private readonly long lastModified;

			private readonly bool active;

			internal ActiveUpdate(long lastModified, bool active)
			{
				this.lastModified = lastModified;
				this.active = active;
			}

			public object apply(object unit)
			{
				return withActive(lastModified, active, (UserPersistenceUnit)unit);
			}

			public Function compose(Function before)
			{
				return Function.__DefaultMethods.compose(this, before);
			}

			public Function andThen(Function after)
			{
				return Function.__DefaultMethods.andThen(this, after);
			}
		}

		/// <summary>
		/// Changes only lastModified, keeping fields, settings and permissions as stored.
		/// </summary>
		private sealed class LastModifiedUpdate : Function
		{
			private readonly long lastModified;

			internal LastModifiedUpdate(long lastModified)
			{
				this.lastModified = lastModified;
			}

			public object apply(object unit)
			{
				return withLastModified(lastModified, (UserPersistenceUnit)unit);
			}

			public Function compose(Function before)
			{
				return Function.__DefaultMethods.compose(this, before);
			}

			public Function andThen(Function after)
			{
				return Function.__DefaultMethods.andThen(this, after);
			}
		}

		/// <summary>
		/// Changes only lastAccess, and withLastAccess leaves lastModified as stored.
		/// </summary>
		private sealed class LastAccessUpdate : Function
		{
			private readonly long lastAccess;

			internal LastAccessUpdate(long lastAccess)
			{
				this.lastAccess = lastAccess;
			}

			public object apply(object unit)
			{
				return withLastAccess(lastAccess, (UserPersistenceUnit)unit);
			}

			public Function compose(Function before)
			{
				return Function.__DefaultMethods.compose(this, before);
			}

			public Function andThen(Function after)
			{
				return Function.__DefaultMethods.andThen(this, after);
			}
		}
	}
}
