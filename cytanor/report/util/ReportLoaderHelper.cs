/*
 * Converts parts of a parsed report into settings. It turns a connection string into a data source
 * configuration, reads type codes, positions and sizes from XML element attributes, maps numeric
 * codes onto a smaller set, and finds and checks report files by URL. ApplyConnectionString picks
 * one of three branches: a JDBC branch, and two file-database branches that both go through
 * CreateAccessConfiguration. A branch that builds a configuration first looks for one already
 * registered under the same name and reuses it. The attribute readers share AttributeName for
 * their keys, and ApplySectionSize uses XmlTagSwitchMap to pick out the Section tag.
 */
using System;
using cytanor.lib.util;
using cytanor.permissions;
using cytanor.report;
using cytanor.report.config.datasource;
using cytanor.report.parser;
using cytanor.report.util;
using cytanor.shared.utils;
using IKVM.Runtime;
using java.lang;
using java.net;
using Version = cytanor.shared.utils.Version;

namespace cytanor.report.util
{
    /// <summary>
    /// A static-only helper. Its methods keep no state between calls beyond the nested lookup
    /// tables, which are filled once when first used.
    /// </summary>
    public sealed class ReportLoaderHelper : java.lang.Object
    {
        /// <summary>
        /// Parses connectionString into key/value properties and, depending on which keys are
        /// present, attaches a configuration to datasource. url is the base that relative database
        /// file paths are resolved against. If no branch matches, datasource is left as it was.
        /// </summary>
        public static void ApplyConnectionString(string connectionString, cytanor.report.Datasource datasource, java.net.URL url)
        {
            var properties = new java.util.Properties();
            // Splits on a run of exactly two semicolons that is not followed by a third.
            // "A=1;;B=2" gives "A=1" and "B=2", while "A=x;;;B=2" gives "A=x;" and "B=2", so a
            // value keeps one semicolon of a longer run.
            var parts = java.lang.String.instancehelper_split(connectionString, "(;){2}(?!;)");
            foreach (var part in parts)
            {
                // Splits at the first '=', so a value may itself contain '='. Parts with no '=' or
                // with an empty key are dropped, and a repeated key overwrites the earlier value.
                var separator = part.IndexOf('=');
                if (separator > 0)
                    properties.put(part.Substring(0, separator), part.Substring(separator + 1));
            }

            var useJdbc = properties.getProperty("Use JDBC");
            // JDBC is used when the flag is "-1" or "true" in any letter case; any other value, or
            // a missing key, falls through to the file-database checks.
            if ("-1" == useJdbc || string.Equals("True", useJdbc, StringComparison.OrdinalIgnoreCase))
            {
                var connectionUrl = properties.getProperty("Connection URL");
                var name = properties.getProperty("JNDI Datasource Name");
                // Without a JNDI name, the name is the URL minus its first five characters, so
                // "jdbc:mydb" becomes "mydb"; a URL of five characters or fewer is used whole.
                if (name == null || name.Length == 0)
                    name = ((connectionUrl.Length > 5) ? connectionUrl.Substring(5) : connectionUrl);
                DataSourceConfiguration dataSourceConfiguration;
                if (!DataSourceConfigurationManager.exists(name))
                {
                    dataSourceConfiguration = new DataSourceConfiguration(name);
                    dataSourceConfiguration.setUrl(connectionUrl);
                    dataSourceConfiguration.setDriverClassname(properties.getProperty("Database Class Name"));
                    dataSourceConfiguration.setUser(properties.getProperty("User ID"));
                    var password = properties.getProperty("Password");
                    dataSourceConfiguration.setPassword(password);
                    // The password is marked to be saved only when it is non-empty.
                    dataSourceConfiguration.setSavePassword(password != null && password.Length > 0);
                    var catalog = properties.getProperty("Database");
                    if (catalog != null && catalog.Length > 0)
                        dataSourceConfiguration.setCatalog(catalog);
                }
                else
                {
                    // An existing configuration of that name is returned as it stands, and none of
                    // the connection-string fields are applied to it.
                    dataSourceConfiguration = DataSourceConfigurationManager.getDataSourceConfiguration(name, 3);
                }

                datasource.setDataSourceConfiguration(dataSourceConfiguration);
            }
            else if (string.Equals("pdbdao.dll", properties.getProperty("PreQEServerType"), StringComparison.OrdinalIgnoreCase))
            {
                // The server name here is the database file path, which CreateAccessConfiguration
                // uses both as the configuration name and as the file location.
                var serverName = properties.getProperty("PreQEServerName");
                var dataSourceConfiguration = CreateAccessConfiguration(properties, url, serverName);
                datasource.setDataSourceConfiguration(dataSourceConfiguration);
            }
            else
            {
                // This branch only acts when the data source already carries the configuration
                // name "dao.dll" (any case) and the string has a "Database Name"; otherwise
                // nothing is set.
                var dataSourceConfigurationName = datasource.getDataSourceConfigurationName();
                var databaseName = properties.getProperty("Database Name");
                if (string.Equals("dao.dll", dataSourceConfigurationName, StringComparison.OrdinalIgnoreCase) && databaseName != null)
                {
                    var dataSourceConfiguration = CreateAccessConfiguration(properties, url, databaseName);
                    datasource.setDataSourceConfiguration(dataSourceConfiguration);
                }
            }
        }

