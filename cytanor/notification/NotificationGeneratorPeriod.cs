/*
 * Declares a period that yields a string key. The key is annotated Nullable and may be null.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.notification
{
    [SourceFile("SourceFile")]
    public interface NotificationGeneratorPeriod
    {
        [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
        string getPeriodKey();
    }
}
