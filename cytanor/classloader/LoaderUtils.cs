using cytanor.classloader.jnlp;
using cytanor.config;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.plugin;
using cytanor.plugin.fs;
using java.io;
using java.net;

namespace cytanor.classloader
{
    /**
     * LoaderUtils.
     */
    public class LoaderUtils
    {

        /**
         * Access the resource bundles without any fall back to the "default" locale.
         */
        public static readonly java.util.ResourceBundle.Control CONTROL = new NoFallbackControl();

        /** The current class loader. */
        private static volatile java.lang.ClassLoader classloader = ikvm.runtime.Util.getClassFromTypeHandle( typeof( LoaderUtils ).TypeHandle ).getClassLoader();

        /** Map with the detected resource bundle names that are used by the plugins loader. */
        private static readonly java.util.Map LOADED_BUNDLES = new java.util.concurrent.ConcurrentHashMap();

        /** A cached SAXParserFactory. */
        private static volatile javax.xml.parsers.SAXParserFactory saxParserFactory;

        /**A cached XMLOutputFactory*/
        private static javax.xml.stream.XMLOutputFactory xmlOutputFactory;

        /**
         * Does the initialize of the updateable class loader.
         */
        static LoaderUtils()
        {
            Logger log = LogManager.getConfigLogger();
            // The initializer runs inside doPrivileged so that swapping the class loader and
            // reading the library folders happen with this class's own permissions rather than
            // those of whichever caller first touches LoaderUtils.
            java.security.AccessController.doPrivileged( new ClassLoaderInitializer( log ) );
        }

        /**
         * Resource bundle control without fall back locale.
         */
        private sealed class NoFallbackControl : java.util.ResourceBundle.Control
        {
            internal NoFallbackControl()
            {
            }

            public override java.util.Locale getFallbackLocale( string baseName, java.util.Locale locale )
            {
                // Returning null stops ResourceBundle from falling back to the JVM default locale,
                // so a lookup only walks from name plus locale down to the base bundle.
                return null;
            }

            public override long getTimeToLive( string baseName, java.util.Locale locale )
            {
                // In debug mode cached bundles expire after 5000 ms, so edited translation files
                // are picked up without a restart; otherwise the default time to live applies.
                return DebugUtils.DEBUG ? 5000 : base.getTimeToLive( baseName, locale );
            }
        }

        /**
         * Replaces the class loader with an updateable class loader, loads the libraries and registers the drivers.
         */
        private sealed class ClassLoaderInitializer : java.lang.Object, java.security.PrivilegedAction
        {
            private readonly Logger log;

            internal ClassLoaderInitializer( Logger log )
            {
                this.log = log;
            }

            public object run()
            {
                try
                {
                    // If the loader that loaded LoaderUtils can already take libraries, it is
                    // wrapped directly; otherwise a UrlUpdateableClassLoader is put on top of it.
                    // Either way the wrapper becomes the shared loader.
                    if( classloader is BaseUpdateableClassLoader )
                    {
                        if( log.isDebug() )
                        {
                            log.debug( "Use parent classloader as updatable: " + classloader.getClass().getName() );
                        }
                        // checkAccess is called before the new loader is built, so a denied
                        // permission leaves the original loader in place.
                        UpdateableClassLoaderImpl.checkAccess();
                        classloader = new UpdateableClassLoaderImpl( (BaseUpdateableClassLoader)classloader );
                    }
                    else
                    {
                        if( log.isDebug() )
                        {
                            log.debug( "Parent classloader is " + classloader + ". Use URLUpdateableClassLoader." );
                        }
                        UpdateableClassLoaderImpl.checkAccess();
                        // testAccess is only needed on this branch because only this branch builds
                        // a UrlUpdateableClassLoader.
                        UrlUpdateableClassLoader.testAccess();
                        classloader = new UpdateableClassLoaderImpl( new UrlUpdateableClassLoader( classloader ) );
                    }
                }
                catch( java.lang.SecurityException e )
                {
                    // On a SecurityException the original loader stays in use; loadLibraries still
                    // runs, but addLibraries then adds nothing because the loader is not
                    // updateable.
                    if( log.isWarning() )
                    {
                        log.warn( "[UpdateableClassLoader] no UpdateableClassLoader available" );
                        log.warn( e );
                    }
                }
                loadLibraries();