        /// <summary>
        /// Returns the symbol for the "type" attribute, or -1 when the attribute is missing or when
        /// XmlHelper.GetSymbol throws a Java exception.
        /// </summary>
        public static int ReadType(org.xml.sax.Attributes attributes)
        {
            var result = -1;
            try
            {
                var value = attributes.getValue("type");
                if (value != null)
                {
                    result = XmlHelper.GetSymbol(value);
                }
            }
            catch (System.Exception exception)
            {
                // Exceptions that map to java.lang.Exception are swallowed, so the -1 default is
                // returned; any other exception is rethrown.
                if (ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None) == null)
                    throw;
            }

            return result;
        }

        /// <summary>
        /// Maps a group and variant pair to a fixed code by table. Groups 1 to 3 accept only
        /// variants 0 and 1, and group 1 with variant 0 gives 26. Group 4 gives 34 whatever the
        /// variant. Any other pair gives 0.
        /// </summary>
        public static int ResolveRowCode(int group, int variant)
        {
            switch (group)
            {
                case 1:
                    if (variant == 0) return 26;
                    if (variant == 1) return 25;
                    // Reached for an unlisted variant in groups 1 to 3, which leads to the final
                    // return of 0.
                    break;

                case 2:
                    if (variant == 0) return 29;
                    if (variant == 1) return 28;
                    break;

                case 3:
                    if (variant == 0) return 32;
                    if (variant == 1) return 31;
                    break;

                case 4:
                    return 34;

                default:
                    return 0;
            }

            return 0;
        }

        /// <summary>
        /// Keeps -1 as is, raises every other value below 6 to 6 (0 and -5 both give 6), folds 12
        /// and 13 into 11, and passes all other codes through.
        /// </summary>
        public static int NormalizeCode(int code)
        {
            if (code == -1)
                return -1;
            if (code < 6)
                return 6;
            if (code == 13 || code == 12)
                return 11;
            return code;
        }

