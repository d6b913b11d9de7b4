/*
 * A Java-style enum of six server and configuration events, each of which can write a localized
 * message to a shared event log. The static constructor creates the constants with ordinals 0 to 5
 * and records them in allValues. It then registers the event log under the name "system" and loads
 * the message bundle. log looks up the text for a constant by its name and passes it to that event
 * log. values, valueOf, the read-only properties and the nested __Enum all expose the same six
 * constants in the same order.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using cytanor.classloader;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using cytanor.usersandgroups;
using ikvm.@internal;

#pragma warning disable CS1522 // Empty switch block

namespace cytanor.logging
{
  [Signature("Ljava/lang/Enum<Lcom/solrivik/logging/SystemEventLog;>;")]
  [SourceFile("SystemEventLog.java")]
  [Serializable]
  [Modifiers(Modifiers.Enum | Modifiers.Super | Modifiers.Final | Modifiers.Public)]
  public sealed class SystemEventLog : java.lang.Enum
  {
    [Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
    internal static SystemEventLog serverStarted;
    [Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
    internal static SystemEventLog serverStopped;
    [Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
    internal static SystemEventLog serverRestarted;
    [Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
    internal static SystemEventLog configurationChanged;
    [Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
    internal static SystemEventLog configurationCreated;
    [Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
    internal static SystemEventLog configurationDeleted;
    /// <summary>
    /// Shared by all constants; created by EventLog.register in the static constructor.
    /// </summary>
    [Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static)]
    [Signature("Lcom/solrivik/logging/EventLog<Lcom/solrivik/logging/SystemEventLog;>;")]
    private static EventLog eventLog;
    /// <summary>
    /// The message bundle used by log, also exposed through MSG.
    /// </summary>
    internal static I18nMessages messages;
    /// <summary>
    /// The constants in ordinal order; values copies this array rather than handing it out.
    /// </summary>
    [Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
    private static SystemEventLog[] allValues;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    public static void EnsureInitialized()
    {
    }

    /// <summary>
    /// The message key is "eventlog." plus the constant name, so ServerStarted looks up
    /// "eventlog.ServerStarted". params fill in that message, and the default locale is read again
    /// on each call.
    /// </summary>
    [LineNumberTable(new byte[] {159, 137, 162, 127, 18, 118})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void log(params object[] @params)
    {
      string msg = SystemEventLog.messages.getMsg(Locale.getDefault(), new StringBuilder().append("eventlog.").append(this.name()).toString(), @params);
      SystemEventLog.eventLog.log(this, msg, null, new object[0]);
    }

    /// <summary>
    /// Name and ordinal go to java.lang.Enum, which supplies the name() that log uses to build its
    /// key.
    /// </summary>
    [Signature("()V")]
    [LineNumberTable(11)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private SystemEventLog(string str, int i)
      : base(str, i)
    {
      GC.KeepAlive(this);
    }

    [LineNumberTable(11)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static SystemEventLog[] values()
    {
      // Returns a copy, so callers cannot reorder or replace the shared constants.
      return (SystemEventLog[]) SystemEventLog.allValues.Clone();
    }

    [LineNumberTable(11)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static SystemEventLog valueOf(string name)
    {
      // Matches the exact constant name, such as "ServerStopped"; java.lang.Enum.valueOf throws
      // IllegalArgumentException for an unknown name.
      return (SystemEventLog) java.lang.Enum.valueOf(ClassLiteral<SystemEventLog>.Value, name);
    }

    /// <summary>
    /// Constants are created before allValues so the array holds them; eventLog and messages come
    /// last, so log can run only once this constructor has finished.
    /// </summary>
    [LineNumberTable(new byte[] {159, 139, 66, 63, 66, 191, 29, 144})]
    static SystemEventLog()
    {
      SystemEventLog.serverStarted = new SystemEventLog("ServerStarted", 0);
      SystemEventLog.serverStopped = new SystemEventLog("ServerStopped", 1);
      SystemEventLog.serverRestarted = new SystemEventLog("ServerRestarted", 2);
      SystemEventLog.configurationChanged = new SystemEventLog("ConfigurationChanged", 3);
      SystemEventLog.configurationCreated = new SystemEventLog("ConfigurationCreated", 4);
      SystemEventLog.configurationDeleted = new SystemEventLog("ConfigurationDeleted", 5);
      SystemEventLog.allValues = new SystemEventLog[6]
      {
        SystemEventLog.serverStarted,
        SystemEventLog.serverStopped,
        SystemEventLog.serverRestarted,
        SystemEventLog.configurationChanged,
        SystemEventLog.configurationCreated,
        SystemEventLog.configurationDeleted
      };
      SystemEventLog.eventLog = EventLog.register("system");
      SystemEventLog.messages = new I18nMessages("cytanor.logging.i18n.Logging", ClassLiteral<UsersAndGroups>.Value);
    }

    [Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
    public static SystemEventLog ServerStarted
    {
      [HideFromJava] get => SystemEventLog.serverStarted;
    }

    [Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
    public static SystemEventLog ServerStopped
    {
      [HideFromJava] get => SystemEventLog.serverStopped;
    }

    [Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
    public static SystemEventLog ServerRestarted
    {
      [HideFromJava] get => SystemEventLog.serverRestarted;
    }

    [Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
    public static SystemEventLog ConfigurationChanged
    {
      [HideFromJava] get => SystemEventLog.configurationChanged;
    }

    [Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
    public static SystemEventLog ConfigurationCreated
    {
      [HideFromJava] get => SystemEventLog.configurationCreated;
    }

    [Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
    public static SystemEventLog ConfigurationDeleted
    {
      [HideFromJava] get => SystemEventLog.configurationDeleted;
    }

    /// <summary>
    /// The same bundle as messages, made available to code outside this type.
    /// </summary>
    [Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public)]
    public static I18nMessages MSG
    {
      [HideFromJava] get => SystemEventLog.messages;
    }

    /// <summary>
    /// Lists the constant names in ordinal order, matching allValues.
    /// </summary>
    [Serializable]
    [HideFromJava]
    public enum __Enum
    {
      ServerStarted,
      ServerStopped,
      ServerRestarted,
      ConfigurationChanged,
      ConfigurationCreated,
      ConfigurationDeleted,
    }
  }
}
