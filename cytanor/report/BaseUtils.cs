/*
 * Provides the reporting layer's shared static services: logging wrappers that forward to one
 * named logger and optionally to a registered error handler, file-type sniffing from leading
 * bytes, cached indentation strings, byte and UTF-8 conversions, parsing of a quoted parameter
 * list into typed values, and key-store validation with private-key extraction for signing. The
 * static constructor must run before anything else, because it sets the version string, obtains
 * the logger, builds the indent cache and stores the class literal. Every logging method depends
 * on that state. validateKeyStore loads a key store and then calls getSignatureData with short
 * messages, turning any thrown error into a returned text.
 */
using cytanor.config;
using cytanor.error;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.logging.impl;
using cytanor.report.i18n;
using cytanor.viewer;
using ikvm.@internal;
using java.io;
using java.lang;
using java.nio.charset;
using java.security;
using java.sql;
using java.text;
using java.util;

namespace cytanor.report
{
    /// <summary>
    /// Only the static members carry behaviour; the public constructor does nothing.
    /// </summary>
    public class BaseUtils : Object
    {
        public const int VERSION_MAJOR = 19;
        public const int VERSION_MINOR = 2;
        public const bool IS_TECHNICAL_BUILD = false;
        /// <summary>
        /// Set once in the static constructor, either from the test.versionOverride system property
        /// or built from the major and minor numbers, a build number and the viewer's version
        /// suffix.
        /// </summary>
        private static string version;
        /// <summary>
        /// Shared by every logging wrapper below; it ends up holding the logger that LogManager
        /// returns for the name Reporting.
        /// </summary>
        private static Logger logger;
        private static ConfigValue logLevelConfig;
        /// <summary>
        /// Cache of indent strings for depths 0 through 10, where entry n holds 2n spaces;
        /// getIndent builds a fresh string outside that range.
        /// </summary>
        private static string[] indents;
        internal static Class UtilsClassLiteral;
        /// <summary>
        /// checkSig returns 0, 1, 2 or 4, matching these values; FILE_DIRECTORY is never produced
        /// by it.
        /// </summary>
        public const int FILE_INVALID = 0;
        public const int FILE_CRYSTAL_REPORTS = 1;
        public const int FILE_CLEAR_REPORTS = 2;
        public const int FILE_XML = 4;
        public const int FILE_DIRECTORY = 5;
        /// <summary>
        /// Optional. When set through SetErrorHandler, error and printStackTrace notify it before
        /// writing to the logger; while null, only the logger is used.
        /// </summary>
        private static IErrorHandler errorHandler;
        /// <summary>
        /// Created lazily by GetCallerId and reused after that.
        /// </summary>
        private static CallerID callerId;

        public BaseUtils()
            : base()
        {
        }

        /// <summary>
        /// Empty body; calling it forces the static constructor to have run, which initialises the
        /// logger and the rest of the static state.
        /// </summary>
        public static void EnsureInitialized()
        {
        }

        public static void error(object reason)
        {
            // The handler is called first and the logger second, so both see every error reported
            // here.
            if (errorHandler != null)
            {
                errorHandler.error(reason);
            }
            logger.error(reason);
        }

        /// <summary>
        /// Narrows each char to its low 8 bits without any character set, so the array length
        /// equals the string's char count; for example, a char with code 0x20AC becomes the byte
        /// 0xAC.
        /// </summary>
        public static byte[] getBytes(string @string)
        {
            var bytes = new byte[String.instancehelper_length(@string)];
            int i = 0;
            while (true)
            {
                if (i >= String.instancehelper_length(@string))
                {
                    break;
                }
                bytes[i] = (byte) String.instancehelper_charAt(@string, i);
                i++;
            }
            return bytes;
        }

        public static void info(object reason)
        {
            logger.info(reason);
        }

        public static void printStackTrace(System.Exception t)
        {
            // Exceptions carrying a negative error code are only logged as warnings and never
            // reach the error handler. All others, including exceptions without an error code, go
            // to the handler and are logged as errors.
            if (t is HasErrorCode && ((HasErrorCode) t).getErrorCode() < 0)
            {
                logger.warn(t);
            }
            else
            {
                if (errorHandler != null)
                {
                    errorHandler.error(t);
                }
                logger.error(t);
            }
        }

