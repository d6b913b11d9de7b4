/*
 * Keeps a process-wide registry of permissions and permission categories in two static maps, and
 * gives enum-like lookup through valueOf, values and setAll. The static initializer builds both
 * maps before it creates the configuration permission, because the registering constructor reads
 * and writes them. Permissions form a tree through parent keys, and
 * filterOutPermissionsWithoutGrantedAncestorPermissions walks that tree upward. Display names come
 * from a resource bundle looked up with the thread's client locale and the stored caller, and fall
 * back to the raw key. Equality and hashing use only the key, so an unregistered instance equals a
 * registered one with the same key.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.lib.i18n;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.permissions
{
	[Implements(new string[] {"cytanor.lib.i18n.DisplayableKey", "java.io.Serializable"})]
	[Signature("Ljava/lang/Object;Lcom/solrivik/lib/i18n/DisplayableKey<Ljava/lang/String;>;Ljava/io/Serializable;")]
	[Serializable]
	public class Permission : java.lang.Object, DisplayableKey, java.io.Serializable.__Interface, ISerializable
	{
		// Registry of every permission built through the internal constructor or added by setAll,
		// keyed by permission key; a key is never replaced once present.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/HashMap<Ljava/lang/String;Lcom/solrivik/permissions/Permission;>;")]
		private static HashMap permissionsByKey;

		// Category registry, created as a CategoryMap so that the default category is present from
		// the start.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/HashMap<Ljava/lang/String;Lcom/solrivik/permissions/PermissionCategory;>;")]
		private static HashMap categoriesByKey;

		private string key;

		private int sortId;

		private bool plusLicense;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string resourceBundleName;

		// Marked transient and skipped by serialization, so a deserialized copy has no caller, and
		// getDisplayName then returns the key.
		[NonSerialized]
		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Transient)]
		private object caller;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string categoryKey;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string parentKey;

		internal static Permission configurationPermission;

		[LineNumberTable(211)]
		public virtual string getKey()
		{
			return key;
		}

		[Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		[LineNumberTable(162)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Map getDisplayNameMap()
		{
			// Passes the current registry contents, the Permission class and the registry size to
			// the shared display map cache.
			return DisplayableMapCache.getMap(Permission.permissionsByKey.values(), global::ikvm.@internal.ClassLiteral<Permission>.Value, Permission.permissionsByKey.size());
		}

		[LineNumberTable(178)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PermissionCategory getCategory()
		{
			// Returns null when the category key has no registered category.
			return (PermissionCategory)Permission.categoriesByKey.get(categoryKey);
		}

		[LineNumberTable(new byte[] { 159, 94, 130, 119 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getCategoryDisplayName()
		{
			PermissionCategory category = (PermissionCategory)Permission.categoriesByKey.get(categoryKey);
			return category.getDisplayName();
		}

		[LineNumberTable(170)]
		public virtual string getCategoryKey()
		{
			return categoryKey;
		}

		[LineNumberTable(new byte[] { 159, 106, 98, 151, 120, 127, 29, 194 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDisplayName()
		{
			// Without both a bundle name and a caller there is nothing to look up; permissions
			// built by the public constructor take this path and display their key.
			if (resourceBundleName != null && caller != null)
			{
				try
				{
					global::java.util.ResourceBundle resourceBundle = cytanor.classloader.LoaderUtils.getBundle(resourceBundleName, cytanor.http.servlet.ClientLocale.getThreadLocale(), caller);
					// Looks up the entry "Permissions." plus the key, for example
					// "Permissions.configuration" for the configuration permission.
					string result = resourceBundle.getString("Permissions." + key);
					return result;
				}
				catch (MissingResourceException)
				{
				}
			}
			// Reached when no bundle is configured or the bundle lacks the entry.
			return key;
		}

		[LineNumberTable(186)]
		public virtual string getParentKey()
		{
			return parentKey;
		}

		[LineNumberTable(219)]
		public virtual int getSortId()
		{
			return sortId;
		}

		[LineNumberTable(107)]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Permission[] values()
		{
			// Copies the registry into a new array on each call, in the map's iteration order,
			// which is not sorted; use getSortId for ordering.
			return (Permission[])Permission.permissionsByKey.values().toArray(new Permission[0]);
		}

		[LineNumberTable(new byte[] { 159, 113, 130, 114, 100, 159, 7 })]
		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Permission valueOf(string key)
		{
			// Only finds registered permissions; instances built by the public constructor are not
			// in the map.
			Permission permission = (Permission)Permission.permissionsByKey.get(key);
			if (permission == null)
			{
				string message = "No Permission " + key;
				throw new IllegalArgumentException(message);
			}
			return permission;
		}

		[LineNumberTable(new byte[]
		{
			159, 65, 66, 135, 127, 0, 131, 105, 
			101, 106, 107, 99, 131, 106, 131, 100, 
			137, 102
		})]
		[Signature("(Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;)Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Set filterOutPermissionsWithoutGrantedAncestorPermissions(Set permissions)
		{
			// Returns a new set; the input set is not changed.
			HashSet hashSet = new HashSet();
			Iterator iterator = permissions.iterator();
			while (iterator.hasNext())
			{
				Permission permission = (Permission)iterator.next();
				// A permission is kept only if every ancestor up its parent chain is also in the
				// input set. For example, with A whose parent is B, and B with no parent, the set
				// {A} gives an empty result while {A, B} keeps both.
				bool granted = true;
				string parentKey = permission.getParentKey();
				while (parentKey != null)
				{
					// An unknown parent key yields a fresh unregistered instance; it compares by
					// key, so the contains check still works.
					Permission parent = Permission.valueOfExistingOrCreate(parentKey);
					if (!permissions.contains(parent))
					{
						granted = false;
						break;
					}
					parentKey = parent.getParentKey();
				}
				if (granted)
				{
					hashSet.add(permission);
				}
			}
			return hashSet;
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 66, 105, 104, 113, 104, 104, 
			104, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Permission(string key)
		{
			// Builds an unregistered permission in the default category with sort id 10000 and no
			// parent, bundle or caller; the registry is not touched.
			this.key = key;
			categoryKey = PermissionCategory.DEFAULT.getKey();
			parentKey = null;
			resourceBundleName = null;
			caller = null;
			sortId = 10000;
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 129, 68, 105, 110, 191, 7, 
			100, 145, 127, 28, 177, 110, 109, 181, 
			110, 104, 104, 104, 105, 104, 105, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Permission(string key, string categoryKey, string parentKey, int sortId, bool isPlusLicense, string resourceBundleName, object caller)
		{
			bool plus = isPlusLicense;
			// Registration rules: the key must be new, non-null and free of double quotes and
			// commas. A duplicate throws IllegalStateException, and the other cases throw
			// IllegalArgumentException.
			if (Permission.permissionsByKey.containsKey(key))
			{
				string message = "Key already exists: " + key;
				throw new IllegalStateException(message);
			}
			if (key == null)
			{
				string message2 = "Key cannot be null";
				throw new IllegalArgumentException(message2);
			}
			if (key.Contains("\"") || key.Contains(","))
			{
				string message3 = "Key must not contain \" or ,";
				throw new IllegalArgumentException(message3);
			}
			// A category key with no registered category gets one built from this permission's
			// bundle and caller. A category that already exists, including one made earlier by
			// createCategory, is left as it is.
			if (!Permission.categoriesByKey.containsKey(categoryKey))
			{
				PermissionCategory permissionCategory = new PermissionCategory(categoryKey, resourceBundleName, caller);
				Permission.categoriesByKey.put(permissionCategory.getKey(), permissionCategory);
			}
			// The instance is put into the registry before its fields are assigned, so any check
			// that can throw has to stay above this line.
			Permission.permissionsByKey.put(key, this);
			this.key = key;
			this.categoryKey = categoryKey;
			this.parentKey = parentKey;
			this.sortId = sortId;
			plusLicense = plus;
			this.resourceBundleName = resourceBundleName;
			this.caller = caller;
		}

		[LineNumberTable(new byte[]
		{
			159, 70, 162, 100, 145, 127, 28, 145, 
			107, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;ILjava/lang/String;Ljava/lang/Class<*>;)V")]
		public static void createCategory(string categoryKey, int sortId, string resourceBundle, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] Class caller)
		{
			// Validates the category key with the same rules as permission keys. A category with
			// the same key is then replaced, because put overwrites it.
			if (categoryKey == null)
			{
				string message = "Key cannot be null";
				throw new IllegalArgumentException(message);
			}
			if (categoryKey.Contains("\"") || categoryKey.Contains(","))
			{
				string message2 = "categoryKey must not contain \" or ,";
				throw new IllegalArgumentException(message2);
			}
			PermissionCategory permissionCategory = new PermissionCategory(categoryKey, sortId, resourceBundle, caller);
			Permission.categoriesByKey.put(permissionCategory.getKey(), permissionCategory);
		}

		[LineNumberTable(new byte[] { 159, 109, 98, 114, 100, 138 })]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Permission valueOfExistingOrCreate(string key)
		{
			// Unlike valueOf, a missing key does not throw: a new unregistered permission is
			// returned instead, and a later call with the same key builds another instance.
			Permission permission = (Permission)Permission.permissionsByKey.get(key);
			if (permission == null)
			{
				return new Permission(key);
			}
			return permission;
		}

		[LineNumberTable(new byte[] { 159, 131, 98, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Permission() : this("")
		{
		}

		[LineNumberTable(203)]
		public virtual bool isPlusLicense()
		{
			return plusLicense;
		}

		[LineNumberTable(227)]
		public override string toString()
		{
			return key;
		}

		[LineNumberTable(new byte[] { 159, 84, 162, 100, 131, 111, 131 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			// Runtime types must match exactly, so an instance of a subclass is never equal to a
			// plain Permission with the same key.
			if (obj == null)
			{
				return false;
			}
			if (obj.GetType() != GetType())
			{
				return false;
			}
			return key.Equals(((Permission)obj).key);
		}

		[LineNumberTable(249)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Hashes only the key, which keeps it consistent with equals.
			return java.lang.String.instancehelper_hashCode(key);
		}

		[LineNumberTable(new byte[]
		{
			159, 77, 98, 112, 115, 19, 231, 69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setAll(Permission[] permissions)
		{
			Permission[] array = permissions;
			foreach (Permission permission in array)
			{
				// Adds only keys that are not yet registered; an existing entry wins over the one
				// passed in.
				if (!Permission.permissionsByKey.containsKey(permission.getKey()))
				{
					Permission.permissionsByKey.put(permission.getKey(), permission);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 73, 66, 104, 106, 127, 6, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;ILjava/lang/Class<*>;)V")]
		public static void createCategory(string categoryKey, int sortId, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] Class caller)
		{
			// Derives the bundle name from the caller's package. For class "a.b.C", lastDot is 3,
			// the prefix is "a.b." and the bundle is "a.b.structure.i18n.ConfigStructure"; a class
			// name with no dot gives just "structure.i18n.ConfigStructure".
			string className = caller.getName();
			int lastDot = className.LastIndexOf('.');
			createCategory(categoryKey, sortId, className.Substring(0, lastDot + 1) + "structure.i18n.ConfigStructure", caller);
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		// Exposes the string key through DisplayableKey's key accessor.
		global::System.IComparable cytanor.lib.i18n.DisplayableKey.getKey()
		{
			return getKey();
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected Permission(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static Permission CONFIGURATION
		{
			[HideFromJava]
			get
			{
				return configurationPermission;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 130, 107, 235, 78
		})]
		static Permission()
		{
			// The maps must exist before the configuration permission is built, because its
			// constructor checks and fills both; its "administration" category is created then if
			// it is absent.
			Permission.permissionsByKey = new HashMap();
			Permission.categoriesByKey = new CategoryMap();
			Permission.configurationPermission = new Permission("configuration", "administration", null, 6500, false, "cytanor.permissions.i18n.Translations", global::ikvm.@internal.ClassLiteral<Permission>.Value);
		}

		[Serializable]
		[Signature("Ljava/util/HashMap<Ljava/lang/String;Lcom/solrivik/permissions/PermissionCategory;>;")]
		internal sealed class CategoryMap : HashMap
		{
			[LineNumberTable(new byte[] { 159, 136, 162, 137, 119 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CategoryMap()
			{
				// Seeds the default category, so permissions made by the public constructor always
				// resolve a category.
				put(PermissionCategory.DEFAULT.getKey(), PermissionCategory.DEFAULT);
			}

			[HideFromJava]
			private CategoryMap(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}
	}
}
