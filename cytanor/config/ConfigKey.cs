/*
 * Defines named configuration settings and turns their stored text into typed values. The static
 * constructor builds each setting once from a name, a text default and a value type, and each such
 * construction adds the instance to a shared map keyed by name under a lock, so a repeated name
 * stops type initialization. At read time getCurrent fetches text from the current configuration,
 * passing the default along, and convert tries the type's static valueOf(String), then a String
 * constructor, then JSON parsing. Each of these three steps retries with the default after logging
 * rejected text. setDefault replaces a default in place and, once a configuration is loaded,
 * raises a modification event for that one name.
 */
using System;
using System.Text;
using System.Threading;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
namespace cytanor.config
{
    /// <summary>
    /// Each instance is one named setting with a text default and a value type. Instances created
    /// with the three-argument constructor are kept in a static registry keyed by name, and names
    /// must be unique.
    /// </summary>
    [Implements(new string[] {"java.io.Serializable"})]
    [SourceFile("SourceFile")]
    [Serializable]
    public class ConfigKey : global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
    {
        
        // Maps each name to the one instance built with the three-argument constructor. It is a
        // plain HashMap, so valueOf and register both lock on the map object itself before
        // touching it, and they are the only members here that read or write it. Because it is
        // assigned first in the static constructor, it exists before any key is created.
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Ljava/util/HashMap<Ljava/lang/String;Lcom/solrivik/config/ConfigKey;>;")]
        private static global::java.util.HashMap registry;
        
        // This constant is not checked anywhere in this class.
        public const int MAX_KEY_LENGTH = 80;
        
        // Each of these fields holds one key built in the static constructor and is read through
        // the upper-case property of matching meaning at the end of the class. Field names and
        // registered names are spelled differently (this one is registered as setupProxyMetaData),
        // so registry lookups and configuration reads must use the registered string, not the
        // field name.
        internal static global::cytanor.config.ConfigKey setupProxyMetadata;
        internal static global::cytanor.config.ConfigKey licensekey;
        internal static global::cytanor.config.ConfigKey application;
        internal static global::cytanor.config.ConfigKey licensetoken;
        // Marked obsolete, so any use of it elsewhere raises an obsolete warning when building,
        // yet the static constructor still creates and registers it. Its name therefore stays
        // reserved in the registry, valueOf still finds it, and getCurrent still reads and
        // converts its stored text like any other key.
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey remoteinterfaceEnabled;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey startpageLocation;
        internal static global::cytanor.config.ConfigKey imprintLogoUrl;
        internal static global::cytanor.config.ConfigKey imprintLogoWithText;
        internal static global::cytanor.config.ConfigKey imprintContentUrl;
        internal static global::cytanor.config.ConfigKey imprintContentLinktext;
        internal static global::cytanor.config.ConfigKey cookiebannerActive;
        internal static global::cytanor.config.ConfigKey cookiebannerMessage;
        internal static global::cytanor.config.ConfigKey cookiebannerLink;
        internal static global::cytanor.config.ConfigKey listenerConnectionType;
        internal static global::cytanor.config.ConfigKey listenerPort;
        internal static global::cytanor.config.ConfigKey listenerBindAddress;
        internal static global::cytanor.config.ConfigKey listenerSslPort;
        internal static global::cytanor.config.ConfigKey listenerSslRedirect;
        internal static global::cytanor.config.ConfigKey listenerSslCertificate;
        internal static global::cytanor.config.ConfigKey listenerSslPrivatekey;
        internal static global::cytanor.config.ConfigKey serverUrl;
        internal static global::cytanor.config.ConfigKey crossdomainXml;
        internal static global::cytanor.config.ConfigKey robotsTxt;
        internal static global::cytanor.config.ConfigKey maxConcurrentRequests;
        internal static global::cytanor.config.ConfigKey maxHttpRequests;
        internal static global::cytanor.config.ConfigKey maxConnections;
        internal static global::cytanor.config.ConfigKey connectionPoolTimeout;
        internal static global::cytanor.config.ConfigKey loginTimeout;
        internal static global::cytanor.config.ConfigKey queryTimeout;
        internal static global::cytanor.config.ConfigKey metadatacacheEnabled;
        internal static global::cytanor.config.ConfigKey metadatacacheTimeout;
        internal static global::cytanor.config.ConfigKey stopAfterPage;
        internal static global::cytanor.config.ConfigKey rowLimit;
        internal static global::cytanor.config.ConfigKey crosstabCellLimit;
        internal static global::cytanor.config.ConfigKey jobConcurrentTasks;
        internal static global::cytanor.config.ConfigKey jobTimeUntilNextJobPaused;
        internal static global::cytanor.config.ConfigKey jobTimeout;
        internal static global::cytanor.config.ConfigKey jobTimeoutHardkill;
        internal static global::cytanor.config.ConfigKey libDirectory;
        internal static global::cytanor.config.ConfigKey formulaExpanderClass;
        internal static global::cytanor.config.ConfigKey propertyChecker;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey requestHandler;
        internal static global::cytanor.config.ConfigKey servletFilter;
        internal static global::cytanor.config.ConfigKey languageResource;
        internal static global::cytanor.config.ConfigKey collationDefaultcollation;
        internal static global::cytanor.config.ConfigKey collationLocale;
        internal static global::cytanor.config.ConfigKey collationStrength;
        internal static global::cytanor.config.ConfigKey logDriver;
        internal static global::cytanor.config.ConfigKey logEngine;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey logServer;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey logLevel;
        internal static global::cytanor.config.ConfigKey logLevels;
        internal static global::cytanor.config.ConfigKey logFile;
        internal static global::cytanor.config.ConfigKey logDateformat;
        internal static global::cytanor.config.ConfigKey logMaxsize;
        internal static global::cytanor.config.ConfigKey logMaxnumber;
        internal static global::cytanor.config.ConfigKey logData;
        internal static global::cytanor.config.ConfigKey coreFile;
        internal static global::cytanor.config.ConfigKey cacheType;
        internal static global::cytanor.config.ConfigKey engineCacheTimeout;
        internal static global::cytanor.config.ConfigKey reloadOnNewRequest;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey cacheClearOnRequest;
        internal static global::cytanor.config.ConfigKey cacheDbUrl;
        internal static global::cytanor.config.ConfigKey cacheDbUsername;
        internal static global::cytanor.config.ConfigKey cacheDbPassword;
        internal static global::cytanor.config.ConfigKey cacheDbDriverclass;
        internal static global::cytanor.config.ConfigKey cacheHdRootDirectory;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey cacheHdSubDirectory;
        internal static global::cytanor.config.ConfigKey rowsourceCacheEnabled;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey rowsourceCacheHeapSize;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey rowsourceCacheDiskSize;
        internal static global::cytanor.config.ConfigKey rowsourceCacheTimeToLive;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey rowsourceCacheTimeToIdle;
        internal static global::cytanor.config.ConfigKey fontPath;
        internal static global::cytanor.config.ConfigKey useNativeFonts;
        internal static global::cytanor.config.ConfigKey fontAutoScaling;
        internal static global::cytanor.config.ConfigKey compressFontViewer;
        internal static global::cytanor.config.ConfigKey defaultOrientation;
        internal static global::cytanor.config.ConfigKey defaultPapersize;
        internal static global::cytanor.config.ConfigKey onerrorExecutesqlWithoutsf;
        internal static global::cytanor.config.ConfigKey useClientLocale;
        internal static global::cytanor.config.ConfigKey useClientTimezone;
        internal static global::cytanor.config.ConfigKey hasGroupTree;
        internal static global::cytanor.config.ConfigKey permissionAllowUnknownDatasource;
        internal static global::cytanor.config.ConfigKey promptBehavior;
        internal static global::cytanor.config.ConfigKey compatibilityLevel;
        internal static global::cytanor.config.ConfigKey tolerateErrors;
        internal static global::cytanor.config.ConfigKey maximumErrors;
        internal static global::cytanor.config.ConfigKey defaultRenderingFormat;
        internal static global::cytanor.config.ConfigKey supportEmail;
        internal static global::cytanor.config.ConfigKey pdfAsianFontEncoding;
        internal static global::cytanor.config.ConfigKey mapToAdobeFonts;
        internal static global::cytanor.config.ConfigKey pdfReplaceMissingChar;
        internal static global::cytanor.config.ConfigKey compressedPdf;
        internal static global::cytanor.config.ConfigKey taggedPdf;
        internal static global::cytanor.config.ConfigKey pdfReplaceNotEmbeddedFonts;
        internal static global::cytanor.config.ConfigKey pdfSansserifFontList;
        internal static global::cytanor.config.ConfigKey pdfSerifFontList;
        internal static global::cytanor.config.ConfigKey pdfMonospacedFontList;
        internal static global::cytanor.config.ConfigKey signPdfEnabled;
        internal static global::cytanor.config.ConfigKey signKeystoreType;
        internal static global::cytanor.config.ConfigKey signKeystoreFile;
        internal static global::cytanor.config.ConfigKey signKeystorePassword;
        internal static global::cytanor.config.ConfigKey signKeyName;
        internal static global::cytanor.config.ConfigKey signKeyPassword;
        internal static global::cytanor.config.ConfigKey useSetPageDevice;
        internal static global::cytanor.config.ConfigKey useImageCompression;
        internal static global::cytanor.config.ConfigKey fontmappingPsSerif;
        internal static global::cytanor.config.ConfigKey fontmappingPsSansserif;
        internal static global::cytanor.config.ConfigKey fontmappingPsMonospaced;
        internal static global::cytanor.config.ConfigKey fontmappingRtfSerif;
        internal static global::cytanor.config.ConfigKey fontmappingRtfSansserif;
        internal static global::cytanor.config.ConfigKey fontmappingRtfMonospaced;
        internal static global::cytanor.config.ConfigKey fontmappingXlsSerif;
        internal static global::cytanor.config.ConfigKey fontmappingXlsSansserif;
        internal static global::cytanor.config.ConfigKey fontmappingXlsMonospaced;
        internal static global::cytanor.config.ConfigKey xlsCelldistribution;
        internal static global::cytanor.config.ConfigKey xlsCelltruncate;
        internal static global::cytanor.config.ConfigKey txtFontname;
        internal static global::cytanor.config.ConfigKey txtFontsize;
        internal static global::cytanor.config.ConfigKey authenticationSettings;
        internal static global::cytanor.config.ConfigKey authenticationAllowNewUser;
        // Holds a key whose default is null; convert and getCurrent both have separate branches
        // for that case, described at its creation below.
        internal static global::cytanor.config.ConfigKey masterPassword;
        // Like the other obsolete fields, this one is still built and registered, so its name
        // cannot be reused for a new key without removing this line from the static constructor as
        // well.
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey permissionLogintype;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey permissionLoginurl;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey permissionLoginurlTrustall;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey permissionGuestActivated;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey permissionGuestUsername;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey remoteInterfaceIpfilter;
        internal static global::cytanor.config.ConfigKey systempermissionEnabled;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey systempermissions;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey permissionEnabled;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey permission;
        internal static global::cytanor.config.ConfigKey repositoryEnabled;
        internal static global::cytanor.config.ConfigKey repository;
        internal static global::cytanor.config.ConfigKey filelocationEnabled;
        internal static global::cytanor.config.ConfigKey jndilocationEnabled;
        internal static global::cytanor.config.ConfigKey repolocationEnabled;
        internal static global::cytanor.config.ConfigKey localhostEnabled;
        internal static global::cytanor.config.ConfigKey allowParamDatasource;
        internal static global::cytanor.config.ConfigKey allowParamPassword;
        internal static global::cytanor.config.ConfigKey allowParamPrompt;
        internal static global::cytanor.config.ConfigKey allowParamInit;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey allowParamSproc;
        internal static global::cytanor.config.ConfigKey allowParamSf;
        internal static global::cytanor.config.ConfigKey allowParamGf;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey allowParamQueryfile;
        internal static global::cytanor.config.ConfigKey allowParamStopafterpage;
        internal static global::cytanor.config.ConfigKey pluginsActivated;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey adhocEnabled;
        internal static global::cytanor.config.ConfigKey adhocDatalocationType;
        internal static global::cytanor.config.ConfigKey adhocDatalocationDirectory;
        internal static global::cytanor.config.ConfigKey adhocDatalocationRoot;
        internal static global::cytanor.config.ConfigKey adhocSaveEnabled;
        internal static global::cytanor.config.ConfigKey adhocSaveDirectory;
        internal static global::cytanor.config.ConfigKey adhocUploadEnabled;
        internal static global::cytanor.config.ConfigKey adhocUploadSizelimit;
        internal static global::cytanor.config.ConfigKey adhocUploadColumnlimit;
        internal static global::cytanor.config.ConfigKey adhocRenderingFormat;
        internal static global::cytanor.config.ConfigKey adhocDownloadStateEnabled;
        internal static global::cytanor.config.ConfigKey adhocDownloadRptEnabled;
        internal static global::cytanor.config.ConfigKey ccrepositoryPathlist;
        internal static global::cytanor.config.ConfigKey userdirectoriesEnabled;
        internal static global::cytanor.config.ConfigKey userdirectoriesGuestAccountEnabled;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey userdirectoriesPermissions;
        internal static global::cytanor.config.ConfigKey appDataPath;
        internal static global::cytanor.config.ConfigKey backupLocation;
        internal static global::cytanor.config.ConfigKey backupDefinitions;
        
