/*
 * Keeps a search index in step with user accounts by turning each account into a map of searchable
 * values and passing added, changed and removed maps to the listeners returned by getListeners.
 * The constructor keeps only the given fields that have a search tag, indexes every given field by
 * key, and fixes the tag list: the field tags plus nine built-in tags. The notification methods
 * build their maps with no persistence access. getCacheEntry loads an account by id and builds a
 * map that is given the persistence. iterator yields the account ids from the persistence, so
 * every stored account can be visited by id.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using cytanor.id;
using cytanor.search;
using cytanor.usersandgroups.api;
using cytanor.usersandgroups.api.user;
using cytanor.usersandgroups.api.user.persistence;
using cytanor.usersandgroups.user.search;

using javax.annotation;

using java.lang;
using java.util;
using java.util.function;
using java.util.stream;

#endregion

namespace cytanor.usersandgroups.api.user.search
{
    /// <summary>
    /// A data cache, that will send global search change notifications, when users have been updated. Use this, so the
    /// global search index will be updated whenever a user was created, updated or deleted.
    /// </summary>
    [Signature("Lcom/solrivik/search/AbstractSearchDataCache<Lcom/solrivik/id/GUID;>;")]
    [SourceFile("SourceFile")]
    public class UserSearchDataCache : AbstractSearchDataCache
    {
        /// <summary>
        /// Used to load accounts by id and to list all account ids; it is handed to a search map
        /// only when the map is built for getCacheEntry.
        /// </summary>
        private UserPersistence persistence;

        /// <summary>
        /// Unmodifiable subset of the constructor's fields whose search tag is non-null, kept in
        /// input order; the field part of searchTags is derived from it.
        /// </summary>
        [Signature("Ljava/util/List<Lcom/solrivik/usersandgroups/api/UserField<Ljava/lang/Object;>;>;")]
        private List searchableFields;

        [Signature("Ljava/util/List<Lcom/solrivik/search/SearchTag;>;")]
        private List searchTags;

        /// <summary>
        /// Every field from the constructor, including those without a search tag, keyed by getKey;
        /// a later field with a duplicate key replaces the earlier one. The same map instance is
        /// passed to each UserAccountSearchMap.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/util/Map<Ljava/lang/String;Lcom/solrivik/usersandgroups/api/UserField;>;")]
        private Map fieldsByKey;

        /// <summary>
        /// Stream filter used in the constructor; it keeps a field only when hasSearchTag is true
        /// for it.
        /// </summary>
        [SpecialName]
        private sealed class HasSearchTagPredicate : Predicate
        {
            internal HasSearchTagPredicate()
            {
            }

            public bool test(object e)
            {
                return UserSearchDataCache.hasSearchTag((UserField)e);
            }
        }

        /// <summary>
        /// Stream mapping used in the constructor to turn each searchable field into its search
        /// tag.
        /// </summary>
        [SpecialName]
        private sealed class SearchTagFunction : Function
        {
            internal SearchTagFunction()
            {
            }

            public object apply(object e)
            {
                return ((UserField)e).getSearchTag();
            }
        }

        /// <summary>
        /// Create a new cache with users. The cache will get all user accounts from the persistence.
        /// 
        /// </summary>
        /// <param name="persistence"/><param name="userFields"/>
        [LineNumberTable(new byte[] {159, 133, 162, 233, 57, 236, 72, 100, 145, 100, 145, 104, 159, 17, 124, 116, 131, 127, 12, 109, 109, 109, 109, 109, 109, 109, 109, 109, 109, 109})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/solrivik/usersandgroups/api/user/persistence/UserPersistence;Ljava/util/List<Lcom/solrivik/usersandgroups/api/UserField<Ljava/lang/Object;>;>;)V")]
        public UserSearchDataCache(UserPersistence persistence, List userFields)
        {
            this.fieldsByKey = new HashMap();
            // Both arguments are checked before any field is assigned, so a null argument ends
            // construction with IllegalArgumentException.
            if (persistence == null)
            {
                throw new IllegalArgumentException("persistence must not be null");
            }
            else if (userFields == null)
            {
                throw new IllegalArgumentException("list of fields must not be null");
            }
            else
            {
                this.persistence = persistence;
                // Example: given three fields of which one has no search tag, searchableFields
                // ends up with two entries while fieldsByKey gets all three.
                this.searchableFields = Collections.unmodifiableList((List)userFields.stream().filter(new UserSearchDataCache.HasSearchTagPredicate()).collect(Collectors.toList()));
                Iterator fieldIterator = userFields.iterator();
                UserField userField;
                while (fieldIterator.hasNext())
                {
                    userField = (UserField)fieldIterator.next();
                    this.fieldsByKey.put(userField.getKey(), userField);
                }
                // The tag order is the searchable fields' tags in input order, followed by the
                // nine fixed tags added below; with two tagged fields the list holds eleven tags.
                List tags = (List)this.searchableFields.stream().map(new UserSearchDataCache.SearchTagFunction()).collect(Collectors.toList());
                tags.add(new SearchTagUserAccountId());
                tags.add(new SearchTagActive());
                tags.add(new SearchTagLocked());
                tags.add(new SearchTagLoginSettings());
                tags.add(new SearchTagLoginId());
                tags.add(new SearchTagAuthGroupName());
                tags.add(new SearchTagUserAccountType());
                tags.add(new SearchTagUserPermissions());
                tags.add(new SearchTagLastAccess());
                // Wrapped as unmodifiable, so callers of getSearchTags cannot change the tag set.
                this.searchTags = Collections.unmodifiableList(tags);
            }
        }

        /// <summary>
        /// Reports only the last access value, under the key "lastaccess". Example: going from 1000
        /// to 2000 calls entryChanged(accountID, {lastaccess=1000}, {lastaccess=2000}) on each
        /// listener.
        /// </summary>
        [LineNumberTable(new byte[] {159, 104, 98, 114, 114, 104, 118, 43, 169})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void userAccountLastAccessUpdated(GUID accountID, long oldValue, long newValue)
        {
            Map singletonMap1 = Collections.singletonMap("lastaccess", Long.valueOf(oldValue));
            Map singletonMap2 = Collections.singletonMap("lastaccess", Long.valueOf(newValue));
            // The loop runs over the array returned here; with no listeners, nothing is sent. All
            // listeners receive the same two map instances.
            SearchDataCacheChangeListener[] listeners = this.getListeners();
            SearchDataCacheChangeListener[] changeListenerArray = listeners;
            int length = changeListenerArray.Length;
            for (int index = 0; index < length; ++index)
            {
                SearchDataCacheChangeListener cacheChangeListener = changeListenerArray[index];
                cacheChangeListener.entryChanged(accountID, singletonMap1, singletonMap2);
            }
        }

        [Signature("(Lcom/solrivik/id/GUID;Ljava/util/Set<Ljava/lang/String;>;Ljava/util/Set<Ljava/lang/String;>;)V")]
        [LineNumberTable(new byte[] {159, 108, 162, 109, 109, 104, 118, 43, 169})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void userAuthGroupNamesUpdated(GUID accountID, Set oldAuthGroupNames, Set newAuthGroupNames)
        {
            // The old and new group name sets are placed under the key "authgroupname" as they are
            // passed in, and only that key is reported as changed.
            Map singletonMap1 = Collections.singletonMap("authgroupname", oldAuthGroupNames);
            Map singletonMap2 = Collections.singletonMap("authgroupname", newAuthGroupNames);
            SearchDataCacheChangeListener[] listeners = this.getListeners();
            SearchDataCacheChangeListener[] changeListenerArray = listeners;
            int length = changeListenerArray.Length;
            for (int index = 0; index < length; ++index)
            {
                SearchDataCacheChangeListener cacheChangeListener = changeListenerArray[index];
                cacheChangeListener.entryChanged(accountID, singletonMap1, singletonMap2);
            }
        }

        [LineNumberTable(new byte[] {159, 118, 98, 104, 106, 104, 118, 42, 169})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void userCreated(UserAccount userAccount)
        {
            // The map is built with false, so it carries no persistence; each listener receives
            // the same map through entryAdded.
            GUID id = userAccount.getID();
            Map searchTempItem = this.getSearchTempItem(userAccount, false);
            SearchDataCacheChangeListener[] listeners = this.getListeners();
            SearchDataCacheChangeListener[] changeListenerArray = listeners;
            int length = changeListenerArray.Length;
            for (int index = 0; index < length; ++index)
            {
                SearchDataCacheChangeListener cacheChangeListener = changeListenerArray[index];
                cacheChangeListener.entryAdded(id, searchTempItem);
            }
        }

        [Signature("(Lcom/solrivik/usersandgroups/api/user/UserAccount;Ljava/util/Set<Ljava/lang/String;>;)V")]
        [LineNumberTable(new byte[] {159, 115, 130, 104, 106, 104, 118, 106, 20, 201})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void userDeleted(UserAccount userAccount, Set authGroupNames)
        {
            // The account map is built without persistence, like in userCreated.
            GUID id = userAccount.getID();
            Map searchTempItem = this.getSearchTempItem(userAccount, false);
            SearchDataCacheChangeListener[] listeners = this.getListeners();
            SearchDataCacheChangeListener[] changeListenerArray = listeners;
            int length = changeListenerArray.Length;
            for (int index = 0; index < length; ++index)
            {
                SearchDataCacheChangeListener cacheChangeListener = changeListenerArray[index];
                // Each listener receives two removals in a fixed order: first the account map,
                // then a map holding only "authgroupname" with the given names.
                cacheChangeListener.entryRemoved(id, searchTempItem);
                cacheChangeListener.entryRemoved(id, Collections.singletonMap("authgroupname", authGroupNames));
            }
        }

        [LineNumberTable(new byte[] {159, 111, 66, 104, 106, 106, 104, 121, 43, 169})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void userUpdated(UserAccount oldUserAccount, UserAccount newUserAccount)
        {
            // The id is taken from the old account and used as the key of the change.
            GUID id = oldUserAccount.getID();
            // Both snapshots are built without persistence, and each listener receives the old and
            // new maps together through entryChanged.
            Map searchTempItem1 = this.getSearchTempItem(oldUserAccount, false);
            Map searchTempItem2 = this.getSearchTempItem(newUserAccount, false);
            SearchDataCacheChangeListener[] listeners = this.getListeners();
            SearchDataCacheChangeListener[] changeListenerArray = listeners;
            int length = changeListenerArray.Length;
            for (int index = 0; index < length; ++index)
            {
                SearchDataCacheChangeListener cacheChangeListener = changeListenerArray[index];
                cacheChangeListener.entryChanged(id, searchTempItem1, searchTempItem2);
            }
        }

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(47)]
        private static bool hasSearchTag(UserField uf)
        {
            // A field counts as searchable exactly when its search tag is non-null.
            return uf.getSearchTag() != null;
        }

        [Signature("(Lcom/solrivik/usersandgroups/api/user/UserAccount;Z)Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
        [LineNumberTable(new byte[] { 159, 99, 65, 67 })]
        [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual Map getSearchTempItem(UserAccount ua, bool b)
        {
            // b selects whether the map gets the persistence: true passes this.persistence, false
            // passes null. Only getCacheEntry passes true.
            int num1 = b ? 1 : 0;
            // Forces the static initializer of UserAccountSearchMap to run before an instance is
            // created.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(UserAccountSearchMap).TypeHandle);
            UserPersistence up = num1 == 0 ? null : this.persistence;
            return new UserAccountSearchMap(ua, this.fieldsByKey, up);
        }

        [Signature("(Lcom/solrivik/id/GUID;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
        [LineNumberTable(new byte[] {159, 123, 130, 110, 100, 131})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Map getCacheEntry([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] GUID accountID)
        {
            // If load returns null for the id, the method returns null instead of a map. Otherwise
            // the map is built with persistence access.
            UserAccount userAccount = this.persistence.load(accountID);
            return userAccount == null ? null : this.getSearchTempItem(userAccount, true);
        }

        [Signature("()Ljava/util/List<Lcom/solrivik/search/SearchTag;>;")]
        [LineNumberTable(70)]
        internal virtual List getSearchTags()
        {
            // Returns the list fixed in the constructor: field tags first, then the nine built-in
            // tags.
            return this.searchTags;
        }

        /// <summary>
        /// Will return all user account ids. The implementation will return all user within the persistence.
        /// </summary>
        /// <returns>
        /// Iterator for all
        /// <see cref="T:cytanor.id.GUID"/>
        /// .
        /// </returns>
        [LineNumberTable(90)]
        [Signature("()Ljava/util/Iterator<Lcom/solrivik/id/GUID;>;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Iterator iterator()
        {
            // The ids come directly from the persistence, so the iteration covers whatever
            // accounts it holds at the time of the call.
            return this.persistence.getUserAccountIdIterator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [LineNumberTable(26)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Map getCacheEntry([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] object obj)
        {
            // Untyped overload that casts its argument to GUID and calls the typed getCacheEntry;
            // an argument of another type fails the cast.
            return this.getCacheEntry((GUID) obj);
        }
    }
}
