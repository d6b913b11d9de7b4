/*
 * Maps request paths to PluginServlet instances through a character trie kept in a flat int array.
 * The constructor gathers the extension-provided servlets and appends three built-in ones, builds
 * the trie with buildTree, and picks the servlet found for "/report" as the default unless that
 * lookup lands on the root "/" servlet. findServlet walks the trie for the longest path-spec
 * prefix that ends on a segment boundary, falling back to the default. resolveServlet then narrows
 * a chosen servlet by path, HTTP method and parameter names. When it replaces an earlier mapping,
 * servlets shared with it are not initialised again, and servlets that only the old mapping held
 * are destroyed.
 */
using cytanor.authentication;
using cytanor.logging;
using cytanor.permissions;
using cytanor.plugin;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;
using javax.servlet;
using javax.servlet.http;

namespace cytanor.http
{
    [SourceFile("SourceFile")]
    internal class PluginServletMapping : Object
    {
        /// <summary>
        /// The trie stores 1-based positions into this list, so the list must not be reordered or
        /// changed after buildTree runs.
        /// </summary>
        [Signature("Ljava/util/List<Lcom/solrivik/http/PluginServlet;>;")]
        private List servlets;

        /// <summary>
        /// Consecutive triples of (character, start of the child sibling list or 0, 1-based servlet
        /// index or 0). Each sibling list ends with a triple whose first entry is -1, and the root
        /// list starts at index 0.
        /// </summary>
        private int[] tree;

        /// <summary>
        /// Can stay null, and then findServlet returns null for a path with no match.
        /// </summary>
        private PluginServlet defaultServlet;

        /// <summary>
        /// Request parameter names that still let a request for "/" keep its servlet in
        /// resolveServlet.
        /// </summary>
        [Modifiers(Modifiers.Final | Modifiers.Private | Modifiers.Static)]
        [Signature("Ljava/util/HashSet<Ljava/lang/String;>;")]
        private static HashSet rootParameters;

        [LineNumberTable(new byte[]
        {
            159, 132, 66, 233, 51, 241, 78, 118, 114, 114,
            114, 109, 114, 127, 1, 168, 110, 127, 2, 109,
            131, 104, 131, 100, 127, 1, 112, 136, 131
        })]
        [Throws(new string[]
        {
            "javax.servlet.ServletException"
        })]
        internal PluginServletMapping(ServletConfig sc, [DynamicAnnotation(new object[]
        {
            (sbyte)64,
            "Ljavax/annotation/Nullable;"
        })] PluginServletMapping e)
        {
            // A lone root sentinel is an empty trie, so any lookup made before buildTree finds
            // nothing.
            this.tree = new int[1]
            {
                -1
            };
            // The built-ins go after the extension servlets, and buildTree keeps the lowest index
            // on a duplicate path spec, so an extension servlet takes precedence over a built-in
            // with the same spec.
            this.servlets = DynamicExtensionManager.getInstance().get(ClassLiteral<PluginServlet>.Value);
            this.servlets.add(new AnonymousServlet());
            this.servlets.add(new LoginServlet());
            this.servlets.add(new FormLoginServlet());
            this.tree = this.buildTree();
            // defaultServlet is still null here, so this returns a servlet only on a real trie
            // match.
            this.defaultServlet = this.findServlet("/report");
            // A servlet with spec "/" matches "/report" at its first character, so it is never
            // taken as the default.
            if (this.defaultServlet != null && "/" == this.defaultServlet.getPathSpec())
            {
                this.defaultServlet = null;
            }
            // The servlets of the previous mapping; null on the first build.
            List list = (e == null) ? null : e.servlets;
            Iterator iterator = this.servlets.iterator();
            while (iterator.hasNext())
            {
                PluginServlet pluginServlet = (PluginServlet)iterator.next();
                // Servlets that the previous mapping already initialised are skipped, so none
                // receives init twice.
                if (list != null && list.contains(pluginServlet))
                {
                    continue;
                }
                pluginServlet.init(sc);
            }
            if (list == null)
            {
                return;
            }
            // Servlets the new list dropped are destroyed; those carried over stay live.
            Iterator iterator2 = list.iterator();
            while (iterator2.hasNext())
            {
                PluginServlet pluginServlet2 = (PluginServlet)iterator2.next();
                if (!this.servlets.contains(pluginServlet2))
                {
                    pluginServlet2.destroy();
                }
            }
        }