        // This is used as the default for scheduler_enabledActions. Entries are separated by
        // commas.
        public const string SCHEDULER_ENABLED_ACTIONS_DEFAULT = "cytanor.report.schedule.FileAction,cytanor.report.schedule.EmailAction,cytanor.report.schedule.PrintAction,cytanor.report.schedule.FtpAction";
        
        // Obsolete, but still registered with the constant above as its default, so reading it
        // without a stored value yields that comma-separated text unchanged, since the type is
        // String.
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey schedulerEnabledActions;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey schedulerCustomActionDefinitions;
        // Typed String with an empty default, so convert hands back the stored text as is; any
        // splitting or parsing of it happens outside this class.
        internal static global::cytanor.config.ConfigKey schedulerActions;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey schedulerActivated;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey schedulerRuntimeOptions;
        internal static global::cytanor.config.ConfigKey schedulerMaxWorker;
        internal static global::cytanor.config.ConfigKey schedulerPropertiesChecker;
        internal static global::cytanor.config.ConfigKey mailSmtphost;
        internal static global::cytanor.config.ConfigKey mailSmtpport;
        internal static global::cytanor.config.ConfigKey mailPop3host;
        internal static global::cytanor.config.ConfigKey mailPop3port;
        internal static global::cytanor.config.ConfigKey mailUser;
        internal static global::cytanor.config.ConfigKey mailPassword;
        internal static global::cytanor.config.ConfigKey mailSender;
        internal static global::cytanor.config.ConfigKey mailAuthentication;
        internal static global::cytanor.config.ConfigKey mailEncryption;
        // Obsolete Boolean key; Boolean.valueOf accepts any text, so reading it never throws for
        // bad input, it just gives false.
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey schedulerCachefilterEnabled;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey schedulerPassword;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey cacheClearonrequestcopy;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey clusterEnabled;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey clusterPort;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey clusterLoadBalancingEnabled;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey clusterLoadReduction;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey clusterShowstatistic;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey ipadresses;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey schedulerConfigEnabled;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey schedulerConfigAddressfilter;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey allowParamHost;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey allowParamCatalog;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey allowParamUrl;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey allowParamDatabase;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey allowParamSchema;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey allowParamUser;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey allowParamDll;
        [System.Obsolete]
        internal static global::cytanor.config.ConfigKey allowParamSql;
        // The two header keys are Map typed and default to an empty JSON object, so they are read
        // through the JSON step of convert.
        internal static global::cytanor.config.ConfigKey httpHeaderFields;
        internal static global::cytanor.config.ConfigKey httpsHeaderFields;
        // Last field declared; the static constructor also creates this key last, after every
        // other key has been registered.
        internal static global::cytanor.config.ConfigKey queryOptimize;
        
