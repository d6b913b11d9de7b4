/*
 * Declares storage for an event log. EventData is written in, and events are read back by an int
 * argument as an iterator of string arrays. Content is read as a stream that may be null, and the
 * store can be closed or deleted.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;
using java.util;

namespace cytanor.persistence
{
    [SourceFile("SourceFile")]
    public interface EventLogPersistence
    {
        void close();

        void write(cytanor.logging.EventLog.EventData eventData);

        void delete();

        [Signature("(I)Ljava/util/Iterator<[Ljava/lang/String;>;")]
        Iterator getEvents(int i);

        [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
        InputStream getContent(int i);
    }
}