        [LineNumberTable(new byte[]
        {
            159, 124, 66, 127, 2, 103, 99
        })]
        internal virtual void destroyAll()
        {
            // Calls destroy on every servlet in the list, the three built-ins included.
            Iterator iterator = this.servlets.iterator();
            while (iterator.hasNext())
            {
                PluginServlet pluginServlet = (PluginServlet)iterator.next();
                pluginServlet.destroy();
            }
        }

        [LineNumberTable(150)]
        internal virtual bool isDefaultServlet([DynamicAnnotation(new object[]
        {
            (sbyte)64,
            "Ljavax/annotation/Nonnull;"
        })] PluginServlet ps)
        {
            // Reference comparison against the chosen default, which may be null.
            return ps == this.defaultServlet;
        }

        [LineNumberTable(new byte[]
        {
            159, 121, 130, 110, 110, 131, 136, 104, 191, 55,
            200, 104, 105, 115, 168
        })]
        internal virtual PluginServlet resolveServlet(PluginServlet ps, string str, HttpServletRequest hsr)
        {
            // Off the root path, only "/webaction." paths keep the given servlet; every other path
            // goes to the default, which may be null.
            if ("/" != str)
            {
                if (String.instancehelper_startsWith(str, "/webaction."))
                {
                    return ps;
                }
                return this.defaultServlet;
            }
            // On the root path, OPTIONS and PROPFIND requests always go to the default servlet.
            string method = hsr.getMethod();
            switch (method)
            {
                case "OPTIONS":
                case "PROPFIND":
                    return this.defaultServlet;
            }

            // A single parameter name outside rootParameters is enough to switch. For example,
            // "/?locale=de" keeps ps, while "/?locale=de&foo=1" returns the default.
            Enumeration parameterNames = hsr.getParameterNames();
            while (parameterNames.hasMoreElements())
            {
                if (!rootParameters.contains(parameterNames.nextElement()))
                {
                    return this.defaultServlet;
                }
            }
            return ps;
        }

        [LineNumberTable(new byte[]
        {
            159, 114, 162, 104, 104, 99, 99, 108, 107, 106,
            107, 104, 101, 124, 182, 103, 100, 227, 54, 10,
            236, 83, 108, 136
        })]
        internal virtual PluginServlet findServlet(string str)
        {
            // Moves down one trie level per character of str and remembers the last servlet whose
            // spec ended at a segment boundary, giving the longest matching spec.
            int[] array = this.tree;
            int length = String.instancehelper_length(str);
            int node = 0;
            PluginServlet pluginServlet = null;
            for (int i = 0; i < length; i++)
            {
                int ch = String.instancehelper_charAt(str, i);
                bool matched = false;
                // Scans the sibling list at this level until its -1 sentinel.
                while (array[node] != -1)
                {
                    if (array[node] == ch)
                    {
                        int servletIndex = array[node + 2];
                        // A boundary is the last character of str, a '/' itself, or a character
                        // followed by '/'. A spec of "/report" therefore matches "/report" and
                        // "/report/x" but not "/reports", which falls through to the default.
                        if (servletIndex != 0 && (i == length - 1 || ch == 47 || String.instancehelper_charAt(str, i + 1) == '/'))
                        {
                            pluginServlet = (PluginServlet)this.servlets.get(servletIndex - 1);
                        }
                        // A child of 0 means no longer spec continues along this branch, so the
                        // walk stops.
                        node = array[node + 1];
                        matched = node != 0;
                        break;
                    }
                    node += 3;
                }
                if (!matched)
                {
                    break;
                }
            }
            if (pluginServlet == null && this.defaultServlet != null)
            {
                pluginServlet = this.defaultServlet;
            }
            return pluginServlet;
        }

        [LineNumberTable(new byte[]
        {
            159, 85, 66, 100, 130, 117, 159, 73
        })]
        private void warnDuplicate(int i1, int i2)
        {
            // i1 is the index already stored in the slot; 0 means the slot was free, so there is
            // nothing to warn about.
            if (i1 == 0)
            {
                return;
            }
            PluginServlet pluginServlet = (PluginServlet)this.servlets.get(i2 - 1);
            LogManager.getConfigLogger().warn(new StringBuilder().append("Duplicate PluginServlet for path '").append(pluginServlet.getPathSpec()).append("' ").append(Object.instancehelper_getClass(pluginServlet)).append(", ").append(Object.instancehelper_getClass((PluginServlet)this.servlets.get(i1 - 1))).toString());
        }