        // Excluded from serialization, so a deserialized key has a null value type.
        [NonSerialized]
        [Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class valueType;
        
        // The registered name. It is set by both public constructors and by deserialization, and
        // no code shown reassigns it afterwards, so the registry entry and the object's own name
        // stay in agreement. It is passed to the configuration lookup and appears in log and
        // exception messages.
        private string key;
        
        // Text fallback used in three places: getCurrent passes it to the configuration lookup,
        // convert returns it for empty String input, and each conversion step retries with it
        // after a failure. It may be null, as for setupProxyMetaData and master.password, and
        // setDefault can replace it at any time without locking.
        private string defaultValue;
        
        // Shared by all instances; filled on first use by GetCallerId and then passed to every
        // reflective call in convert.
        private static global::ikvm.@internal.CallerID callerId;
        
        [Throws(new string[] {"java.lang.IllegalArgumentException"})]
        [Signature("<T:Ljava/lang/Object;>(Ljava/lang/String;)TT;")]
        public virtual object convert(string strValue)
        {
            // Compared by reference with the String class literal below, so any key built with
            // ConfigKey(string), and every registered key typed String, takes the first branch and
            // never reaches reflection or JSON.
            var e = getType();
            // Each of the three error variables is assigned only in its catch block. Code after a
            // try runs only if that try did not return, so reaching the final throw means all
            // three hold a non-null exception.
            global::java.lang.Exception valueOfError;
            try
            {
                // String keys skip reflection. Empty text gives the default, so a String key whose
                // default is null can return null here.
                if (e == @ClassLiteral<global::java.lang.String>.Value)
                {
                    // Empty input returns the default as is, with no logging. Non-empty text such
                    // as "plain" comes back unchanged. No trimming happens, so a single space
                    // counts as non-empty and is returned as a single space rather than the
                    // default.
                    if (global::java.lang.String.instancehelper_isEmpty(strValue))
                    {
                        return getDefault();
                    }
                    return strValue;
                }
                // Lookup failure, for example an interface such as Map that has no
                // valueOf(String), is caught by the outer handler. That moves on to the
                // constructor attempt without logging.
                global::java.lang.reflect.Method valueOf = e.getMethod("valueOf", new global::java.lang.Class[] {@ClassLiteral<global::java.lang.String>.Value}, GetCallerId());
                // The inner try separates a rejected value from a missing method. A failed
                // getMethod lands directly in the outer catch and skips the retry, while an
                // exception thrown inside valueOf reaches the catch just below and triggers
                // logging plus the retry with the default.
                try
                {
                    // If valueOf rejects the text, the error is logged and the same method is
                    // called again with the default. For an Integer key with text "abc" and
                    // default "500", the result is 500.
                    return valueOf.invoke(null, new object[] {strValue}, GetCallerId());
                }
                catch (global::System.Exception ex)
                {
                    // A null mapping means the thrown object is not a java.lang.Exception, for
                    // example an Error. It is rethrown unchanged, so it neither logs nor moves on
                    // to the constructor or JSON steps.
                    if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None) == null)
                    {
                        // Rethrowing here also bypasses the outer handler's own mapping, because
                        // that handler maps the same object again, gets null and rethrows.
                        throw;
                    }
                    // If the retry with the default also throws, the outer handler catches it.
                    // Conversion then continues with the constructor attempt, so one bad value can
                    // be logged more than once.
                    logInvalidValue(strValue);
                    // The default goes through the same valueOf. For a Double key such as
                    // ConnectionPoolTimeout with stored text "ten", Double.valueOf fails, the log
                    // names 'ten', and the default "10" gives 10.0. If the default is itself
                    // rejected, this call throws out of the catch into the outer handler.
                    return valueOf.invoke(null, new object[] {getDefault()}, GetCallerId());
                }
            }
            catch (global::System.Exception ex)
            {
                // This is kept so it can be attached as a suppressed cause if every way fails.
                valueOfError = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                // Only failures that map to java.lang.Exception continue to the constructor step.
                // Everything else leaves convert at once, with nothing logged by this method.
                if (valueOfError == null)
                {
                    throw;
                }
            }
            // Holds the reason the constructor step failed, for the suppressed list at the end.
            global::java.lang.Exception constructorError;
            try
            {
                // The same pattern applies as for valueOf. A missing constructor falls through to
                // JSON, and a constructor that rejects the text is retried with the default.
                global::java.lang.reflect.Constructor constructor = e.getConstructor(new global::java.lang.Class[] {@ClassLiteral<global::java.lang.String>.Value}, GetCallerId());
                // The structure mirrors the valueOf step: the outer try catches a failed lookup,
                // and this inner try catches a constructor that rejects the text.
                try
                {
                    // newInstance wraps a constructor's own exception as
                    // InvocationTargetException, so a rejected text lands in the catch below. For
                    // types that also have valueOf(String), such as Integer, this step runs only
                    // after valueOf and its retry both failed, so it normally fails the same way.
                    return constructor.newInstance(new object[] {strValue}, GetCallerId());
                }
                catch (global::System.Exception ex)
                {
                    // Same rule as in the valueOf step: anything that is not a java.lang.Exception
                    // is rethrown untouched.
                    if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None) == null)
                    {
                        throw;
                    }
                    // Logged again here, so text rejected by valueOf, the constructor and JSON can
                    // produce up to three identical log lines for one read.
                    logInvalidValue(strValue);
                    // Retries with the default text. If the constructor rejects that too, the
                    // throw escapes this catch and is recorded as constructorError below.
                    return constructor.newInstance(new object[] {getDefault()}, GetCallerId());
                }
            }
            catch (global::System.Exception ex)
            {
                // Records the constructor failure; a missing String constructor, as for an
                // interface type like Map or List, ends here without any log line.
                constructorError = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                // Anything that is not a java.lang.Exception is rethrown, so JSON parsing is
                // skipped for it.
                if (constructorError == null)
                {
                    throw;
                }
            }
            // Holds the reason JSON parsing failed, the last of the three.
            global::java.lang.Exception jsonError;
            try
            {
                // The nested try exists so a failure of the retry with the default is still caught
                // by the outer handler and stored, rather than escaping convert.
                try
                {
                    // JSON is the last resort. It is the path for Map, List and array types such
                    // as the authentication settings default of HashMap[].
                    return new global::cytanor.lib.json.Json().fromJson(strValue, e);
                }
                catch (global::System.Exception ex)
                {
                    // A JSON parse failure that maps to java.lang.Exception counts as a rejected
                    // value; anything else is rethrown.
                    if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None) == null)
                    {
                        throw;
                    }
                    // A new Json instance is created for each parse here and in the retry, so no
                    // parser state carries over between calls or between keys.
                    logInvalidValue(strValue);
                    // Parses the default into the same type. For licensetoken with stored text
                    // "{", the log names '{' and the default "{}" is parsed instead.
                    return new global::cytanor.lib.json.Json().fromJson(getDefault(), e);
                }
            }
            catch (global::System.Exception ex)
            {
                // Records the JSON failure. Past this point each of the three steps has failed
                // with a mapped exception, since any success returned earlier.
                jsonError = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                // Anything that is not a java.lang.Exception is rethrown here too, so the
                // null-default check and the final exception below are skipped for it.
                if (jsonError == null)
                {
                    throw;
                }
            }
            // When every way has failed and the key has no default, the result is null rather than
            // an exception.
            if (getDefault() == null)
            {
                return null;
            }
            // All three collected errors are attached as suppressed exceptions so the caller can
            // see why each way failed.
            global::java.lang.IllegalArgumentException unsupported = new global::java.lang.IllegalArgumentException(new global::java.lang.StringBuilder().append("Not supported class: ").append(e).append("' for key '").append(getKey()).append('\'').toString());
            // None of the three is null here, because every catch that assigned them rethrew when
            // the mapping gave null. They are attached in the order valueOf, constructor, JSON.
            global::java.lang.Throwable.instancehelper_addSuppressed(unsupported, valueOfError);
            global::java.lang.Throwable.instancehelper_addSuppressed(unsupported, constructorError);
            global::java.lang.Throwable.instancehelper_addSuppressed(unsupported, jsonError);
            // Nothing in this class catches it, so getCurrent passes it straight to its own
            // caller.
            throw unsupported;
        }
        
        // Returns the live field, so after setDefault both the fallback passed in getCurrent and
        // convert's retries use the new text.
        public virtual string getDefault()
        {
            return defaultValue;
        }
        
        // The registered name, also the name used for the configuration lookup in getCurrent.
        public virtual string getKey()
        {
            return key;
        }
        
        // Null for an instance restored by deserialization, because the field is excluded from
        // serialization.
        [Signature("()Ljava/lang/Class<*>;")]
        public virtual global::java.lang.Class getType()
        {
            return valueType;
        }
        
        // Returns the registered key for a name, or null when none is registered. The registry
        // lock makes this consistent with concurrent registration.
        public static global::cytanor.config.ConfigKey valueOf(string key)
        {
            // Locks the map itself, the same object register locks, so a lookup cannot see the map
            // halfway through an insert.
            object obj;
            Monitor.Enter(obj = registry);
            try
            {
                // HashMap.get returns null for an unknown name, and casting null succeeds, so an
                // unknown name gives null instead of an exception. Names are matched exactly, so
                // "log.File" does not find "log.file".
                return (ConfigKey)registry.get(key);
            }
            finally
            {
                Monitor.Exit(obj);
            }
        }
        
        // Used for every key in the static constructor. Unlike ConfigKey(string), it places the
        // new object in the registry before returning.
        [Signature("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Class<*>;)V")]
        public ConfigKey(string key, string def, global::java.lang.Class type)
        {
            // register reads this.key, so the name must be assigned before that call. Otherwise
            // each key would be registered under null and the second one would throw as a
            // duplicate.
            this.key = key;
            defaultValue = def;
            valueType = type;
            // A duplicate name makes register throw IllegalStateException out of the constructor.
            // Inside the static constructor that failure becomes a TypeInitializationException and
            // leaves the whole class unusable, so each name passed there must be distinct.
            register();
        }
        
        // Countries US and CA get "1", and every other country, including an empty one, gets "9".
        private static string getDefaultPaperSize()
        {
            // getCountry returns the region code of the default locale, or an empty string when
            // the locale has none, as for a language-only locale.
            string country = Locale.getDefault().getCountry();
            // The literal comes first in each equals call, and the comparison is case-sensitive,
            // so a default locale of en_US or fr_CA gives "1", while fr_FR, de and ja_JP give "9".
            if (global::java.lang.String.instancehelper_equals("US", country) || global::java.lang.String.instancehelper_equals("CA", country))
            {
                return "1";
            }
            return "9";
        }
        
        // Null or empty input is not logged. This keeps unset values quiet when they fall back to
        // the default. Logging only happens when the config logger has error level enabled.
        private void logInvalidValue(string str)
        {
            // The null check runs first so isEmpty is never called on null. Both null and "" skip
            // logging entirely.
            if (str != null && !global::java.lang.String.instancehelper_isEmpty(str))
            {
                // The logger is fetched on every call rather than kept in a field, so a change
                // made by the logging system takes effect on the next rejected value.
                var configLogger = global::cytanor.logging.LogManager.getConfigLogger();
                // The message is built only when error level is enabled, so with error logging off
                // a rejected value costs just this check.
                if (configLogger.isError())
                {
                    // Example: stored text "abc" for LoginTimeout yields "Invalid value 'abc' for
                    // key 'LoginTimeout'. Fallback to default '30'.". A null default is written as
                    // the word null by StringBuilder.append.
                    configLogger.error(new global::java.lang.StringBuilder().append("Invalid value '").append(str).append("' for key '").append(getKey()).append("'. Fallback to default '").append(getDefault()).append("'.").toString());
                }
            }
        }
        
        // The check and the insert run under one lock on the registry, so two keys with the same
        // name can never both be stored.
        private void register()
        {
            // Locks the same map object as valueOf, so registration and lookup never interleave.
            object obj;
            Monitor.Enter(obj = registry);
            try
            {
                // The check uses the same name passed to put below, and names are compared with
                // String.equals, so "Log.File" and "log.file" count as different keys.
                if (registry.containsKey(key))
                {
                    // Nothing is stored when this throws, so the earlier instance stays registered
                    // and the new object is left only to the constructor that is failing.
                    var ex = new global::java.lang.IllegalStateException(new global::java.lang.StringBuilder().append("A property with the same key '").append(key).append("' already exists.").toString());
                    throw ex;
                }
                // Stores this object itself, so valueOf returns the exact instance held in the
                // matching static field.
                registry.put(key, this);
            }
            finally
            {
                // Runs on the throwing path too, so a duplicate-name failure does not leave the
                // registry locked.
                Monitor.Exit(obj);
            }
        }
        
        // Unlike the three-argument constructor, this one never calls register, so valueOf will
        // not find a key created here. The default is the empty string and the value type is
        // String, so convert returns either the stored text or "".
        public ConfigKey(string key)
        {
            // The registry is not touched, so any number of these may share a name with each other
            // or with a registered key.
            this.key = key;
            defaultValue = "";
            // With String as its type, convert always takes the first branch for this key and
            // never uses reflection or JSON.
            valueType = @ClassLiteral<global::java.lang.String>.Value;
        }
        
        // Changes the default in place. When a configuration is loaded, the key name is passed to
        // the configuration manager's a together with its current configuration and false. Before
        // a configuration exists, only the field changes.
        public virtual void setDefault(string def)
        {
            // Assigned before the event is raised, so any code run by the event that calls
            // getDefault already sees the new text.
            defaultValue = def;
            // The cast requires the instance to be a ConfigurationManagerImplBase. Any other type
            // throws InvalidCastException after the field has already changed, and no event is
            // raised.
            var configurationManager = (global::cytanor.config.ConfigurationManagerImplBase)global::cytanor.config.ConfigurationManager.getInstance();
            // currentConfig is read directly. While it is null no event is raised, so a default
            // changed before loading is seen only by later reads.
            if (configurationManager.currentConfig != null)
            {
                // The key name is wrapped in a one-element list, so a single call announces
                // exactly one changed name; the current configuration is fetched again through
                // getCurrent rather than read from the field.
                configurationManager.fireConfigurationModificationEvent(configurationManager.getCurrent(), global::java.util.Arrays.asList(new string[] {key}), false);
            }
        }
        
        [Signature("<T:Ljava/lang/Object;>()TT;")]
        public virtual object getCurrent()
        {
            // Each call repeats the configuration lookup and the conversion; nothing is cached on
            // the key. The name and the current default are both passed to get, and whatever text
            // comes back is what gets converted.
            string text = global::cytanor.config.ConfigurationManager.getInstance().getCurrent().get(getKey(), getDefault());
            // convert is skipped for null, so a null never reaches the String check, the
            // reflective calls or JSON.
            if (text == null)
            {
                return null;
            }
            // Exceptions from convert, including the IllegalArgumentException raised after all
            // three steps fail, are not caught here.
            return convert(text);
        }
        
        // Runs once, before the first use of any static member, and builds keys in the order
        // written; getDefaultPaperSize and the scheduler constant are evaluated here too. Adding a
        // key means adding a field, a line here and a property below, with a name no other line
        // uses.
        static ConfigKey()
        {
            // The registry must be assigned before the first key is constructed. Every constructor
            // call registers under a lock on this map, and locking a null reference would throw.
            registry = new global::java.util.HashMap();
            // This key's default is null, so convert returns null for it when the stored text is
            // empty.
            setupProxyMetadata = new global::cytanor.config.ConfigKey("setupProxyMetaData", null, @ClassLiteral<global::java.lang.String>.Value);
            // For a String key with an empty default, convert turns empty text into "", so this
            // key cannot yield null from convert when the stored text is empty.
            licensekey = new global::cytanor.config.ConfigKey("licensekey", "", @ClassLiteral<global::java.lang.String>.Value);
            application = new global::cytanor.config.ConfigKey("application", "", @ClassLiteral<global::java.lang.String>.Value);
            // Map is an interface with no public static valueOf(String) and no constructors, so
            // getMethod and getConstructor both fail without logging, and the text goes to JSON.
            // The default "{}" is an empty JSON object.
            licensetoken = new global::cytanor.config.ConfigKey("licensetoken", "{}", @ClassLiteral<global::java.util.Map>.Value);
            // Boolean.valueOf accepts any text, including null, so this key never reaches the
            // constructor or JSON steps: "TRUE" gives true, while "1" or "yes" give false without
            // a log line.
            remoteinterfaceEnabled = new global::cytanor.config.ConfigKey("remoteInterface.enabled", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            startpageLocation = new global::cytanor.config.ConfigKey("startpage.location", "", @ClassLiteral<global::java.lang.String>.Value);
            imprintLogoUrl = new global::cytanor.config.ConfigKey("imprint.logo.url", "", @ClassLiteral<global::java.lang.String>.Value);
            imprintLogoWithText = new global::cytanor.config.ConfigKey("imprint.logo.withtext", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            imprintContentUrl = new global::cytanor.config.ConfigKey("imprint.content.url", "", @ClassLiteral<global::java.lang.String>.Value);
            imprintContentLinktext = new global::cytanor.config.ConfigKey("imprint.content.linktext", "", @ClassLiteral<global::java.lang.String>.Value);
            cookiebannerActive = new global::cytanor.config.ConfigKey("cookiebanner.active", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            cookiebannerMessage = new global::cytanor.config.ConfigKey("cookiebanner.message", "", @ClassLiteral<global::java.lang.String>.Value);
            cookiebannerLink = new global::cytanor.config.ConfigKey("cookiebanner.link", "", @ClassLiteral<global::java.lang.String>.Value);
            // Typed String, so "plain" and any other stored text come back as text; convert does
            // not check it against a list of allowed values.
            listenerConnectionType = new global::cytanor.config.ConfigKey("listener.connectiontype", "plain", @ClassLiteral<global::java.lang.String>.Value);
            // An empty default for an Integer key cannot be parsed. An unset or invalid value
            // therefore falls through every way and ends in IllegalArgumentException, because the
            // default is not null.
            listenerPort = new global::cytanor.config.ConfigKey("listener.port", "", @ClassLiteral<global::java.lang.Integer>.Value);
            listenerBindAddress = new global::cytanor.config.ConfigKey("listener.bindaddress", "", @ClassLiteral<global::java.lang.String>.Value);
            listenerSslPort = new global::cytanor.config.ConfigKey("listener.ssl.port", "", @ClassLiteral<global::java.lang.Integer>.Value);
            listenerSslRedirect = new global::cytanor.config.ConfigKey("listener.ssl.redirect", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            listenerSslCertificate = new global::cytanor.config.ConfigKey("listener.ssl.certificate", "", @ClassLiteral<global::java.lang.String>.Value);
            listenerSslPrivatekey = new global::cytanor.config.ConfigKey("listener.ssl.privatekey", "", @ClassLiteral<global::java.lang.String>.Value);
            serverUrl = new global::cytanor.config.ConfigKey("serverURL", "", @ClassLiteral<global::java.lang.String>.Value);
            crossdomainXml = new global::cytanor.config.ConfigKey("crossdomain.xml", "", @ClassLiteral<global::java.lang.String>.Value);
            robotsTxt = new global::cytanor.config.ConfigKey("robots.txt", "", @ClassLiteral<global::java.lang.String>.Value);
            // Integer.valueOf does not trim, so stored text " 500" with a leading space is
            // rejected, logged, and replaced by the default, giving 500.
            maxConcurrentRequests = new global::cytanor.config.ConfigKey("MaxConcurrentRequests", "500", @ClassLiteral<global::java.lang.Integer>.Value);
            maxHttpRequests = new global::cytanor.config.ConfigKey("MaxHttpRequests", "250", @ClassLiteral<global::java.lang.Integer>.Value);
            maxConnections = new global::cytanor.config.ConfigKey("MaxConnections", "5", @ClassLiteral<global::java.lang.Integer>.Value);
            // Double.valueOf accepts "10" and gives 10.0. It also accepts forms such as "1e1" and
            // ignores surrounding whitespace, unlike the Integer keys.
            connectionPoolTimeout = new global::cytanor.config.ConfigKey("ConnectionPoolTimeout", "10", @ClassLiteral<global::java.lang.Double>.Value);
            loginTimeout = new global::cytanor.config.ConfigKey("LoginTimeout", "30", @ClassLiteral<global::java.lang.Integer>.Value);
            queryTimeout = new global::cytanor.config.ConfigKey("QueryTimeout", "300", @ClassLiteral<global::java.lang.Integer>.Value);
            metadatacacheEnabled = new global::cytanor.config.ConfigKey("metaDataCache.enabled", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            metadatacacheTimeout = new global::cytanor.config.ConfigKey("metaDataCache.timeout", "10", @ClassLiteral<global::java.lang.Double>.Value);
            stopAfterPage = new global::cytanor.config.ConfigKey("stopAfterPage", "100000", @ClassLiteral<global::java.lang.Integer>.Value);
            rowLimit = new global::cytanor.config.ConfigKey("rowLimit", "100000", @ClassLiteral<global::java.lang.Integer>.Value);
            crosstabCellLimit = new global::cytanor.config.ConfigKey("crosstabCellLimit", "10000", @ClassLiteral<global::java.lang.Integer>.Value);
            // The registered name MaxActiveRequests differs from the field name. The configuration
            // and valueOf both use the registered text.
            jobConcurrentTasks = new global::cytanor.config.ConfigKey("MaxActiveRequests", "0", @ClassLiteral<global::java.lang.Integer>.Value);
            jobTimeUntilNextJobPaused = new global::cytanor.config.ConfigKey("job_time_until_next_paused", "30000", @ClassLiteral<global::java.lang.Integer>.Value);
            jobTimeout = new global::cytanor.config.ConfigKey("job_timeout", "3600", @ClassLiteral<global::java.lang.Integer>.Value);
            // The three job keys are read as Integer, so any stored text outside int range, or
            // with a decimal point, falls back to its default after a log line.
            jobTimeoutHardkill = new global::cytanor.config.ConfigKey("job_timeout_hard", "300", @ClassLiteral<global::java.lang.Integer>.Value);
            libDirectory = new global::cytanor.config.ConfigKey("libDirectory", "", @ClassLiteral<global::java.lang.String>.Value);
            formulaExpanderClass = new global::cytanor.config.ConfigKey("formulaExpanderClass", "", @ClassLiteral<global::java.lang.String>.Value);
            propertyChecker = new global::cytanor.config.ConfigKey("PropertyChecker", "", @ClassLiteral<global::java.lang.String>.Value);
            requestHandler = new global::cytanor.config.ConfigKey("requesthandler", "", @ClassLiteral<global::java.lang.String>.Value);
            servletFilter = new global::cytanor.config.ConfigKey("servlet.filter", "", @ClassLiteral<global::java.lang.String>.Value);
            languageResource = new global::cytanor.config.ConfigKey("LanguageResource", "", @ClassLiteral<global::java.lang.String>.Value);
            collationDefaultcollation = new global::cytanor.config.ConfigKey("collation.defaultCollation", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            // Stored and returned as plain text such as en_US; convert does not build a Locale
            // from it.
            collationLocale = new global::cytanor.config.ConfigKey("collation.locale", "en_US", @ClassLiteral<global::java.lang.String>.Value);
            // Returned as the text PRIMARY, not as a constant of any collation type; comparing it
            // is up to the caller.
            collationStrength = new global::cytanor.config.ConfigKey("collation.strength", "PRIMARY", @ClassLiteral<global::java.lang.String>.Value);
            logDriver = new global::cytanor.config.ConfigKey("log.driver", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            logEngine = new global::cytanor.config.ConfigKey("log.engine", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            logServer = new global::cytanor.config.ConfigKey("log.server", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            // Obsolete Integer key; its default "1" parses directly through Integer.valueOf.
            logLevel = new global::cytanor.config.ConfigKey("log.level", "1", @ClassLiteral<global::java.lang.Integer>.Value);
            // The default is JSON object text. Unless LogLevelsDefaults offers a public static
            // valueOf(String) or a public String constructor, both earlier steps fail without
            // logging and this text is read by the JSON step.
            logLevels = new global::cytanor.config.ConfigKey("log.levels", "{\"Reporting\":1}", @ClassLiteral<global::cytanor.logging.LogLevelsDefaults>.Value);
            logFile = new global::cytanor.config.ConfigKey("log.file", "", @ClassLiteral<global::java.lang.String>.Value);
            // A date pattern kept as plain text; convert does not check it as a format.
            logDateformat = new global::cytanor.config.ConfigKey("log.dateformat", "M/d H:mm:ss", @ClassLiteral<global::java.lang.String>.Value);
            logMaxsize = new global::cytanor.config.ConfigKey("log.maxsize", "100", @ClassLiteral<global::java.lang.Integer>.Value);
            logMaxnumber = new global::cytanor.config.ConfigKey("log.maxnumber", "10", @ClassLiteral<global::java.lang.Integer>.Value);
            logData = new global::cytanor.config.ConfigKey("logData", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            coreFile = new global::cytanor.config.ConfigKey("coreFile", "", @ClassLiteral<global::java.lang.String>.Value);
            cacheType = new global::cytanor.config.ConfigKey("cache.type", "2", @ClassLiteral<global::java.lang.Integer>.Value);
            // Read as Double like the other timeouts typed Double, so "15" becomes 15.0 and "7.5"
            // is accepted as is.
            engineCacheTimeout = new global::cytanor.config.ConfigKey("EngineCacheTimeout", "15", @ClassLiteral<global::java.lang.Double>.Value);
            reloadOnNewRequest = new global::cytanor.config.ConfigKey("ReloadOnNewRequest", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            cacheClearOnRequest = new global::cytanor.config.ConfigKey("cache.clearOnRequest", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            cacheDbUrl = new global::cytanor.config.ConfigKey("cache.db.url", "", @ClassLiteral<global::java.lang.String>.Value);
            cacheDbUsername = new global::cytanor.config.ConfigKey("cache.db.username", "", @ClassLiteral<global::java.lang.String>.Value);
            cacheDbPassword = new global::cytanor.config.ConfigKey("cache.db.password", "", @ClassLiteral<global::java.lang.String>.Value);
            cacheDbDriverclass = new global::cytanor.config.ConfigKey("cache.db.driverclass", "", @ClassLiteral<global::java.lang.String>.Value);
            cacheHdRootDirectory = new global::cytanor.config.ConfigKey("cache.hd.root_directory", "", @ClassLiteral<global::java.lang.String>.Value);
            // Obsolete Integer key with default "0", which Integer.valueOf parses to 0.
            cacheHdSubDirectory = new global::cytanor.config.ConfigKey("cache.hd.sub_directory", "0", @ClassLiteral<global::java.lang.Integer>.Value);
            rowsourceCacheEnabled = new global::cytanor.config.ConfigKey("rowSourceCache.enabled", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            rowsourceCacheHeapSize = new global::cytanor.config.ConfigKey("rowSourceCache.heapsize", "20", @ClassLiteral<global::java.lang.Integer>.Value);
            rowsourceCacheDiskSize = new global::cytanor.config.ConfigKey("rowSourceCache.disksize", "200", @ClassLiteral<global::java.lang.Integer>.Value);
            rowsourceCacheTimeToLive = new global::cytanor.config.ConfigKey("rowSourceCache.timetolive", "1800", @ClassLiteral<global::java.lang.Integer>.Value);
            rowsourceCacheTimeToIdle = new global::cytanor.config.ConfigKey("rowSourceCache.timetoidle", "600", @ClassLiteral<global::java.lang.Integer>.Value);
            fontPath = new global::cytanor.config.ConfigKey("FontPath", "", @ClassLiteral<global::java.lang.String>.Value);
            useNativeFonts = new global::cytanor.config.ConfigKey("UseNativeFonts", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            fontAutoScaling = new global::cytanor.config.ConfigKey("FontAutoScaling", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            compressFontViewer = new global::cytanor.config.ConfigKey("compress.font.viewer", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            defaultOrientation = new global::cytanor.config.ConfigKey("default_Orientation", "1", @ClassLiteral<global::java.lang.Integer>.Value);
            // The default is fixed once at type initialization from the JVM default locale's
            // country. It does not change if the locale changes later.
            defaultPapersize = new global::cytanor.config.ConfigKey("default_PaperSize", getDefaultPaperSize(), @ClassLiteral<global::java.lang.Integer>.Value);
            onerrorExecutesqlWithoutsf = new global::cytanor.config.ConfigKey("OnError_ExecuteSQL_WithoutSF", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            useClientLocale = new global::cytanor.config.ConfigKey("useClientLocale", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            useClientTimezone = new global::cytanor.config.ConfigKey("useClientTimezone", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            hasGroupTree = new global::cytanor.config.ConfigKey("hasGroupTree", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            permissionAllowUnknownDatasource = new global::cytanor.config.ConfigKey("permission.allowunknowndatasource", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            // Returned as text; convert does not map it onto an enumeration, so any spelling
            // stored in the configuration comes back unchanged.
            promptBehavior = new global::cytanor.config.ConfigKey("PromptBehavior", "VALUES_MUST_BE_EXPLICITLY_SET", @ClassLiteral<global::java.lang.String>.Value);
            // This is Integer.MAX_VALUE written out. It must stay within int range, or valueOf
            // fails and so does the retry with this default.
            compatibilityLevel = new global::cytanor.config.ConfigKey("compatibilityLevel", "2147483647", @ClassLiteral<global::java.lang.Integer>.Value);
            tolerateErrors = new global::cytanor.config.ConfigKey("TolerateErrors", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            // Default "0" parses to 0 through Integer.valueOf.
            maximumErrors = new global::cytanor.config.ConfigKey("MaximumErrors", "0", @ClassLiteral<global::java.lang.Integer>.Value);
            defaultRenderingFormat = new global::cytanor.config.ConfigKey("default.rendering.format", "htm", @ClassLiteral<global::java.lang.String>.Value);
            supportEmail = new global::cytanor.config.ConfigKey("support.email", "", @ClassLiteral<global::java.lang.String>.Value);
            // Parsed as an Integer like any other Integer key; the text is only converted to a
            // number here.
            pdfAsianFontEncoding = new global::cytanor.config.ConfigKey("PdfAsianFontEncoding", "932", @ClassLiteral<global::java.lang.Integer>.Value);
            mapToAdobeFonts = new global::cytanor.config.ConfigKey("mapToAdobeFonts", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            pdfReplaceMissingChar = new global::cytanor.config.ConfigKey("pdf.replacemissingchar", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            compressedPdf = new global::cytanor.config.ConfigKey("CompressedPDF", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            taggedPdf = new global::cytanor.config.ConfigKey("pdf.tagged", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            pdfReplaceNotEmbeddedFonts = new global::cytanor.config.ConfigKey("fontmapping.pdf.replaceNotEmbeddedFonts", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            // List is an interface, so like Map it goes straight to the JSON step; the default
            // "[]" is an empty JSON array.
            pdfSansserifFontList = new global::cytanor.config.ConfigKey("fontmapping.pdf.sansserifFontList", "[]", @ClassLiteral<global::java.util.List>.Value);
            pdfSerifFontList = new global::cytanor.config.ConfigKey("fontmapping.pdf.serifFontList", "[]", @ClassLiteral<global::java.util.List>.Value);
            pdfMonospacedFontList = new global::cytanor.config.ConfigKey("fontmapping.pdf.monospacedFontList", "[]", @ClassLiteral<global::java.util.List>.Value);
            signPdfEnabled = new global::cytanor.config.ConfigKey("sign.pdf.enabled", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            // The keystore type is kept as text; convert applies no check to it.
            signKeystoreType = new global::cytanor.config.ConfigKey("sign.keystore.type", "JKS", @ClassLiteral<global::java.lang.String>.Value);
            signKeystoreFile = new global::cytanor.config.ConfigKey("sign.keystore.file", "", @ClassLiteral<global::java.lang.String>.Value);
            signKeystorePassword = new global::cytanor.config.ConfigKey("sign.keystore.password", "", @ClassLiteral<global::java.lang.String>.Value);
            signKeyName = new global::cytanor.config.ConfigKey("sign.key.name", "", @ClassLiteral<global::java.lang.String>.Value);
            signKeyPassword = new global::cytanor.config.ConfigKey("sign.key.password", "", @ClassLiteral<global::java.lang.String>.Value);
            useSetPageDevice = new global::cytanor.config.ConfigKey("UseSetPageDevice", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            useImageCompression = new global::cytanor.config.ConfigKey("UseImageCompression", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            fontmappingPsSerif = new global::cytanor.config.ConfigKey("fontmapping.ps.serif", "Times New Roman", @ClassLiteral<global::java.lang.String>.Value);
            fontmappingPsSansserif = new global::cytanor.config.ConfigKey("fontmapping.ps.sansserif", "Arial", @ClassLiteral<global::java.lang.String>.Value);
            fontmappingPsMonospaced = new global::cytanor.config.ConfigKey("fontmapping.ps.monospaced", "Courier New", @ClassLiteral<global::java.lang.String>.Value);
            fontmappingRtfSerif = new global::cytanor.config.ConfigKey("fontmapping.rtf.serif", "Times New Roman", @ClassLiteral<global::java.lang.String>.Value);
            fontmappingRtfSansserif = new global::cytanor.config.ConfigKey("fontmapping.rtf.sansserif", "Arial", @ClassLiteral<global::java.lang.String>.Value);
            fontmappingRtfMonospaced = new global::cytanor.config.ConfigKey("fontmapping.rtf.monospaced", "Courier New", @ClassLiteral<global::java.lang.String>.Value);
            fontmappingXlsSerif = new global::cytanor.config.ConfigKey("fontmapping.xls.serif", "Times New Roman", @ClassLiteral<global::java.lang.String>.Value);
            fontmappingXlsSansserif = new global::cytanor.config.ConfigKey("fontmapping.xls.sansserif", "Arial", @ClassLiteral<global::java.lang.String>.Value);
            fontmappingXlsMonospaced = new global::cytanor.config.ConfigKey("fontmapping.xls.monospaced", "Courier New", @ClassLiteral<global::java.lang.String>.Value);
            xlsCelldistribution = new global::cytanor.config.ConfigKey("xls.celldistribution", "staticlayout", @ClassLiteral<global::java.lang.String>.Value);
            xlsCelltruncate = new global::cytanor.config.ConfigKey("xls.celltruncate", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            txtFontname = new global::cytanor.config.ConfigKey("txt.fontname", "Monospaced", @ClassLiteral<global::java.lang.String>.Value);
            // Double key with a fractional default: "13.33" becomes 13.33, and an invalid stored
            // value such as "large" falls back to that number after a log line.
            txtFontsize = new global::cytanor.config.ConfigKey("txt.fontsize", "13.33", @ClassLiteral<global::java.lang.Double>.Value);
            // This is parsed only through the JSON path, because arrays have neither
            // valueOf(String) nor a String constructor.
            authenticationSettings = new global::cytanor.config.ConfigKey("authentication.settings", "[{'provider':'system'},{'provider':'product','userCanRegister':'true'},{'provider':'master'}]", @ClassLiteral<global::java.util.HashMap[]>.Value);
            authenticationAllowNewUser = new global::cytanor.config.ConfigKey("authentication.allowNewUser", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            // A null default makes getCurrent return null when the stored value is absent.
            masterPassword = new global::cytanor.config.ConfigKey("master.password", null, @ClassLiteral<global::java.lang.String>.Value);
            // Obsolete, and like the other obsolete permission keys still built here, which keeps
            // its name reserved.
            permissionLogintype = new global::cytanor.config.ConfigKey("permission.logintype", "automatic", @ClassLiteral<global::java.lang.String>.Value);
            permissionLoginurl = new global::cytanor.config.ConfigKey("permission.loginurl", "", @ClassLiteral<global::java.lang.String>.Value);
            permissionLoginurlTrustall = new global::cytanor.config.ConfigKey("permission.loginurl.trustall", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            permissionGuestActivated = new global::cytanor.config.ConfigKey("permission.guest.activated", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            permissionGuestUsername = new global::cytanor.config.ConfigKey("permission.guest.username", "guest", @ClassLiteral<global::java.lang.String>.Value);
            remoteInterfaceIpfilter = new global::cytanor.config.ConfigKey("remoteInterface.ipfilter", "", @ClassLiteral<global::java.lang.String>.Value);
            // Boolean like the other enable switches; anything but a case-insensitive "true" reads
            // as false.
            systempermissionEnabled = new global::cytanor.config.ConfigKey("systempermission.enabled", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            systempermissions = new global::cytanor.config.ConfigKey("systempermissions", "", @ClassLiteral<global::java.lang.String>.Value);
            permissionEnabled = new global::cytanor.config.ConfigKey("permission.enabled", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            permission = new global::cytanor.config.ConfigKey("permission", "", @ClassLiteral<global::java.lang.String>.Value);
            repositoryEnabled = new global::cytanor.config.ConfigKey("repository.enabled", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            repository = new global::cytanor.config.ConfigKey("repository", "", @ClassLiteral<global::java.lang.String>.Value);
            filelocationEnabled = new global::cytanor.config.ConfigKey("filelocation.enabled", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            jndilocationEnabled = new global::cytanor.config.ConfigKey("jndilocation.enabled", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            repolocationEnabled = new global::cytanor.config.ConfigKey("repolocation.enabled", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            localhostEnabled = new global::cytanor.config.ConfigKey("localhost.enabled", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            allowParamDatasource = new global::cytanor.config.ConfigKey("allow.param.datasource", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            allowParamPassword = new global::cytanor.config.ConfigKey("allow.param.password", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            allowParamPrompt = new global::cytanor.config.ConfigKey("allow.param.prompt", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            allowParamInit = new global::cytanor.config.ConfigKey("allow.param.init", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            allowParamSproc = new global::cytanor.config.ConfigKey("allow.param.sproc", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            allowParamSf = new global::cytanor.config.ConfigKey("allow.param.sf", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            allowParamGf = new global::cytanor.config.ConfigKey("allow.param.gf", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            allowParamQueryfile = new global::cytanor.config.ConfigKey("allow.param.queryfile", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            allowParamStopafterpage = new global::cytanor.config.ConfigKey("allow.param.stopAfterPage", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            // Another Map key read through JSON, with an empty JSON object as default.
            pluginsActivated = new global::cytanor.config.ConfigKey("plugins.activated", "{}", @ClassLiteral<global::java.util.Map>.Value);
            adhocEnabled = new global::cytanor.config.ConfigKey("adhoc.enabled", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            // Default "0" read as an Integer.
            adhocDatalocationType = new global::cytanor.config.ConfigKey("adhoc.dataLocation.type", "0", @ClassLiteral<global::java.lang.Integer>.Value);
            adhocDatalocationDirectory = new global::cytanor.config.ConfigKey("adhoc.dataLocation.directory", "", @ClassLiteral<global::java.lang.String>.Value);
            adhocDatalocationRoot = new global::cytanor.config.ConfigKey("adhoc.dataLocation.root", "adhoc_root", @ClassLiteral<global::java.lang.String>.Value);
            // This key is typed String even though its value is "false"/"true", so getCurrent
            // returns text, not a Boolean.
            adhocSaveEnabled = new global::cytanor.config.ConfigKey("adhoc.save.enabled", "false", @ClassLiteral<global::java.lang.String>.Value);
            adhocSaveDirectory = new global::cytanor.config.ConfigKey("adhoc.save.directory", "", @ClassLiteral<global::java.lang.String>.Value);
            adhocUploadEnabled = new global::cytanor.config.ConfigKey("adhoc.upload.enabled", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            // Integer limits reject text such as "1k" or "1.5" and fall back to their default,
            // here 1024.
            adhocUploadSizelimit = new global::cytanor.config.ConfigKey("adhoc.upload.sizeLimit", "1024", @ClassLiteral<global::java.lang.Integer>.Value);
            adhocUploadColumnlimit = new global::cytanor.config.ConfigKey("adhoc.upload.columnLimit", "100", @ClassLiteral<global::java.lang.Integer>.Value);
            adhocRenderingFormat = new global::cytanor.config.ConfigKey("adhoc.rendering.format", "1", @ClassLiteral<global::java.lang.Integer>.Value);
            adhocDownloadStateEnabled = new global::cytanor.config.ConfigKey("adhoc.download.state.enabled", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            adhocDownloadRptEnabled = new global::cytanor.config.ConfigKey("adhoc.download.rpt.enabled", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            ccrepositoryPathlist = new global::cytanor.config.ConfigKey("ccrepository.pathlist", "", @ClassLiteral<global::java.lang.String>.Value);
            userdirectoriesEnabled = new global::cytanor.config.ConfigKey("userdirectories.enabled", "true", @ClassLiteral<global::java.lang.Boolean>.Value);
            userdirectoriesGuestAccountEnabled = new global::cytanor.config.ConfigKey("userdirectories.guestAccountEnabled", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            // The XML default is stored as plain text; convert returns it unchanged and does no
            // XML parsing.
            userdirectoriesPermissions = new global::cytanor.config.ConfigKey("userdirectories.permissions", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><reportpermissions><reports pattern=\"*\"><entry type=\"user\" name=\"*\" permission=\"6\"/></reports></reportpermissions>", @ClassLiteral<global::java.lang.String>.Value);
            appDataPath = new global::cytanor.config.ConfigKey("AppDataPath", "", @ClassLiteral<global::java.lang.String>.Value);
            backupLocation = new global::cytanor.config.ConfigKey("BackupLocation", "", @ClassLiteral<global::java.lang.String>.Value);
            backupDefinitions = new global::cytanor.config.ConfigKey("BackupDefinitions", "", @ClassLiteral<global::java.lang.String>.Value);
            // Uses the constant, so this key's initial default and
            // SCHEDULER_ENABLED_ACTIONS_DEFAULT start out equal; setDefault later changes only the
            // key's field, not the constant.
            schedulerEnabledActions = new global::cytanor.config.ConfigKey("scheduler_enabledActions", SCHEDULER_ENABLED_ACTIONS_DEFAULT, @ClassLiteral<global::java.lang.String>.Value);
            schedulerCustomActionDefinitions = new global::cytanor.config.ConfigKey("scheduler_customactiondefinitions", "", @ClassLiteral<global::java.lang.String>.Value);
            schedulerActions = new global::cytanor.config.ConfigKey("scheduler_Actions", "", @ClassLiteral<global::java.lang.String>.Value);
            schedulerActivated = new global::cytanor.config.ConfigKey("scheduler_activated", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            schedulerRuntimeOptions = new global::cytanor.config.ConfigKey("scheduler_runtimeOptions", "", @ClassLiteral<global::java.lang.String>.Value);
            schedulerMaxWorker = new global::cytanor.config.ConfigKey("scheduler.maxworker", "5", @ClassLiteral<global::java.lang.Integer>.Value);
            schedulerPropertiesChecker = new global::cytanor.config.ConfigKey("scheduler.propertieschecker", "", @ClassLiteral<global::java.lang.String>.Value);
            mailSmtphost = new global::cytanor.config.ConfigKey("mail.smtphost", "", @ClassLiteral<global::java.lang.String>.Value);
            // The mail ports are Integer keys, so "25" parses to 25 and text such as "smtp" falls
            // back to the default.
            mailSmtpport = new global::cytanor.config.ConfigKey("mail.smtpport", "25", @ClassLiteral<global::java.lang.Integer>.Value);
            mailPop3host = new global::cytanor.config.ConfigKey("mail.pop3host", "", @ClassLiteral<global::java.lang.String>.Value);
            mailPop3port = new global::cytanor.config.ConfigKey("mail.pop3port", "110", @ClassLiteral<global::java.lang.Integer>.Value);
            mailUser = new global::cytanor.config.ConfigKey("mail.user", "", @ClassLiteral<global::java.lang.String>.Value);
            mailPassword = new global::cytanor.config.ConfigKey("mail.password", "", @ClassLiteral<global::java.lang.String>.Value);
            mailSender = new global::cytanor.config.ConfigKey("mail.sender", "", @ClassLiteral<global::java.lang.String>.Value);
            // Default "0" read as an Integer.
            mailAuthentication = new global::cytanor.config.ConfigKey("mail.authentication", "0", @ClassLiteral<global::java.lang.Integer>.Value);
            // Kept as text; convert does not restrict it to any fixed set of values.
            mailEncryption = new global::cytanor.config.ConfigKey("mail.encryption", "NONE", @ClassLiteral<global::java.lang.String>.Value);
            schedulerCachefilterEnabled = new global::cytanor.config.ConfigKey("scheduler_cachefilter.enabled", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
            schedulerPassword = new global::cytanor.config.ConfigKey("scheduler_password", "", @ClassLiteral<global::java.lang.String>.Value);
            cacheClearonrequestcopy = new global::cytanor.config.ConfigKey("cache.clearOnRequestCopy", "", @ClassLiteral<global::java.lang.String>.Value);
            // The cluster keys are typed String even where the name suggests a switch, so "true"
            // comes back as the text "true", and an empty stored value returns the empty default.
            clusterEnabled = new global::cytanor.config.ConfigKey("cluster.enabled", "", @ClassLiteral<global::java.lang.String>.Value);
            clusterPort = new global::cytanor.config.ConfigKey("cluster.port", "", @ClassLiteral<global::java.lang.String>.Value);
            clusterLoadBalancingEnabled = new global::cytanor.config.ConfigKey("cluster.load_balancing_enabled", "", @ClassLiteral<global::java.lang.String>.Value);
            clusterLoadReduction = new global::cytanor.config.ConfigKey("cluster.load_reduction", "", @ClassLiteral<global::java.lang.String>.Value);
            clusterShowstatistic = new global::cytanor.config.ConfigKey("cluster.showStatistic", "", @ClassLiteral<global::java.lang.String>.Value);
            ipadresses = new global::cytanor.config.ConfigKey("ipadresses", "", @ClassLiteral<global::java.lang.String>.Value);
            schedulerConfigEnabled = new global::cytanor.config.ConfigKey("scheduler_config.enabled", "", @ClassLiteral<global::java.lang.String>.Value);
            schedulerConfigAddressfilter = new global::cytanor.config.ConfigKey("scheduler_config.addressfilter", "", @ClassLiteral<global::java.lang.String>.Value);
            // These obsolete allow.param keys are typed String with empty defaults, unlike the
            // Boolean allow.param keys above, so they return text rather than a Boolean.
            allowParamHost = new global::cytanor.config.ConfigKey("allow.param.host", "", @ClassLiteral<global::java.lang.String>.Value);
            allowParamCatalog = new global::cytanor.config.ConfigKey("allow.param.catalog", "", @ClassLiteral<global::java.lang.String>.Value);
            allowParamUrl = new global::cytanor.config.ConfigKey("allow.param.url", "", @ClassLiteral<global::java.lang.String>.Value);
            allowParamDatabase = new global::cytanor.config.ConfigKey("allow.param.database", "", @ClassLiteral<global::java.lang.String>.Value);
            allowParamSchema = new global::cytanor.config.ConfigKey("allow.param.schema", "", @ClassLiteral<global::java.lang.String>.Value);
            allowParamUser = new global::cytanor.config.ConfigKey("allow.param.user", "", @ClassLiteral<global::java.lang.String>.Value);
            allowParamDll = new global::cytanor.config.ConfigKey("allow.param.dll", "", @ClassLiteral<global::java.lang.String>.Value);
            allowParamSql = new global::cytanor.config.ConfigKey("allow.param.sql", "", @ClassLiteral<global::java.lang.String>.Value);
            // Header fields for plain and TLS listeners are read as separate Map values through
            // JSON.
            httpHeaderFields = new global::cytanor.config.ConfigKey("listener.header.http", "{}", @ClassLiteral<global::java.util.Map>.Value);
            httpsHeaderFields = new global::cytanor.config.ConfigKey("listener.header.https", "{}", @ClassLiteral<global::java.util.Map>.Value);
            // Once this line finishes, the registry holds every key built in this constructor, and
            // the first access to any static member can continue.
            queryOptimize = new global::cytanor.config.ConfigKey("query.optimize", "false", @ClassLiteral<global::java.lang.Boolean>.Value);
        }
        
        // The caller identity is created lazily on first use and then reused for all reflective
        // calls in convert.
        internal static global::ikvm.@internal.CallerID GetCallerId()
        {
            // Checked before each reflective call in convert; the first call creates the instance
            // and later calls return the stored one.
            if (callerId == null)
            {
                // CallerIdImpl is a nested subclass with no members of its own.
                callerId = new CallerIdImpl();
            }
            return callerId;
        }
        
        // Delegates to the runtime's Java-style serialization of the key name and default.
        [global::System.Security.SecurityCritical]
        protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // Static fields, including the registry and all key fields, are not written by this
            // instance-level serialization.
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }
        
        // Forwards to the virtual method, so a subclass that overrides GetObjectData also changes
        // what this interface call writes.
        void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            GetObjectData(info, context);
        }
        
        // Rebuilds the fields through the runtime's Java serialization. The resulting object is
        // not added to the registry, and its value type is null.
        protected ConfigKey(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // Because this path skips register, deserialized copies of a name can coexist with the
            // registered instance, and valueOf still returns the registered one.
            global::ikvm.@internal.Serialization.readObject(this, info);
        }
        
        // Reading any of these properties triggers the static constructor first, so each key is
        // created and registered before the first value is returned.
        public static ConfigKey SETUP_PROXY_METADATA { get { return setupProxyMetadata; } }
        public static ConfigKey LICENSEKEY { get { return licensekey; } }
        public static ConfigKey APPLICATION { get { return application; } }
        public static ConfigKey LICENSETOKEN { get { return licensetoken; } }
        public static ConfigKey REMOTEINTERFACE_ENABLED { get { return remoteinterfaceEnabled; } }
        public static ConfigKey STARTPAGE_LOCATION { get { return startpageLocation; } }
        public static ConfigKey IMPRINT_LOGO_URL { get { return imprintLogoUrl; } }
        public static ConfigKey IMPRINT_LOGO_WITH_TEXT { get { return imprintLogoWithText; } }
        public static ConfigKey IMPRINT_CONTENT_URL { get { return imprintContentUrl; } }
        public static ConfigKey IMPRINT_CONTENT_LINKTEXT { get { return imprintContentLinktext; } }
        public static ConfigKey COOKIEBANNER_ACTIVE { get { return cookiebannerActive; } }
        public static ConfigKey COOKIEBANNER_MESSAGE { get { return cookiebannerMessage; } }
        public static ConfigKey COOKIEBANNER_LINK { get { return cookiebannerLink; } }
        public static ConfigKey LISTENER_CONNECTION_TYPE { get { return listenerConnectionType; } }
        public static ConfigKey LISTENER_PORT { get { return listenerPort; } }
        public static ConfigKey LISTENER_BIND_ADDRESS { get { return listenerBindAddress; } }
        public static ConfigKey LISTENER_SSL_PORT { get { return listenerSslPort; } }
        public static ConfigKey LISTENER_SSL_REDIRECT { get { return listenerSslRedirect; } }
        public static ConfigKey LISTENER_SSL_CERTIFICATE { get { return listenerSslCertificate; } }
        public static ConfigKey LISTENER_SSL_PRIVATEKEY { get { return listenerSslPrivatekey; } }
        public static ConfigKey SERVER_URL { get { return serverUrl; } }
        public static ConfigKey CROSSDOMAIN_XML { get { return crossdomainXml; } }
        public static ConfigKey ROBOTS_TXT { get { return robotsTxt; } }
        public static ConfigKey MAX_CONCURRENT_REQUESTS { get { return maxConcurrentRequests; } }
        public static ConfigKey MAX_HTTP_REQUESTS { get { return maxHttpRequests; } }
        public static ConfigKey MAX_CONNECTIONS { get { return maxConnections; } }
        public static ConfigKey CONNECTION_POOL_TIMEOUT { get { return connectionPoolTimeout; } }
        public static ConfigKey LOGIN_TIMEOUT { get { return loginTimeout; } }
        public static ConfigKey QUERY_TIMEOUT { get { return queryTimeout; } }
        public static ConfigKey METADATACACHE_ENABLED { get { return metadatacacheEnabled; } }
        public static ConfigKey METADATACACHE_TIMEOUT { get { return metadatacacheTimeout; } }
        public static ConfigKey STOP_AFTER_PAGE { get { return stopAfterPage; } }
        public static ConfigKey ROW_LIMIT { get { return rowLimit; } }
        public static ConfigKey CROSSTAB_CELL_LIMIT { get { return crosstabCellLimit; } }
        public static ConfigKey JOB_CONCURRENT_TASKS { get { return jobConcurrentTasks; } }
        public static ConfigKey JOB_TIME_UNTIL_NEXT_JOB_PAUSED { get { return jobTimeUntilNextJobPaused; } }
        public static ConfigKey JOB_TIMEOUT { get { return jobTimeout; } }
        public static ConfigKey JOB_TIMEOUT_HARDKILL { get { return jobTimeoutHardkill; } }
        public static ConfigKey LIB_DIRECTORY { get { return libDirectory; } }
        public static ConfigKey FORMULA_EXPANDER_CLASS { get { return formulaExpanderClass; } }
        public static ConfigKey PROPERTY_CHECKER { get { return propertyChecker; } }
        public static ConfigKey REQUEST_HANDLER { get { return requestHandler; } }
        public static ConfigKey SERVLET_FILTER { get { return servletFilter; } }
        public static ConfigKey LANGUAGE_RESOURCE { get { return languageResource; } }
        public static ConfigKey COLLATION_DEFAULTCOLLATION { get { return collationDefaultcollation; } }
        public static ConfigKey COLLATION_LOCALE { get { return collationLocale; } }
        public static ConfigKey COLLATION_STRENGTH { get { return collationStrength; } }
        public static ConfigKey LOG_DRIVER { get { return logDriver; } }
        public static ConfigKey LOG_ENGINE { get { return logEngine; } }
        public static ConfigKey LOG_SERVER { get { return logServer; } }
        public static ConfigKey LOG_LEVEL { get { return logLevel; } }
        public static ConfigKey LOG_LEVELS { get { return logLevels; } }
        public static ConfigKey LOG_FILE { get { return logFile; } }
        public static ConfigKey LOG_DATEFORMAT { get { return logDateformat; } }
        public static ConfigKey LOG_MAXSIZE { get { return logMaxsize; } }
        public static ConfigKey LOG_MAXNUMBER { get { return logMaxnumber; } }
        public static ConfigKey LOG_DATA { get { return logData; } }
        public static ConfigKey CORE_FILE { get { return coreFile; } }
        public static ConfigKey CACHE_TYPE { get { return cacheType; } }
        public static ConfigKey ENGINE_CACHE_TIMEOUT { get { return engineCacheTimeout; } }
        public static ConfigKey RELOAD_ON_NEW_REQUEST { get { return reloadOnNewRequest; } }
        public static ConfigKey CACHE_CLEAR_ON_REQUEST { get { return cacheClearOnRequest; } }
        public static ConfigKey CACHE_DB_URL { get { return cacheDbUrl; } }
        public static ConfigKey CACHE_DB_USERNAME { get { return cacheDbUsername; } }
        public static ConfigKey CACHE_DB_PASSWORD { get { return cacheDbPassword; } }
        public static ConfigKey CACHE_DB_DRIVERCLASS { get { return cacheDbDriverclass; } }
        public static ConfigKey CACHE_HD_ROOT_DIRECTORY { get { return cacheHdRootDirectory; } }
        public static ConfigKey CACHE_HD_SUB_DIRECTORY { get { return cacheHdSubDirectory; } }
        public static ConfigKey ROWSOURCE_CACHE_ENABLED { get { return rowsourceCacheEnabled; } }
        public static ConfigKey ROWSOURCE_CACHE_HEAP_SIZE { get { return rowsourceCacheHeapSize; } }
        public static ConfigKey ROWSOURCE_CACHE_DISK_SIZE { get { return rowsourceCacheDiskSize; } }
        public static ConfigKey ROWSOURCE_CACHE_TIME_TO_LIVE { get { return rowsourceCacheTimeToLive; } }
        public static ConfigKey ROWSOURCE_CACHE_TIME_TO_IDLE { get { return rowsourceCacheTimeToIdle; } }
        public static ConfigKey FONT_PATH { get { return fontPath; } }
        public static ConfigKey USE_NATIVE_FONTS { get { return useNativeFonts; } }
        public static ConfigKey FONT_AUTO_SCALING { get { return fontAutoScaling; } }
        public static ConfigKey COMPRESS_FONT_VIEWER { get { return compressFontViewer; } }
        public static ConfigKey DEFAULT_ORIENTATION { get { return defaultOrientation; } }
        // Returns the key whose default was fixed from the locale at type initialization; a later
        // change can be made only through setDefault.
        public static ConfigKey DEFAULT_PAPERSIZE { get { return defaultPapersize; } }
        public static ConfigKey ONERROR_EXECUTESQL_WITHOUTSF { get { return onerrorExecutesqlWithoutsf; } }
        public static ConfigKey USE_CLIENT_LOCALE { get { return useClientLocale; } }
        public static ConfigKey USE_CLIENT_TIMEZONE { get { return useClientTimezone; } }
        public static ConfigKey HAS_GROUP_TREE { get { return hasGroupTree; } }
        public static ConfigKey PERMISSION_ALLOW_UNKNOWN_DATASOURCE { get { return permissionAllowUnknownDatasource; } }
        public static ConfigKey PROMPT_BEHAVIOR { get { return promptBehavior; } }
        public static ConfigKey COMPATIBILITY_LEVEL { get { return compatibilityLevel; } }
        public static ConfigKey TOLERATE_ERRORS { get { return tolerateErrors; } }
        public static ConfigKey MAXIMUM_ERRORS { get { return maximumErrors; } }
        public static ConfigKey DEFAULT_RENDERING_FORMAT { get { return defaultRenderingFormat; } }
        public static ConfigKey SUPPORT_EMAIL { get { return supportEmail; } }
        public static ConfigKey PDF_ASIAN_FONT_ENCODING { get { return pdfAsianFontEncoding; } }
        public static ConfigKey MAP_TO_ADOBE_FONTS { get { return mapToAdobeFonts; } }
        public static ConfigKey PDF_REPLACE_MISSING_CHAR { get { return pdfReplaceMissingChar; } }
        public static ConfigKey COMPRESSED_PDF { get { return compressedPdf; } }
        public static ConfigKey TAGGED_PDF { get { return taggedPdf; } }
        public static ConfigKey PDF_REPLACE_NOT_EMBEDDED_FONTS { get { return pdfReplaceNotEmbeddedFonts; } }
        public static ConfigKey PDF_SANSSERIF_FONT_LIST { get { return pdfSansserifFontList; } }
        public static ConfigKey PDF_SERIF_FONT_LIST { get { return pdfSerifFontList; } }
        public static ConfigKey PDF_MONOSPACED_FONT_LIST { get { return pdfMonospacedFontList; } }
        public static ConfigKey SIGN_PDF_ENABLED { get { return signPdfEnabled; } }
        public static ConfigKey SIGN_KEYSTORE_TYPE { get { return signKeystoreType; } }
        public static ConfigKey SIGN_KEYSTORE_FILE { get { return signKeystoreFile; } }
        public static ConfigKey SIGN_KEYSTORE_PASSWORD { get { return signKeystorePassword; } }
        public static ConfigKey SIGN_KEY_NAME { get { return signKeyName; } }
        public static ConfigKey SIGN_KEY_PASSWORD { get { return signKeyPassword; } }
        public static ConfigKey USE_SET_PAGE_DEVICE { get { return useSetPageDevice; } }
        public static ConfigKey USE_IMAGE_COMPRESSION { get { return useImageCompression; } }
        public static ConfigKey FONTMAPPING_PS_SERIF { get { return fontmappingPsSerif; } }
        public static ConfigKey FONTMAPPING_PS_SANSSERIF { get { return fontmappingPsSansserif; } }
        public static ConfigKey FONTMAPPING_PS_MONOSPACED { get { return fontmappingPsMonospaced; } }
        public static ConfigKey FONTMAPPING_RTF_SERIF { get { return fontmappingRtfSerif; } }
        public static ConfigKey FONTMAPPING_RTF_SANSSERIF { get { return fontmappingRtfSansserif; } }
        public static ConfigKey FONTMAPPING_RTF_MONOSPACED { get { return fontmappingRtfMonospaced; } }
        public static ConfigKey FONTMAPPING_XLS_SERIF { get { return fontmappingXlsSerif; } }
        public static ConfigKey FONTMAPPING_XLS_SANSSERIF { get { return fontmappingXlsSansserif; } }
        public static ConfigKey FONTMAPPING_XLS_MONOSPACED { get { return fontmappingXlsMonospaced; } }
        public static ConfigKey XLS_CELLDISTRIBUTION { get { return xlsCelldistribution; } }
        public static ConfigKey XLS_CELLTRUNCATE { get { return xlsCelltruncate; } }
        public static ConfigKey TXT_FONTNAME { get { return txtFontname; } }
        public static ConfigKey TXT_FONTSIZE { get { return txtFontsize; } }
        // Returns the array-typed key whose conversion depends on the JSON step.
        public static ConfigKey AUTHENTICATION_SETTINGS { get { return authenticationSettings; } }
        public static ConfigKey AUTHENTICATION_ALLOW_NEW_USER { get { return authenticationAllowNewUser; } }
        // Returns the key with a null default, so callers of its getCurrent must handle null.
        public static ConfigKey MASTER_PASSWORD { get { return masterPassword; } }
        public static ConfigKey PERMISSION_LOGINTYPE { get { return permissionLogintype; } }
        public static ConfigKey PERMISSION_LOGINURL { get { return permissionLoginurl; } }
        public static ConfigKey PERMISSION_LOGINURL_TRUSTALL { get { return permissionLoginurlTrustall; } }
        public static ConfigKey PERMISSION_GUEST_ACTIVATED { get { return permissionGuestActivated; } }
        public static ConfigKey PERMISSION_GUEST_USERNAME { get { return permissionGuestUsername; } }
        public static ConfigKey REMOTE_INTERFACE_IPFILTER { get { return remoteInterfaceIpfilter; } }
        public static ConfigKey SYSTEMPERMISSION_ENABLED { get { return systempermissionEnabled; } }
        public static ConfigKey SYSTEMPERMISSIONS { get { return systempermissions; } }
        public static ConfigKey PERMISSION_ENABLED { get { return permissionEnabled; } }
        public static ConfigKey PERMISSION { get { return permission; } }
        public static ConfigKey REPOSITORY_ENABLED { get { return repositoryEnabled; } }
        public static ConfigKey REPOSITORY { get { return repository; } }
        public static ConfigKey FILELOCATION_ENABLED { get { return filelocationEnabled; } }
        public static ConfigKey JNDILOCATION_ENABLED { get { return jndilocationEnabled; } }
        public static ConfigKey REPOLOCATION_ENABLED { get { return repolocationEnabled; } }
        public static ConfigKey LOCALHOST_ENABLED { get { return localhostEnabled; } }
        public static ConfigKey ALLOW_PARAM_DATASOURCE { get { return allowParamDatasource; } }
        public static ConfigKey ALLOW_PARAM_PASSWORD { get { return allowParamPassword; } }
        public static ConfigKey ALLOW_PARAM_PROMPT { get { return allowParamPrompt; } }
        public static ConfigKey ALLOW_PARAM_INIT { get { return allowParamInit; } }
        public static ConfigKey ALLOW_PARAM_SPROC { get { return allowParamSproc; } }
        public static ConfigKey ALLOW_PARAM_SF { get { return allowParamSf; } }
        public static ConfigKey ALLOW_PARAM_GF { get { return allowParamGf; } }
        public static ConfigKey ALLOW_PARAM_QUERYFILE { get { return allowParamQueryfile; } }
        public static ConfigKey ALLOW_PARAM_STOPAFTERPAGE { get { return allowParamStopafterpage; } }
        public static ConfigKey PLUGINS_ACTIVATED { get { return pluginsActivated; } }
        public static ConfigKey ADHOC_ENABLED { get { return adhocEnabled; } }
        public static ConfigKey ADHOC_DATALOCATION_TYPE { get { return adhocDatalocationType; } }
        public static ConfigKey ADHOC_DATALOCATION_DIRECTORY { get { return adhocDatalocationDirectory; } }
        public static ConfigKey ADHOC_DATALOCATION_ROOT { get { return adhocDatalocationRoot; } }
        public static ConfigKey ADHOC_SAVE_ENABLED { get { return adhocSaveEnabled; } }
        public static ConfigKey ADHOC_SAVE_DIRECTORY { get { return adhocSaveDirectory; } }
        public static ConfigKey ADHOC_UPLOAD_ENABLED { get { return adhocUploadEnabled; } }
        public static ConfigKey ADHOC_UPLOAD_SIZELIMIT { get { return adhocUploadSizelimit; } }
        public static ConfigKey ADHOC_UPLOAD_COLUMNLIMIT { get { return adhocUploadColumnlimit; } }
        public static ConfigKey ADHOC_RENDERING_FORMAT { get { return adhocRenderingFormat; } }
        public static ConfigKey ADHOC_DOWNLOAD_STATE_ENABLED { get { return adhocDownloadStateEnabled; } }
        public static ConfigKey ADHOC_DOWNLOAD_RPT_ENABLED { get { return adhocDownloadRptEnabled; } }
        public static ConfigKey CCREPOSITORY_PATHLIST { get { return ccrepositoryPathlist; } }
        public static ConfigKey USERDIRECTORIES_ENABLED { get { return userdirectoriesEnabled; } }
        public static ConfigKey USERDIRECTORIES_GUEST_ACCOUNT_ENABLED { get { return userdirectoriesGuestAccountEnabled; } }
        public static ConfigKey USERDIRECTORIES_PERMISSIONS { get { return userdirectoriesPermissions; } }
        public static ConfigKey APP_DATA_PATH { get { return appDataPath; } }
        public static ConfigKey BACKUP_LOCATION { get { return backupLocation; } }
        public static ConfigKey BACKUP_DEFINITIONS { get { return backupDefinitions; } }
        public static ConfigKey SCHEDULER_ENABLED_ACTIONS { get { return schedulerEnabledActions; } }
        public static ConfigKey SCHEDULER_CUSTOM_ACTION_DEFINITIONS { get { return schedulerCustomActionDefinitions; } }
        public static ConfigKey SCHEDULER_ACTIONS { get { return schedulerActions; } }
        public static ConfigKey SCHEDULER_ACTIVATED { get { return schedulerActivated; } }
        public static ConfigKey SCHEDULER_RUNTIME_OPTIONS { get { return schedulerRuntimeOptions; } }
        public static ConfigKey SCHEDULER_MAX_WORKER { get { return schedulerMaxWorker; } }
        public static ConfigKey SCHEDULER_PROPERTIES_CHECKER { get { return schedulerPropertiesChecker; } }
        public static ConfigKey MAIL_SMTPHOST { get { return mailSmtphost; } }
        public static ConfigKey MAIL_SMTPPORT { get { return mailSmtpport; } }
        public static ConfigKey MAIL_POP3HOST { get { return mailPop3host; } }
        public static ConfigKey MAIL_POP3PORT { get { return mailPop3port; } }
        public static ConfigKey MAIL_USER { get { return mailUser; } }
        public static ConfigKey MAIL_PASSWORD { get { return mailPassword; } }
        public static ConfigKey MAIL_SENDER { get { return mailSender; } }
        public static ConfigKey MAIL_AUTHENTICATION { get { return mailAuthentication; } }
        public static ConfigKey MAIL_ENCRYPTION { get { return mailEncryption; } }
        public static ConfigKey SCHEDULER_CACHEFILTER_ENABLED { get { return schedulerCachefilterEnabled; } }
        public static ConfigKey SCHEDULER_PASSWORD { get { return schedulerPassword; } }
        public static ConfigKey CACHE_CLEARONREQUESTCOPY { get { return cacheClearonrequestcopy; } }
        public static ConfigKey CLUSTER_ENABLED { get { return clusterEnabled; } }
        public static ConfigKey CLUSTER_PORT { get { return clusterPort; } }
        public static ConfigKey CLUSTER_LOAD_BALANCING_ENABLED { get { return clusterLoadBalancingEnabled; } }
        public static ConfigKey CLUSTER_LOAD_REDUCTION { get { return clusterLoadReduction; } }
        public static ConfigKey CLUSTER_SHOWSTATISTIC { get { return clusterShowstatistic; } }
        public static ConfigKey IPADRESSES { get { return ipadresses; } }
        public static ConfigKey SCHEDULER_CONFIG_ENABLED { get { return schedulerConfigEnabled; } }
        public static ConfigKey SCHEDULER_CONFIG_ADDRESSFILTER { get { return schedulerConfigAddressfilter; } }
        public static ConfigKey ALLOW_PARAM_HOST { get { return allowParamHost; } }
        public static ConfigKey ALLOW_PARAM_CATALOG { get { return allowParamCatalog; } }
        public static ConfigKey ALLOW_PARAM_URL { get { return allowParamUrl; } }
        public static ConfigKey ALLOW_PARAM_DATABASE { get { return allowParamDatabase; } }
        public static ConfigKey ALLOW_PARAM_SCHEMA { get { return allowParamSchema; } }
        public static ConfigKey ALLOW_PARAM_USER { get { return allowParamUser; } }
        public static ConfigKey ALLOW_PARAM_DLL { get { return allowParamDll; } }
        public static ConfigKey ALLOW_PARAM_SQL { get { return allowParamSql; } }
        public static ConfigKey HTTP_HEADER_FIELDS { get { return httpHeaderFields; } }
        public static ConfigKey HTTPS_HEADER_FIELDS { get { return httpsHeaderFields; } }
        // Last property, matching the last key built in the static constructor.
        public static ConfigKey QUERY_OPTIMIZE { get { return queryOptimize; } }
        
        // Serves only as the caller identity passed to getMethod, invoke, getConstructor and
        // newInstance in convert.
        private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
        {
            /// <summary>
            /// Internal, so it is created only through GetCallerId.
            /// </summary>
            internal CallerIdImpl()
            {
            }
        }
    }
}
