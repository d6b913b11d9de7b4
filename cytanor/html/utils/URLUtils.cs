/*
 * Converts URL text between decoded and percent-encoded forms. The string safeEncode leaves input
 * alone when decoding would change it, treating it as already encoded. The URL overload does so
 * only when the URL also has no backslash. Otherwise both turn backslashes into slashes and let
 * java.net.URI quote illegal characters, keeping text after '#' as the fragment. safeDecode goes
 * the other way, and transcode percent-encodes control and non-ASCII characters in a given charset
 * through charToHex. Failures in decoding, encoding and URL conversion are logged and answered
 * with the input or null.
 */
using System;
using System.Runtime.CompilerServices;
using j = global::java;

#pragma warning disable 109

namespace cytanor.html.utils {
    public class URLUtils : j.lang.Object {
        
        #region Constructors
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public URLUtils() {
        }
        #endregion
        
        #region Static & implementation fields
        
        private const string ENCODING_UTF8 = "UTF-8";
        
        /// <summary>
        /// Hex digits indexed by nibble value, filled in the static constructor.
        /// </summary>
        private static char[] HEX;
        #endregion
        
        #region Methods
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string safeEncode(string url) {
            string result;
            
            if ((object) url == null) {
                result = null;
            } else {
                // A string starting with two backslashes is returned as is.
                if (j.lang.String.instancehelper_startsWith(url, "\\\\")) {
                    result = url;
                } else {
                    // If decoding changes the string, it already holds escapes and is returned
                    // unchanged, so it is not encoded twice. For example, 'a%20b' decodes to 'a b'
                    // and is kept, while 'a b' decodes to itself and becomes 'a%20b'.
                    if (!j.lang.String.instancehelper_equals(url, decode(url))) {
                        result = url;
                    } else {
                        j.net.URI uri = encode(j.lang.String.instancehelper_replace(url, '\\', '/'));
                        // If the URI cannot be built, the original string is returned.
                        result = uri != null ? uri.toString() : url;
                    }
                }
            }
            return result;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static j.net.URL safeEncode(j.net.URL url) {
            if (url == null) {
                return null;
            }
            string text = url.toString();
            string text2 = decode(text);
            // 92 is the backslash code. A URL containing a backslash always goes on to encoding,
            // even if it decodes differently.
            if (j.lang.String.instancehelper_indexOf(text, 92) < 0 && !j.lang.String.instancehelper_equals(text, text2)) {
                return url;
            }
            j.net.URI uri = encode(j.lang.String.instancehelper_replace(text, '\\', '/'));
            // A new URL is built only when encoding changed the text. Otherwise, and when
            // conversion fails, the original object is returned.
            if (uri != null && !j.lang.String.instancehelper_equals(text, uri.toString())) {
                try {
                    return uri.toURL();
                } catch (j.net.MalformedURLException) {
                    if (Logger.doesLog(2)) {
                        Logger.warning(new j.lang.StringBuilder().append("Could not encode the URL '").append(url).append("'. This may lead to unresolved links or images!").toString());
                    }
                }
            }
            return url;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string decode(string url) {
            if (url != null) {
                try {
                    // Malformed escapes such as a lone '%' raise IllegalArgumentException. In both
                    // failure cases the input comes back undecoded.
                    return j.net.URLDecoder.decode(url, ENCODING_UTF8);
                } catch (j.io.UnsupportedEncodingException ex) {
                    if (Logger.doesLog(1)) {
                        Logger.error(ex);
                    }
                } catch (j.lang.IllegalArgumentException ex) {
                    if (Logger.doesLog(4)) {
                        Logger.debug(ex.getMessage());
                    }
                }
            }
            return url;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static j.net.URI encode(string url) {
            if (url != null) {
                string text = null;
                // 35 is '#'. Text after the first '#' becomes the fragment, unless the '#' is the
                // last character, in which case the string is passed on whole.
                int num = j.lang.String.instancehelper_indexOf(url, 35);
                if (num >= 0 && num < j.lang.String.instancehelper_length(url) - 1) {
                    text = j.lang.String.instancehelper_substring(url, num + 1);
                    url = j.lang.String.instancehelper_substring(url, 0, num);
                }
                try {
                    // With a null scheme, the whole string is the scheme-specific part, which the
                    // URI constructor quotes where needed. The fragment is quoted separately.
                    return new j.net.URI(null, url, text);
                } catch (j.net.URISyntaxException ex) {
                    if (Logger.doesLog(4)) {
                        Logger.debug(ex.getMessage());
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Writes c as hex digits from right to left. Values below 256 give two digits, values
        /// below 65536 give two digit pairs joined by '%', and anything larger gives a single '0'.
        /// Unfilled leading digits stay '0', so 0x0A gives '0A'.
        /// </summary>
        private static char[] charToHex(int c) {
            char[] array;
            if (c < 256) {
                array = new char[] {
                    '0',
                    '0'
                };
            } else {
                if (c < 65536) {
                    array = new char[] {
                        '0',
                        '0',
                        '%',
                        '0',
                        '0'
                    };
                } else {
                    return new char[] {
                        '0'
                    };
                }
            }
            int num = array.Length - 1;
            // The -1 test ends the loop for negative input, because the arithmetic shift keeps the
            // sign and never reaches 0.
            while (c != 0 && c != -1) {
                array[num] = HEX[c & 15];
                num += -1;
                c >>= 4;
                // Index 2 holds the '%', so the fill jumps over it. For 0x1234 the digits 4, 3, 2
                // and 1 land at indexes 4, 3, 1 and 0, giving '12%34'.
                if (num == 2) {
                    num = 1;
                }
            }
            return array;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static j.net.URI safeDecode(string url) {
            if (url == null) {
                return null;
            }
            // The URL is decoded first, then rebuilt as a URI whose constructor quotes illegal
            // characters again. A syntax error is logged and yields null.
            url = decode(url);
            try {
                return new j.net.URI(null, url, null);
            } catch (j.net.URISyntaxException ex) {
                if (Logger.doesLog(1)) {
                    Logger.error(ex);
                }
            }
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string transcode(string attribute, string charsetName) {
            string result;
            if (attribute == null) {
                result = null;
            } else {
                int num = j.lang.String.instancehelper_length(attribute);
                j.lang.StringBuilder stringBuilder = new j.lang.StringBuilder(j.lang.String.instancehelper_length(attribute));
                for (int num2 = 0; num2 < num; num2++) {
                    int num3 = (int) j.lang.String.instancehelper_charAt(attribute, num2);
                    // Only characters below 32 or above 127 are encoded, and the rest, including
                    // 127, are copied. For example, 'é' in UTF-8 gives the bytes C3 A9 and is
                    // written '%C3%A9'.
                    if (num3 < 32 || num3 > 127) {
                        // Each character is converted on its own in the given charset, which may
                        // yield several bytes.
                        byte[] array = j.lang.String.instancehelper_getBytes(j.lang.String.valueOf((char) num3), charsetName);
                        for (int i = 0; i < array.Length; i++) {
                            stringBuilder.append("%");
                            // The byte is passed unsigned, so every byte gives exactly two hex
                            // digits. For example 0xC3 is written "%C3".
                            stringBuilder.append(charToHex(array[i]));
                        }
                    } else {
                        stringBuilder.append((char) num3);
                    }
                }
                result = stringBuilder.toString();
            }
            return result;
        }
        
        static URLUtils() => HEX = new char[] {
            '0',
            '1',
            '2',
            '3',
            '4',
            '5',
            '6',
            '7',
            '8',
            '9',
            'A',
            'B',
            'C',
            'D',
            'E',
            'F'
        };
        #endregion
    }
}
