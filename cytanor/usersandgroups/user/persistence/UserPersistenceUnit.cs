/*
 * Holds a user's persisted account state as a map of string properties plus a separate map of
 * fields. The public constructor turns typed values into strings: the enum name, decimal numbers,
 * boolean text and JSON for the login settings and permissions. The getters parse these strings
 * back and substitute a default when a value is missing or does not parse. The replacement for
 * corrupted data has no maps at all, so its getters fall back to those defaults. A static helper
 * merges login-settings lists by matching login source and login ID.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.annotations;
using cytanor.lib.json;
using cytanor.usersandgroups.api.user;
using cytanor.usersandgroups.user.search;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace cytanor.usersandgroups.user.persistence
{

    [JsonData]
    [SourceFile("SourceFile")]
    public class UserPersistenceUnit : java.lang.Object
    {

        private const string PROPERTY_TYPE = "accountType";

        private const string PROPERTY_LASTMODIFIED = "lastModified";

        private const string PROPERTY_LASTACCESS = "lastAccess";

        private const string PROPERTY_ACTIVE = "active";

        private const string PROPERTY_LOGINSETTINGS = "loginSettings";

        private const string PROPERTY_PERMISSIONS = "permissions";

        /// <summary>
        /// All values are strings keyed by the constants above. This map stays null on an instance
        /// built by the private constructor.
        /// </summary>
        [Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
        private java.util.HashMap properties;

        /// <summary>
        /// Keeps the caller's map by reference, so later changes the caller makes to that map show
        /// through getFields.
        /// </summary>
        [Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
        private java.util.HashMap fields;

        /// <summary>
        /// Leaves both maps null, which getProperty and getFields treat as empty.
        /// </summary>
        [LineNumberTable(36)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private UserPersistenceUnit()
        {
        }

        [LineNumberTable(148)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getProperty(string key)
        {
            // Returns null for a missing key or missing map. Each getter below then handles that
            // null in its own way.
            return (properties != null) ? (string)properties.get(key) : null;
        }

        [LineNumberTable(new byte[]
        {
            159,
            131,
            161,
            68,
            105,
            108,
            120,
            120,
            120,
            120,
            126,
            158,
            105
        })]
        [Signature("(Lcom/solrivik/usersandgroups/api/user/UserAccountType;JJZLjava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;Ljava/util/Set<Ljava/lang/String;>;)V")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserPersistenceUnit(UserAccountType type, long lastModified, long lastAccess, bool active, java.util.HashMap fields, java.util.List loginSettings, java.util.Set permissions)
        {
            // For example, lastModified 1500 is stored as "1500" and active true as "true". A null
            // type throws here when name() is called.
            properties = new java.util.HashMap();
            properties.put(PROPERTY_TYPE, type.name());
            properties.put(PROPERTY_LASTMODIFIED, java.lang.String.valueOf(lastModified));
            properties.put(PROPERTY_LASTACCESS, java.lang.String.valueOf(lastAccess));
            properties.put(PROPERTY_ACTIVE, java.lang.String.valueOf(active));
            // The list and set are serialized to JSON text, which getLoginSettings and
            // getPermissions later parse back with matching element types.
            properties.put(PROPERTY_LOGINSETTINGS, new Json().toJson(loginSettings));
            properties.put(PROPERTY_PERMISSIONS, new Json().toJson(permissions));
            this.fields = fields;
        }

        [LineNumberTable(63)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UserPersistenceUnit createReplacementForCorruptedData()
        {
            return new UserPersistenceUnit();
        }

        [LineNumberTable(new byte[]
        {
            159,
            125,
            162,
            109,
            127,
            15,
            99
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UserAccountType getAccountType()
        {
            // The inner catch rethrows every exception except one that maps to
            // NullPointerException, which is what valueOf(null) raises for a missing property. The
            // outer catch handles an unknown enum name. Both cases fall through to Standard.
            try
            {
                try
                {
                    string text = getProperty(PROPERTY_TYPE);
                    return UserAccountType.valueOf(text);
                }
                catch (System.Exception x)
                {
                    if (ByteCodeHelper.MapException<java.lang.NullPointerException>(x, ByteCodeHelper.MapFlags.None) == null)
                    {
                        throw;
                    }
                }
            }
            catch (java.lang.IllegalArgumentException)
            {
            }
            return UserAccountType.Standard;
        }

        [LineNumberTable(new byte[]
        {
            159,
            122,
            162,
            109,
            125,
            98
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual long getLastModified()
        {
            long result;
            try
            {
                string text = getProperty(PROPERTY_LASTMODIFIED);
                long num = java.lang.Long.parseLong(text);
                result = num;
            }
            catch (java.lang.NumberFormatException)
            {
                // A missing or non-numeric value such as "abc" yields the current time at the
                // moment of the call, so repeated calls can return different values.
                result = java.lang.System.currentTimeMillis();
            }
            return result;
        }

        [LineNumberTable(new byte[]
        {
            159,
            118,
            66,
            109,
            125,
            98
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual long getLastAccess()
        {
            long result;
            try
            {
                string text = getProperty(PROPERTY_LASTACCESS);
                result = java.lang.Long.parseLong(text);
            }
            catch (java.lang.NumberFormatException)
            {
                // Unlike the last-modified value, an unparsable last access falls back to 0, not
                // to the current time.
                result = 0L;
            }
            return result;
        }

        [LineNumberTable(new byte[]
        {
            159,
            116,
            162,
            109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isActive()
        {
            string text = getProperty(PROPERTY_ACTIVE);
            // Only "true", in any letter case, gives true. A missing value or any other text gives
            // false.
            return java.lang.Boolean.parseBoolean(text);
        }

        [LineNumberTable(116)]
        [Signature("()Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.HashMap getFields()
        {
            // When no map is stored, each call returns a new empty map, so entries put into it are
            // not kept.
            return (fields != null) ? fields : new java.util.HashMap();
        }

        [LineNumberTable(new byte[]
        {
            159,
            111,
            66,
            109,
            127,
            32,
            98
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;")]
        public virtual java.util.List getLoginSettings()
        {
            java.util.List result;
            try
            {
                string json = getProperty(PROPERTY_LOGINSETTINGS);
                // The parameterized type makes the elements deserialize as LoginSettings. Only
                // JsonException is caught here.
                java.util.List list = (java.util.List)new Json().fromJson(json, new JsonParameterizedType(ClassLiteral<java.util.List>.Value, new java.lang.reflect.Type[] { ClassLiteral<LoginSettings>.Value }));
                result = list;
            }
            catch (JsonException)
            {
                // Parse failures yield a new empty, modifiable list.
                result = new java.util.ArrayList();
            }
            return result;
        }

        [LineNumberTable(new byte[]
        {
            159,
            108,
            66,
            109,
            127,
            32,
            98
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/Set<Ljava/lang/String;>;")]
        public virtual java.util.Set getPermissions()
        {
            java.util.Set result;
            try
            {
                string json = getProperty(PROPERTY_PERMISSIONS);
                java.util.Set hashSet = (java.util.Set)new Json().fromJson(json, new JsonParameterizedType(ClassLiteral<java.util.Set>.Value, new java.lang.reflect.Type[] { ClassLiteral<string>.Value }));
                result = hashSet;
            }
            catch (JsonException)
            {
                // Parse failures yield a new empty set, matching the login-settings fallback.
                result = new java.util.HashSet();
            }
            return result;
        }

        [LineNumberTable(new byte[]
        {
            159,
            103,
            130,
            104,
            137,
            127,
            0,
            99,
            148,
            110,
            112,
            118,
            108,
            107,
            99,
            227,
            58,
            236,
            73,
            100,
            137,
            102
        })]
        [Signature("(Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;)Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static java.util.List updateLoginSettings([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] java.util.List loginSettings, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] java.util.List settingsToAdd, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] java.util.List settingsToRemove)
        {
            // Works on a copy, so the caller's list is left unchanged. Removal uses the equals
            // method of LoginSettings and happens before additions, so an entry that is both
            // removed and added ends up present.
            java.util.ArrayList list = new java.util.ArrayList(loginSettings);
            list.removeAll(settingsToRemove);
            java.util.Iterator iterator = settingsToAdd.iterator();
            while (iterator.hasNext())
            {
                LoginSettings newSettings = (LoginSettings)iterator.next();
                // Acts as a flag: 1 means no entry with the same token has been found yet, and 0
                // means one was replaced.
                int notFound = 1;
                // Entries match when their login source and login ID give the same token, whatever
                // their other settings are.
                string newToken = SearchTagLoginSettings.settingsAsToken(newSettings.getLoginSource(), newSettings.getLoginID());
                int i = 0;
                while (i < list.size())
                {
                    LoginSettings existingSettings = (LoginSettings)list.get(i);
                    string existingToken = SearchTagLoginSettings.settingsAsToken(existingSettings.getLoginSource(), existingSettings.getLoginID());
                    if (java.lang.String.instancehelper_equals(existingToken, newToken))
                    {
                        // Replaces only the first match and keeps its position. For example,
                        // [A(src1,id1)] plus adds [A2(src1,id1), B(src2,id2)] gives [A2, B].
                        list.set(i, newSettings);
                        notFound = 0;
                        break;
                    }
                    i++;
                }
                if (notFound != 0)
                {
                    // Unmatched settings are appended at the end. A later entry in settingsToAdd
                    // with the same token as an earlier one replaces the earlier one.
                    list.add(newSettings);
                }
            }
            return list;
        }
    }
}