        public static void warning(object reason)
        {
            logger.warn(reason);
        }

        public static void debug(object reason)
        {
            logger.debug(reason);
        }

        public static bool isDebug()
        {
            return logger.isDebug();
        }

        public static bool isInfo()
        {
            return logger.isInfo();
        }

        /// <summary>
        /// Paranoid mode has no level of its own: it is on exactly when debug logging is on, and
        /// paranoid() writes through debug().
        /// </summary>
        public static bool isParanoid()
        {
            return logger.isDebug();
        }

        public static void paranoid(object reason)
        {
            debug(reason);
        }

        /// <summary>
        /// Depths 0 to 10 come from the cache; any other depth builds a new string. For example,
        /// depth 12 gives 24 spaces and a negative depth gives an empty string.
        /// </summary>
        public static string getIndent(int depth)
        {
            if (depth >= 0 && depth < indents.Length)
            {
                return indents[depth];
            }
            return CreateIndent(depth);
        }

        /// <summary>
        /// Sniffs the file type from the leading bytes and returns a FILE_ constant value. It
        /// returns 0 for null, empty or unrecognised input, 1 for a fixed eight-byte signature in a
        /// buffer of at least 512 bytes, 4 for a fixed two-byte signature, and 2 only for a text
        /// header followed by a specific first element.
        /// </summary>
        public static int checkSig(byte[] puffer)
        {
            if (puffer == null || puffer.Length == 0)
            {
                return 0;
            }
            // The eight-byte match also needs at least 512 bytes; a shorter buffer with the same
            // start falls through to the other checks.
            if (puffer.Length >= 512 && puffer[0] == 208 && puffer[1] == 207 && puffer[2] == 17 && puffer[3] == 224 &&
                puffer[4] == 161 && puffer[5] == 177 && puffer[6] == 26 && puffer[7] == 225)
            {
                return 1;
            }
            // More than two bytes are required, so a buffer of exactly two matching bytes is not
            // classified here.
            if (puffer.Length > 2 && puffer[0] == 80 && puffer[1] == 75)
            {
                return 4;
            }
            // Finds the first byte equal to 60; when there is none, the input is unrecognised.
            int lt = 0;
            while (lt < puffer.Length && puffer[lt] != 60)
            {
                lt++;
            }
            if (lt >= puffer.Length)
            {
                return 0;
            }
            // Requires more than 60 bytes beyond that marker and a five-byte header at it, with
            // the last three bytes compared case-insensitively by setting bit 32. For example, a
            // 100-byte buffer whose marker sits at index 50 fails because 100 is not above 110,
            // and the method returns 0.
            if (puffer.Length > lt + 60 && puffer[lt] == 60 && puffer[lt + 1] == 63 && (puffer[lt + 2] | 32) == 120 &&
                (puffer[lt + 3] | 32) == 109 && (puffer[lt + 4] | 32) == 108)
            {
                // Moves past the header; each pass then advances one byte, looking for the next
                // byte equal to 60.
                lt += 4;
                while (true)
                {
                    lt++;
                    if (lt < puffer.Length)
                    {
                        if (puffer[lt] != 60)
                        {
                            continue;
                        }
                        // Elements whose second byte is one of these four values are skipped while
                        // at least seven bytes remain from the marker, so only the first other
                        // element decides the result.
                        if (lt + 6 < puffer.Length &&
                            (puffer[lt + 1] == 38 || puffer[lt + 1] == 63 || puffer[lt + 1] == 37 || puffer[lt + 1] == 33))
                        {
                            continue;
                        }
                        // Too little data is left to hold the four-byte element name, so the input
                        // is rejected.
                        if (lt + 6 >= puffer.Length)
                        {
                            return 0;
                        }
                        // The first non-skipped element must begin with this exact four-byte
                        // sequence, compared case-sensitively; any other first element gives 0.
                        if (puffer[lt + 1] == 105 && puffer[lt + 2] == 110 && puffer[lt + 3] == 101 && puffer[lt + 4] == 116)
                        {
                            return 2;
                        }
                        return 0;
                    }
                    break;
                }
            }
            return 0;
        }

