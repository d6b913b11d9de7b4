using System.Runtime.CompilerServices;
using cytanor.lib.json;
using cytanor.plugin;
using cytanor.search.tokenizers;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using java.util;
using java.util.function;
using java.util.stream;

namespace cytanor.notification.search
{
    /// <summary>An suitable tokenizer implementation to search for the notifications of/at external NotificationDispatchers.
    /// </summary>
    [SourceFile("SourceFile")]
    public class ExternalDispatcherTokenizer : Object, SearchTokenizer
    {
        /// <summary>
        /// Names of dispatchers for web notifications; loaded once on the first type-3 call and
        /// reused after that.
        /// </summary>
        [Signature("Ljava/util/List<Ljava/lang/String;>;")] private List webDispatcherNames;

        /// <summary>
        /// Predicate to filter the defined dispatcher extensions for the dispatchers of web notifications
        /// </summary>
        /// <param name="nd"> must be the <code>NotificationDispatcher</code> no null checks performed.
        /// </param>
        /// <returns> <code>true</code> if the dispatcher is for web notifications</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(47)]
        private static bool isForWebNotifications(NotificationDispatcher nd)
        {
            return nd.isForWebNotifications();
        }

        /// <summary>
        /// The list stays null until tokens first needs it, so plugins are only looked up when it
        /// is used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 136, 66, 137})]
        public ExternalDispatcherTokenizer()
        {
            this.webDispatcherNames = null;
        }

        /// <summary>
        /// Returns all tokens that can be created by this implementation for the given filterValue and the given type.
        /// </summary>
        /// <param name="value"> the object to parse, normally a String
        /// </param>
        /// <param name="type">  the type of the filter to find the tokens for
        /// </param>
        /// <returns> all tokens that are possible with this filterValue
        /// @see cytanor.search.SearchDataType </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Object;I)Ljava/util/Set<Ljava/lang/String;>;")]
        [LineNumberTable(new byte[]
        {
            159, 134, 98, 100, 135, 104, 103, 137, 191, 15, 3, 194, 105, 114, 191, 28, 105, 106, 136, 127, 29, 111,
            111, 106, 136, 127, 26, 117, 131, 116, 131, 106, 99, 102, 131
        })]
        public virtual Set tokens([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})] object value, int type)
        {
            // A null value yields no tokens, so it never matches the search tag.
            if (value == null)
                return Collections.emptySet();
            // Only type 3 produces tokens; every other type returns an empty set.
            if (type == 3)
            {
                HashSet hashSet = new HashSet();
                // Default settings are used when the JSON cannot be parsed, which gives no tokens
                // because their map is null.
                NotificationSettings notificationSettings = new NotificationSettings(null, true);
                try
                {
                    notificationSettings =
                        (NotificationSettings) new Json().fromJson((string) value, ClassLiteral<NotificationSettings>.Value);
                }
                catch (JsonException)
                {
                    // unreadable settings are treated as the default settings
                }

                // The dispatcher list is read once, so plugins added later are not reflected in
                // it.
                if (this.webDispatcherNames == null)
                {
                    List list = ServerPluginManager.getInstance().@get(ClassLiteral<NotificationDispatcher>.Value);
                    this.webDispatcherNames = (List)list.stream()
                        .filter(new ExternalDispatcherTokenizer.WebDispatcherPredicate())
                        .map(new ExternalDispatcherTokenizer.ExtensionNameFunction())
                        .collect(Collectors.toList());
                }

                // A null map, or a null inner map, counts as empty instead of throwing.
                Map activeStatesMap = notificationSettings.getActiveStatesMap() ?? new HashMap();
                for (Iterator iterator1 = activeStatesMap.entrySet().iterator(); iterator1.hasNext();)
                {
                    Map.Entry entry1 = (Map.Entry) iterator1.next();
                    string str = (string) entry1.getKey();
                    Map map = (Map) entry1.getValue() ?? new HashMap();
                    for (Iterator iterator2 = map.entrySet().iterator(); iterator2.hasNext();)
                    {
                        Map.Entry entry2 = (Map.Entry) iterator2.next();
                        // A group key becomes a token when any non-web dispatcher is active for
                        // it. The Boolean is unboxed directly, so a null value throws.
                        if (!this.webDispatcherNames.contains(entry2.getKey()) && ((Boolean) entry2.getValue()).booleanValue())
                            hashSet.@add(str);
                    }
                }

                return hashSet;
            }

            return Collections.emptySet();
        }

        /// <summary>
        /// Keeps only dispatchers that handle web notifications.
        /// </summary>
        private sealed class WebDispatcherPredicate : Predicate
        {
            internal WebDispatcherPredicate()
            {
            }

            public bool test(object b)
            {
                return ExternalDispatcherTokenizer.isForWebNotifications((NotificationDispatcher) b);
            }

            [method: SpecialName]
            public Predicate @and(Predicate b)
            {
                return Predicate.__DefaultMethods.and(this, b);
            }

            [method: SpecialName]
            public Predicate negate()
            {
                return Predicate.__DefaultMethods.negate(this);
            }

            [method: SpecialName]
            public Predicate or(Predicate b)
            {
                return Predicate.__DefaultMethods.or(this, b);
            }
        }

        /// <summary>
        /// Maps a dispatcher to its extension name, which is compared with the keys of the inner
        /// maps.
        /// </summary>
        private sealed class ExtensionNameFunction : Function
        {
            internal ExtensionNameFunction()
            {
            }

            public object apply(object b)
            {
                return ((NotificationDispatcher) b).getExtensionName();
            }

            [method: SpecialName]
            public Function compose(Function b)
            {
                return Function.__DefaultMethods.compose(this, b);
            }

            [method: SpecialName]
            public Function andThen(Function b)
            {
                return Function.__DefaultMethods.andThen(this, b);
            }
        }
    }
}
