/*
 * Application-independent configuration provider. It builds one process-wide list of configuration
 * structure providers and passes every other question on to ConfigurationManager. The list
 * contains the three core providers followed by those plugins that have no application key, and it
 * is built lazily once under a class lock. The context path and the application key are both
 * reported as null, which marks this provider as the one not bound to any application.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Threading;

using ikvm.@internal;
using java;
using cytanor.config;
using cytanor.config.structure;
using cytanor.config.structure.core;
using cytanor.config.structure.provider;
using cytanor.plugin;
using IKVM.Attributes;

namespace cytanor.config.provider
{
    [SourceFile("DefaultConfigurationProvider.java")]
    public class DefaultConfigurationProvider : java.lang.Object, ConfigurationProvider
    {
        [Signature("Ljava/util/List<Lcom/solrivik/config/structure/provider/ConfigStructureProvider;>;")]
        private static java.util.List structureProviders;

        // Methods
        [LineNumberTable(17), MethodImpl(MethodImplOptions.NoInlining)]
        public DefaultConfigurationProvider()
        {
        }

        [Signature("()Ljava/util/List<Lcom/solrivik/config/structure/provider/ConfigStructureProvider;>;"), LineNumberTable(new byte[] {         159, 134, 130, 103, 108, 109, 107, 103, 113, 125,         106, 143, 99, 114, 114, 114, 108, 99, 135, 144}), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.List getStructureProviders() {
            // The unlocked read lets calls after the first one skip the lock. The field is checked
            // again once the lock is held.
            java.util.List providers = structureProviders;
            if (providers == null)
            {
                java.lang.Class lockClass;
                // Locks on the ConfigStructure class object. This is a different lock from the one
                // CustomConfigurationProvider uses, so the two caches are built independently.
                Monitor.Enter(lockClass = ClassLiteral<ConfigStructure>.Value);
                try
                {
                    if (structureProviders == null)
                    {
                        java.util.ArrayList list = new java.util.ArrayList();
                        java.util.List plugins = ServerPluginManager.getInstance().get(ClassLiteral<ConfigStructureProvider>.Value);
                        java.util.Iterator iterator = plugins.iterator();
                        while (iterator.hasNext())
                        {
                            ConfigStructureProvider provider = (ConfigStructureProvider) iterator.next();
                            // Keeps only plugins that have no application key. Those with a key
                            // belong to an application-bound provider instead. For example,
                            // plugins A(null) and B("x") give the list [system, security,
                            // components, A].
                            if (provider.getApplicationKey() == null)
                            {
                                list.add(provider);
                            }
                        }
                        // The core providers are inserted in front of the collected plugins, in
                        // the order system, security, components. This happens after the plugin
                        // scan, so they always come first.
                        list.add(0, CoreSystemStructureProvider.INSTANCE);
                        list.add(1, CoreSecurityStructureProvider.INSTANCE);
                        list.add(2, new CoreComponentsStructureProvider());
                        structureProviders = list;
                        providers = list;
                    }
                    else
                    {
                        // Another caller built the list while this one waited for the lock, so
                        // that list is reused rather than building a second one.
                        providers = structureProviders;
                    }
                }
                finally
                {
                    Monitor.Exit(lockClass);
                }
            }
            return providers;
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(0x1a)]
        public virtual ConfigurationManager getConfigurationManager()
        {
            // Always the ConfigurationManager singleton, and not a per-instance manager as in the
            // application-bound provider.
            return ConfigurationManager.getInstance();
        }

        [LineNumberTable(0x3e)]
        public virtual string getContextPath() {
            return null;
        }

        [LineNumberTable(70)]
        public virtual string getApplicationKey() {
            return null;
        }

        [LineNumberTable(0x4e), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getRecoveryConfiguration()
        {
            // This method and the scope checks below forward unchanged to the static methods of
            // ConfigurationManager. This provider adds no behaviour of its own to them.
            return ConfigurationManager.getRecoveryConfiguration();
        }

        [LineNumberTable(0x56), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isRecoveryMode()
        {
            return ConfigurationManager.isRecoveryMode();
        }

        [LineNumberTable(0x5e), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getScopeName(int scope)
        {
            return ConfigurationManager.getScopeName(scope);
        }

        [LineNumberTable(0x66), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isReadable(int scope)
        {
            return ConfigurationManager.isReadable(scope);
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(110)]
        public virtual bool isWriteable(int scope)
        {
            return ConfigurationManager.isWriteable(scope);
        }
    }
}
