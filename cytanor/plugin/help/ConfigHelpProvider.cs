/*
 * Decides which configuration help pages are shown, based on the current configuration mode. On
 * first use it builds the configuration structure twice, differing only in one boolean argument.
 * It gathers the help keys of every category each time and splits them into a basic set and an
 * advanced-only set, held statically and shared by all instances. A page passes if the base class
 * allows it and then either help center mode is on, the page or an ancestor has a visible key, or
 * some descendant has one. The nested provider caches the structure provider list that both builds
 * use.
 */
using System;

namespace cytanor.plugin.help
{
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public abstract class ConfigHelpProvider : global::cytanor.plugin.help.HelpProviderImpl
    {
        /// <summary>
        /// Also serves as the "already loaded" flag in isVisible, which is why loadHelpKeys assigns
        /// it last.
        /// </summary>
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/Set<Ljava/lang/String;>;")]
        private static global::java.util.Set advancedOnlyHelpKeys;

        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/Set<Ljava/lang/String;>;")]
        private static global::java.util.Set basicHelpKeys;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 102, 162, 135, 127, 0, 127, 0, 137, 103, 135
})]
        private void loadHelpKeys()
        {
            // One provider instance serves both builds, so its cached structure provider list is
            // shared between them.
            cytanor.plugin.help.ConfigHelpProvider.HelpConfigurationProvider provider = new cytanor.plugin.help.ConfigHelpProvider.HelpConfigurationProvider();
            // This build, with true as the third argument, yields the fuller key set; the next
            // one, with false, yields the basic set.
            global::java.util.Set advancedKeys = this.collectHelpKeys(new cytanor.config.structure.ConfigStructure(cytanor.config.ConfigurationManager.getInstance().getCurrent(), global::java.util.Locale.getDefault(), true, null, provider));
            global::java.util.Set basicKeys = this.collectHelpKeys(new cytanor.config.structure.ConfigStructure(cytanor.config.ConfigurationManager.getInstance().getCurrent(), global::java.util.Locale.getDefault(), false, null, provider));
            // Set difference, e.g. advanced {a, b, c} minus basic {a, b} leaves {c}, so the two
            // stored sets never overlap.
            advancedKeys.removeAll(basicKeys);
            // Basic keys are stored before the advanced-only set, because a non-null advanced-only
            // set is what signals that loading has finished.
            ConfigHelpProvider.basicHelpKeys = basicKeys;
            ConfigHelpProvider.advancedOnlyHelpKeys = advancedKeys;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.SignatureAttribute("(Lcom/solrivik/config/structure/ConfigStructure;)Ljava/util/Set<Ljava/lang/String;>;")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 97, 66, 103, 127, 2, 127, 9, 111, 99, 99
})]
        private global::java.util.Set collectHelpKeys(cytanor.config.structure.ConfigStructure cs)
        {
            // A HashSet collapses categories that share a help key; keys come from every category
            // of every group.
            global::java.util.HashSet keys = new global::java.util.HashSet();
            global::java.util.Iterator groups = cs.getGroups().iterator();
            while (true)
            {
                if (!groups.hasNext())
                {
                    break;
                }
                cytanor.config.structure.model.ConfigGroup group = (cytanor.config.structure.model.ConfigGroup)groups.next();
                global::java.util.Iterator categories = cs.getCategories(group.getKey()).iterator();
                while (true)
                {
                    if (!categories.hasNext())
                    {
                        break;
                    }
                    cytanor.config.structure.model.ConfigCategory category = (cytanor.config.structure.model.ConfigCategory)categories.next();
                    ((global::java.util.Set)keys).add(category.getHelpKey());
                }
            }
            return keys;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 115, 130, 100, 104, 107, 163, 105, 99
})]
        private bool isPageOrParentVisible(cytanor.plugin.help.HelpPage hp, cytanor.plugin.help.HelpProvider.ConfigMode hpcm)
        {
            // Walks from the page up through its parents and stops at the first visible key; a
            // null page, or running out of parents, gives false.
            for (; ; )
            {
                if (hp == null)
                {
                    break;
                }
                string key = hp.getKey();
                if (this.isKeyVisible(key, hpcm))
                {
                    return true;
                }
                hp = hp.getParentPage();
            }
            return false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 106, 162, 127, 1, 163, 127, 1, 131
})]
        private bool isKeyVisible(string str, global::cytanor.plugin.help.HelpProvider.ConfigMode hpcm)
        {
            // Advanced-only keys need a mode whose ordinal is at least that of Advanced; basic keys
            // need one at least Normal. A key found in neither set is never visible.
            if (ConfigHelpProvider.advancedOnlyHelpKeys.contains(str))
            {
                if (hpcm.ordinal() >= cytanor.plugin.help.HelpProvider.ConfigMode.Advanced.ordinal())
                {
                    return true;
                }
            }
            // Because the sets are disjoint, an advanced-only key in a lower mode falls through
            // here and is rejected.
            if (ConfigHelpProvider.basicHelpKeys.contains(str))
            {
                if (hpcm.ordinal() >= cytanor.plugin.help.HelpProvider.ConfigMode.Normal.ordinal())
                {
                    return true;
                }
            }
            return false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 110, 66, 127, 2, 112, 131, 107, 131, 99
})]
        private bool hasVisibleChild(cytanor.plugin.help.HelpPage hp, HelpProvider.ConfigMode hpcm)
        {
            // Depth-first search over all descendants; the page's own key is not checked, and a
            // page with no children gives false.
            global::java.util.Iterator iterator = hp.getChildPages().iterator();
            while (true)
            {
                if (iterator.hasNext() == false)
                {
                    break;
                }
                cytanor.plugin.help.HelpPage child = (cytanor.plugin.help.HelpPage)iterator.next();
                if ((this.isKeyVisible(child.getKey(), hpcm)))
                {
                    return true;
                }
                if ((this.hasVisibleChild(child, hpcm)))
                {
                    return true;
                }
            }
            return false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 128, 162, 108
})]
        public ConfigHelpProvider([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
            (byte)64, 
            "Ljavax/annotation/Nonnull;"
        })] string helpSetName, int priority, cytanor.permissions.Permission requiredPermission) : base(helpSetName, priority, requiredPermission)
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 124, 130, 110
})]
        public ConfigHelpProvider([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
            (byte)64, 
            "Ljavax/annotation/Nonnull;"
        })] string helpPackage, string helpSetFileName, int priority, cytanor.permissions.Permission requiredPermission) : base(helpPackage, helpSetFileName, priority, requiredPermission)
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 122, 130, 106, 163, 104, 109, 104, 135, 144, 103, 114, 195
})]
        public override bool isVisible(cytanor.plugin.help.HelpPage helpPage)
        {
            // The base class can veto first, so the key sets are only loaded once some page gets
            // past it.
            if (!base.isVisible(helpPage))
            {
                return false;
            }
            object lockObject;
            // Double-checked locking on the HelpProviderImpl class object, so the sets are loaded
            // at most once even when several threads arrive together.
            if (ConfigHelpProvider.advancedOnlyHelpKeys == null)
            {
                global::System.Threading.Monitor.Enter(lockObject = global::ikvm.@internal.ClassLiteral<cytanor.plugin.help.HelpProviderImpl>.Value);
                try
                {
                    if (ConfigHelpProvider.advancedOnlyHelpKeys == null)
                    {
                        this.loadHelpKeys();
                    }
                }
                finally
                {
                    global::System.Threading.Monitor.Exit(lockObject);
                }
            }
            // The mode is read on every call, so a mode change affects the next visibility check
            // at once.
            cytanor.plugin.help.HelpProvider.ConfigMode mode = cytanor.plugin.help.HelpProvider.ConfigMode.getCurrent();
            // Help center mode shows every page the base class allows, whatever its keys.
            if (cytanor.config.ConfigurationManager.isHelpCenterMode() || this.isPageOrParentVisible(helpPage, mode))
            {
                return true;
            }
            // A page with no visible key of its own, or of its ancestors, stays shown when a
            // descendant is visible, keeping a path down to it.
            return this.hasVisibleChild(helpPage, mode);
        }

        /// <summary>
        /// Copies the inherited structure provider list once into a static list that all instances
        /// share.
        /// </summary>
        internal class HelpConfigurationProvider : global::cytanor.config.provider.DefaultConfigurationProvider
        {
            [global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lcom/solrivik/config/structure/provider/ConfigStructureProvider;>;")]
            private static global::java.util.List structureProviders;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(193)]
            internal HelpConfigurationProvider()
            {
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.SignatureAttribute("()Ljava/util/List<Lcom/solrivik/config/structure/provider/ConfigStructureProvider;>;")]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 92, 130, 103, 105, 109, 104, 114, 142, 135, 144 })]
            public override global::java.util.List getStructureProviders()
            {
                // The static field is read into a local first, then checked again under a lock on
                // the ConfigStructure class object; ArrayList copies the base list, so later
                // changes to the base list are not seen.
                global::java.util.List providers = cytanor.plugin.help.ConfigHelpProvider.HelpConfigurationProvider.structureProviders;
                if (providers == null)
                {
                    lock (global::ikvm.@internal.ClassLiteral<cytanor.config.structure.ConfigStructure>.Value)
                    {
                        if (cytanor.plugin.help.ConfigHelpProvider.HelpConfigurationProvider.structureProviders == null)
                        {
                            cytanor.plugin.help.ConfigHelpProvider.HelpConfigurationProvider.structureProviders = new global::java.util.ArrayList(base.getStructureProviders());
                        }
                        providers = cytanor.plugin.help.ConfigHelpProvider.HelpConfigurationProvider.structureProviders;
                    }
                }
                return providers;
            }
        }
    }
}
