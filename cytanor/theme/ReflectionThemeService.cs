/*
 * Wraps a theme service class loaded from the "theme" plugin's class loader and calls it only
 * through reflection. The constructor loads the service class and its nested served-state enum by
 * name, creates one instance, and looks up four public methods once. The public methods then
 * invoke those cached Method objects on that instance, passing the same lazily created CallerID
 * each time. Exceptions from loading, lookup or invocation are not caught and propagate to
 * callers.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using java.lang.reflect;
using java.util;
using javax.servlet.http;
using cytanor.plugin;

namespace cytanor.theme
{
    [SourceFile("SourceFile")]
    public class ReflectionThemeService : Object
    {
        private object themeService;

        private Method isThemeingConfiguredMethod;

        private Method listAvailableThemesMethod;

        private Method getDefaultColorsMethod;

        private Method serveCorporateThemeMethod;

        private Class servedStateClass;

        [SpecialName]
        private static CallerID callerId;

        [LineNumberTable(new byte[] { 159, 129, 98, 103, 114 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal static ClassLoader getThemeClassloader()
        {
            // Uses the class loader of the plugin registered as "theme", so the service classes
            // resolve through that plugin.
            ServerPluginManager instance = ServerPluginManager.getInstance();
            return instance.getPluginDescription("theme").getClassLoader();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(65)]
        [Throws(new string[] { "java.lang.Throwable" })]
        public virtual bool isThemeingActive(HttpServletRequest request)
        {
            // The result is cast to Boolean and unboxed; an exception thrown inside the target
            // method arrives wrapped in InvocationTargetException, per Java reflection.
            return ((Boolean)isThemeingConfiguredMethod.invoke(themeService, new object[1] { request }, getCallerId())).booleanValue();
        }

        [LineNumberTable(117)]
        [Throws(new string[] { "java.lang.Throwable" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual bool serveDefaultTheme(HttpServletResponse response)
        {
            // Reached from serveCorporateTheme's error outcome; throws
            // UnsupportedOperationException unless a subclass overrides it.
            throw new UnsupportedOperationException();
        }

        [LineNumberTable(new byte[]
        {
            159, 134, 161, 67, 137, 103, 109, 114, 159, 38,
            127, 6, 125, 125, 127, 14
        })]
        [Throws(new string[] { "java.lang.Throwable" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal ReflectionThemeService(string appKey, bool includeBootstrap)
        {
            int i = (includeBootstrap ? 1 : 0);
            ClassLoader themeClassloader = ReflectionThemeService.getThemeClassloader();
            Class clazz = themeClassloader.loadClass("cytanor.shared.plugins.theme.server.ThemeService");
            servedStateClass = themeClassloader.loadClass("cytanor.shared.plugins.theme.server.ThemeService$THEMESERVEDSTATE");
            // Selects the constructor taking (String, boolean); Boolean.TYPE is the primitive
            // boolean class, so a constructor taking a boxed Boolean would not match.
            themeService = clazz.getConstructor(new Class[2]
            {
                ClassLiteral<global::System.String>.Value,
                Boolean.TYPE
            }, getCallerId()).newInstance(new object[2] { appKey, Boolean.valueOf(i != 0) }, getCallerId());
            // Each lookup matches exact parameter types; getMethod throws NoSuchMethodException if
            // no public method matches.
            isThemeingConfiguredMethod = clazz.getMethod("isThemeingConfigured", new Class[1] { ClassLiteral<HttpServletRequest>.Value }, getCallerId());
            listAvailableThemesMethod = clazz.getMethod("listAvailableThemes", new Class[0], getCallerId());
            getDefaultColorsMethod = clazz.getMethod("getDefaultColors", new Class[0], getCallerId());
            serveCorporateThemeMethod = clazz.getMethod("serveCorporateTheme", new Class[2]
            {
                ClassLiteral<HttpServletRequest>.Value,
                ClassLiteral<HttpServletResponse>.Value
            }, getCallerId());
        }

        [Throws(new string[] { "java.lang.Throwable" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(75)]
        [Signature("()Ljava/util/ArrayList<Ljava/lang/String;>;")]
        public virtual ArrayList listAvailableThemes()
        {
            return (ArrayList)listAvailableThemesMethod.invoke(themeService, new object[0], getCallerId());
        }

        [Throws(new string[] { "java.lang.Throwable" })]
        [Signature("()Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
        [LineNumberTable(85)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HashMap getDefaultColors()
        {
            return (HashMap)getDefaultColorsMethod.invoke(themeService, new object[0], getCallerId());
        }

        [LineNumberTable(new byte[]
        {
            159, 118, 98, 106, 127, 7, 121, 107, 121, 131,
            131
        })]
        [Throws(new string[] { "java.lang.Throwable" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool serveCorporateTheme(HttpServletRequest request, HttpServletResponse response)
        {
            // If themeing is inactive, the service's serve method is never invoked and false is
            // returned.
            if (isThemeingActive(request))
            {
                object obj = serveCorporateThemeMethod.invoke(themeService, new object[2] { request, response }, getCallerId());
                // The error constant leads to serveDefaultTheme, notheme returns false, and any
                // other result returns true; Enum.valueOf throws if the enum lacks either constant
                // name.
                if (Object.instancehelper_equals(obj, Enum.valueOf(servedStateClass, "error")))
                {
                    return serveDefaultTheme(response);
                }

                if (Object.instancehelper_equals(obj, Enum.valueOf(servedStateClass, "notheme")))
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        internal static CallerID getCallerId()
        {
            // Created on first use and then reused for every reflective call this class makes.
            if (callerId == null)
            {
                callerId = new CallerIdImpl();
            }

            return callerId;
        }

        private sealed class CallerIdImpl : CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
    }
}