        /// <summary>
        /// Copies x, y, width and height onto component. Line elements also get their second end
        /// point when those attributes are present.
        /// </summary>
        public static void ApplyElementBounds(ReportComponent component, org.xml.sax.Attributes attributes)
        {
            var bounds = ReadBounds(attributes);
            component.setX(bounds[0]);
            component.setY(bounds[1]);
            component.setWidth(bounds[2]);
            component.setHeight(bounds[3]);
            if (component is AbstractLineElement)
            {
                // If x2 fails to parse, y2 is never read, and both keep whatever values the
                // component already had.
                try
                {
                    var x2 = attributes.getValue(AttributeName.X2Position.name());
                    if (x2 != null)
                    {
                        (component as AbstractLineElement).setX2(Integer.parseInt(x2));
                    }

                    var y2 = attributes.getValue(AttributeName.Y2Position.name());
                    if (y2 != null)
                    {
                        (component as AbstractLineElement).setY2(Integer.parseInt(y2));
                    }
                }
                catch (System.Exception exception)
                {
                    if (ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None) == null)
                        throw;
                }
            }
        }

        /// <summary>
        /// Returns {x, y, width, height}, with 0 for any missing attribute. Parsing runs in that
        /// order and stops at the first bad number. For example, x="5" and y="abc" gives {5, 0, 0,
        /// 0}, since width and height are never read.
        /// </summary>
        public static int[] ReadBounds(org.xml.sax.Attributes attributes)
        {
            var bounds = new int[4];
            try
            {
                var x = attributes.getValue(AttributeName.XPosition.name());
                if (x != null)
                {
                    bounds[0] = Integer.parseInt(x);
                }

                var y = attributes.getValue(AttributeName.YPosition.name());
                if (y != null)
                {
                    bounds[1] = Integer.parseInt(y);
                }

                var width = attributes.getValue(AttributeName.Width.name());
                if (width != null)
                {
                    bounds[2] = Integer.parseInt(width);
                }

                var height = attributes.getValue(AttributeName.Height.name());
                if (height != null)
                {
                    bounds[3] = Integer.parseInt(height);
                }
            }
            catch (System.Exception exception)
            {
                if (ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None) == null)
                    throw;
            }

            return bounds;
        }

        /// <summary>
        /// Reads width and height, each defaulting to 0 if missing, before it checks the tag. A
        /// parse failure on width leaves both at 0. For a Section tag the parser must be a Section,
        /// because both values are set through that cast.
        /// </summary>
        public static void ApplySectionSize(NodeParser parser, XMLTag tag, org.xml.sax.Attributes attributes)
        {
            var width = 0;
            var height = 0;
            try
            {
                var widthValue = attributes.getValue(AttributeName.Width.name());
                if (widthValue != null)
                {
                    width = Integer.parseInt(widthValue);
                }

                var heightValue = attributes.getValue(AttributeName.Height.name());
                if (heightValue != null)
                {
                    height = Integer.parseInt(heightValue);
                }
            }
            catch (System.Exception exception)
            {
                if (ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None) == null)
                    throw;
            }

            // XmlTagOrdinals holds 1 only at Section's ordinal, so every other tag returns without
            // changing anything.
            if (XmlTagSwitchMap.XmlTagOrdinals[tag.ordinal()] != 1)
                return;
            (parser as Section).setWidth(width);
            (parser as Section).setHeight(height);
        }

        /// <summary>
        /// Works in place and leaves non-negative entries as they are, so {-3, 5} becomes {0, 5}.
        /// </summary>
        public static void ClampNegativesToZero(int[] values)
        {
            for (var i = 0; i < values.Length; i++)
            {
                if (values[i] < 0)
                    values[i] = 0;
            }
        }

        /// <summary>
        /// Returns the configuration registered under path if there is one. Otherwise it builds an
        /// ODBC configuration named path whose URL template has a {file} placeholder, filled by the
        /// "file" property below.
        /// </summary>
        private static DataSourceConfiguration CreateAccessConfiguration(java.util.Properties properties, java.net.URL url, string path)
        {
            DataSourceConfiguration dataSourceConfiguration;
            if (!DataSourceConfigurationManager.exists(path))
            {
                dataSourceConfiguration = new DataSourceConfiguration(path);
                dataSourceConfiguration.setUrl("jdbc:odbc:Driver={Microsoft Access Driver (*.mdb)};DBQ={file};");
                string file;
                try
                {
                    // A path without ':' is treated as relative and resolved against url. With url
                    // "file:/reports/a.rpt" and path "data/x.mdb", the file becomes
                    // "/reports/data/x.mdb" as the local path separator gives it. A path
                    // containing ':', such as a drive-letter path, is used unchanged.
                    if (path.IndexOf(':') < 0)
                    {
                        var filePath = new URL(url, path).toURI().getSchemeSpecificPart();
                        file = new java.io.File(filePath).toString();
                    }
                    else
                    {
                        file = path;
                    }
                }
                catch (System.Exception)
                {
                    // Any failure in resolving falls back to the raw path rather than aborting the
                    // configuration.
                    file = path;
                }

                dataSourceConfiguration.addProperty("file", file);
                dataSourceConfiguration.setDriverClassname("sun.jdbc.odbc.JdbcOdbcDriver");
                dataSourceConfiguration.setUser(properties.getProperty("UserId"));
                // The password is never saved for these configurations, and none is read from the
                // properties.
                dataSourceConfiguration.setSavePassword(false);
            }
            else
            {
                dataSourceConfiguration = DataSourceConfigurationManager.getDataSourceConfiguration(path, 3);
            }

            return dataSourceConfiguration;
        }

        /// <summary>
        /// Builds a URL for path, optionally relative to baseUrl, and returns it only if the target
        /// can be opened and carries a report signature; otherwise it returns null. An empty or
        /// null path gives null at once.
        /// </summary>
        public static URL CreateUrl(string baseUrl, string path)
        {
            if (path == null || path.Length == 0)
                return null;
            java.net.URL url;
            try
            {
                // With a base, the path is encoded before being resolved against baseUrl. Without
                // a base, path must itself be a complete URL.
                url = ((baseUrl != null) ? new java.net.URL(new java.net.URL(baseUrl), EncodingFunctions.encodeFileUrlPath(path)) : new java.net.URL(path));
            }
            catch (MalformedURLException exception)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug("Could not create URL from '" + baseUrl + "' and '" + path + "' : " + exception);
                }

                // A second try joins the strings directly, so base "file:/r/" and path "a.rpt"
                // become "file:/r/a.rpt" without resolution or encoding.
                if (baseUrl == null)
                    return null;
                try
                {
                    url = new java.net.URL(baseUrl + path);
                }
                catch (MalformedURLException retryException)
                {
                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug("Could not create URL from '" + baseUrl + path + "' : " + retryException);
                    }

                    return null;
                }
            }

            java.io.InputStream inputStream;
            try
            {
                // HTTP connections get 3000 ms connect and read timeouts so an unreachable server
                // cannot stall loading; other protocols keep their defaults.
                var connection = url.openConnection();
                if (connection is HttpURLConnection)
                {
                    (connection as HttpURLConnection).setConnectTimeout(3000);
                    (connection as HttpURLConnection).setReadTimeout(3000);
                }

                inputStream = connection.getInputStream();
                var signature = BaseUtils.checkSig(inputStream);
                // The stream is only used to read the signature and is closed straight away; it
                // being non-null afterwards only marks success.
                inputStream.close();
                // A signature of 0 means the content was read but is not a report, so null is
                // returned with a warning.
                if (signature == 0)
                {
                    BaseUtils.warning("Open okay but this is not a report file: " + url);
                    inputStream = null;
                }
            }
            catch (AccessDeniedException)
            {
                // When access is denied, the URL is returned without any signature check.
                return url;
            }
            catch (System.Exception)
            {
                // Any other failure to open or read gives null; the message is logged only in
                // debug mode.
                inputStream = null;
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug("Could not open: " + url);
                }
            }

            return (inputStream != null) ? url : null;
        }

        /// <summary>
        /// Reads the whole resource and returns its signature code, where 0, as CreateUrl treats
        /// it, means not a report.
        /// </summary>
        public static int IsReportFile(URL url)
        {
            return BaseUtils.checkSig(IOFunctions.getFileBuffer(url));
        }

        /// <summary>
        /// Returns true if some version folder under %WINDIR%\Microsoft.NET\Framework has major
        /// version 2 or 3. Any exception, such as a folder name that does not parse as a version,
        /// ends the search with false.
        /// </summary>
        public static bool IsNetFrameworkInstalled()
        {
            try
            {
                var path = java.lang.System.getenv("WINDIR") + "\\Microsoft.NET\\Framework";
                var frameworkDir = new java.io.File(path);
                if (frameworkDir.exists() && frameworkDir.isDirectory())
                {
                    var folders = frameworkDir.listFiles(new VersionFolderFilter());
                    var supportedMajors = java.util.Arrays.asList(new object[] { Integer.valueOf(2), Integer.valueOf(3) });
                    var count = folders.Length;
                    for (var i = 0; i < count; i++)
                    {
                        var folder = folders[i];
                        var name = folder.getName();
                        // Drops the leading "v", so "v2.0.50727" parses to major 2 and counts as
                        // supported.
                        var version = new Version(name.Substring(1));
                        if (supportedMajors.contains(Integer.valueOf(version.getMajor())))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (System.Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Passes names that begin with a lowercase "v" and contain a dot, such as "v4.0.30319".
        /// The isDirectory test is made on dir, the folder being listed.
        /// </summary>
        internal sealed class VersionFolderFilter : java.lang.Object, java.io.FilenameFilter
        {
            internal VersionFolderFilter()
            {
            }

            public bool accept(java.io.File dir, string name)
            {
                return name.StartsWith("v", StringComparison.Ordinal) && dir.isDirectory() && name.Contains(".");
            }
        }

        /// <summary>
        /// A Java-style enum of the attribute keys for element position and size. name() gives the
        /// key looked up in the XML, for example "x_position".
        /// </summary>
        public sealed class AttributeName : java.lang.Enum
        {
            internal static AttributeName XPosition;

            internal static AttributeName YPosition;

            internal static AttributeName Width;

            internal static AttributeName Height;

            internal static AttributeName X2Position;

            internal static AttributeName Y2Position;

            private static AttributeName[] AllValues;

            public static void InitializeEnum()
            {
            }

            private AttributeName(string name, int ordinal)
                : base(name, ordinal)
            {
            }

            /// <summary>
            /// Returns a copy, so callers cannot reorder or replace the shared array.
            /// </summary>
            public static AttributeName[] values()
            {
                return (AttributeName[])AllValues.Clone();
            }

            public static AttributeName valueOf(string name)
            {
                // Looks up by the Java enum name, so valueOf("width") returns Width; an unknown
                // name is handled by java.lang.Enum.valueOf.
                return (AttributeName)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<AttributeName>.Value, name);
            }

            static AttributeName()
            {
                // The ordinals 0 to 5 must match the order in AllValues and in __Enum below.
                XPosition = new AttributeName("x_position", 0);
                YPosition = new AttributeName("y_position", 1);
                Width = new AttributeName("width", 2);
                Height = new AttributeName("height", 3);
                X2Position = new AttributeName("x2_position", 4);
                Y2Position = new AttributeName("y2_position", 5);
                AllValues = new AttributeName[]
                {
                    XPosition,
                    YPosition,
                    Width,
                    Height,
                    X2Position,
                    Y2Position
                };
            }

            public static AttributeName XPositionValue
            {
                get
                {
                    return XPosition;
                }
            }

            public static AttributeName YPositionValue
            {
                get
                {
                    return YPosition;
                }
            }

            public static AttributeName WidthValue
            {
                get
                {
                    return Width;
                }
            }

            public static AttributeName HeightValue
            {
                get
                {
                    return Height;
                }
            }

            public static AttributeName X2PositionValue
            {
                get
                {
                    return X2Position;
                }
            }

            public static AttributeName Y2PositionValue
            {
                get
                {
                    return Y2Position;
                }
            }

            /// <summary>
            /// Members are in ordinal order, so (int)__Enum.WidthIndex equals Width.ordinal(),
            /// which is 2.
            /// </summary>
            public enum __Enum
            {
                XPositionIndex,

                YPositionIndex,

                WidthIndex,

                HeightIndex,

                X2PositionIndex,

                Y2PositionIndex
            }
        }

        /// <summary>
        /// Maps each XMLTag ordinal to a small case number, so that ApplySectionSize can test for
        /// Section with an array lookup.
        /// </summary>
        internal class XmlTagSwitchMap : java.lang.Object
        {
            /// <summary>
            /// Indexed by XMLTag ordinal. An entry is 1 for Section and 0 for every other tag.
            /// </summary>
            internal static int[] XmlTagOrdinals;

            public static void InitializeOrdinals()
            {
            }

            /// <summary>
            /// The array is sized to every XMLTag, so all tags except Section map to 0. If Section is
            /// absent at run time, the error is swallowed and every entry stays 0, which means no
            /// section size is ever applied.
            /// </summary>
            static XmlTagSwitchMap()
            {
                XmlTagOrdinals = new int[XMLTag.values().Length];
                try
                {
                    XmlTagOrdinals[XMLTag.Section.ordinal()] = 1;
                }
                catch (System.Exception exception)
                {
                    if (ByteCodeHelper.MapException<java.lang.NoSuchFieldError>(exception, ByteCodeHelper.MapFlags.None) == null)
                        throw;
                }
            }
        }
    }
}
