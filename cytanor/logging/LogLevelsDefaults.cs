/*
 * A map from logger name to integer log level whose get always returns a value: an absent key gets
 * a default derived from the "Config" entry, and every result is capped at 4.
 */
using System;
using System.ComponentModel;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using ikvm.@internal;

#pragma warning disable CS1522 // Empty switch block

namespace cytanor.logging
{
  [Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/Integer;>;")]
  [SourceFile("LogLevelsDefaults.java")]
  [Serializable]
  public class LogLevelsDefaults : HashMap
  {
    [LineNumberTable(new byte[]
    {
      159, 138, 66, 110, 132, 114, 142, 208, 109, 138, 
      200, 106, 136
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Integer get(object key)
    {
      // A key mapped to null is treated the same as an absent key.
      Integer integer = (Integer) base.get(key);
      if (integer == null)
      {
        Integer obj = (Integer) base.get("Config");
        // Loggers in CoreLoggers.CORE_LOGGERS inherit the "Config" level unchanged; other loggers get at
        // most level 1, or 0 when "Config" is set below 1.
        switch (CoreLoggers.CORE_LOGGERS.contains(key))
        {
          case false:
            integer = obj != null && obj.intValue() < 1 ? Integer.valueOf(0) : Integer.valueOf(1);
            break;
          case true:
            integer = obj == null ? Integer.valueOf(1) : obj;
            break;
        }
      }
      // The cap also applies to stored values; example: with "Config"=3, a core logger gets 3 and
      // any other logger gets 1, while a stored 7 becomes 4.
      if (integer.intValue() > 4)
        integer = Integer.valueOf(4);
      return integer;
    }

    [LineNumberTable(9)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public LogLevelsDefaults()
    {
    }

    [LineNumberTable(9)]
    [Modifiers(Modifiers.Synthetic | Modifiers.Bridge | Modifiers.Public)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual object __ncd2833f1648ea169d246a9ca(object obj)
    {
      return this.get(obj);
    }

    [HideFromJava]
    protected LogLevelsDefaults(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
  }
}