                // Drivers are discovered through the updateable loader only after loadLibraries,
                // so drivers packed in the library folders are found as well as those on the
                // original class path.
                java.util.ServiceLoader drivers = java.util.ServiceLoader.load( ikvm.runtime.Util.getClassFromTypeHandle( typeof( java.sql.Driver ).TypeHandle ), classloader );
                java.util.Iterator driverIterator = drivers.iterator();
                while( driverIterator.hasNext() )
                {
                    // A driver that fails to load or register is skipped so the remaining drivers
                    // can still be registered.
                    try
                    {
                        java.sql.Driver driver = (java.sql.Driver)driverIterator.next();
                        // Each driver is registered wrapped in a SQLDriver, and the wrapper, not the
                        // driver itself, is what DriverManager holds.
                        java.sql.DriverManager.registerDriver( new SQLDriver( driver ) );
                    }
                    catch( System.Exception )
                    {
                        // ignore
                    }
                }
                return null;
            }
        }

        /**
         * Returns the updateable classloader
         *
         * @return the loader
         */
        public static java.lang.ClassLoader getUpdateableClassLoader()
        {
            return classloader;
        }

        /**
         * Load elements out of the lib directories and add it to the updateable classloader.
         */
        private static void loadLibraries()
        {
            string libDirectories = getLibDirectories();

            Logger log = LogManager.getConfigLogger();
            if( log.isDebug() )
            {
                log.debug( "libraries loaded from the lib-directory/-ies " + libDirectories + " :" );
            }

            addLibraries( libDirectories );
        }

        /**
         * Loads a class using the updateable class loaders.
         *
         * @param name the name
         * @param caller the caller class or any object of the caller
         * @return the class
         */
        public static java.lang.Class classForName( string name, object caller )
        {
            java.lang.ClassLoader cl = getUpdateableClassLoader();
            try
            {
                return classForName( name, cl );
            }
            catch( java.lang.ClassNotFoundException e )
            {
                java.lang.ClassNotFoundException error = e;
                java.lang.ClassLoader callerCl = caller == null ? null : classLoader( caller );
                // The caller's loader is only tried when it differs from the updateable loader,
                // since a second lookup through the same loader would fail the same way.
                if( caller != null && cl != callerCl )
                {
                    // Maybe the user of the lib has added the caller itself to the class loader. Try to load the
                    // class using the caller via our class loader. Since our class loader has the caller as its parent
                    // this also fixes classes for names calls in the caller via our class loader.
                    try
                    {
                        return classForName( name, callerCl );
                    }
                    catch( java.lang.ClassNotFoundException e2 )
                    {
                        error = e2;
                    }
                }

                java.lang.ClassLoader contextCL = java.lang.Thread.currentThread().getContextClassLoader();
                // The context loader is skipped when it equals either loader already tried.
                if( cl != contextCL && callerCl != contextCL )
                {
                    try
                    {
                        return classForName( name, contextCL );
                    }
                    catch( java.lang.ClassNotFoundException e2 )
                    {
                        error = e2;
                    }
                }
                // try a plugin class loader
                ServerPluginManager pluginManager = ServerPluginManager.getInstance();
                // Plugin loaders are the last resort. The first plugin that can load the class
                // wins, so plugin order decides between duplicate class names.
                foreach( string pluginId in pluginManager.getLoadedPlugins() )
                {
                    try
                    {
                        return classForName( name, pluginManager.getPluginDescription( pluginId ).getClassLoader() );
                    }
                    catch( System.Exception )
                    {
                        // do nothing
                    }
                }
                // not found!
                throw error;
            }
        }

        private static java.lang.Class classForName( string name, java.lang.ClassLoader cl )
        {
            try
            {
                // The name is trimmed, so names read from comma or semicolon lists may carry
                // spaces. Passing true initializes the class, which runs its static constructor.
                return java.lang.Class.forName( name.Trim(), true, cl );
            }
            catch ( java.lang.ClassNotFoundException e )
            {
                if ( DotNetUtils.isDotNet() )
                {
                    // Fix loading of classes that can not be found via our class loader in the .NET version of the portal.
                    // There it's in the full portal to collect the .NET assemblies.
                    try
                    {
                        // On .NET, types from .NET assemblies are seen with a "cli." prefix, so
                        // "System.String" is retried as "cli.System.String".
                        return java.lang.Class.forName( "cli." + name.Trim(), true, cl );
                    }
                    catch ( java.lang.ClassNotFoundException )
                    {
                        // do nothing
                    }
                }
                // The original exception is rethrown so the error names the class as requested,
                // without the prefix.
                throw e;
            }
        }

