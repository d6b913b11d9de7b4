/*
 * Holds one shared library object, built in the static initializer, that serves translated
 * messages, cached image icons, a replaceable log handler and process exit. The constructor sets
 * the default log handler before it loads the core language bundle, so a missing bundle can still
 * be reported. commitTranslations can be called later to merge more bundles into the same table.
 * msg and getIcon both read from per-instance Hashtables, filled by those commits or on first use.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.net;
using java.text;
using java.util;
using javax.swing;

namespace cytanor.lib.core {
    [SourceFile("SourceFile")]
    public class LibBase : Object {
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static LibBase instance;
        private Map icons;
        private Map translations;
        private object[] singleArgs;
        private object[] pairArgs;
        private LogHandler logHandler;
        [SpecialName]
        private static CallerID callerID;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 118, 162, 108, 131, 115, 100, 127, 13, 100, 131, 143 })]
        public virtual ImageIcon getIcon(string key) {
            if (key == null || @String.instancehelper_length(key) == 0) {
                return null;
            }
            // Icons are cached by key after their first load. A key whose resource is absent
            // returns null and is not cached, so the lookup runs again on every call.
            ImageIcon icon = (ImageIcon) this.icons.get(key);
            if (icon == null) {
                // The key is appended to a fixed absolute classpath folder; for example, key
                // "save.png" becomes a path ending in "/images/save.png".
                URL url = getResource(
                                      new StringBuilder().append("/com/solrivik/lib/images/").append(key).toString());
                if (url == null) {
                    return null;
                }
                icon = new ImageIcon(url);
                this.icons.put(key, icon);
            }
            return icon;
        }

        [Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static)]
        [LineNumberTable(48)]
        public static LibBase getInstance() {
            return instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 107, 162, 115, 100, 127, 9, 105, 137 })]
        public virtual string msg(string key, params object[] args) {
            string s = (string) this.translations.get(key);
            // An unknown key returns the key wrapped in dollar signs, so "title" gives "$title$",
            // and any args are ignored.
            if (s == null) {
                s = new StringBuilder().append("$").append(key).append("$").toString();
            } else {
                // Without args the stored text is returned as it is, so MessageFormat quoting and
                // {0} placeholders are left unprocessed.
                if (args != null && args.Length > 0) {
                    s = MessageFormat.format(s, args);
                }
            }
            return s;
        }

        [LineNumberTable(74)]
        public virtual LogHandler getLogHandler() {
            return logHandler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(122)]
        public virtual URL getResource(string path) {
            // A path starting with "/" is resolved from the classpath root rather than relative to
            // this class's package.
            return Object.instancehelper_getClass(this).getResource(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 129, 130, 105, 108, 109, 109, 108, 172, 191, 9, 3, 98, 146 })]
        private LibBase() {
            // Created first so that the catch below has a handler to report a missing bundle.
            logHandler = new DefaultLogHandler();
            singleArgs = new object[1];
            pairArgs = new object[2];
            icons = new Hashtable();
            translations = new Hashtable();
            try {
                commitTranslations(ResourceBundle.getBundle("cytanor.lib.core.LanguageResources", getCallerID()));
            }
            catch (MissingResourceException ex) {
                this.logHandler.error(ex.getMessage());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 103, 162, 104, 105, 109, 105, 111, 99 })]
        public virtual void commitTranslations(ResourceBundle bundle) {
            // Each key of the bundle, including keys inherited from parent bundles, is copied into
            // translations and replaces any entry with the same key.
            Enumeration keys = bundle.getKeys();
            while (true) {
                if (!keys.hasMoreElements()) {
                    break;
                }
                string str = (string) keys.nextElement();
                string str2 = bundle.getString(str);
                translations.put(str, str2);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 121, 98, 104, 105, 140 })]
        public virtual void setLogHandler(LogHandler newhandler) {
            // A null argument restores the default console handler, so getLogHandler never returns
            // null.
            logHandler = newhandler;
            if (logHandler == null) {
                logHandler = new DefaultLogHandler();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 110, 162, 105 })]
        public virtual void exit(int exitcode) {
            // Ends the whole process with the given status through System.exit; code after the
            // call does not run.
            java.lang.System.exit(exitcode);
        }

        [LineNumberTable(30)]
        static LibBase() {
            instance = new LibBase();
        }

        internal static CallerID getCallerID() {
            if (callerID == null) callerID = new LibBaseCallerID();
            return callerID;
        }

        private sealed class LibBaseCallerID : CallerID {
            internal LibBaseCallerID() {
            }
        }
    }
}