        /// <summary>
        /// Does nothing unless debug logging is on. Figures are whole megabytes by integer
        /// division, and used is total minus free: total 256 MB and free 100 MB log used=156 MB.
        /// </summary>
        public static void debugMemory(string debugPoint)
        {
            if (!isParanoid())
            {
                return;
            }
            Runtime runtime = Runtime.getRuntime();
            long totalMemory = runtime.totalMemory();
            long freeMemory = runtime.freeMemory();
            long maxMemory = runtime.maxMemory();
            long num = totalMemory / 1024 / 1024;
            long num2 = freeMemory / 1024 / 1024;
            long num3 = maxMemory / 1024 / 1024;
            long num4 = num - num2;
            paranoid(new StringBuilder().append("Memory at \"").
                append(debugPoint).
                append("\": max=").
                append(num3).
                append(" MB\ttotal=").
                append(num).
                append(" MB\tfree=").
                append(num2).
                append(" MB\tused=").
                append(num4).
                append(" MB").
                toString());
        }

        public static int getLogLevel()
        {
            return logger.getLogLevel();
        }

        public static PrintStream getLogStream()
        {
            return LogManager.getLogStream();
        }

        public static string getVersion()
        {
            return version;
        }

        public static bool isWarning()
        {
            return logger.isWarning();
        }

        public static void setLogLevel(int level)
        {
            logger.setLogLevel(level);
        }

        /// <summary>
        /// The viewer receives the stream too. If the viewer classes cannot be loaded, the
        /// NoClassDefFoundError is logged as a warning and the LogManager change still stands.
        /// </summary>
        public static void setLogStream(PrintStream stream)
        {
            LogManager.setLogStream(stream);
            try
            {
                ViewerUtils.setLogStream(stream);
            }
            catch (NoClassDefFoundError noClassDefFoundError)
            {
                warning(ReportExceptionFactory.createReportExceptionWithCause(
                    noClassDefFoundError,
                    ReportErrorCode.few,
                    new object[0]));
            }
        }

        public static void status(object s)
        {
            logger.status(s);
        }

        /// <summary>
        /// Replaces any earlier handler; passing null turns handler notification off.
        /// </summary>
        internal static void SetErrorHandler(IErrorHandler handler)
        {
            errorHandler = handler;
        }

        /// <summary>
        /// Logging counts as possible only while LogManager holds a non-null stream.
        /// </summary>
        public static bool canLog()
        {
            PrintStream logStream = LogManager.getLogStream();
            return ((logStream == null) ? false : true);
        }

        /// <summary>
        /// Always throws, so callers never continue past it. isShortMessage selects the brief text
        /// without a cause; otherwise the detailed text is used, with the cause attached, which may
        /// be null.
        /// </summary>
        private static void ThrowKeyError(string message, Exception exception, string shortMessage, bool isShortMessage)
        {
            if (isShortMessage)
            {
                throw new RuntimeException(shortMessage);
            }
            throw new RuntimeException(message, exception);
        }

        /// <summary>
        /// Two spaces per level, with negative input clamped to zero so it produces an empty
        /// string.
        /// </summary>
        private static string CreateIndent(int i)
        {
            int num = Math.max(0, i);
            var array = new char[num * 2];
            Arrays.fill(array, ' ');
            return new string(array);
        }