        /**
         * Returns the classloader of a class or the object itself.
         *
         * @param obj class or object
         * @return the loader
         */
        private static java.lang.ClassLoader classLoader( object obj )
        {
            // The exact type is compared, so a Class argument gives the loader of the class it
            // describes, not the loader of java.lang.Class.
            if( obj.GetType() == typeof( java.lang.Class ) )
            {
                return ((java.lang.Class)obj).getClassLoader();
            }
            if( obj is java.lang.ClassLoader )
            {
                return (java.lang.ClassLoader)obj;
            }
            // Any other object stands for its caller through the loader of its own Java class.
            return ikvm.runtime.Util.getClassFromObject( obj ).getClassLoader();
        }

        /**
         * Adds JAR-files in the given path to the UpdateableClassLoader
         *
         * @param libDirectories the path
         */
        private static void addLibraries( string libDirectories )
        {
            java.lang.ClassLoader cl = LoaderUtils.getUpdateableClassLoader();
            // for UninstallThread (see ServletContextInitializer.contextDestroyed)
            if ( cl is UpdateableClassLoader && !"true".Equals( java.lang.System.getProperty( "inetuninstall" ) ) )
            {
                java.util.Iterator libraries = getLibDirectoryJars( libDirectories ).iterator();
                while ( libraries.hasNext() )
                {
                    URL libraryUrl = (URL)libraries.next();
                    if ( cl is UpdateableClassLoader )
                    {
                        ( (UpdateableClassLoader)cl ).addUrl( libraryUrl );
                    }
                    else
                    {
                        Logger log = LogManager.getConfigLogger();
                        if ( log.isDebug() )
                        {
                            log.debug( "[UpdateableClassLoader] NO UpdateableClassLoader available: can not add "
                                + libraryUrl.toString() + " to the classpath" );
                        }
                    }
                }
                // Listeners are told once, after all URLs are added, not once per library.
                if ( cl is UpdateableClassLoader )
                {
                    ( (UpdateableClassLoader)cl ).fireLibrariesLoadedEvent();
                }
            }
        }

        /**
         * Scans recursively a directory for jar-files.
         *
         * @param list destination for found jar-files
         * @param file path to scan
         */
        private static void scan( java.util.List list, File file )
        {
            Logger log = LogManager.getConfigLogger();
            // listFiles returns null for an unreadable path or a non-directory, which makes the
            // folder count as empty.
            File[] files = file.listFiles();
            if( files != null )
            {
                if( log.isDebug() )
                {
                    log.debug( "scan: " + file );
                }
                foreach( File item in files )
                {
                    if( item.isFile() )
                    {
                        // The extension check ignores case, so "Driver.JAR" counts. Any entry that
                        // is not a plain file is scanned again as a folder.
                        string name = item.getName().ToLower();
                        if( name.EndsWith( ".jar" ) || name.EndsWith( ".zip" ) || name.EndsWith( ".dll" )
                            || name.EndsWith( ".exe" ) )
                        {
                            // hint: in Jigsaw the url needs to be a directory.
                            try
                            {
                                list.add( item.toURI().toURL() );
                            }
                            catch( MalformedURLException )
                            {
                                // ignore
                            }
                        }
                    }
                    else
                    {
                        scan( list, item );
                    }
                }
            }
        }

