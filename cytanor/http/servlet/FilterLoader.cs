/*
 * Builds and runs a chain of servlet filters in front of a given FilterChain, assembling it on the
 * first request and rebuilding it after the configured filter names change. The chain always
 * starts with UploadLimitFilter, then MultiPartFilter, then filters from the plugin manager, then
 * classes named in the SERVLET_FILTER setting, and it ends in the wrapped chain. doFilter calls
 * initFilters whenever the initialized flag is clear. FilterNamesValue clears that flag on every
 * config change, and destroy tears the filters down and clears it too. destroy and initFilters are
 * synchronized on the loader, so a rebuild and a teardown never interleave.
 */
namespace cytanor.http.servlet
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class FilterLoader : java.lang.Object
    {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private readonly global::javax.servlet.FilterChain servletChain;
        /// <summary>
        /// Cleared by destroy and by FilterNamesValue.setValue. initFilters sets it at the end even
        /// when building failed, so a failed build is not retried until one of those clears it
        /// again.
        /// </summary>
        private bool initialized;
        [global::IKVM.Attributes.Signature("Ljava/util/List<Ljavax/servlet/Filter;>;")]
        private global::java.util.List filters;
        /// <summary>
        /// Entry filter that doFilter calls directly; it receives chain, which starts at the second
        /// filter in the list.
        /// </summary>
        private global::javax.servlet.Filter firstFilter;
        /// <summary>
        /// Head of the ChainLink objects built by initFilters, or servletChain itself when no
        /// filter follows the first.
        /// </summary>
        private global::javax.servlet.FilterChain chain;
        /// <summary>
        /// One shared config object handed to every filter's init.
        /// </summary>
        private readonly static global::cytanor.http.servlet.FilterLoader.EmptyFilterConfig FILTER_CONFIG;

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        [global::IKVM.Attributes.Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
        private readonly global::cytanor.config.ConfigValue filterNames;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            128,
            98,
            233,
            53,
            247,
            76,
            104
        })]
        public FilterLoader(global::javax.servlet.FilterChain servlet) : base()
        {
            // The loader passes itself so the config value can reset this instance's initialized
            // flag.
            this.filterNames = new cytanor.http.servlet.FilterLoader.FilterNamesValue(this, cytanor.config.ConfigKey.SERVLET_FILTER);
            this.servletChain = servlet;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            121,
            66,
            105,
            113,
            55,
            199,
            104,
            104
        })]
        public virtual void destroy()
        {
            // Null before the first build and after a teardown, so a second destroy releases
            // nothing twice.
            if (this.filters != null)
            {
                for (int i = 0; i < this.filters.size(); i++)
                {
                    ((global::javax.servlet.Filter)this.filters.@get(i)).destroy();
                }
            }
            // Clearing both fields makes the next doFilter rebuild the chain from scratch.
            this.filters = null;
            this.initialized = false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[]
        {
            "java.io.IOException",
            "javax.servlet.ServletException"
        })]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            124,
            130,
            105,
            135,
            118
        })]
        public virtual void doFilter(global::javax.servlet.ServletRequest request, global::javax.servlet.ServletResponse response)
        {
            // The flag is read here without the lock. initFilters checks it again while holding
            // the lock, so concurrent first requests build the chain only once.
            if (!this.initialized) {
                this.initFilters();
            }
            // Only the first filter is called here; each filter reaches the next through the chain
            // argument, ending at servletChain.
            this.firstFilter.doFilter(request, response, this.chain);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            118,
            98,
            105,
            130,
            103,
            145,
            108,
            109,
            109,
            142,
            114,
            108,
            179,
            108,
            55,
            167,
            110,
            111,
            20,
            243,
            71,
            104,
            40,
            104,
            231,
            60,
            99,
            145,
            104,
            36,
            99,
            99,
            104
        })]
        private void initFilters()
        {
            // Second check under the lock: a thread that waited while another thread built the
            // chain returns at once.
            if (this.initialized)
            {
                return;
            }
            // Destroys filters from a previous build before the list is replaced, so a rebuild
            // after a config change releases the old ones first.
            this.destroy();
            // Plugin-provided filters. The two built-in filters are inserted in front of them and
            // configured filters are appended, all in this same list.
            global::java.util.List list = cytanor.plugin.ServerPluginManager.getInstance().@get(global::ikvm.@internal.ClassLiteral<global::javax.servlet.Filter>.Value);
            try
            {
                // Fresh instances on each build, so no state carries over from a previous chain.
                this.firstFilter = new global::cytanor.http.servlet.UploadLimitFilter();
                this.chain = this.servletChain;
                // Inserting MultiPartFilter at 0 and then the upload filter at 0 gives the order
                // [UploadLimitFilter, MultiPartFilter, plugin filters...], so the upload filter
                // runs before the multipart filter.
                list.@add(0, new global::cytanor.http.servlet.multipart.MultiPartFilter());
                list.@add(0, this.firstFilter);
                string names = (string)this.filterNames.@get();
                // A null or empty setting adds nothing.
                if (names != null && !global::java.lang.String.instancehelper_isEmpty(names))
                {
                    list.addAll(cytanor.classloader.LoaderUtils.objectsForNames(names, global::ikvm.@internal.ClassLiteral<global::javax.servlet.Filter>.Value));
                }
                // Init runs in list order, so the built-in filters are initialized before the
                // plugin and configured ones.
                for (int i = 0; i < list.size(); i++)
                {
                    try
                    {
                        ((global::javax.servlet.Filter)list.@get(i)).init(cytanor.http.servlet.FilterLoader.FILTER_CONFIG);
                    }
                    catch (global::System.Exception exception)
                    {
                        // A filter whose init fails is logged and left out; the others still
                        // form the chain.
                        global::cytanor.logging.LogManager.getConfigLogger().error(global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(exception, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None));
                        // Decrementing i makes the loop revisit the index that the next filter has
                        // just shifted into. For example, removing index 2 of [A, B, C, D] moves D
                        // to index 2, and D is checked next.
                        list.remove(i--);
                    }
                }
                // Walking back from the end wraps each filter around the chain built so far. For
                // [U, M, P] this gives ChainLink(M, ChainLink(P, servletChain)), so U runs first,
                // then M, P and the servlet. Index 0 is left out because doFilter calls it
                // directly as firstFilter.
                for (int i = list.size() - 1; i > 0; i--)
                {
                    global::javax.servlet.Filter filter = (global::javax.servlet.Filter)list.@get(i);
                    this.chain = new cytanor.http.servlet.FilterLoader.ChainLink(filter, this.chain);
                }
            }
            catch (global::System.Exception exception)
            {
                // Any failure while assembling is logged rather than thrown, so doFilter still
                // goes on with whatever firstFilter and chain had been set.
                global::System.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(exception, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                global::cytanor.logging.LogManager.getConfigLogger().error(mapped);
            }
            finally
            {
                // The list is recorded even on failure, so destroy can still release every filter
                // in it.
                this.filters = list;
            }
            this.initialized = true;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            134,
            65,
            67
        })]
        internal static bool setInitialized(FilterLoader loader, bool value)
        {
            // Lets FilterNamesValue clear the private flag; returns the value it stored.
            loader.initialized = value;
            return value;
        }

        [global::IKVM.Attributes.LineNumberTable(44)]
        static FilterLoader()
        {
            FilterLoader.FILTER_CONFIG = new EmptyFilterConfig();
        }

        /// <summary>
        /// Minimal FilterConfig with no servlet context, no init parameters and an empty filter
        /// name.
        /// </summary>
        internal class EmptyFilterConfig : java.lang.Object, global::javax.servlet.FilterConfig
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(160)]
            internal EmptyFilterConfig() : base()
            {
            }

            [global::IKVM.Attributes.LineNumberTable(167)]
            public virtual global::javax.servlet.ServletContext getServletContext()
            {
                return null;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(175)]
            public virtual global::java.util.Enumeration getInitParameterNames()
            {
                // An empty enumeration rather than null, so a filter that iterates its parameter
                // names simply sees none.
                return global::java.util.Collections.enumeration(global::java.util.Collections.EMPTY_LIST);
            }

            [global::IKVM.Attributes.LineNumberTable(183)]
            public virtual string getInitParameter(string arg0)
            {
                return null;
            }

            [global::IKVM.Attributes.LineNumberTable(191)]
            public virtual string getFilterName()
            {
                return "";
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        [global::IKVM.Attributes.InnerClass(null, default(global::IKVM.Attributes.Modifiers))]
        [global::IKVM.Attributes.Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
        [global::IKVM.Attributes.EnclosingMethod(null, null, null)]
        internal class FilterNamesValue : global::cytanor.config.ConfigValue
        {
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
            internal global::cytanor.http.servlet.FilterLoader loader;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(46)]
            internal FilterNamesValue(FilterLoader fl, cytanor.config.ConfigKey ck) : base(Outer(fl, ck))
            {
            }

            protected override void setOuter(object state)
            {
                // Receives the loader given to the constructor; setValue relies on this field
                // being set.
                this.loader = (FilterLoader)state;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.Throws(new string[] { "java.lang.IllegalArgumentException" })]
            [global::IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                130,
                66,
                104,
                110
            })]
            protected internal override void setValue([global::IKVM.Attributes.DynamicAnnotation(new object[]
            {
                (byte)64,
                "Ljavax/annotation/Nullable;"
            })] string strValue)
            {
                // The new value is stored first and the flag cleared afterwards, so the next
                // request's initFilters reads the new names. The current filters stay in use until
                // that request arrives.
                base.setValue(strValue);
                cytanor.http.servlet.FilterLoader.setInitialized(this.loader, false);
            }
        }

        /// <summary>
        /// One link of the chain: calling it runs its filter and hands that filter the next link.
        /// </summary>
        internal class ChainLink : java.lang.Object, global::javax.servlet.FilterChain
        {
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
            private readonly global::javax.servlet.Filter filter;

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
            private readonly global::javax.servlet.FilterChain next;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                107,
                130,
                105,
                104,
                104
            })]
            internal ChainLink(global::javax.servlet.Filter f, global::javax.servlet.FilterChain fc) : base()
            {
                this.filter = f;
                this.next = fc;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.Throws(new string[]
            {
                "java.io.IOException",
                "javax.servlet.ServletException"
            })]
            [global::IKVM.Attributes.LineNumberTable(new byte[]
            {
                159,
                104,
                66,
                118
            })]
            public virtual void doFilter(global::javax.servlet.ServletRequest request, global::javax.servlet.ServletResponse response)
            {
                // If the filter does not call the chain it is given, the rest of the chain and the
                // servlet are skipped.
                this.filter.doFilter(request, response, this.next);
            }
        }
    }
}
