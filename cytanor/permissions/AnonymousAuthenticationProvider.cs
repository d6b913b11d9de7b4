/*
 * An authentication provider named guest that only describes itself: it supplies a translated
 * display name, an icon and a color for a login choice. It creates no login processor and applies
 * no settings.
 */
using System.Runtime.CompilerServices;
using cytanor.authentication;
using cytanor.config;
using cytanor.config.structure.core;
using cytanor.http.servlet;
using IKVM.Attributes;
using java.lang;
using java.util;
using javax.servlet.http;

namespace cytanor.permissions
{
    public class AnonymousAuthenticationProvider : Object, AuthenticationProvider
    {
        /// <summary>
        /// The same string is passed as the name of the description built by
        /// getAuthenticationDescription.
        /// </summary>
        [LineNumberTable(30)]
        [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
        public virtual string name()
        {
            return "guest";
        }

        [LineNumberTable(22)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AnonymousAuthenticationProvider()
        {
        }

        /// <summary>
        /// Returns a fixed priority value.
        /// </summary>
        [LineNumberTable(38)]
        public virtual int getPriority()
        {
            return 655;
        }

        /// <summary>
        /// Returns null for every description, so this provider never yields a login processor.
        /// </summary>
        [LineNumberTable(46)]
        public virtual LoginProcessor create(AuthenticationDescription description)
        {
            return null;
        }

        /// <summary>
        /// Returns null whatever the authorization value, request or application flag.
        /// </summary>
        [LineNumberTable(55)]
        [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
        public virtual LoginProcessor createLoginProcessor(AuthenticationDescription description,
            [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
            string authorization,
            HttpServletRequest request,
            bool isApplication)
        {
            return null;
        }

        /// <summary>
        /// Writes icon and color into the caller's settings map, replacing any existing entries,
        /// then wraps that same map in the description. The icon is the URL string of an image
        /// resolved on the classpath relative to this class. isApplication and isProxy are not
        /// used.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 124, 98, 127, 3, 114 })]
        [Signature("(Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;ZZ)Lcom/solrivik/authentication/AuthenticationDescription;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
        public virtual AuthenticationDescription getAuthenticationDescription(
            HashMap settings,
            bool isApplication,
            bool isProxy)
        {
            settings.put("icon",
                Object.instancehelper_getClass(this).getResource("/com/solrivik/permissions/guest.png").toString());
            settings.put("color", "#a4a6ad");
            return new AuthenticationDescription(this, settings, this.name(),
                AuthenticationDescription.BasicSupport.acu);
        }

        /// <summary>
        /// Ignores settings and translates the guest.account key for the current thread's client
        /// locale.
        /// </summary>
        [LineNumberTable(64)]
        [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
        [Signature("(Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;)Ljava/lang/String;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getDisplayName(
            [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
            HashMap settings)
        {
            return CoreSecurityStructureProvider.INSTANCE.translate(ClientLocale.getThreadLocale(),
                "guest.account");
        }

        /// <summary>
        /// Returns an immutable empty map and ignores both arguments.
        /// </summary>
        [LineNumberTable(84)]
        [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
        [Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;Lcom/solrivik/config/Configuration;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Map applySettings(
            Map clientProperties,
            Configuration config)
        {
            return Collections.emptyMap();
        }

        /// <summary>
        /// This member and the next forward to the interface's default implementations.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public virtual void transformGuiProperties(Map properties) =>
            AuthenticationProvider.__DefaultMethods.transformGuiProperties(this, properties);

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public virtual bool isMultipleDescriptionSupported() =>
            AuthenticationProvider.__DefaultMethods.isMultipleDescriptionSupported(this);
    }
}