        /**
         * Gets the lib directory configured in {@link ConfigKey#LIBRARIES}.
         *
         * @return the lib directory
         */
        public static string getLibDirectories()
        {
            Configuration configuration = ConfigurationManager.getInstance().getCurrent();
            string libDirs = configuration.get( ConfigKey.LIB_DIRECTORY.getKey() );

            ResourceFile baseDir = BaseLocator.getBaseDirectory();
            // The default lib folder is "<base>/lib", and only when the base directory is a real
            // file system folder.
            string pathToAddToLibDirs = baseDir is FileResourceFile ? baseDir + "/lib" : "";
            try
            {
                // The system property "clearreports.lib" overrides the default folder. If reading
                // it is denied, the default is kept.
                pathToAddToLibDirs = java.lang.System.getProperty( "clearreports.lib", pathToAddToLibDirs );
            }
            catch( java.lang.SecurityException )
            {
            }

            if( pathToAddToLibDirs.Length != 0 )
            {
                try
                {
                    URL locator = ikvm.runtime.Util.getClassFromTypeHandle( typeof( BaseLocator ).TypeHandle ).getProtectionDomain().getCodeSource().getLocation();
                    string dir = IOFunctions.getFile( locator ).getParent();
                    // If the jar holding BaseLocator already lies under that folder, the folder is
                    // dropped, so the same classes do not also come in through the updateable
                    // loader.
                    if( dir.StartsWith( pathToAddToLibDirs, System.StringComparison.Ordinal ) )
                    {
                        // do not add the parent of the original in the classpath since this will cause a conflict with the 
                        // class loaders when also the portal.jar is the the classpath
                        pathToAddToLibDirs = "";
                    }
                }
                catch ( System.Exception )
                {
                    // ignore it
                }
            }

            string libDirectories;
            if ( libDirs == null || libDirs.Trim().Length == 0 )
            {
                libDirectories = pathToAddToLibDirs;
            }
            else
            {
                // Backslashes become slashes so Windows paths in the configuration match the same
                // forms as the default path, e.g. "C:\lib" becomes "C:/lib".
                libDirectories = libDirs.Replace( '\\', '/' );

                if ( pathToAddToLibDirs.Length > 0  )
                {
                    libDirectories = libDirectories + "," + pathToAddToLibDirs;
                }
            }

            string designerLibraries = configuration.get("designerLibraries");
            if( designerLibraries != null )
            {
                // Designer libraries are always appended last. If libDirectories is empty the
                // result starts with a comma; getLibDirectoryJars drops the empty entry.
                return libDirectories + "," + designerLibraries;
            }
            return libDirectories;
        }

        /**
         * Converts a string with libDirectories into a List that contains URLs of all jar/dll/exe-files that were found at
         * the given locations.
         *
         * @param libDirectories the library directories
         * @return the URLs of all found files
         */
        public static java.util.List getLibDirectoryJars( string libDirectories )
        {
            if( libDirectories == null )
            {
                libDirectories = "";
            }
            // make a set of all dirs in string
            java.util.Set dirSet = new java.util.HashSet();
            // Entries are trimmed and kept only when longer than one character, and the set
            // removes duplicates. For example "a.jar, ,x" yields only "a.jar". The set also means
            // scan order is not the configured order.
            foreach( string dirName in libDirectories.Split( ',' ) )
            {
                string dir = dirName.Trim();
                if( dir.Length > 1 )
                {
                    dirSet.add( dir );
                }
            }
            java.util.List list = new java.util.ArrayList();
            java.util.Iterator locations = dirSet.iterator();
            while( locations.hasNext() )
            {
                string location = (string)locations.next();
                // scan for jar-files
                if( ( location.EndsWith( ".jar" ) || location.EndsWith( ".zip" ) || location.EndsWith( ".dll" )
                    || location.EndsWith( ".exe" ) ) )
                {
                    // hint: in Jigsaw the url needs to be a directory.
                    try
                    {
                        // An entry with a library extension is first taken as a URL. If it parses,
                        // it is added as it is and no file checks are made.
                        URL url = new URL( location );
                        list.add( url );
                        continue;
                    }
                    catch( MalformedURLException )
                    {
                        // it does not matter
                    }
                    // Otherwise it is treated as a local path and added only if the file exists.
                    File jarFile = new File( location );
                    if( jarFile.isFile() )
                    {
                        // hint: in Jigsaw the url needs to be a directory.
                        try
                        {
                            list.add( jarFile.toURI().toURL() );
                        }
                        catch( MalformedURLException e )
                        {
                            LogManager.getConfigLogger().error( e );
                        }

                    }
                }
                // scan directory
                File file = new File( location );
                // Every entry is also tried as a folder. A library file entry that was not a URL
                // reaches this point too and, not being a folder, only logs the debug note.
                if( file.exists() && file.isDirectory() )
                {
                    scan( list, file );
                }
                else
                {
                    Logger l = LogManager.getConfigLogger();
                    if( l.isDebug() )
                    {
                        l.debug( "file or directory at location " + location + " not found." );
                    }
                }
            }
            return list;
        }

