using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;
using java.lang;

namespace cytanor.report.parser;

public partial interface IOpenDocumentFilters {
    [EnclosingMethod(null, null, null)]
    internal sealed class OpenDocumentFileFilter : Object, FileFilter {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(108)]
        internal OpenDocumentFileFilter() {}

        /// <summary>
        /// Called only from accept, and only for regular files.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(118)]
        private bool IsImageFile(string str) {
            // Matching is by case-sensitive suffix, so ".PNG" or ".JPG" names are rejected.
            return String.instancehelper_endsWith(str, ".png")
                   || String.instancehelper_endsWith(str, ".jpeg")
                   || String.instancehelper_endsWith(str, ".jpg")
                   || String.instancehelper_endsWith(str, ".gif")
                ? true
                : false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 112, 162, 104, 108, 116, 110, 110, 110, 110, 104, 131, 106, 131, 127, 2, 131, 108, 103, 127, 22, 99, 106, 142, 104,
            122, 163
        })]
        public bool accept(File f) {
            string name = f.getName();
            // Names are compared exactly and with case, and anything that is neither a file nor a
            // directory falls through to false.
            if (f.isFile()) {
                // Besides the six fixed names, a name such as "translation_ru.properties" passes
                // through both the prefix and the suffix test.
                if (String.instancehelper_equals("manifest.xml", name)
                    || String.instancehelper_equals("content.xml", name)
                    || String.instancehelper_equals("meta.xml", name)
                    || String.instancehelper_equals("mimetype", name)
                    || String.instancehelper_equals("options.xml", name)
                    || String.instancehelper_equals("metaproperties.xml", name) || IsImageFile(name)
                    || String.instancehelper_startsWith(name, "translation")
                       && String.instancehelper_endsWith(name, ".properties")) {
                    return true;
                }
            } else if (f.isDirectory()) {
                string prefix = "Sub_";
                if (String.instancehelper_equals("META-INF", name)
                    || String.instancehelper_equals("Thumbnails", name)
                    || String.instancehelper_equals("Pictures", name)
                    || String.instancehelper_equals("Resources", name)) {
                    return true;
                }

                // The parsed value is discarded, so only whether parsing succeeds matters. For
                // example, "Sub_12" gives "12" and is accepted, and "Sub_-3" also parses and is
                // accepted. "Sub_x1" throws NumberFormatException, which is caught, so the method
                // returns false.
                if (String.instancehelper_startsWith(name, prefix)) {
                    string number = String.instancehelper_substring(name, String.instancehelper_length(prefix));
                    try {
                        java.lang.Integer.parseInt(number);
                        return true;
                    } catch (NumberFormatException _) { }
                }
            }

            return false;
        }
    }
}
