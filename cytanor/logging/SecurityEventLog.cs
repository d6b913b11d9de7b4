/*
 * Defines seven fixed security events and writes each one to a single event log registered as
 * "security". A caller picks a constant and calls log with message arguments. log resolves a
 * localized text from a key built from the constant's name, reads the client address through
 * SessionStore, and hands the constant, the text and the address to the shared EventLog. The
 * static constructor must finish first, because it creates the constants in ordinal order, fills
 * allValues for values(), and only then registers the log. Read-only properties and the nested
 * __Enum give .NET code the same constants and ordinals.
 */
namespace cytanor.logging{

    using global::System;
    
    using global::cytanor.http.servlet;
    
    using global::cytanor.logging;
    
    using global::java.io;
    
    using global::java.lang;
    
    using global::java.lang.reflect;
    
    using global::java.util;
    
    using global::ikvm.@internal;
    
    using global::ikvm.runtime;
    
    using global::IKVM.Attributes;
    
    using global::IKVM.Runtime;
    
    /// <summary>
    /// Java-style enum of predefined security events. Each constant writes a localized message to
    /// the shared "security" event log, tagged with the client address of the current request.
    /// </summary>
    [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Super|global::IKVM.Attributes.Modifiers.Enum)]
    [global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/solrivik/logging/SecurityEventLog;>;")]
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    [global::System.Serializable()]
    public sealed class SecurityEventLog : global::java.lang.Enum {
        
        /// <summary>
        /// Each constant field is assigned exactly once, in the static constructor, and holds the
        /// single instance for that event. Code that compares events can therefore use reference
        /// equality.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::cytanor.logging.SecurityEventLog userLogin;
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::cytanor.logging.SecurityEventLog userLogout;
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::cytanor.logging.SecurityEventLog deactivatedUser;
        
        /// <summary>
        /// Ordinal 3. With this constant, log builds the key from the name "LoginFailed".
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::cytanor.logging.SecurityEventLog loginFailed;
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::cytanor.logging.SecurityEventLog sessionDestroyed;
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::cytanor.logging.SecurityEventLog invalidSessionCookie;
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Enum)]
        internal static global::cytanor.logging.SecurityEventLog creationBlocked;
        
        /// <summary>
        /// Assigned last in the static constructor from EventLog.register. All seven constants log
        /// through this one instance, so they share one destination.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final)]
        [global::IKVM.Attributes.SignatureAttribute("Lcom/solrivik/logging/EventLog<Lcom/solrivik/logging/SecurityEventLog;>;")]
        private static global::cytanor.logging.EventLog eventLog;
        
        /// <summary>
        /// Holds the constants in ordinal order, 0 to 6. It is filled once and read only by
        /// values().
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Synthetic)]
        private static global::cytanor.logging.SecurityEventLog[] allValues;
        
        /// <summary>
        /// The constant itself is the first argument to eventLog.log, which is how the log records
        /// which of the seven events happened. The localized text is the second argument.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 135, 
            66, 127, 
            18, 126})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void log(params object[] @params) {
            // The message key is "eventlog." plus the constant name, so LoginFailed looks up
            // "eventlog.LoginFailed" in the default locale. Renaming a constant therefore needs a
            // matching message key.
            string s = global::cytanor.logging.SystemEventLog.MSG.getMsg(java.util.Locale.getDefault(), "eventlog." + this.name(), @params);
            // The caller's params only fill the message text. The remote address is always passed
            // as the single extra argument, and it may be null.
            global::cytanor.logging.SecurityEventLog.eventLog.log(this, s, null, new object[] {
                        global::cytanor.logging.SecurityEventLog.getRemoteAddr()});
        }
        
        /// <summary>
        /// Private, so only the static constructor creates instances. str becomes name() and i
        /// becomes ordinal(). log then uses name() to build the message key.
        /// </summary>
        [global::IKVM.Attributes.SignatureAttribute("()V")]
        [global::IKVM.Attributes.LineNumberTableAttribute(10)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private SecurityEventLog(string @str,int @i) 
            : base(@str, @i) {
            global::System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Called once per log() call on the calling thread, so each event gets the address as it
        /// reads at the moment of logging, not a cached one.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 133, 
            130, 124, 
            98})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string getRemoteAddr() {
            // Every exception from the address lookup is caught and turned into null. Logging a
            // security event therefore never fails just because no address could be read.
            try {
                return global::cytanor.http.servlet.SessionStore.getRemoteAddr();
            }
            catch (global::System.Exception exception) {
                // The mapped exception is not used; only the null result matters to callers.
                exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(exception, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                // Returning null here lets log() still pass a one-element argument array, so the
                // event is written with a null address instead of being lost.
                return null;
            }
        }
        
        /// <summary>
        /// Each call allocates a new seven-element array in declaration order. A loop that calls
        /// values() on every pass copies the array each time.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(10)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static global::cytanor.logging.SecurityEventLog[] values() {
            // A clone is returned, so callers cannot reorder or overwrite the shared array that
            // values() reads from.
            return ((global::cytanor.logging.SecurityEventLog[])(global::cytanor.logging.SecurityEventLog.allValues.Clone()));
        }
        
        /// <summary>
        /// On success it returns the same shared instance as the matching field. For example,
        /// valueOf("SessionDestroyed") is the object in sessionDestroyed.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(10)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static global::cytanor.logging.SecurityEventLog valueOf(string name) {
            // Enum.valueOf needs the exact constant name, such as "UserLogin". An unknown name
            // throws IllegalArgumentException and a null name throws NullPointerException.
            return ((global::cytanor.logging.SecurityEventLog)(object)java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.logging.SecurityEventLog>.Value, name));
        }
        
        /// <summary>
        /// Runs once, on first use of the class. Reading any constant, calling values() or calling
        /// log triggers it, and with it the EventLog.register call.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 140, 
            162, 113, 
            113, 113, 
            113, 113, 
            113, 241, 
            57, 255, 
            37, 74})]
        static SecurityEventLog() {
            // The ordinals 0 to 6 must stay equal to the numbers in __Enum below. The order of
            // allValues also fixes the order values() returns.
            global::cytanor.logging.SecurityEventLog.userLogin = new global::cytanor.logging.SecurityEventLog("UserLogin", 0);
            global::cytanor.logging.SecurityEventLog.userLogout = new global::cytanor.logging.SecurityEventLog("UserLogout", 1);
            global::cytanor.logging.SecurityEventLog.deactivatedUser = new global::cytanor.logging.SecurityEventLog("DeactivatedUser", 2);
            // The name string must match the field's role exactly, because log uses it verbatim in
            // the message key.
            global::cytanor.logging.SecurityEventLog.loginFailed = new global::cytanor.logging.SecurityEventLog("LoginFailed", 3);
            global::cytanor.logging.SecurityEventLog.sessionDestroyed = new global::cytanor.logging.SecurityEventLog("SessionDestroyed", 4);
            global::cytanor.logging.SecurityEventLog.invalidSessionCookie = new global::cytanor.logging.SecurityEventLog("InvalidSessionCookie", 5);
            // CreationBlocked is the last constant. A new one would take ordinal 7 here, in
            // allValues and in __Enum.
            global::cytanor.logging.SecurityEventLog.creationBlocked = new global::cytanor.logging.SecurityEventLog("CreationBlocked", 6);
            // Lists every constant once. A constant left out of this array would still exist as a
            // field but would never appear in values().
            global::cytanor.logging.SecurityEventLog.allValues = new global::cytanor.logging.SecurityEventLog[] {
                        global::cytanor.logging.SecurityEventLog.userLogin,
                        global::cytanor.logging.SecurityEventLog.userLogout,
                        global::cytanor.logging.SecurityEventLog.deactivatedUser,
                        global::cytanor.logging.SecurityEventLog.loginFailed,
                        global::cytanor.logging.SecurityEventLog.sessionDestroyed,
                        global::cytanor.logging.SecurityEventLog.invalidSessionCookie,
                        global::cytanor.logging.SecurityEventLog.creationBlocked};
            // The log is registered under the name "security" only after every constant and
            // allValues exist. A log() call made while this constructor is still running would
            // find eventLog unset.
            global::cytanor.logging.SecurityEventLog.eventLog = global::cytanor.logging.EventLog.register("security");
        }
        
        /// <summary>
        /// These properties expose each constant to .NET callers. They are hidden from the Java
        /// side, which uses the fields directly.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Enum)]
        public static global::cytanor.logging.SecurityEventLog UserLogin {
            [global::IKVM.Attributes.HideFromJavaAttribute()]
            get {
                // Reading this property runs the static constructor if it has not run yet, so the
                // returned constant is never null once initialization completes.
                return global::cytanor.logging.SecurityEventLog.userLogin;
            }
        }
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Enum)]
        public static global::cytanor.logging.SecurityEventLog UserLogout {
            [global::IKVM.Attributes.HideFromJavaAttribute()]
            get {
                // Returns the instance with ordinal 1, the same one log() tags as "UserLogout".
                return global::cytanor.logging.SecurityEventLog.userLogout;
            }
        }
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Enum)]
        public static global::cytanor.logging.SecurityEventLog DeactivatedUser {
            [global::IKVM.Attributes.HideFromJavaAttribute()]
            get {
                return global::cytanor.logging.SecurityEventLog.deactivatedUser;
            }
        }
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Enum)]
        public static global::cytanor.logging.SecurityEventLog LoginFailed {
            [global::IKVM.Attributes.HideFromJavaAttribute()]
            get {
                // Returns the same instance as the loginFailed field, so a .NET caller and a Java
                // caller logging this event hit the same constant.
                return global::cytanor.logging.SecurityEventLog.loginFailed;
            }
        }
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Enum)]
        public static global::cytanor.logging.SecurityEventLog SessionDestroyed {
            [global::IKVM.Attributes.HideFromJavaAttribute()]
            get {
                return global::cytanor.logging.SecurityEventLog.sessionDestroyed;
            }
        }
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Enum)]
        public static global::cytanor.logging.SecurityEventLog InvalidSessionCookie {
            [global::IKVM.Attributes.HideFromJavaAttribute()]
            get {
                return global::cytanor.logging.SecurityEventLog.invalidSessionCookie;
            }
        }
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final|global::IKVM.Attributes.Modifiers.Enum)]
        public static global::cytanor.logging.SecurityEventLog CreationBlocked {
            [global::IKVM.Attributes.HideFromJavaAttribute()]
            get {
                // Returns the last constant, ordinal 6.
                return global::cytanor.logging.SecurityEventLog.creationBlocked;
            }
        }
        
        /// <summary>
        /// This .NET enum mirrors the ordinals above. Adding or reordering a constant means
        /// changing both places.
        /// </summary>
        [global::System.SerializableAttribute()]
        [global::IKVM.Attributes.HideFromJavaAttribute()]
        public enum __Enum {
            
            /// <summary>
            /// The values are the ordinals, so (int)__Enum.UserLogin is 0, which equals
            /// UserLogin.ordinal().
            /// </summary>
            UserLogin = 0,
            
            UserLogout = 1,
            
            DeactivatedUser = 2,
            
            /// <summary>
            /// The value 3 pairs with the ordinal given to loginFailed in the static constructor.
            /// </summary>
            LoginFailed = 3,
            
            SessionDestroyed = 4,
            
            InvalidSessionCookie = 5,
            
            /// <summary>
            /// The value 6 pairs with creationBlocked, so __Enum covers the same range, 0 to 6, as
            /// values().
            /// </summary>
            CreationBlocked = 6,
        }
    }
}
