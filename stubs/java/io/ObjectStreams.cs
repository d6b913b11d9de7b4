// Stand-in for Java object serialization: ObjectOutputStream/ObjectInputStream over reflection (fields, writeObject/readObject
// hooks, Externalizable, writeReplace/readResolve, back references), with a block-data stream of Java's DataOutput coding.
using SR = global::System.Reflection;

namespace java.io
{
    public partial interface ObjectInput : DataInput, java.lang.AutoCloseable
    {
        object readObject();
        int read();
        int read(byte[] b);
        int read(byte[] b, int off, int len);
        long skip(long n);
        int available();
    }
    public partial interface ObjectOutput : DataOutput, java.lang.AutoCloseable
    {
        void writeObject(object obj);
        void flush();
    }
    public partial interface Externalizable : java.io.Serializable.__Interface
    {
        void writeExternal(ObjectOutput @out);
        void readExternal(ObjectInput @in);
    }
    public partial interface ObjectInputValidation { void validateObject(); }
    public partial interface ObjectStreamConstants { }

    public partial class ObjectStreamClass : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly string name;
        private readonly long suid;
        internal global::System.Type __type;
        internal ObjectStreamClass(string name, long suid, global::System.Type t) { this.name = name; this.suid = suid; __type = t; }
        public static ObjectStreamClass lookup(java.lang.Class cl)
        {
            var t = cl.getType();
            return ObjectOutputStream.serializable(t) ? new ObjectStreamClass(cl.getName(), suidOf(t), t) : null;
        }
        public static ObjectStreamClass lookupAny(java.lang.Class cl) => new ObjectStreamClass(cl.getName(), suidOf(cl.getType()), cl.getType());
        internal static long suidOf(global::System.Type t)
        {
            var f = t.GetField("serialVersionUID", SR.BindingFlags.Static | SR.BindingFlags.NonPublic | SR.BindingFlags.Public | SR.BindingFlags.DeclaredOnly);
            if (f != null && f.FieldType == typeof(long)) return (long)f.GetValue(null);
            // Without a static long serialVersionUID field, this falls back to the Java string
            // hash of the type's full name. Java instead derives the default from a SHA-1 digest
            // of the class's name, modifiers, interfaces and members.
            return java.lang.String.instancehelper_hashCode(t.FullName ?? t.Name);
        }
        public string getName() => name;
        public long getSerialVersionUID() => suid;
        public java.lang.Class forClass() => __type == null ? null : java.lang.Class.forType(__type);
        public java.lang.Class forClass(ikvm.@internal.CallerID callerID) => forClass();
        public override string toString() => name + ": static final long serialVersionUID = " + suid + "L;";
    }

    public partial class ObjectOutputStream : OutputStream, ObjectOutput
    {
        internal const byte TC_NULL = 0x70, TC_REFERENCE = 0x71, TC_OBJECT = 0x73, TC_STRING = 0x74, TC_ARRAY = 0x75, TC_CLASS = 0x76,
            TC_BLOCKDATA = 0x77, TC_ENDBLOCKDATA = 0x78, TC_ENUM = 0x7E, TC_BOXED = 0x7F;
        internal const short STREAM_MAGIC = unchecked((short)0xaced), STREAM_VERSION = 5;
        private readonly DataOutputStream dout;
        /// <summary>
        /// Handles are numbered from 0 in order of first write, and the reader numbers them the
        /// same way. Java's wire handles start at a fixed nonzero base.
        /// </summary>
        private readonly global::System.Collections.Generic.Dictionary<object, int> handles = new global::System.Collections.Generic.Dictionary<object, int>(global::System.Collections.Generic.ReferenceEqualityComparer.Instance);
        private readonly global::System.Collections.Generic.Stack<(object obj, global::System.Type level)> current = new global::System.Collections.Generic.Stack<(object, global::System.Type)>();
        private bool enableReplace;

        public ObjectOutputStream(OutputStream @out)
        {
            dout = new DataOutputStream(@out);
            writeStreamHeader();
        }
        /// <summary>
        /// Java's protected constructor sends writeObject to writeObjectOverride. Here there is no
        /// override path, and output goes to an internal byte array that is not exposed.
        /// </summary>
        protected ObjectOutputStream() { dout = new DataOutputStream(new ByteArrayOutputStream()); }
        protected virtual void writeStreamHeader() { dout.writeShort(STREAM_MAGIC); dout.writeShort(STREAM_VERSION); }
        protected virtual bool enableReplaceObject(bool enable) { bool o = enableReplace; enableReplace = enable; return o; }
        protected virtual object replaceObject(object obj) => obj;
        protected virtual void annotateClass(java.lang.Class cl) { }
        /// <summary>
        /// The version is ignored here. Java throws IllegalArgumentException for anything but its
        /// two protocol version constants.
        /// </summary>
        public virtual void useProtocolVersion(int version) { }

        internal static bool serializable(global::System.Type t) =>
            typeof(java.io.Serializable.__Interface).IsAssignableFrom(t) || t.IsArray || t == typeof(string) || t.IsPrimitive || t.IsEnum || t == typeof(decimal)
            || (t.IsSerializable && !typeof(java.lang.Object).IsAssignableFrom(t));

        internal static global::System.Collections.Generic.List<global::System.Type> levels(global::System.Type t)
        {
            var l = new global::System.Collections.Generic.List<global::System.Type>();
            for (var x = t; x != null && x != typeof(object) && x != typeof(java.lang.Object) && x != typeof(global::System.Exception); x = x.BaseType)
                if (serializable(x)) l.Insert(0, x);
            return l;
        }
        internal static global::System.Collections.Generic.IEnumerable<SR.FieldInfo> fields(global::System.Type t)
        {
            foreach (var f in t.GetFields(SR.BindingFlags.Instance | SR.BindingFlags.Public | SR.BindingFlags.NonPublic | SR.BindingFlags.DeclaredOnly))
                if (!f.IsNotSerialized) yield return f;
        }
        internal static SR.MethodInfo hook(global::System.Type t, string name, global::System.Type arg) =>
            t.GetMethod(name, SR.BindingFlags.Instance | SR.BindingFlags.NonPublic | SR.BindingFlags.Public | SR.BindingFlags.DeclaredOnly, null, new[] { arg }, null);
        internal static SR.MethodInfo inherited(global::System.Type t, string name)
        {
            for (var x = t; x != null; x = x.BaseType)
            {
                var m = x.GetMethod(name, SR.BindingFlags.Instance | SR.BindingFlags.NonPublic | SR.BindingFlags.Public | SR.BindingFlags.DeclaredOnly, null, global::System.Type.EmptyTypes, null);
                if (m != null && m.ReturnType == typeof(object)) return m;
            }
            return null;
        }
        private static object invoke(SR.MethodInfo m, object target, params object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (SR.TargetInvocationException e) { global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        public void writeObject(object obj) => writeObject0(obj, false);
        public virtual void writeUnshared(object obj) => writeObject0(obj, true);

        private void writeObject0(object obj, bool unshared)
        {
            if (obj == null) { dout.writeByte(TC_NULL); return; }
            if (!unshared && handles.TryGetValue(obj, out int h)) { dout.writeByte(TC_REFERENCE); dout.writeInt(h); return; }
            // Any writeReplace at any access level up the hierarchy is called, and only once. Java
            // enforces access rules and repeats the call while the replacement's class keeps
            // changing.
            var rep = obj is java.lang.Class || obj is string ? null : inherited(obj.GetType(), "writeReplace");
            if (rep != null) { obj = invoke(rep, obj); if (obj == null) { dout.writeByte(TC_NULL); return; } }
            if (enableReplace) obj = replaceObject(obj);
            if (obj == null) { dout.writeByte(TC_NULL); return; }
            var t = obj.GetType();
            if (obj is string s)
            {
                handles[obj] = handles.Count;
                dout.writeByte(TC_STRING);
                // Strings go out as a four-byte length followed by standard UTF-8. Java writes a
                // two-byte length with modified UTF-8, or TC_LONGSTRING for long strings.
                byte[] b = global::System.Text.Encoding.UTF8.GetBytes(s);
                dout.writeInt(b.Length); dout.write(b, 0, b.Length);
                return;
            }
            if (obj is java.lang.Class c) { handles[obj] = handles.Count; dout.writeByte(TC_CLASS); writeTypeName(c.getType()); return; }
            if (t.IsPrimitive || t.IsEnum || obj is decimal)
            {
                // TC_BOXED has no Java counterpart. .NET primitives, enums and decimals are
                // written inline with no handle, so a repeated one is written again. Java writes
                // boxed values as ordinary objects.
                dout.writeByte(TC_BOXED); writeTypeName(t);
                writePrimitive(t.IsEnum ? global::System.Convert.ChangeType(obj, global::System.Enum.GetUnderlyingType(t)) : obj);
                return;
            }
            if (obj is java.lang.Enum en)
            {
                handles[obj] = handles.Count;
                dout.writeByte(TC_ENUM); writeTypeName(t); writeObject0(en.name(), false);
                return;
            }
            if (t.IsArray)
            {
                var a = (global::System.Array)obj;
                handles[obj] = handles.Count;
                dout.writeByte(TC_ARRAY); writeTypeName(t); dout.writeInt(a.Length);
                var et = t.GetElementType();
                if (et == typeof(byte)) dout.write((byte[])a, 0, a.Length);
                else if (et.IsPrimitive) foreach (object e in a) writePrimitive(e);
                else foreach (object e in a) writeObject0(e, false);
                return;
            }
            if (!serializable(t)) throw new NotSerializableException(java.lang.Class.forType(t).getName());
            handles[obj] = handles.Count;
            dout.writeByte(TC_OBJECT); writeTypeName(t);
            if (obj is Externalizable ext)
            {
                // Primitive data written by writeExternal or a writeObject hook goes straight into
                // the stream. Java wraps it in TC_BLOCKDATA blocks.
                ext.writeExternal(this);
                dout.writeByte(TC_ENDBLOCKDATA);
                return;
            }
            foreach (var level in levels(t))
            {
                var wo = hook(level, "writeObject", typeof(ObjectOutputStream));
                current.Push((obj, level));
                try
                {
                    if (wo != null) invoke(wo, obj, this); else defaultWriteFields(obj, level);
                }
                finally { current.Pop(); }
                // An end marker follows every serializable level, hooked or not. Java writes
                // TC_ENDBLOCKDATA only after classes that have a writeObject method.
                dout.writeByte(TC_ENDBLOCKDATA);
            }
        }

        private void writeTypeName(global::System.Type t)
        {
            writeClassDescriptor(new ObjectStreamClass(java.lang.Class.forType(t).getName(), ObjectStreamClass.suidOf(t), t));
            annotateClass(java.lang.Class.forType(t));
        }
        /// <summary>
        /// Only the name and serialVersionUID are written. Java's class descriptor also carries
        /// flags, field descriptors and the superclass chain.
        /// </summary>
        protected virtual void writeClassDescriptor(ObjectStreamClass desc)
        {
            dout.writeUTF(desc.getName());
            dout.writeLong(desc.getSerialVersionUID());
        }

        private void writePrimitive(object v)
        {
            switch (v)
            {
                case bool b: dout.writeBoolean(b); break;
                case byte b: dout.writeByte(b); break;
                case sbyte b: dout.writeByte(b); break;
                case char c: dout.writeChar(c); break;
                case short s: dout.writeShort(s); break;
                case ushort s: dout.writeShort(s); break;
                case int i: dout.writeInt(i); break;
                case uint i: dout.writeInt((int)i); break;
                case long l: dout.writeLong(l); break;
                case ulong l: dout.writeLong((long)l); break;
                case float f: dout.writeFloat(f); break;
                case double d: dout.writeDouble(d); break;
                case decimal m: dout.writeUTF(m.ToString(global::System.Globalization.CultureInfo.InvariantCulture)); break;
                default: dout.writeLong(global::System.Convert.ToInt64(v)); break;
            }
        }

        private void defaultWriteFields(object obj, global::System.Type level)
        {
            foreach (var f in fields(level))
            {
                object v = f.GetValue(obj);
                // Fields go in reflection's declared order. Java writes primitive fields first and
                // then object fields, each group sorted by name.
                if (f.FieldType.IsPrimitive) writePrimitive(v); else writeObject0(v, false);
            }
        }

        public virtual void defaultWriteObject()
        {
            if (current.Count == 0) throw new NotActiveException("not in call to writeObject");
            var (obj, level) = current.Peek();
            defaultWriteFields(obj, level);
        }
        /// <summary>
        /// Only the handle table is cleared. Java also writes TC_RESET so the reader drops its
        /// handles too, and it throws IOException if reset is called inside a writeObject hook.
        /// </summary>
        public virtual void reset() => handles.Clear();
        public override void write(int val) => dout.write(val);
        public override void write(byte[] buf) => dout.write(buf, 0, buf.Length);
        public override void write(byte[] buf, int off, int len) => dout.write(buf, off, len);
        public override void flush() => dout.flush();
        public override void close() => dout.close();
        public virtual void writeBoolean(bool v) => dout.writeBoolean(v);
        public virtual void writeByte(int v) => dout.writeByte(v);
        public virtual void writeShort(int v) => dout.writeShort(v);
        public virtual void writeChar(int v) => dout.writeChar(v);
        public virtual void writeInt(int v) => dout.writeInt(v);
        public virtual void writeLong(long v) => dout.writeLong(v);
        public virtual void writeFloat(float v) => dout.writeFloat(v);
        public virtual void writeDouble(double v) => dout.writeDouble(v);
        public virtual void writeBytes(string s) => dout.writeBytes(s);
        public virtual void writeChars(string s) => dout.writeChars(s);
        public virtual void writeUTF(string s) => dout.writeUTF(s);
    }

    public partial class ObjectInputStream : InputStream, ObjectInput
    {
        private readonly DataInputStream din;
        private readonly global::System.Collections.Generic.List<object> handles = new global::System.Collections.Generic.List<object>();
        private readonly global::System.Collections.Generic.Stack<(object obj, global::System.Type level)> current = new global::System.Collections.Generic.Stack<(object, global::System.Type)>();
        private readonly global::System.Collections.Generic.List<(ObjectInputValidation v, int prio)> validations = new global::System.Collections.Generic.List<(ObjectInputValidation, int)>();
        private int depth;
        private bool enableResolve;

        public ObjectInputStream(InputStream @in)
        {
            din = new DataInputStream(@in);
            readStreamHeader();
        }
        protected ObjectInputStream() { din = new DataInputStream(new ByteArrayInputStream(new byte[0])); }
        protected virtual void readStreamHeader()
        {
            short magic = din.readShort(), version = din.readShort();
            if (magic != ObjectOutputStream.STREAM_MAGIC || version != ObjectOutputStream.STREAM_VERSION)
                throw new StreamCorruptedException(string.Format("invalid stream header: {0:X4}{1:X4}", (ushort)magic, (ushort)version));
        }
        protected virtual java.lang.Class resolveClass(ObjectStreamClass desc)
        {
            try { return java.lang.Class.forName(desc.getName()); }
            catch (java.lang.ClassNotFoundException) { throw; }
        }
        protected virtual bool enableResolveObject(bool enable) { bool o = enableResolve; enableResolve = enable; return o; }
        protected virtual object resolveObject(object obj) => obj;
        public virtual void registerValidation(ObjectInputValidation obj, int prio)
        {
            if (depth == 0) throw new NotActiveException("stream inactive");
            if (obj == null) throw new InvalidObjectException("null callback");
            validations.Add((obj, prio));
        }

        protected virtual ObjectStreamClass readClassDescriptor() => new ObjectStreamClass(din.readUTF(), din.readLong(), null);
        private global::System.Type readType()
        {
            // The serialVersionUID read here is never compared with the local class's value. Java
            // throws InvalidClassException when they differ.
            var desc = readClassDescriptor();
            var t = resolveClass(desc).getType();
            desc.__type = t;
            return t;
        }

        private object readPrimitive(global::System.Type t)
        {
            if (t == typeof(bool)) return din.readBoolean();
            if (t == typeof(byte)) return din.readByte();
            if (t == typeof(sbyte)) return (sbyte)din.readByte();
            if (t == typeof(char)) return din.readChar();
            if (t == typeof(short)) return din.readShort();
            if (t == typeof(ushort)) return (ushort)din.readShort();
            if (t == typeof(int)) return din.readInt();
            if (t == typeof(uint)) return (uint)din.readInt();
            if (t == typeof(long)) return din.readLong();
            if (t == typeof(ulong)) return (ulong)din.readLong();
            if (t == typeof(float)) return din.readFloat();
            if (t == typeof(double)) return din.readDouble();
            if (t == typeof(decimal)) return decimal.Parse(din.readUTF(), global::System.Globalization.CultureInfo.InvariantCulture);
            if (t.IsEnum) return global::System.Enum.ToObject(t, readPrimitive(global::System.Enum.GetUnderlyingType(t)));
            return din.readLong();
        }

        public object readObject()
        {
            depth++;
            try
            {
                object o = readObject0();
                if (depth == 1 && validations.Count > 0)
                {
                    validations.Sort((a, b) => b.prio.CompareTo(a.prio));
                    var vs = validations.ToArray(); validations.Clear();
                    foreach (var v in vs) v.v.validateObject();
                }
                return o;
            }
            finally { depth--; }
        }
        /// <summary>
        /// Here this is the same as readObject. Java's readUnshared makes the handle unusable for
        /// later back references and throws ObjectStreamException when the value read is a back
        /// reference.
        /// </summary>
        public virtual object readUnshared() => readObject();

        private object readObject0()
        {
            int tc = read();
            switch (tc)
            {
                case -1: throw new EOFException();
                case ObjectOutputStream.TC_NULL: return null;
                case ObjectOutputStream.TC_REFERENCE:
                    {
                        int h = din.readInt();
                        if (h < 0 || h >= handles.Count) throw new StreamCorruptedException("invalid handle value: " + h);
                        return handles[h];
                    }
                case ObjectOutputStream.TC_STRING:
                    {
                        byte[] b = new byte[din.readInt()]; din.readFully(b);
                        string s = global::System.Text.Encoding.UTF8.GetString(b);
                        handles.Add(s); return s;
                    }
                case ObjectOutputStream.TC_CLASS:
                    {
                        int h = handles.Count; handles.Add(null);
                        var c = java.lang.Class.forType(readType()); handles[h] = c; return c;
                    }
                case ObjectOutputStream.TC_BOXED: return readPrimitive(readType());
                case ObjectOutputStream.TC_ENUM:
                    {
                        int h = handles.Count; handles.Add(null);
                        var t = readType();
                        string name = (string)readObject0();
                        // An unknown constant name surfaces as the IllegalArgumentException from
                        // valueOf. Java wraps it in InvalidObjectException.
                        object v = java.lang.Enum.valueOf(java.lang.Class.forType(t), name);
                        handles[h] = v; return v;
                    }
                case ObjectOutputStream.TC_ARRAY:
                    {
                        int h = handles.Count; handles.Add(null);
                        var t = readType();
                        int n = din.readInt();
                        var et = t.GetElementType();
                        var a = global::System.Array.CreateInstance(et, n);
                        handles[h] = a;
                        if (et == typeof(byte)) din.readFully((byte[])a);
                        else if (et.IsPrimitive) for (int i = 0; i < n; i++) a.SetValue(readPrimitive(et), i);
                        else for (int i = 0; i < n; i++) a.SetValue(readObject0(), i);
                        return enableResolve ? resolveObject(a) : a;
                    }
                case ObjectOutputStream.TC_OBJECT:
                    {
                        int h = handles.Count; handles.Add(null);
                        var t = readType();
                        object obj;
                        if (typeof(Externalizable).IsAssignableFrom(t))
                        {
                            // Activator accepts a non-public parameterless constructor. Java
                            // requires a public one and throws InvalidClassException otherwise.
                            obj = global::System.Activator.CreateInstance(t, true);
                            handles[h] = obj;
                            ((Externalizable)obj).readExternal(this);
                            skipToEnd();
                        }
                        else
                        {
                            obj = global::System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                            var ctor = firstNonSerializableCtor(t);
                            // If the first non-serializable superclass has no parameterless
                            // constructor, the object is simply left uninitialized. Java throws
                            // InvalidClassException for a missing or inaccessible constructor.
                            if (ctor != null) ctor.Invoke(obj, null);
                            handles[h] = obj;
                            foreach (var level in ObjectOutputStream.levels(t))
                            {
                                var ro = ObjectOutputStream.hook(level, "readObject", typeof(ObjectInputStream));
                                current.Push((obj, level));
                                try
                                {
                                    if (ro != null)
                                    {
                                        try { ro.Invoke(obj, new object[] { this }); }
                                        catch (SR.TargetInvocationException e) { global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                                    }
                                    else defaultReadFields(obj, level);
                                }
                                finally { current.Pop(); }
                                skipToEnd();
                            }
                        }
                        var rr = ObjectOutputStream.inherited(t, "readResolve");
                        if (rr != null)
                        {
                            try { obj = rr.Invoke(obj, null); }
                            catch (SR.TargetInvocationException e) { global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                            handles[h] = obj;
                        }
                        if (enableResolve) { obj = resolveObject(obj); handles[h] = obj; }
                        return obj;
                    }
                case ObjectOutputStream.TC_ENDBLOCKDATA: throw new OptionalDataException("end of block data");
                default: throw new StreamCorruptedException(string.Format("invalid type code: {0:X2}", tc));
            }
        }

        private static SR.ConstructorInfo firstNonSerializableCtor(global::System.Type t)
        {
            var x = t;
            while (x != null && ObjectOutputStream.serializable(x)) x = x.BaseType;
            if (x == null || x == typeof(object)) return null;
            return x.GetConstructor(SR.BindingFlags.Instance | SR.BindingFlags.Public | SR.BindingFlags.NonPublic, null, global::System.Type.EmptyTypes, null);
        }

        // Skips what a writeObject hook wrote beyond what its readObject read, up to the level's end marker.
        private void skipToEnd()
        {
            for (;;)
            {
                int b = peek();
                if (b == ObjectOutputStream.TC_ENDBLOCKDATA) { read(); return; }
                if (b == -1) throw new EOFException();
                // Leftover objects are read and dropped, but leftover primitive data throws. Java
                // skips unread block data silently.
                if (b == ObjectOutputStream.TC_NULL || b == ObjectOutputStream.TC_REFERENCE || b == ObjectOutputStream.TC_STRING || b == ObjectOutputStream.TC_OBJECT
                    || b == ObjectOutputStream.TC_ARRAY || b == ObjectOutputStream.TC_CLASS || b == ObjectOutputStream.TC_ENUM || b == ObjectOutputStream.TC_BOXED)
                    readObject0();
                else throw new StreamCorruptedException("unread primitive data before end of object");
            }
        }
        private int peek()
        {
            if (hasPushback) return pushbackByte;
            int p = din.read();
            if (p >= 0) { pushbackByte = (byte)p; hasPushback = true; }
            return p;
        }
        private bool hasPushback;
        private byte pushbackByte;

        private void defaultReadFields(object obj, global::System.Type level)
        {
            foreach (var f in ObjectOutputStream.fields(level))
            {
                object v = f.FieldType.IsPrimitive ? readPrimitive(f.FieldType) : readObject0();
                f.SetValue(obj, v);
            }
        }
        public virtual void defaultReadObject()
        {
            if (current.Count == 0) throw new NotActiveException("not in call to readObject");
            var (obj, level) = current.Peek();
            defaultReadFields(obj, level);
        }

        public override int read() { if (hasPushback) { hasPushback = false; return pushbackByte; } return din.read(); }
        public override int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            if (hasPushback) { hasPushback = false; b[off] = pushbackByte; int n = len > 1 ? din.read(b, off + 1, len - 1) : 0; return 1 + global::System.Math.Max(n, 0); }
            return din.read(b, off, len);
        }
        public override int available() => (hasPushback ? 1 : 0) + din.available();
        public override void close() => din.close();
        public void readFully(byte[] b) => readFully(b, 0, b.Length);
        public void readFully(byte[] b, int off, int len) { int n = 0; while (n < len) { int c = read(b, off + n, len - n); if (c < 0) throw new EOFException(); n += c; } }
        public int skipBytes(int n) { int i = 0; while (i < n && read() >= 0) i++; return i; }
        private int r1() { int c = read(); if (c < 0) throw new EOFException(); return c; }
        public bool readBoolean() => r1() != 0;
        public byte readByte() => (byte)r1();
        public int readUnsignedByte() => r1();
        public short readShort() => (short)((r1() << 8) | r1());
        public int readUnsignedShort() => (r1() << 8) | r1();
        public char readChar() => (char)((r1() << 8) | r1());
        public int readInt() => (r1() << 24) | (r1() << 16) | (r1() << 8) | r1();
        public long readLong() => ((long)readInt() << 32) | (uint)readInt();
        public float readFloat() => global::System.BitConverter.Int32BitsToSingle(readInt());
        public double readDouble() => global::System.BitConverter.Int64BitsToDouble(readLong());
        public string readLine() { var sb = new global::System.Text.StringBuilder(); int c; while ((c = read()) >= 0 && c != '\n') if (c != '\r') sb.Append((char)c); return c < 0 && sb.Length == 0 ? null : sb.ToString(); }
        public string readUTF() => DataInputStream.readUTF(this);
    }
}