        /// <summary>
        /// Finds the signing key and its certificate in an already loaded key store and returns
        /// them together with the chain. An empty key password falls back to the store password,
        /// and an empty key name selects the first alias that yields a key. Failures are thrown as
        /// RuntimeException, short or detailed according to isShortMessage; validateKeyStore passes
        /// true.
        /// </summary>
        public static PrivateKeyEntry getSignatureData(KeyStore keystore, string keystorePassword,
            string keyNameInConfig, string keyPasswordInConfig, string keyStorePath,
            string keyStoreType, bool isShortMessage)
        {
            PrivateKey privateKey = null;
            java.security.cert.Certificate certificate = null;
            java.security.cert.Certificate[] certificateChain = null;
            string text = keyNameInConfig;
            string text2 = keyPasswordInConfig;
            // A null or empty key password means the store password is used to unlock the key as
            // well.
            if (text2 == null || String.instancehelper_length(text2) == 0)
            {
                text2 = keystorePassword;
            }

            try
            {
                char[] array = String.instancehelper_toCharArray(text2);
                if (text != null && String.instancehelper_length(text) != 0)
                {
                    privateKey = (PrivateKey) keystore.getKey(text, array);
                }
                else
                {
                    // Without a configured name, aliases are tried in the store's enumeration
                    // order until getKey returns a key. text ends up as the matching alias, or the
                    // last alias tried, and is reused for the certificate lookup.
                    Enumeration enumeration = keystore.aliases();
                    while (privateKey == null && enumeration.hasMoreElements())
                    {
                        text = (string) enumeration.nextElement();
                        privateKey = (PrivateKey) keystore.getKey(text, array);
                    }
                }
            }
            catch (UnrecoverableKeyException ex)
            {
                // A configured key password makes a wrong password the likely cause. Without one,
                // the store password was used and the generic read failure is reported.
                if (keyPasswordInConfig != null && String.instancehelper_length(keyPasswordInConfig) != 0)
                {
                    ThrowKeyError("Key error: key password may be wrong", ex, "Key password may be wrong", isShortMessage);
                }

                ThrowKeyError("Read key from " + keyStorePath + " failed:" + Throwable.instancehelper_getMessage(ex), ex,
                    "Read key failed: " + Throwable.instancehelper_getMessage(ex), isShortMessage);
            }
            catch (NoSuchAlgorithmException ex)
            {
                ThrowKeyError(
                    "Getting private key from " + keyStorePath +
                    " failed because the algorithm for this key is not available: " + Throwable.instancehelper_getMessage(ex),
                    ex, "Algorithm is not available: " + Throwable.instancehelper_getMessage(ex), isShortMessage);
            }
            catch (KeyStoreException ex)
            {
                ThrowKeyError(
                    "Cannot access keys in " + keyStorePath + ": " + Throwable.instancehelper_getMessage(ex),
                    ex,
                    "Cannot access key " + Throwable.instancehelper_getMessage(ex), isShortMessage);
            }
            catch (System.Exception ex)
            {
                // Any other failure ends here and ignores isShortMessage. For PKCS12 stores the
                // message is cut before the first char with code 58 unless that char is the last
                // one; for example, a message whose only such char sits at index 5 keeps its first
                // 5 chars.
                string text3 = Throwable.instancehelper_getLocalizedMessage(ex);
                if (String.instancehelper_equalsIgnoreCase(keyStoreType, "PKCS12"))
                {
                    int num2 = String.instancehelper_indexOf(text3, 58);
                    if (num2 != -1 && num2 < String.instancehelper_length(text3) - 1)
                    {
                        text3 = String.instancehelper_substring(text3, 0, num2);
                    }
                }
                throw new RuntimeException("Loading key error: " + text3, ex);
            }

            // The key is still null only when getKey returned null; the message depends on whether
            // a key name was configured.
            if (privateKey == null)
            {
                if (keyNameInConfig != null && String.instancehelper_length(keyNameInConfig) != 0)
                {
                    ThrowKeyError("Key error: key name may be wrong", null, "Key name may be wrong", isShortMessage);
                }
                else
                {
                    ThrowKeyError("Key error: No key has been found in key store", null, "No key has been found", isShortMessage);
                }
            }

            // Uses the alias the key was found under, so the certificate and chain belong to that
            // key.
            try
            {
                certificate = keystore.getCertificate(text);
                certificateChain = keystore.getCertificateChain(text);
            }
            catch (KeyStoreException ex)
            {
                ThrowKeyError(
                    "Reading of certificate from " + keyStorePath + " failed: " + Throwable.instancehelper_getMessage(ex),
                    ex,
                    "Reading of certificate failed: " + Throwable.instancehelper_getMessage(ex), isShortMessage);
            }

            if (certificate == null)
            {
                ThrowKeyError("Certificate from " + keyStorePath + " is null", null, "certificate is not defined", isShortMessage);
            }

            // A missing chain is not an error; the entry is built with a null chain.
            if (certificateChain == null && isDebug())
            {
                debug("Certificate chain not found");
            }

            return new PrivateKeyEntry(privateKey, certificate, certificateChain);
        }

