/*
 * Base for configuration providers that are bound to one application key. It builds the list of
 * configuration structure providers for that key once and shares it through a static map. Every
 * instance with the same key gets the same cached list. Recovery handling and the scope name and
 * access checks are left abstract for subclasses. The context path and the manager are stored
 * exactly as given.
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
    [SourceFile("CustomConfigurationProvider.java")]
    public abstract class CustomConfigurationProvider : java.lang.Object, ConfigurationProvider
    {
        // Fields
        [Signature("Ljava/util/Map<Ljava/lang/String;Ljava/util/List<Lcom/solrivik/config/structure/provider/ConfigStructureProvider;>;>;")]
        private static java.util.Map providersByApplication = new java.util.HashMap();

        private string applicationKey;
        private ConfigurationManager configurationManager;
        private string contextPath;

        public abstract string getRecoveryConfiguration();

        public abstract bool isRecoveryMode();

        public abstract string getScopeName(int scope);

        public abstract bool isReadable(int scope);

        public abstract bool isWriteable(int scope);

        // Methods
        [LineNumberTable(new byte[] {
             159, 134, 130, 105, 100, 145, 104, 104, 104
         }), MethodImpl(MethodImplOptions.NoInlining)]
        public CustomConfigurationProvider(string applicationKey, string context, ConfigurationManager manager) 
        {
            // Only the key is required. It is used both as the map key and for comparison with
            // each plugin's key, so null is rejected here. The context and the manager may be
            // null.
            if (applicationKey == null)
            {
                string message = "The application key must not be null";
                java.lang.Throwable.__suppressFillInStackTrace__();
                throw new java.lang.IllegalArgumentException(message);
            }
            this.applicationKey = applicationKey;
            this.contextPath = context;
            this.configurationManager = manager;
        }

        [LineNumberTable(0x30)]
        public virtual ConfigurationManager getConfigurationManager() {
            return this.configurationManager;
        }

        [LineNumberTable(new byte[] {
             159, 128, 66, 119, 108, 109, 119, 108, 103, 113,
             125, 117, 143, 131, 114, 114, 114, 152, 144
         }), Signature("()Ljava/util/List<Lcom/solrivik/config/structure/provider/ConfigStructureProvider;>;"), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.List getStructureProviders()
        {
            // Reads the map first without locking, so after the first build a call is a plain
            // lookup. The read is repeated under the lock to catch a list that another caller
            // finished in the meantime.
            java.util.List providers = (java.util.List) providersByApplication.get(this.applicationKey);
            if (providers == null)
            {
                java.lang.Class lockClass;
                Monitor.Enter(lockClass = ClassLiteral<CustomConfigurationProvider>.Value);
                try
                {
                    providers = (java.util.List) providersByApplication.get(this.applicationKey);
                    if (providers == null)
                    {
                        java.util.ArrayList list = new java.util.ArrayList();
                        java.util.List plugins = ServerPluginManager.getInstance().get(ClassLiteral<ConfigStructureProvider>.Value);
                        java.util.Iterator iterator = plugins.iterator();
                        while (iterator.hasNext())
                        {
                            ConfigStructureProvider provider = (ConfigStructureProvider) iterator.next();
                            // Keeps only plugins whose key equals this application's key. Plugins
                            // with a null key are left out, because string equality with null is
                            // false.
                            if (this.applicationKey.Equals(provider.getApplicationKey()))
                            {
                                list.add(provider);
                            }
                        }
                        // The three core providers go at the front, in the order system, security,
                        // components, ahead of the matching plugins in their plugin order. For
                        // example, with key "x" and plugins A("x"), B(null), C("x"), the list
                        // becomes [system, security, components, A, C]. Security and system are
                        // shared instances, while a new components provider is created for each
                        // application key.
                        list.add(0, CoreSystemStructureProvider.INSTANCE);
                        list.add(1, CoreSecurityStructureProvider.INSTANCE);
                        list.add(2, new CoreComponentsStructureProvider());
                        providersByApplication.put(this.applicationKey, list);
                        providers = list;
                    }
                }
                finally
                {
                    Monitor.Exit(lockClass);
                }
            }
            // Returns the cached list object itself, so it is shared by every provider that uses
            // the same key.
            return providers;
        }

        [LineNumberTable(0x54)]
        public virtual string getContextPath() {
            return this.contextPath;
        }

        [LineNumberTable(0x5c)]
        public virtual string getApplicationKey() {
            return this.applicationKey;
        }
    }
}