        /**
         * Lookup a resource for a given class or object.
         *
         * @param name the name
         * @param caller the caller class or any object of the caller
         * @return the URL
         */
        public static URL getResource( string name, object caller )
        {
            java.lang.ClassLoader cl = getUpdateableClassLoader();
            // Resource lookups follow the same order as classForName: the updateable loader, then
            // the caller's loader, then the context loader. The first match wins.
            URL url = cl.getResource( name );
            if( url != null )
            {
                return url;
            }
            java.lang.ClassLoader callerCl = caller == null ? null : classLoader( caller );
            if( caller != null && cl != callerCl )
            {
                // Maybe the user of the lib has added the caller itself to the class loader. Try to load the
                // class using the caller via our class loader. Since our class loader has the caller as its parent
                // this also fixes classes for names calls in the caller via our class loader.
                url = callerCl.getResource( name );
                if( url != null )
                {
                    return url;
                }
            }

            java.lang.ClassLoader contextCL = java.lang.Thread.currentThread().getContextClassLoader();
            if( cl != contextCL && callerCl != contextCL )
            {
                // The context loader's answer, which may be null, is returned directly.
                return contextCL.getResource( name );
            }
            return null;
        }

        /**
         * Get the resources
         *
         * @param name the path
         * @param caller an object of the caller
         * @return the enumerator
         */
        public static java.util.Enumeration getResources( string name, object caller )
        {
            // A set merges the URLs from all loaders, so a resource that several loaders see is
            // listed once; the order of the result is not defined.
            java.util.Set result = new java.util.HashSet();
            java.lang.ClassLoader cl = getUpdateableClassLoader();
            java.util.Enumeration urls;
            urls = cl.getResources( name );
            while( urls.hasMoreElements() )
            {
                result.add( urls.nextElement() );
            }

            java.lang.ClassLoader callerCl = caller == null ? null : classLoader( caller );
            if( caller != null && cl != callerCl )
            {
                // Maybe the user of the lib has added the caller itself to the class loader. Try to load the
                // class using the caller via our class loader. Since our class loader has the caller as its parent
                // this also fixes classes for names calls in the caller via our class loader.
                urls = callerCl.getResources( name );
                while( urls.hasMoreElements() )
                {
                    result.add( urls.nextElement() );
                }
            }

            java.lang.ClassLoader contextCL = java.lang.Thread.currentThread().getContextClassLoader();
            if( cl != contextCL && callerCl != contextCL )
            {
                urls = contextCL.getResources( name );
                while( urls.hasMoreElements() )
                {
                    result.add( urls.nextElement() );
                }
            }

            return java.util.Collections.enumeration( result );
        }

        /**
         * Lookup a bundle.
         *
         * @param resourceBundleName the name of the bundle
         * @param locale the locale
         * @param caller the caller class or any object of the caller
         * @return the ResourceBundle
         */
        public static java.util.ResourceBundle getBundle( string resourceBundleName, java.util.Locale locale,
                                                          object caller )
        {
            // don't use DefaultControl, instead the search started with the name+locale and goes down to the base.
            java.lang.ClassLoader cl = getUpdateableClassLoader();
            try
            {
                // CONTROL is passed on every lookup so none of them falls back to the default
                // locale.
                return java.util.ResourceBundle.getBundle( resourceBundleName, locale, cl, CONTROL );
            }
            catch( java.util.MissingResourceException e )
            {
                java.util.MissingResourceException error = e;
                java.lang.ClassLoader callerCl = caller == null ? null : classLoader( caller );
                if( caller != null )
                {
                    // The bundle name is recorded for plugin loaders before the caller lookup, so
                    // the name is kept even when that lookup fails.
                    addPluginBundle( callerCl, resourceBundleName );

                    if( cl != callerCl )
                    {
                        // Maybe the user of the lib has added the caller itself to the class loader. Try to load the
                        // class using the caller via our class loader. Since our class loader has the caller as its parent
                        // this also fixes classes for names calls in the caller via our class loader.
                        try
                        {
                            return java.util.ResourceBundle.getBundle( resourceBundleName, locale, callerCl, CONTROL );
                        }
                        catch( java.util.MissingResourceException e2 )
                        {
                            error = e2;
                        }
                    }
                }

                java.lang.ClassLoader contextCL = java.lang.Thread.currentThread().getContextClassLoader();
                if( cl != contextCL && callerCl != contextCL )
                {
                    // A miss in the context loader throws its own MissingResourceException in
                    // place of the earlier one.
                    return java.util.ResourceBundle.getBundle( resourceBundleName, locale, contextCL, CONTROL );
                }
                throw error;
            }
        }