        /// <summary>
        /// Reads the first four bytes and maps fixed patterns to a key-store type name: two bytes
        /// decide PKCS12, and four bytes each decide JKS and JCEKS. Any other pattern yields null.
        /// Every error is swallowed, including a missing or unreadable source, which also yields
        /// null.
        /// </summary>
        private static string DetectKeyStoreType(string str)
        {
            string text2 = null;
            try
            {
                InputStream inputStream = IOFunctions.getURLFromString(str).openStream();
                try
                {
                    byte[] array = new byte[4];
                    // One read may fill fewer than four bytes; unread positions stay zero.
                    inputStream.read(array);
                    if (array[0] == 48 && array[1] == 130)
                    {
                        text2 = "PKCS12";
                    }
                    else
                    {
                        if (array[0] == 254 && array[1] == 237 && array[2] == 254 && array[3] == 237)
                        {
                            text2 = "JKS";
                        }
                        else
                        {
                            if (array[0] == 206 && array[1] == 206 && array[2] == 206 && array[3] == 206)
                            {
                                text2 = "JCEKS";
                            }
                        }
                    }
                }
                finally
                {
                    if (inputStream != null)
                    {
                        inputStream.close();
                    }
                }
            }
            catch (System.Exception)
            {
            }
            return text2;
        }

        public static bool isError()
        {
            return logger.isError();
        }

        public static void fatal(object reason)
        {
            logger.fatal(reason);
        }

        public static byte[] getBytesUTF8(string @string)
        {
            return ViewerHelpers.getBytesUTF8(@string);
        }

        public static string getStringUTF8(byte[] bytes)
        {
            // Null input yields null; the offset overload below has no such check.
            if (bytes == null)
            {
                return null;
            }
            return String.newhelper(bytes, StandardCharsets.UTF_8);
        }

        public static string getStringUTF8(byte[] bytes, int offset, int length)
        {
            return String.newhelper(bytes, offset, length, StandardCharsets.UTF_8);
        }

        /// <summary>
        /// Turns a separator-delimited string into typed values. Splitting on double quotes makes
        /// the odd-indexed parts the quoted text, which is kept whole. Even-indexed parts are
        /// trimmed and split on separator, which String.split treats as a regular expression. Each
        /// trimmed token becomes the first that parses of Integer, Double, Boolean, strict date or
        /// plain string. Example: 1, "a,b" with separator , gives [1, a,b]. Null input returns an
        /// empty list.
        /// </summary>
        public static List getParams(string values, string separator)
        {
            List result = new ArrayList();
            if (values == null)
            {
                return result;
            }
            ArrayList tokens = new ArrayList();
            // Limit -1 keeps empty parts, so two adjacent quotes still produce an odd-indexed
            // empty part that becomes an empty string value.
            string[] parts = String.instancehelper_split(values, "\"", -1);
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                if (i % 2 == 0)
                {
                    int end = String.instancehelper_length(part);
                    int start = 0;
                    char[] chars = String.instancehelper_toCharArray(part);
                    // Removes chars with codes up to that of ',' from both ends, which strips
                    // spaces, control chars and the commas left beside a quoted part.
                    while (start < end && chars[start] <= ',')
                    {
                        start++;
                    }
                    while (start < end && chars[end - 1] <= ',')
                    {
                        end--;
                    }
                    string trimmed = (start > 0 || end < String.instancehelper_length(part))
                        ? String.instancehelper_substring(part, start, end)
                        : part;
                    if (!String.instancehelper_isEmpty(trimmed))
                    {
                        // Java split drops trailing empty strings but keeps inner ones, so 1,,2
                        // yields an empty token that ends up as an empty string value.
                        tokens.addAll(Arrays.asList(String.instancehelper_split(trimmed, separator)));
                    }
                }
                else
                {
                    tokens.add(part);
                }
            }