        [LineNumberTable(new byte[]
        {
            159, 103, 162, 109, 99, 103, 159, 6, 106, 101,
            100, 108, 127, 1, 106, 100, 109, 108, 107, 108,
            105, 113, 144, 105, 101, 121, 102, 135, 133, 230,
            50, 236, 81, 115, 103, 106, 105, 20, 233, 69,
            103, 105, 113, 144, 105, 103, 106, 110, 105, 113,
            141, 139, 103, 102, 231, 54, 236, 31, 236, 111,
            102
        })]
        private int[] buildTree()
        {
            // Sizing: each character may need one entry triple plus one sentinel triple, hence 6
            // ints per character, plus room for the root list.
            int count = this.servlets.size();
            int size = 1;
            int remaining = count;
            while (remaining > 0)
            {
                remaining--;
                size += String.instancehelper_length(((PluginServlet)this.servlets.get(remaining)).getPathSpec());
            }
            int[] array = new int[size * 6];
            array[0] = -1;
            int free = 3;
            int servletIndex = count;
            // Goes from the last servlet to the first, so lower indexes are written last and win
            // on duplicate specs.
            while (servletIndex > 0)
            {
                servletIndex--;
                string pathSpec = ((PluginServlet)this.servlets.get(servletIndex)).getPathSpec();
                int length = String.instancehelper_length(pathSpec);
                int node = 0;
                for (int n = 0; n < length; n++)
                {
                    int ch = String.instancehelper_charAt(pathSpec, n);
                    bool found = false;
                    while (array[node] != -1)
                    {
                        if (array[node] == ch)
                        {
                            // The spec ends on an existing node, so its servlet index is
                            // overwritten, with a warning if one was already set.
                            if (n == length - 1)
                            {
                                this.warnDuplicate(array[node + 2], servletIndex + 1);
                                array[node + 2] = servletIndex + 1;
                            }
                            else
                            {
                                int child = array[node + 1];
                                // This node has no children yet, so an empty child list (just a
                                // sentinel) is opened at the free end.
                                if (child == 0)
                                {
                                    array[node + 1] = free;
                                    child = free;
                                    array[free] = -1;
                                    free += 3;
                                }
                                node = child;
                            }
                            found = true;
                            break;
                        }
                        node += 3;
                    }
                    if (found)
                    {
                        continue;
                    }
                    // No sibling matched, so node is at the sentinel. Everything from node to free
                    // moves up 3 to open a triple, and every child pointer beyond node is raised
                    // by 3. For example, with node=3, a child pointer of 6 becomes 9.
                    ByteCodeHelper.arraycopy_primitive_4(array, node, array, node + 3, free - node);
                    free += 3;
                    for (int i = 1; i < free; i += 3)
                    {
                        if (array[i] > node)
                        {
                            array[i] += 3;
                        }
                    }
                    array[node] = ch;
                    if (n == length - 1)
                    {
                        this.warnDuplicate(array[node + 2], servletIndex + 1);
                        array[node + 2] = servletIndex + 1;
                    }
                    else
                    {
                        // The rest of the spec has no existing branch, so it is chained. Each
                        // character gets a one-entry list plus a sentinel, and the next list
                        // starts 6 ints later.
                        array[node + 1] = free;
                        // The inner loop consumes the rest of the spec, so the outer for loop ends
                        // right after it.
                        n++;
                        while (n < length)
                        {
                            array[free] = String.instancehelper_charAt(pathSpec, n);
                            if (n == length - 1)
                            {
                                this.warnDuplicate(array[node + 2], servletIndex + 1);
                                array[free + 2] = servletIndex + 1;
                            }
                            else
                            {
                                array[free + 1] = free + 6;
                            }
                            free += 3;
                            array[free] = -1;
                            free += 3;
                            n++;
                        }
                    }
                }
            }
            return array;
        }

        [LineNumberTable(31)]
        static PluginServletMapping()
        {
            // Fixed set built once when the class loads and shared by every mapping.
            PluginServletMapping.rootParameters = new HashSet(Arrays.asList(new string[]
            {
                "locale",
                "embedded",
                "method",
                "modulepath",
                "iconsize",
                "context",
                "application_context",
                "themetimestamp",
                "themecolors",
                "theme",
                "userid",
                "notificationgroupkey",
                "type"
            }));
        }
    }
}
