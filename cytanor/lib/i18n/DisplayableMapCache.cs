/*
 * Builds and caches maps from each DisplayableKey's key to its display name, shared by all callers
 * through one static MemoryStoreMap. The public getMap overloads take either a collection or an
 * array and return an empty map for empty input. Otherwise they pass createMap a cache key made of
 * the modification count, the caller's key object and the current thread's client locale.
 * createMap returns the cached map for an equal key, or builds a HashMap and stores it. The key
 * does not include the values themselves, so a changed set of values yields a new map only when
 * modCount, key or locale differ.
 */
using System.Runtime.CompilerServices;
using cytanor.cache;
using cytanor.http.servlet;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;

namespace cytanor.lib.i18n {
    [SourceFile("SourceFile")]
    public class DisplayableMapCache : Object {
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/cache/MemoryStoreMap<Lcom/solrivik/lib/i18n/DisplayableMapCache$CacheKey;Ljava/util/Map;>;")]
        private static MemoryStoreMap cache;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("<K::Ljava/lang/Comparable<TK;>;>(Ljava/util/Collection<+Lcom/solrivik/lib/i18n/DisplayableKey<TK;>;>;Ljava/lang/Object;I)Ljava/util/Map;")]
        [LineNumberTable(new byte[] { 159, 124, 162, 105, 137 })]
        [DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })]
        public static Map getMap(Collection values, object key, int modCount) {
            // Empty input returns the shared immutable empty map, which is never cached.
            if (values.size() == 0) {
                return Collections.emptyMap();
            }
            // modCount is boxed so it is compared by value inside the key array. The thread locale
            // gives each language its own cached map.
            return createMap(values, new object[] { Integer.valueOf(modCount), key, ClientLocale.getThreadLocale() });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("<K::Ljava/lang/Comparable<TK;>;>(Ljava/util/Collection<+Lcom/solrivik/lib/i18n/DisplayableKey<TK;>;>;[Ljava/lang/Object;)Ljava/util/Map;")]
        [LineNumberTable(new byte[] { 159, 119, 66, 104, 114, 105, 103, 104, 105, 109, 121, 99, 147 })]
        [DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })]
        private static Map createMap(Collection c, [DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })] params object[] objarr) {
            CacheKey cacheKey = new CacheKey(objarr);
            Map map = (Map) cache.get(cacheKey);
            // On a miss the map is built and stored. When two DisplayableKeys share a key, the one
            // iterated later supplies the display name.
            if (map == null) {
                map = new HashMap();
                Iterator iterator = c.iterator();
                while (iterator.hasNext()) {
                    DisplayableKey displayableKey = (DisplayableKey) iterator.next();
                    map.put(displayableKey.getKey(), displayableKey.getDisplayName());
                }
                cache.put(cacheKey, map);
            }
            // The returned HashMap is the cached instance itself, so any change a caller makes is
            // seen by later callers with an equal key.
            return map;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 129, 66, 104, 114, 108, 103, 116, 59, 169, 147 })]
        [DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })]
        private static Map createMap(DisplayableKey[] dkarr, [DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })] params object[] objarr) {
            CacheKey cacheKey = new CacheKey(objarr);
            Map map = (Map) cache.get(cacheKey);
            if (map == null) {
                map = new HashMap();
                // Works like the collection overload but walks the array in index order.
                for (int i = 0; i < dkarr.Length; i++) {
                    DisplayableKey displayableKey = dkarr[i];
                    map.put(displayableKey.getKey(), displayableKey.getDisplayName());
                }
                cache.put(cacheKey, map);
            }
            return map;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(18)]
        public DisplayableMapCache() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("<K::Ljava/lang/Comparable<TK;>;>([Lcom/solrivik/lib/i18n/DisplayableKey<TK;>;Ljava/lang/Object;I)Ljava/util/Map<TK;Ljava/lang/String;>;")]
        [LineNumberTable(new byte[] { 159, 133, 66, 101, 137 })]
        [DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })]
        public static Map getMap(DisplayableKey[] values, object key, int modCount) {
            if (values.Length == 0) {
                return Collections.emptyMap();
            }
            return createMap(values, new object[] { Integer.valueOf(modCount), key, ClientLocale.getThreadLocale() });
        }

        [LineNumberTable(new byte[] { 159, 137, 66, 139, 112 })]
        static DisplayableMapCache() {
            cache = new MemoryStoreMap();
            cache.setTimeout(60, true);
        }

        /// <summary>
        /// A cache key that compares its object array element by element. For example, {3, key,
        /// locale} equals another {3, key, locale} built later, even though the two arrays are
        /// different objects.
        /// </summary>
        internal class CacheKey : Object {
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private object[] values;
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private int hash;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 113, 162, 105, 104, 109 })]
            internal CacheKey([DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })] object[] objarr) {
                values = objarr;
                // The hash is computed once from the array contents. The array must not change
                // afterwards, or the stored hash would no longer agree with equals.
                hash = Arrays.hashCode(objarr);
            }

            [LineNumberTable(129)]
            public override int hashCode() {
                return hash;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(137)]
            public override bool equals(object obj) {
                return Arrays.equals(values, ((CacheKey) obj).values);
            }
        }
    }
}