            Iterator iterator = tokens.iterator();
            while (iterator.hasNext())
            {
                string token = (string) iterator.next();
                string value = String.instancehelper_trim(token);
                try
                {
                    // Order matters: integers win over doubles, so 3 becomes an Integer, while
                    // 3000000000 overflows int and becomes the Double 3.0E9.
                    result.add(Integer.valueOf(Integer.parseInt(value)));
                    continue;
                }
                catch (NumberFormatException)
                {
                }
                try
                {
                    result.add(Double.valueOf(Double.parseDouble(value)));
                    continue;
                }
                catch (NumberFormatException)
                {
                }
                if (String.instancehelper_equalsIgnoreCase(value, "true"))
                {
                    result.add(Boolean.TRUE);
                }
                else if (String.instancehelper_equalsIgnoreCase(value, "false"))
                {
                    result.add(Boolean.FALSE);
                }
                else if (String.instancehelper_startsWith(value, "\"") && String.instancehelper_endsWith(value, "\"") &&
                         String.instancehelper_length(value) > 1)
                {
                    result.add(String.instancehelper_substring(value, 1, String.instancehelper_length(value) - 1));
                }
                else
                {
                    try
                    {
                        // Strict parsing rejects out-of-range fields; any parse failure falls
                        // through to storing the trimmed text as a string.
                        SimpleDateFormat format = new SimpleDateFormat("yyyy-MM-dd HH:mm:ss z");
                        format.setLenient(false);
                        java.util.Date date = format.parse(value);
                        if (date != null)
                        {
                            result.add(date);
                            continue;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    result.add(value);
                }
            }
            return result;
        }

        /// <summary>
        /// Reads up to 512 bytes, looping because one read may return fewer. At end of stream the
        /// rest stays zero, so the buffer passed on is always 512 bytes long and meets the length
        /// test of the eight-byte check. The stream is left open for the caller.
        /// </summary>
        public static int checkSig(InputStream @in)
        {
            var array = new byte[512];
            int num = 0;
            while (true)
            {
                if (num >= 512)
                {
                    break;
                }
                int num2 = @in.read(array, num, 512 - num);
                if (num2 < 0)
                {
                    break;
                }
                num += num2;
            }
            return checkSig(array);
        }

        internal static Logger GetLogger()
        {
            return logger;
        }

        /// <summary>
        /// Runs before any static member is used. The log-level config value is created only after
        /// the logger it consults is in place.
        /// </summary>
        static BaseUtils()
        {
            string text;
            try
            {
                // A failure reading the property is treated the same as having no override.
                text = java.lang.System.getProperty("test.versionOverride");
            }
            catch (System.Exception)
            {
                text = null;
            }

            // Without an override, the version reads 19.2.832 followed by the viewer's suffix.
            if (text == null)
            {
                var sb = new StringBuffer();
                sb.append(19);
                sb.append(".");
                sb.append(2);
                sb.append(".");
                sb.append("832");
                sb.append(SwingReportViewer.getVersionSuffix());
                text = sb.toString();
            }

            version = text;
            logger = new ReportLogger("Reporting");
            logger = LogManager.getLogger("Reporting");
            ConfigurationManager.getInstance().addConfigurationMigrator(new LogLevelMigrator());
            DriverManager.getDrivers(GetCallerId());
            LogLevelConfigValue.EnsureLoaded();
            logLevelConfig = new LogLevelConfigValue(ConfigKey.LOG_LEVELS);
            // Precomputed indents for depths 0 to 10, served by getIndent.
            indents = new string[11]
            {
                CreateIndent(0),
                CreateIndent(1),
                CreateIndent(2),
                CreateIndent(3),
                CreateIndent(4),
                CreateIndent(5),
                CreateIndent(6),
                CreateIndent(7),
                CreateIndent(8),
                CreateIndent(9),
                CreateIndent(10)
            };
            UtilsClassLiteral = ClassLiteral<BaseUtils>.Value;
        }

        /// <summary>
        /// Checks key-store settings and returns null when they are usable, otherwise one message.
        /// A blank type, path or password is reported, in that order, before any I/O. The store is
        /// then created and loaded, and only if both steps succeed is getSignatureData run with
        /// short messages, so key and certificate problems come back as text too.
        /// </summary>
        public static string validateKeyStore(string keyStoreType, string keyStorePathOrUrl, string keyStorePassword,
            string keyNameSetInConfig, string keyPasswordSetInConfig)
        {
            string text = null;
            KeyStore keyStore = null;
            if (keyStoreType == null ||
                String.instancehelper_length(String.instancehelper_trim(keyStoreType)) == 0)
            {
                text = "key store type not defined";
            }
            else
            {
                if (keyStorePathOrUrl == null ||
                    String.instancehelper_length(String.instancehelper_trim(keyStorePathOrUrl)) == 0)
                {
                    text = "key store path not defined";
                }
                else
                {
                    if (keyStorePassword == null ||
                        String.instancehelper_length(String.instancehelper_trim(keyStorePassword)) == 0)
                    {
                        text = "key store password not defined";
                    }
                    else
                    {
                        char[] array = String.instancehelper_toCharArray(keyStorePassword);
                        // An unsupported type leaves keyStore null with its message in text, which
                        // skips both the load and the key check.
                        try
                        {
                            keyStore = KeyStore.getInstance(keyStoreType);
                        }
                        catch (KeyStoreException ex)
                        {
                            text = Throwable.instancehelper_getMessage(ex);
                        }

                        if (keyStore != null)
                        {
                            try
                            {
                                InputStream inputStream = IOFunctions.getURLFromString(keyStorePathOrUrl).openStream();
                                // The stream is closed in every case. If loading failed, an error
                                // while closing is attached as suppressed to the load error, so
                                // the load error is the one that propagates.
                                System.Exception val = null;
                                try
                                {
                                    keyStore.load(inputStream, array);
                                }
                                catch (System.Exception ex2)
                                {
                                    val = ex2;
                                    throw;
                                }
                                finally
                                {
                                    if (inputStream != null)
                                    {
                                        if (val != null)
                                        {
                                            try
                                            {
                                                inputStream.close();
                                            }
                                            catch (System.Exception ex3)
                                            {
                                                Throwable.instancehelper_addSuppressed(val, ex3);
                                            }
                                        }
                                        else
                                        {
                                            inputStream.close();
                                        }
                                    }
                                }
                            }
                            catch (FileNotFoundException)
                            {
                                text = "file " + keyStorePathOrUrl + " not found";
                            }
                            catch (IOException ex8)
                            {
                                // A null message is replaced by the exception's simple class name.
                                // Messages containing the word password are passed through
                                // unchanged; others trigger sniffing of the file's real type.
                                string text2 = Throwable.instancehelper_getMessage(ex8);
                                if (text2 == null)
                                {
                                    text2 = Object.instancehelper_getClass(ex8).getSimpleName();
                                }

                                if (String.instancehelper_indexOf(text2, "password") == -1)
                                {
                                    string text3 = DetectKeyStoreType(keyStorePathOrUrl);
                                    if (text3 != null)
                                    {
                                        // A detected type that differs from the configured one
                                        // yields advice naming the detected type.
                                        if (!String.instancehelper_equalsIgnoreCase(text3, keyStoreType))
                                        {
                                            text = "Incorrect keystore format. Please try to take " + text3 +
                                                   " format";
                                        }
                                        else
                                        {
                                            // The types match: a PKCS12 message is cut before the
                                            // first char with code 58 unless that char is last,
                                            // then prefixed.
                                            if (String.instancehelper_equalsIgnoreCase(keyStoreType, "PKCS12"))
                                            {
                                                int num = String.instancehelper_indexOf(text2, 58);
                                                if (num != -1 && num < String.instancehelper_length(text2) - 1)
                                                {
                                                    text2 = String.instancehelper_substring(text2, 0, num);
                                                }

                                                text = "Keystore was tampered with, or password was incorrect: " +
                                                       text2;
                                            }
                                            else
                                            {
                                                text = text2;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        text = "Unknown format of key store";
                                    }
                                }
                                else
                                {
                                    text = text2;
                                }
                            }
                            catch (NoSuchAlgorithmException ex9)
                            {
                                text = Throwable.instancehelper_getMessage(ex9);
                            }
                            catch (java.security.cert.CertificateException ex10)
                            {
                                text = Throwable.instancehelper_getMessage(ex10);
                            }
                        }
                    }
                }
            }

            // Key extraction runs only after a clean load. Its RuntimeException messages are the
            // short texts because isShortMessage is true.
            if (keyStore != null && text == null)
            {
                try
                {
                    getSignatureData(keyStore, keyStorePassword, keyNameSetInConfig, keyPasswordSetInConfig,
                        keyStorePathOrUrl, keyStoreType, true);
                }
                catch (RuntimeException ex11)
                {
                    text = Throwable.instancehelper_getMessage(ex11);
                }
                catch (System.Exception ex12)
                {
                    // Any other exception is reported as a key password problem, with the PKCS12
                    // message trimmed the same way as above.
                    string text4 = Throwable.instancehelper_getLocalizedMessage(ex12);
                    if (String.instancehelper_equalsIgnoreCase(keyStoreType, "PKCS12"))
                    {
                        int num2 = String.instancehelper_indexOf(text4, 58);
                        if (num2 != -1 && num2 < String.instancehelper_length(text4) - 1)
                        {
                            text4 = String.instancehelper_substring(text4, 0, num2);
                        }
                    }
                    text = "incorrect key password: " + text4;
                }
            }

            return text;
        }

        /// <summary>
        /// Creates the default caller identity on first use and returns the same instance after
        /// that.
        /// </summary>
        internal static CallerID GetCallerId()
        {
            if (callerId == null)
                callerId = new DefaultCallerId();
            return callerId;
        }

        public static Class UTILS_CLASS
        {
            get { return UtilsClassLiteral; }
        }

        /// <summary>
        /// Logger that prints exceptions as stack traces and writes other messages to standard
        /// output only when the level's value is at most 1.
        /// </summary>
        internal sealed class ReportLogger : StaticLogger
        {
            internal ReportLogger(string str) : base(str)
            {
            }

            protected internal override void log(LogLevel level, object message)
            {
                if (message is System.Exception)
                {
                    System.Exception ex = (System.Exception) message;
                    // Exceptions ignore the level and always print their stack trace.
                    Throwable.instancehelper_printStackTrace(ex);
                }
                else
                {
                    if (level.getValue() <= 1)
                    {
                        java.lang.System.@out.println(message);
                    }
                }
            }
        }

        internal sealed class LogLevelConfigValue : ConfigValue
        {
            public static void EnsureLoaded()
            {
            }

            internal LogLevelConfigValue(ConfigKey ck) : base(ck)
            {
            }

            /// <summary>
            /// After the value is stored, the viewer's debug mode follows the shared logger: on at
            /// log level 4 or higher, off below it.
            /// </summary>
            protected internal override void setValue(string strValue)
            {
                base.setValue(strValue);
                ViewerUtils.setDebug(BaseUtils.GetLogger().getLogLevel() >= 4);
            }
        }

        private sealed class DefaultCallerId : CallerID
        {
            internal DefaultCallerId() : base()
            {
            }
        }

        /// <summary>
        /// Receives every object passed to error, plus each exception that printStackTrace does not
        /// downgrade to a warning.
        /// </summary>
        internal interface IErrorHandler
        {
            void error(object obj);
        }
    }
}
