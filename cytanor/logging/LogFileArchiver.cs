/*
 * Keeps the process's log outputs in step with three configuration values: JDBC driver logging on
 * or off, engine logger stream on or off, and the log file path. Each of the three nested
 * ConfigValue subclasses stores its new value and then calls updateLogStreams. That method opens
 * the file for appending and hands the resulting stream to DriverManager and LogManager. It falls
 * back to System.out when no file is set or opening fails, then closes the previously open file
 * stream and reports failures. All of this state is static, so every instance shares it. As a
 * LoggingAppender, an instance only triggers archiving through FileArchiver, with getFile naming
 * the current file.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;
using cytanor.config;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.sql;

#pragma warning disable CS1522 // Empty switch block

namespace cytanor.logging
{
  [Implements(new string[] { "cytanor.logging.LoggingAppender" })]
  [SourceFile("LogFileArchiver.java")]
  public class LogFileArchiver : FileArchiver, LoggingAppender
  {
    // Whether DriverManager should receive the log stream; read as a java.lang.Boolean in
    // updateLogStreams.
    [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
    [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
    private static ConfigValue jdbcLogEnabled;
    // The stream this class last gave to DriverManager, compared by reference so that a log stream
    // installed by other code is not cleared here.
    private static PrintStream jdbcLogStream;
    // The file stream currently open on the log file, or null; a successful open replaces it, and
    // the previous one is then closed.
    private static FileOutputStream logFileStream;
    [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
    [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
    private static ConfigValue loggerStreamEnabled;
    // Not final: LogFileConfigValue.setValue reassigns it through setLogFileConfig, passing the
    // instance whose value was just set.
    [Signature("Lcom/solrivik/config/ConfigValue<Ljava/io/File;>;")]
    private static ConfigValue logFile;
    [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
    [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Integer;>;")]
    private static ConfigValue intConfigA;
    [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
    [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Integer;>;")]
    private static ConfigValue intConfigB;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    public static void EnsureInitialized()
    {
    }

    [LineNumberTable(new byte[]
    {
      159, 124, 66, 104, 130, 113, 118, 150, 151, 103, 
      167, 103, 100, 144, 109, 107, 159, 1, byte.MaxValue, 13, 
      69, 227, 60, 131, 101, 104, 131, 136, 196, 104, 
      139, 110, 132, 187, 3, 99, 165, 101, 104, 127, 
      3, 138
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void updateLogStreams()
    {
      // Calls that arrive before the static constructor assigns logFile return without touching
      // any stream.
      if (LogFileArchiver.logFile == null)
        return;
      File file = (File) LogFileArchiver.logFile.get();
      // Both flags are unboxed directly, so each config value must hold a non-null Boolean by the
      // time this runs.
      bool flag1 = ((java.lang.Boolean) LogFileArchiver.jdbcLogEnabled.get()).booleanValue();
      bool flag2 = ((java.lang.Boolean) LogFileArchiver.loggerStreamEnabled.get()).booleanValue();
      // Driver logging is detached only when it is switched off and DriverManager still holds the
      // stream this class installed.
      if (!flag1 && LogFileArchiver.jdbcLogStream != null && DriverManager.getLogStream() == LogFileArchiver.jdbcLogStream)
      {
        DriverManager.setLogStream(null);
        LogFileArchiver.jdbcLogStream = null;
      }
      // The old file stream is set aside and closed only after the new stream has been handed out,
      // so DriverManager and LogManager are switched away before it closes.
      FileOutputStream fileOutputStream = LogFileArchiver.logFileStream;
      java.lang.Exception ex = null;
      PrintStream printStream;
      // A file is opened only when a path is set and at least one output wants it; example: driver
      // on, engine off, file set gives the file stream to DriverManager and null to LogManager.
      if (file != null && (flag1 | flag2))
      {
        try
        {
          // Append mode keeps earlier log content across reopenings.
          LogFileArchiver.logFileStream = new FileOutputStream(file, true);
          // The length is read after opening, so a file just created by the open counts as empty;
          // the three-byte UTF-8 byte order mark is written only at the very start of a file.
          if (file.length() == 0L)
          {
            byte[] bytes = new byte[] { 0xEF, 0xBB, 0xBF };
            LogFileArchiver.logFileStream.write(bytes);
          }
          // Autoflush is off, and text is encoded as UTF-8 to match the header bytes.
          printStream = new PrintStream(LogFileArchiver.logFileStream, false, "UTF8");
        }
        catch (System.Exception ex1)
        {
          // Exceptions that do not map to java.lang.Exception are rethrown; mapped ones are kept
          // for reporting, and output falls back to System.out.
          java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex1, ByteCodeHelper.MapFlags.None);
          if (exception == null)
            throw;
          ex = exception;
          printStream = java.lang.System.@out;
        }
      }
      else
        printStream = java.lang.System.@out;
      // When driver logging is off, no stream is given here; detaching was handled above.
      if (flag1)
      {
        LogFileArchiver.jdbcLogStream = printStream;
        DriverManager.setLogStream(LogFileArchiver.jdbcLogStream);
      }
      // The engine logger receives null rather than a stream when its flag is off.
      LogManager.setLogStream(!flag2 ? null : printStream);
      // A failure to close the old stream is recorded in ex, replacing any earlier open failure,
      // and is reported below.
      if (fileOutputStream != null)
      {
        try
        {
          fileOutputStream.close();
        }
        catch (IOException ex1)
        {
          ex = ByteCodeHelper.MapException<IOException>(ex1, ByteCodeHelper.MapFlags.NoRemapping);
        }
      }
      // A recorded failure is logged through the config logger, first the file path and then the
      // exception itself.
      if (ex == null)
        return;
      Logger configLogger = LogManager.getConfigLogger();
      configLogger.error(new StringBuilder().append("Could not create log stream to file: ").append(file).toString());
      configLogger.error(ex);
    }

    [LineNumberTable(19)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public LogFileArchiver()
    {
    }

    // Each event only triggers archivIfNeeded; the event itself is not written here.
    [LineNumberTable(new byte[] {159, 110, 98, 105})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void append([DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })] LoggingEvent @event)
    {
      this.archivIfNeeded();
    }

    // May return null, for example when the configured path is an empty string, which toFile turns
    // into null.
    [LineNumberTable(138)]
    [DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override File getFile() => (File) LogFileArchiver.logFile.get();

    // Points logFile at the given config value and returns it; LogFileConfigValue.setValue passes
    // itself here before the streams are updated.
    [Modifiers(Modifiers.Synthetic | Modifiers.Static)]
    [LineNumberTable(19)]
    internal static ConfigValue setLogFileConfig(ConfigValue cv) => LogFileArchiver.logFile = cv;

    // Each nested config type is prepared before its instance is built; logFile is assigned after
    // the two flags, so updateLogStreams does nothing until that assignment.
    [LineNumberTable(new byte[] {159, 137, 103, 245, 76, 245, 72, 245, 84, 149})]
    static LogFileArchiver()
    {
      FileArchiver.EnsureStaticInit();
      LogFileArchiver.JdbcLogConfigValue.EnsureInitialized();
      LogFileArchiver.jdbcLogEnabled = new LogFileArchiver.JdbcLogConfigValue(ConfigKey.LOG_DRIVER);
      LogFileArchiver.LoggerStreamConfigValue.EnsureInitialized();
      LogFileArchiver.loggerStreamEnabled = new LogFileArchiver.LoggerStreamConfigValue(ConfigKey.LOG_ENGINE);
      LogFileArchiver.LogFileConfigValue.EnsureInitialized();
      LogFileArchiver.logFile = new LogFileArchiver.LogFileConfigValue(ConfigKey.LOG_FILE);
      ConfigValue.ans();
      LogFileArchiver.intConfigA = new ConfigValue(ConfigKey.LOG_MAXSIZE);
      ConfigValue.ans();
      LogFileArchiver.intConfigB = new ConfigValue(ConfigKey.LOG_MAXNUMBER);
    }

    [SourceFile("LogFileArchiver.java")]
    [EnclosingMethod(null, null, null)]
    [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
    [SpecialName]
    internal sealed class LoggerStreamConfigValue : ConfigValue
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public static void EnsureInitialized()
      {
      }

      [LineNumberTable(33)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal LoggerStreamConfigValue(ConfigKey key) : base(key)
      {
      }

      /// <summary>
      /// The value is stored before updateLogStreams runs, because that method reads it back
      /// through get.
      /// </summary>
      [LineNumberTable(new byte[] {159, 133, 66, 104, 104})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [Throws(typeof (IllegalArgumentException))]
      protected internal override void setValue([DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })] string strValue)
      {
        base.setValue(strValue);
        LogFileArchiver.updateLogStreams();
      }

      [HideFromJava]
      static LoggerStreamConfigValue() => ConfigValue.ans();
    }

    [SourceFile("LogFileArchiver.java")]
    [EnclosingMethod(null, null, null)]
    [Signature("Lcom/solrivik/config/ConfigValue<Ljava/io/File;>;")]
    [SpecialName]
    internal sealed class LogFileConfigValue : ConfigValue
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public static void EnsureInitialized()
      {
      }

      [LineNumberTable(41)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal LogFileConfigValue(ConfigKey key) : base(key)
      {
      }

      /// <summary>
      /// An empty string yields null, meaning no log file; otherwise the path is made absolute and
      /// its parent directories are created. For example, "logs/app.log" resolves against the
      /// working directory and creates "logs" if it is missing. strValue must not be null.
      /// </summary>
      [LineNumberTable(new byte[] {159, 131, 66, 106, 109, 109, 131})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [Throws(typeof (IllegalArgumentException))]
      internal File toFile([DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })] string strValue)
      {
        if (strValue.Length <= 0)
          return null;
        File file;
        (file = new File(strValue).getAbsoluteFile()).getParentFile().mkdirs();
        return file;
      }

      /// <summary>
      /// Registers this instance as logFile before updating, so updateLogStreams reads the file
      /// from the value that was just set.
      /// </summary>
      [LineNumberTable(new byte[] {159, 129, 162, 104, 104, 104})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [Throws(typeof (IllegalArgumentException))]
      protected internal override void setValue([DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })] string strValue)
      {
        base.setValue(strValue);
        LogFileArchiver.setLogFileConfig(this);
        LogFileArchiver.updateLogStreams();
      }

      /// <summary>
      /// Routes generic conversion to toFile, so stored values are File objects or null.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      [Throws(typeof (IllegalArgumentException))]
      [Modifiers(Modifiers.Synthetic | Modifiers.Protected | Modifiers.Bridge)]
      [LineNumberTable(41)]
      protected internal override object convert([DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })] string str)
      {
        return this.toFile(str);
      }

      [HideFromJava]
      static LogFileConfigValue() => ConfigValue.ans();
    }

    [SourceFile("LogFileArchiver.java")]
    [EnclosingMethod(null, null, null)]
    [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
    [SpecialName]
    internal sealed class JdbcLogConfigValue : ConfigValue
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      [SpecialName]
      public static void EnsureInitialized()
      {
      }

      [LineNumberTable(21)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal JdbcLogConfigValue(ConfigKey key) : base(key)
      {
      }

      /// <summary>
      /// Uses the same store-then-update order as the other two setters, so a change to the driver
      /// flag takes effect at once.
      /// </summary>
      [LineNumberTable(new byte[] {159, 136, 66, 104, 104})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [Throws(typeof (IllegalArgumentException))]
      protected internal override void setValue([DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })] string strValue)
      {
        base.setValue(strValue);
        LogFileArchiver.updateLogStreams();
      }

      [HideFromJava]
      static JdbcLogConfigValue() => ConfigValue.ans();
    }
  }
}
