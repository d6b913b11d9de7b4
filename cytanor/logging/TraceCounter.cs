/*
 * Answers whether a logging event exceeds a trace limit; as written, traceLimitExceeded returns
 * false for every event, so no event is treated as over the limit.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

#pragma warning disable CS1522 // Empty switch block

namespace cytanor.logging
{
  [SourceFile("TraceCounter.java")]
  public class TraceCounter : Object
  {
    [LineNumberTable(7)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public TraceCounter()
    {
    }

    [LineNumberTable(15)]
    public virtual bool traceLimitExceeded(LoggingEvent @event)
    {
      return false;
    }
  }
}