        /**
         * Add the plugin bundle.
         *
         * @param callerCl the classloader
         * @param resourceBundleName the name
         */
        private static void addPluginBundle( java.lang.ClassLoader callerCl, string resourceBundleName )
        {
            // Only a loader whose exact type is DependencyClassLoader counts; subclasses are not
            // recorded.
            if( callerCl.GetType() == typeof( DependencyClassLoader ) )
            {
                string pluginId = ( (DependencyClassLoader)callerCl ).getPluginId();
                java.util.Set set = (java.util.Set)LOADED_BUNDLES.get( pluginId );
                if( set == null )
                {
                    // The per-plugin set is concurrent, so adding names from several threads needs
                    // no lock.
                    set = java.util.concurrent.ConcurrentHashMap.newKeySet();
                    LOADED_BUNDLES.put( pluginId, set );
                }
                set.add( resourceBundleName );
            }
        }

        /**
         * Gets the loaded resource bundles over the plugin system.
         *
         * @return the bundle map with plugin id as key and a string set of resource bundle id's as values.
         */
        public static java.util.Map getLoadedBundles()
        {
            // The live map is returned, so callers see names recorded later as well.
            return LOADED_BUNDLES;
        }

        /**
         * Return a list of objects for given name list.
         *
         * @param names a list of classes separated by comma or by semicolon
         * @param clazz a class or interface that a implemented or extended
         * @return the list of objects
         */
        public static java.util.List objectsForNames( string names, java.lang.Class clazz )
        {
            java.util.List list = new java.util.ArrayList();
            if( names == null )
            {
                return list;
            }
            // Commas and semicolons both separate names, and empty items are skipped, e.g. "a;;b,"
            // gives two names.
            string[] nameArray = names.Split( ',', ';' );
            foreach( string item in nameArray )
            {
                string name = item.Trim();
                if( name.Length == 0 )
                {
                    continue;
                }
                try
                {
                    // The target type is passed as the caller, so its loader is the second place
                    // searched.
                    java.lang.Class cl = classForName( name, clazz);
                    if( clazz.isAssignableFrom( cl ) )
                    {
                        // Each class is built with its no-argument constructor. A class that fails
                        // is logged and left out, so the list may be shorter than the names given.
                        list.add( cl.newInstance() );
                    }
                    else
                    {
                        LogManager.getConfigLogger()
                                  .warn( "Loading of Class \"" + name + "\" failed. Reason: Not an instance of : "
                                              + clazz.getName() );
                    }
                }
                catch( System.Exception e )
                {
                    LogManager.getConfigLogger().warn( "Loading of Class \"" + name + "\" failed. Reason: " + e );
                }
            }
            return list;
        }

        /**
         * Create a new SAXParserFactory with DOCTYPE declarations disallowed for security reasons.
         *
         * @return the SAXParserFactory
         */
        public static javax.xml.parsers.SAXParserFactory newSaxParserFactory()
        {
            // The first factory built is cached and returned to all later callers, so changes made
            // to it are shared.
            if (saxParserFactory != null)
            {
                return saxParserFactory ;
            }
            javax.xml.parsers.SAXParserFactory factory;
            try
            {   
                // The built-in Xerces implementation is asked for by name with a null loader. If
                // it is missing, the default JAXP lookup is used.
                factory = javax.xml.parsers.SAXParserFactory.newInstance( 
                "com.sun.org.apache.xerces.internal.jaxp.SAXParserFactoryImpl",
                null);
            }
            catch ( System.Exception e )
            {
                LogManager.getConfigLogger().info( "SAXParserFactory: " + e );
                factory = javax.xml.parsers.SAXParserFactory.newInstance();
            }
            try
            {
                // With DOCTYPE declarations refused, documents cannot declare external entities.
                // If the implementation does not support the feature, the error is logged and the
                // factory is still returned.
                factory.setFeature( "http://apache.org/xml/features/disallow-doctype-decl", true );
            }
            catch ( System.Exception e )
            {
                LogManager.getConfigLogger().error( e );
            }
            saxParserFactory = factory;
            return saxParserFactory;  
        }    


