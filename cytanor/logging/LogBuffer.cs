/*
 * A fixed ring of 500 LoggingEvent slots shared by threads that call add and threads that call
 * take. All coordination goes through the monitor of the array itself, using wait and notify. A
 * null slot means free: add waits while the slot at the write index is still occupied, which means
 * the ring is full, and take waits while the slot at the read index is null. Both indexes advance
 * by one per call and wrap from 499 back to 0.
 */
namespace cytanor.logging{

    using global::java.lang;
    
    using global::ikvm.runtime;
    
    using global::IKVM.Attributes;
    
    using global::IKVM.Runtime;
    
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    internal class LogBuffer : global::java.lang.Object {
        
        /// <summary>
        /// Capacity of the ring. Because emptiness is marked by null slots rather than by comparing
        /// the indexes, all 500 slots can hold events at once.
        /// </summary>
        private const int SIZE = 500;
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private|global::IKVM.Attributes.Modifiers.Static|global::IKVM.Attributes.Modifiers.Final)]
        private static global::cytanor.logging.LoggingEvent[] _buffer;
        
        /// <summary>
        /// The next slot add fills; it changes only while the lock on _buffer is held.
        /// </summary>
        private static int _writeIndex;
        
        /// <summary>
        /// The next slot take empties; it changes only while the lock on _buffer is held.
        /// </summary>
        private static int _readIndex;
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 136, 
            98, 109, 
            142, 218, 
            243, 61, 
            98, 108, 
            177, 109, 
            117, 135, 
            107, 112})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void add(global::cytanor.logging.LoggingEvent le) {
            lock (global::cytanor.logging.LogBuffer._buffer) {
                // A loop, not an if, so that after any wakeup the slot is checked again before it
                // is overwritten.
                while (global::cytanor.logging.LogBuffer._buffer[global::cytanor.logging.LogBuffer._writeIndex] != null) {
                    try {
                        global::java.lang.Object.instancehelper_wait(global::cytanor.logging.LogBuffer._buffer);
                    }
                    catch (global::java.lang.InterruptedException ie) {
                        global::java.lang.System.@out.println(ie);
                        return;
                    }
                }
                global::cytanor.logging.LogBuffer._buffer[global::cytanor.logging.LogBuffer._writeIndex] = le;
                global::cytanor.logging.LogBuffer._writeIndex++;
                // Wraps the index: at 499 the increment gives 500, which resets it to 0.
                if (global::cytanor.logging.LogBuffer._writeIndex >= SIZE) {
                    global::cytanor.logging.LogBuffer._writeIndex = 0;
                }
                global::java.lang.Object.instancehelper_notify(global::cytanor.logging.LogBuffer._buffer);
            }
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 124, 
            66, 109, 
            120})]
        internal static bool isEmpty() {
            lock (global::cytanor.logging.LogBuffer._buffer) {
                // Only a snapshot taken under the lock; another thread may add or take an event
                // right after it returns.
                return (global::cytanor.logging.LogBuffer._buffer[global::cytanor.logging.LogBuffer._readIndex] == null);
            }
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(8)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal LogBuffer() {
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 130, 
            162, 109, 
            109, 100, 
            107, 175, 
            109, 117, 
            135, 107, 
            104})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
                "java.lang.InterruptedException"})]
        [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
                    (byte)64, 
                    "Ljavax/annotation/Nonnull;"})]
        internal static global::cytanor.logging.LoggingEvent take() {
            lock (global::cytanor.logging.LogBuffer._buffer) {
                global::cytanor.logging.LoggingEvent evt = global::cytanor.logging.LogBuffer._buffer[global::cytanor.logging.LogBuffer._readIndex];
                // Waits until a producer fills the slot. An InterruptedException leaves the method
                // with the buffer and read index unchanged.
                while (evt == null) {
                    global::java.lang.Object.instancehelper_wait(global::cytanor.logging.LogBuffer._buffer);
                    evt = global::cytanor.logging.LogBuffer._buffer[global::cytanor.logging.LogBuffer._readIndex];
                }
                // Clearing the slot marks it free for add and, if no newer event follows, makes
                // isEmpty report true.
                global::cytanor.logging.LogBuffer._buffer[global::cytanor.logging.LogBuffer._readIndex] = null;
                global::cytanor.logging.LogBuffer._readIndex++;
                if (global::cytanor.logging.LogBuffer._readIndex >= SIZE) {
                    global::cytanor.logging.LogBuffer._readIndex = 0;
                }
                global::java.lang.Object.instancehelper_notify(global::cytanor.logging.LogBuffer._buffer);
                return evt;
            }
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(12)]
        static LogBuffer() {
            // Every slot starts as null, so the ring begins empty. The array is also the lock
            // object, so it must exist before the first add or take.
            global::cytanor.logging.LogBuffer._buffer = new cytanor.logging.LoggingEvent[SIZE];
        }
    }
}