        /**
         * Return a new XMLOutputFactory
         * @return the XMLOutputFactory
         */
        public static javax.xml.stream.XMLOutputFactory newXMLOutputFactory()
        {
            if( xmlOutputFactory != null)
            {
                return xmlOutputFactory;
            }
            try
            {
                /* Added to support lowest possible JVM.
                *  Method with interface and null as classloader does not exist yet.
                */
                string xmlOutputFactoryImpl = "com.sun.xml.internal.stream.XMLOutputFactoryImpl";
                // The old value of the property is saved so it can be put back after the factory
                // is made.
                string value = java.lang.System.getProperty(xmlOutputFactoryImpl);
                java.lang.System.setProperty(xmlOutputFactoryImpl, xmlOutputFactoryImpl);
                xmlOutputFactory = javax.xml.stream.XMLOutputFactory.newFactory(xmlOutputFactoryImpl, null);
                if (value == null)
                {
                    // The property is removed if it was not set before, so the change does not
                    // stay visible to other code in the JVM.
                    java.lang.System.clearProperty(xmlOutputFactoryImpl);
                }
                else
                {
                    java.lang.System.setProperty(xmlOutputFactoryImpl, value);
                }
            }
            catch ( System.Exception e )
            {
                LogManager.getConfigLogger().info( "SAXParserFactory: " + e );
                xmlOutputFactory = javax.xml.stream.XMLOutputFactory.newInstance();
            }
            return xmlOutputFactory;  
        }

        /**
         * Create a new DocumentBuilderFactory with DOCTYPE declarations disallowed for security reasons.
         *
         * @return the DocumentBuilderFactory
         */
        public static javax.xml.parsers.DocumentBuilderFactory newDocumentBuilderFactory()
        {
            // Unlike the SAX and output factories, a new DocumentBuilderFactory is built on every
            // call and is not cached.
            javax.xml.parsers.DocumentBuilderFactory factory;
            try
            {
                factory = javax.xml.parsers.DocumentBuilderFactory.newInstance( 
                    "com.sun.org.apache.xerces.internal.jaxp.DocumentBuilderFactoryImpl",
                    null);
            }
            catch ( System.Exception e )
            {
                LogManager.getConfigLogger().info( "DocumentBuilderFactory: " + e );
                factory = javax.xml.parsers.DocumentBuilderFactory.newInstance();
            }
            try
            {
                factory.setFeature( "http://apache.org/xml/features/disallow-doctype-decl", true );
            }
            catch ( System.Exception e )
            {
                LogManager.getConfigLogger().error( e );
            }
            return factory;
        }


        /**
         * Create a new TransformerFactory with external access disabled.
         *
         * @return the TransformerFactory
         */
        public static javax.xml.transform.TransformerFactory newTransformerFactory()
        {
            /* Usage of specific implementation is done to allow to use the lowest possible JVM.
             * newInstance with implementation-name as parameter does not exists without classloader param yet.
             */
            javax.xml.transform.TransformerFactory factory;
            try
            {
                factory = javax.xml.transform.TransformerFactory.newInstance( 
                    "com.sun.org.apache.xalan.internal.xsltc.trax.TransformerFactoryImpl",
                    null);
            }
            catch ( System.Exception e )
            {
                LogManager.getConfigLogger().info( "TransformerFactory: " + e );
                factory = javax.xml.transform.TransformerFactory.newInstance();
            }
            // Both attributes are set on every factory, whichever implementation was found. An
            // implementation that does not know them throws from here.
            factory.setAttribute("http://javax.xml.XMLConstants/property/accessExternalDTD","");
            factory.setAttribute("http://javax.xml.XMLConstants/property/accessExternalStylesheet","");
            return factory;
        }
    }
}
