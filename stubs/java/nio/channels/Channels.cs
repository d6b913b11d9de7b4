// Stand-in for java.nio.channels: Channel interfaces, FileChannel/FileLock over FileStream (locks through fcntl on Linux), DatagramChannel over a UDP socket,
// Selector/SelectionKey (readiness by Socket.Select), and Channels bridges.
using SS = global::System.Net.Sockets;

namespace java.nio.channels
{
    public partial interface Channel : java.io.Closeable { bool isOpen(); }
    public partial interface ReadableByteChannel : Channel { int read(java.nio.ByteBuffer dst); }
    public partial interface WritableByteChannel : Channel { int write(java.nio.ByteBuffer src); }
    public partial interface ByteChannel : ReadableByteChannel, WritableByteChannel { }
    public partial interface SeekableByteChannel : ByteChannel { long position(); long size(); }
    public partial interface InterruptibleChannel : Channel { }
    public partial interface NetworkChannel : Channel { java.net.SocketAddress getLocalAddress(); }
    public partial interface MulticastChannel : NetworkChannel { }

    public partial class ClosedChannelException : java.io.IOException { public ClosedChannelException() { } }
    public partial class OverlappingFileLockException : java.lang.IllegalStateException { public OverlappingFileLockException() { } }
    public partial class NonReadableChannelException : java.lang.IllegalStateException { public NonReadableChannelException() { } }
    public partial class NonWritableChannelException : java.lang.IllegalStateException { public NonWritableChannelException() { } }
    public partial class ClosedSelectorException : java.lang.IllegalStateException { public ClosedSelectorException() { } }

    namespace spi
    {
        public abstract partial class AbstractInterruptibleChannel : java.lang.Object, Channel, InterruptibleChannel
        {
            private volatile bool open = true;
            protected AbstractInterruptibleChannel() { }
            public void close() { lock (this) { if (!open) return; open = false; implCloseChannel(); } }
            void global::System.IDisposable.Dispose() => close();
            public bool isOpen() => open;
            protected abstract void implCloseChannel();
        }
        public abstract partial class AbstractSelectableChannel : SelectableChannel
        {
            protected AbstractSelectableChannel() { }
        }
    }

    public abstract partial class FileChannel : spi.AbstractInterruptibleChannel, SeekableByteChannel
    {
        protected FileChannel() { }
        public abstract long position();
        public abstract FileChannel position(long newPosition);
        public abstract long size();
        public abstract FileChannel truncate(long size);
        public abstract void force(bool metaData);
        public abstract int read(java.nio.ByteBuffer dst);
        public abstract int read(java.nio.ByteBuffer dst, long position);
        public abstract int write(java.nio.ByteBuffer src);
        public abstract int write(java.nio.ByteBuffer src, long position);
        public abstract long transferTo(long position, long count, WritableByteChannel target);
        public abstract long transferFrom(ReadableByteChannel src, long position, long count);
        public abstract FileLock @lock(long position, long size, bool shared);
        public FileLock @lock() => @lock(0, long.MaxValue, false);
        public abstract FileLock tryLock(long position, long size, bool shared);
        public FileLock tryLock() => tryLock(0, long.MaxValue, false);
        public static FileChannel open(java.nio.file.Path path, params java.nio.file.OpenOption[] options)
        {
            bool write = false, append = false, create = false, createNew = false, truncate = false;
            // Only the five options below are acted on; any other option, such as DELETE_ON_CLOSE,
            // SYNC or DSYNC, is silently ignored here, unlike Java, which honours them (a
            // DELETE_ON_CLOSE file stays on disk after close).
            foreach (var o in options ?? new java.nio.file.OpenOption[0])
            {
                if (o == java.nio.file.StandardOpenOption.WRITE) write = true;
                else if (o == java.nio.file.StandardOpenOption.APPEND) { write = true; append = true; }
                else if (o == java.nio.file.StandardOpenOption.CREATE) create = true;
                else if (o == java.nio.file.StandardOpenOption.CREATE_NEW) createNew = true;
                else if (o == java.nio.file.StandardOpenOption.TRUNCATE_EXISTING) truncate = true;
            }
            var mode = createNew ? global::System.IO.FileMode.CreateNew : create && write ? (truncate ? global::System.IO.FileMode.Create : global::System.IO.FileMode.OpenOrCreate) : truncate && write ? global::System.IO.FileMode.Truncate : global::System.IO.FileMode.Open;
            try
            {
                var fs = new global::System.IO.FileStream(path.toString(), mode, write ? global::System.IO.FileAccess.ReadWrite : global::System.IO.FileAccess.Read, global::System.IO.FileShare.ReadWrite | global::System.IO.FileShare.Delete);
                // APPEND moves to the end only once, at open; Java moves to the end before every
                // write, so here a write after position(long) lands at that position.
                if (append) fs.Seek(0, global::System.IO.SeekOrigin.End);
                return new __Stream(fs);
            }
            catch (global::System.IO.FileNotFoundException) { throw new java.nio.file.NoSuchFileException(path.toString()); }
            catch (global::System.IO.DirectoryNotFoundException) { throw new java.nio.file.NoSuchFileException(path.toString()); }
            catch (global::System.UnauthorizedAccessException) { throw new java.nio.file.AccessDeniedException(path.toString()); }
            catch (global::System.IO.IOException e) when (createNew) { throw new java.nio.file.FileAlreadyExistsException(path.toString(), null, e.Message); }
        }

        internal sealed class __Stream : FileChannel
        {
            private readonly global::System.IO.FileStream fs;
            private readonly global::System.Collections.Generic.List<FileLock> locks = new global::System.Collections.Generic.List<FileLock>();
            internal __Stream(global::System.IO.FileStream fs) { this.fs = fs; }
            private void open() { if (!isOpen()) throw new ClosedChannelException(); }
            public override long position() { open(); return fs.Position; }
            public override FileChannel position(long p) { open(); fs.Position = p; return this; }
            public override long size() { open(); return fs.Length; }
            public override FileChannel truncate(long size) { open(); if (size < fs.Length) fs.SetLength(size); if (fs.Position > size) fs.Position = size; return this; }
            public override void force(bool metaData) { open(); fs.Flush(true); }
            public override int read(java.nio.ByteBuffer dst)
            {
                open();
                if (!fs.CanRead) throw new NonReadableChannelException();
                byte[] b = new byte[dst.remaining()];
                int n = fs.Read(b, 0, b.Length);
                if (n <= 0) return b.Length == 0 ? 0 : -1;
                dst.put(b, 0, n); return n;
            }
            public override int read(java.nio.ByteBuffer dst, long position) { long p = fs.Position; try { fs.Position = position; return read(dst); } finally { fs.Position = p; } }
            public override int write(java.nio.ByteBuffer src)
            {
                open();
                if (!fs.CanWrite) throw new NonWritableChannelException();
                byte[] b = new byte[src.remaining()]; src.get(b);
                fs.Write(b, 0, b.Length); return b.Length;
            }
            public override int write(java.nio.ByteBuffer src, long position) { long p = fs.Position; try { fs.Position = position; return write(src); } finally { fs.Position = p; } }
            /// <summary>
            /// No open() check is made, and each chunk read counts as written whatever target.write
            /// returns, whereas Java counts only the bytes the target accepted.
            /// </summary>
            public override long transferTo(long position, long count, WritableByteChannel target)
            {
                long p = fs.Position;
                try
                {
                    fs.Position = position; long done = 0; byte[] b = new byte[8192];
                    while (done < count) { int n = fs.Read(b, 0, (int)global::System.Math.Min(b.Length, count - done)); if (n <= 0) break; target.write(java.nio.ByteBuffer.wrap(b, 0, n)); done += n; }
                    return done;
                }
                finally { fs.Position = p; }
            }
            /// <summary>
            /// Java transfers nothing when position is past the file's current size; here the bytes
            /// are written at that position, growing the file.
            /// </summary>
            public override long transferFrom(ReadableByteChannel src, long position, long count)
            {
                long p = fs.Position;
                try
                {
                    fs.Position = position; long done = 0;
                    while (done < count)
                    {
                        var bb = java.nio.ByteBuffer.allocate((int)global::System.Math.Min(8192, count - done));
                        int n = src.read(bb); if (n <= 0) break;
                        fs.Write(bb.array(), 0, n); done += n;
                    }
                    return done;
                }
                finally { fs.Position = p; }
            }
            public override FileLock @lock(long position, long size, bool shared)
            {
                for (;;) { var l = tryLock(position, size, shared); if (l != null) return l; global::System.Threading.Thread.Sleep(20); }
            }
            /// <summary>
            /// Unlike Java, this checks neither that the channel is readable for a shared lock nor
            /// writable for an exclusive one, and it sees only locks taken through this channel,
            /// not others on the same file in the process; on macOS no OS lock is taken at all, so
            /// the lock exists only in this list.
            /// </summary>
            public override FileLock tryLock(long position, long size, bool shared)
            {
                open();
                lock (locks)
                {
                    foreach (var l in locks) if (l.isValid() && l.overlaps(position, size)) throw new OverlappingFileLockException();
                    long len = global::System.Math.Min(size, long.MaxValue - position);
                    try
                    {
                        if (global::System.OperatingSystem.IsLinux()) { if (!__fcntl(shared ? F_RDLCK : F_WRLCK, position, size)) return null; }
                        else if (!global::System.OperatingSystem.IsMacOS()) fs.Lock(position, len);
                    }
                    catch (global::System.IO.IOException) { return null; }
                    catch (global::System.PlatformNotSupportedException) { }
                    var fl = new __Lock(this, fs, position, size, shared);
                    locks.Add(fl);
                    return fl;
                }
            }
            internal void __release(FileLock l) { lock (locks) locks.Remove(l); }

            // Linux: shared (read) and exclusive (write) advisory locks through fcntl, as Java takes them; open file
            // description locks, so they belong to this channel (FileStream.Lock has exclusive ones only).
            private const short F_RDLCK = 0, F_WRLCK = 1;
            internal const short F_UNLCK = 2;
            private const int F_OFD_SETLK = 37;
            private struct flock { public short l_type, l_whence; public long l_start, l_len; public int l_pid; }
            [global::System.Runtime.InteropServices.DllImport("libc", SetLastError = true)]
            private static extern int fcntl(int fd, int cmd, ref flock fl);
            internal bool __fcntl(short type, long position, long size)
            {
                // A size of Long.MAX_VALUE, like 0, covers the region up to any end the file grows to.
                var fl = new flock { l_type = type, l_start = position, l_len = size == long.MaxValue ? 0 : size };
                if (fcntl((int)fs.SafeFileHandle.DangerousGetHandle(), F_OFD_SETLK, ref fl) == 0) return true;
                int err = global::System.Runtime.InteropServices.Marshal.GetLastPInvokeError();
                if (err == 11 || err == 13) return false; // EAGAIN/EACCES: held by another
                throw new java.io.IOException("fcntl: " + global::System.Runtime.InteropServices.Marshal.GetPInvokeErrorMessage(err));
            }
            protected override void implCloseChannel() { lock (locks) foreach (var l in locks.ToArray()) l.release(); fs.Dispose(); }
        }

        private sealed class __Lock : FileLock
        {
            private readonly global::System.IO.FileStream fs;
            private bool valid = true;
            internal __Lock(FileChannel ch, global::System.IO.FileStream fs, long position, long size, bool shared) : base(ch, position, size, shared) { this.fs = fs; }
            public override bool isValid() => valid && channel().isOpen();
            /// <summary>
            /// Unlock errors are swallowed, and no ClosedChannelException is thrown when the
            /// channel is already closed, unlike Java.
            /// </summary>
            public override void release()
            {
                if (!valid) return;
                valid = false;
                try
                {
                    if (global::System.OperatingSystem.IsLinux()) ((__Stream)channel()).__fcntl(__Stream.F_UNLCK, position(), size());
                    else fs.Unlock(position(), global::System.Math.Min(size(), long.MaxValue - position()));
                }
                catch (global::System.Exception) { }
                ((__Stream)channel()).__release(this);
            }
        }
    }

    public abstract partial class FileLock : java.lang.Object, java.lang.AutoCloseable
    {
        private readonly Channel ch; private readonly long pos, len; private readonly bool shared_;
        protected FileLock(FileChannel channel, long position, long size, bool shared) { ch = channel; pos = position; len = size; shared_ = shared; }
        public FileChannel channel() => (FileChannel)ch;
        public Channel acquiredBy() => ch;
        public long position() => pos;
        public long size() => len;
        public bool isShared() => shared_;
        public bool overlaps(long position, long size) => position + size > pos && pos + len > position;
        public abstract bool isValid();
        public abstract void release();
        public void close() => release();
        void global::System.IDisposable.Dispose() => release();
        public override string toString() => GetType().Name + "[" + pos + ":" + len + " " + (shared_ ? "shared" : "exclusive") + " " + (isValid() ? "valid" : "invalid") + "]";
    }

    public abstract partial class SelectableChannel : spi.AbstractInterruptibleChannel
    {
        private bool blocking = true;
        internal SelectionKey __key;
        protected SelectableChannel() { }
        /// <summary>
        /// Java throws IllegalBlockingModeException when a registered channel is switched back to
        /// blocking; this stub just sets the flag.
        /// </summary>
        public SelectableChannel configureBlocking(bool block) { blocking = block; return this; }
        public bool isBlocking() => blocking;
        public SelectionKey register(Selector sel, int ops) => register(sel, ops, null);
        /// <summary>
        /// Java throws ClosedChannelException for a closed channel and, on a repeat registration
        /// with the same selector, updates and returns the existing key; here each call adds a new
        /// Key to the selector and __key keeps only the newest, so one channel can be reported
        /// through several keys.
        /// </summary>
        public SelectionKey register(Selector sel, int ops, object att)
        {
            if (blocking) throw new IllegalBlockingModeException();
            __key = sel.__register(this, ops, att);
            return __key;
        }
        public SelectionKey keyFor(Selector sel) => __key != null && __key.selector() == sel ? __key : null;
        public bool isRegistered() => __key != null && __key.isValid();
        internal abstract SS.Socket __socket { get; }
    }
    public partial class IllegalBlockingModeException : java.lang.IllegalStateException { public IllegalBlockingModeException() { } }

    public abstract partial class SelectionKey : java.lang.Object
    {
        public const int OP_READ = 1, OP_WRITE = 4, OP_CONNECT = 8, OP_ACCEPT = 16;
        private object attachment_;
        protected SelectionKey() { }
        public abstract SelectableChannel channel();
        public abstract Selector selector();
        public abstract bool isValid();
        public abstract void cancel();
        public abstract int interestOps();
        public abstract SelectionKey interestOps(int ops);
        public abstract int readyOps();
        public bool isReadable() => (readyOps() & OP_READ) != 0;
        public bool isWritable() => (readyOps() & OP_WRITE) != 0;
        public bool isConnectable() => (readyOps() & OP_CONNECT) != 0;
        public bool isAcceptable() => (readyOps() & OP_ACCEPT) != 0;
        public object attach(object ob) { var o = attachment_; attachment_ = ob; return o; }
        public object attachment() => attachment_;
    }

    public abstract partial class Selector : java.lang.Object, java.io.Closeable
    {
        protected Selector() { }
        public static Selector open() => new __Impl();
        public abstract bool isOpen();
        public abstract int select();
        public abstract int select(long timeout);
        public abstract int selectNow();
        public abstract Selector wakeup();
        public abstract void close();
        void global::System.IDisposable.Dispose() => close();
        internal abstract SelectionKey __register(SelectableChannel ch, int ops, object att);
        public abstract java.util.Set selectedKeys();
        public abstract java.util.Set keys();

        private sealed class Key : SelectionKey
        {
            private readonly SelectableChannel ch; private readonly Selector sel; private int ops; internal int ready; private bool valid = true;
            internal Key(SelectableChannel ch, Selector sel, int ops, object att) { this.ch = ch; this.sel = sel; this.ops = ops; attach(att); }
            public override SelectableChannel channel() => ch;
            public override Selector selector() => sel;
            public override bool isValid() => valid && ch.isOpen();
            public override void cancel() => valid = false;
            public override int interestOps() => ops;
            public override SelectionKey interestOps(int ops) { this.ops = ops; return this; }
            public override int readyOps() => ready;
        }

        private sealed class __Impl : Selector
        {
            private readonly global::System.Collections.Generic.List<Key> all = new global::System.Collections.Generic.List<Key>();
            private readonly java.util.HashSet selected = new java.util.HashSet();
            private volatile bool open = true, woken;
            public override bool isOpen() => open;
            internal override SelectionKey __register(SelectableChannel ch, int ops, object att) { var k = new Key(ch, this, ops, att); lock (all) all.Add(k); return k; }
            public override java.util.Set selectedKeys() { if (!open) throw new ClosedSelectorException(); return selected; }
            /// <summary>
            /// A copy is returned, so later registrations or cancellations don't show in it,
            /// whereas Java's key set is a live view.
            /// </summary>
            public override java.util.Set keys()
            {
                if (!open) throw new ClosedSelectorException();
                var s = new java.util.HashSet();
                lock (all) foreach (var k in all) s.add(k);
                return java.util.Collections.unmodifiableSet(s);
            }
            public override int select() => select(0);
            /// <summary>
            /// Java's selectNow clears a pending wakeup; here woken stays set until a later
            /// select(long) returns.
            /// </summary>
            public override int selectNow() => doSelect(0);
            /// <summary>
            /// Waits in slices of up to 100 ms, so a wakeup or close from another thread can take
            /// that long to be seen; a negative timeout returns after one pass instead of throwing
            /// IllegalArgumentException as in Java.
            /// </summary>
            public override int select(long timeout)
            {
                var end = timeout == 0 ? global::System.DateTime.MaxValue : global::System.DateTime.UtcNow.AddMilliseconds(timeout);
                for (;;)
                {
                    int n = doSelect(100_000);
                    if (n > 0 || woken || !open || global::System.DateTime.UtcNow >= end) { woken = false; return n; }
                }
            }
            /// <summary>
            /// Only OP_READ interest is polled, so keys asking for OP_WRITE, OP_CONNECT or
            /// OP_ACCEPT are never reported ready, unlike Java; a key's ready value, once set to
            /// OP_READ, is never cleared.
            /// </summary>
            private int doSelect(int micros)
            {
                if (!open) throw new ClosedSelectorException();
                Key[] ks; lock (all) { all.RemoveAll(k => !k.isValid()); ks = all.ToArray(); }
                var read = new global::System.Collections.Generic.List<SS.Socket>();
                foreach (var k in ks) if ((k.interestOps() & SelectionKey.OP_READ) != 0) read.Add(k.channel().__socket);
                if (read.Count == 0) { if (micros > 0) global::System.Threading.Thread.Sleep(micros / 1000); return 0; }
                try { SS.Socket.Select(read, null, null, micros); } catch (global::System.ObjectDisposedException) { return 0; } catch (SS.SocketException) { return 0; }
                int count = 0;
                foreach (var k in ks)
                    if (read.Contains(k.channel().__socket))
                    {
                        k.ready = SelectionKey.OP_READ;
                        if (selected.add(k)) count++;
                    }
                return count;
            }
            public override Selector wakeup() { woken = true; return this; }
            public override void close() { open = false; lock (all) { foreach (var k in all) k.cancel(); all.Clear(); } selected.clear(); }
        }
    }

    public abstract partial class DatagramChannel : spi.AbstractSelectableChannel, ByteChannel, MulticastChannel
    {
        protected DatagramChannel() { }
        public static DatagramChannel open() => new __Impl(SS.AddressFamily.InterNetwork);
        public static DatagramChannel open(java.net.ProtocolFamily family) => new __Impl(family == java.net.StandardProtocolFamily.INET6 ? SS.AddressFamily.InterNetworkV6 : SS.AddressFamily.InterNetwork);
        public abstract DatagramChannel bind(java.net.SocketAddress local);
        public abstract DatagramChannel setOption(java.net.SocketOption name, object value);
        public abstract java.net.SocketAddress getLocalAddress();
        public abstract java.net.SocketAddress receive(java.nio.ByteBuffer dst);
        public abstract int send(java.nio.ByteBuffer src, java.net.SocketAddress target);
        public abstract int read(java.nio.ByteBuffer dst);
        public abstract int write(java.nio.ByteBuffer src);
        public abstract MembershipKey join(java.net.InetAddress group, java.net.NetworkInterface interf);
        public abstract DatagramChannel connect(java.net.SocketAddress remote);
        public abstract DatagramChannel disconnect();

        private sealed class __Impl : DatagramChannel
        {
            private readonly SS.Socket s;
            private global::System.Net.EndPoint remote;
            internal __Impl(SS.AddressFamily f) { s = new SS.Socket(f, SS.SocketType.Dgram, SS.ProtocolType.Udp); }
            internal override SS.Socket __socket => s;
            private java.io.IOException map(SS.SocketException e) => new java.net.SocketException(e.Message);
            public override DatagramChannel bind(java.net.SocketAddress local)
            {
                var ep = local == null ? new global::System.Net.IPEndPoint(s.AddressFamily == SS.AddressFamily.InterNetworkV6 ? global::System.Net.IPAddress.IPv6Any : global::System.Net.IPAddress.Any, 0) : ((java.net.InetSocketAddress)local).__endpoint();
                if (ep.AddressFamily != s.AddressFamily && ep.Address.Equals(global::System.Net.IPAddress.Any)) ep = new global::System.Net.IPEndPoint(global::System.Net.IPAddress.IPv6Any, ep.Port);
                try { s.Bind(ep); } catch (SS.SocketException e) { throw map(e); }
                return this;
            }
            /// <summary>
            /// Any option name not in this switch, IP_TOS for example, throws
            /// UnsupportedOperationException here although Java's DatagramChannel supports it.
            /// </summary>
            public override DatagramChannel setOption(java.net.SocketOption name, object value)
            {
                var level = s.AddressFamily == SS.AddressFamily.InterNetworkV6 ? SS.SocketOptionLevel.IPv6 : SS.SocketOptionLevel.IP;
                switch (name.name())
                {
                    case "SO_REUSEADDR": s.SetSocketOption(SS.SocketOptionLevel.Socket, SS.SocketOptionName.ReuseAddress, ((java.lang.Boolean)value).booleanValue()); break;
                    case "SO_BROADCAST": s.EnableBroadcast = ((java.lang.Boolean)value).booleanValue(); break;
                    case "SO_RCVBUF": s.ReceiveBufferSize = ((java.lang.Integer)value).intValue(); break;
                    case "SO_SNDBUF": s.SendBufferSize = ((java.lang.Integer)value).intValue(); break;
                    case "IP_MULTICAST_TTL": s.SetSocketOption(level, SS.SocketOptionName.MulticastTimeToLive, ((java.lang.Integer)value).intValue()); break;
                    case "IP_MULTICAST_LOOP": s.SetSocketOption(level, SS.SocketOptionName.MulticastLoopback, ((java.lang.Boolean)value).booleanValue()); break;
                    case "IP_MULTICAST_IF":
                        {
                            var ni = (java.net.NetworkInterface)value;
                            if (level == SS.SocketOptionLevel.IPv6) s.SetSocketOption(level, SS.SocketOptionName.MulticastInterface, ni.getIndex());
                            else
                            {
                                for (var e = ni.getInetAddresses(); e.hasMoreElements();)
                                    if (e.nextElement() is java.net.Inet4Address a) { s.SetSocketOption(level, SS.SocketOptionName.MulticastInterface, a.getAddress()); break; }
                            }
                            break;
                        }
                    default: throw new java.lang.UnsupportedOperationException("'" + name.name() + "' not supported");
                }
                return this;
            }
            public override java.net.SocketAddress getLocalAddress() => s.LocalEndPoint is global::System.Net.IPEndPoint ep ? new java.net.InetSocketAddress(java.net.InetAddress.__of(ep.Address), ep.Port) : null;
            public override java.net.SocketAddress receive(java.nio.ByteBuffer dst)
            {
                if (!isBlocking() && s.Available == 0) return null;
                byte[] b = new byte[global::System.Math.Max(dst.remaining(), 1)];
                global::System.Net.EndPoint from = new global::System.Net.IPEndPoint(s.AddressFamily == SS.AddressFamily.InterNetworkV6 ? global::System.Net.IPAddress.IPv6Any : global::System.Net.IPAddress.Any, 0);
                int n;
                try { n = s.ReceiveFrom(b, 0, b.Length, SS.SocketFlags.None, ref from); }
                catch (SS.SocketException e) when (e.SocketErrorCode == SS.SocketError.MessageSize) { n = b.Length; }
                catch (SS.SocketException e) { throw map(e); }
                dst.put(b, 0, global::System.Math.Min(n, dst.remaining()));
                var ep = (global::System.Net.IPEndPoint)from;
                return new java.net.InetSocketAddress(java.net.InetAddress.__of(ep.Address), ep.Port);
            }
            public override int send(java.nio.ByteBuffer src, java.net.SocketAddress target)
            {
                byte[] b = new byte[src.remaining()]; src.get(b);
                try { return s.SendTo(b, ((java.net.InetSocketAddress)target).__endpoint()); } catch (SS.SocketException e) { throw map(e); }
            }
            /// <summary>
            /// Unlike Java, no connection is required and datagrams from any sender are taken; the
            /// result is dst's position after the put, where Java returns the number of bytes read.
            /// </summary>
            public override int read(java.nio.ByteBuffer dst) { var r = receive(dst); return r == null ? 0 : dst.position(); }
            public override int write(java.nio.ByteBuffer src)
            {
                if (remote == null) throw new java.nio.channels.NotYetConnectedException();
                byte[] b = new byte[src.remaining()]; src.get(b);
                try { return s.SendTo(b, remote); } catch (SS.SocketException e) { throw map(e); }
            }
            public override MembershipKey join(java.net.InetAddress group, java.net.NetworkInterface interf)
            {
                try
                {
                    if (s.AddressFamily == SS.AddressFamily.InterNetworkV6) s.SetSocketOption(SS.SocketOptionLevel.IPv6, SS.SocketOptionName.AddMembership, new SS.IPv6MulticastOption(group.__ip, interf?.getIndex() ?? 0));
                    else s.SetSocketOption(SS.SocketOptionLevel.IP, SS.SocketOptionName.AddMembership, new SS.MulticastOption(group.__ip, interf?.getIndex() ?? 0));
                }
                catch (SS.SocketException e) { throw map(e); }
                return new MembershipKey(this, group, interf);
            }
            /// <summary>
            /// Only stores the peer for write; the socket itself is not connected or bound, whereas
            /// Java binds an unbound socket and then receives only from the connected address.
            /// </summary>
            public override DatagramChannel connect(java.net.SocketAddress r) { remote = ((java.net.InetSocketAddress)r).__endpoint(); return this; }
            public override DatagramChannel disconnect() { remote = null; return this; }
            protected override void implCloseChannel() => s.Close();
        }
    }
    public partial class NotYetConnectedException : java.lang.IllegalStateException { public NotYetConnectedException() { } }

    public partial class MembershipKey : java.lang.Object
    {
        private readonly MulticastChannel ch; private readonly java.net.InetAddress grp; private readonly java.net.NetworkInterface ni;
        internal MembershipKey(MulticastChannel ch, java.net.InetAddress group, java.net.NetworkInterface ni) { this.ch = ch; grp = group; this.ni = ni; }
        public MulticastChannel channel() => ch;
        public java.net.InetAddress group() => grp;
        public java.net.NetworkInterface networkInterface() => ni;
    }

    public sealed partial class Channels : java.lang.Object
    {
        private Channels() { }
        public static java.io.InputStream newInputStream(ReadableByteChannel ch) => new ChIn(ch);
        public static java.io.OutputStream newOutputStream(WritableByteChannel ch) => new ChOut(ch);
        public static ReadableByteChannel newChannel(java.io.InputStream @in) => new InCh(@in);
        public static WritableByteChannel newChannel(java.io.OutputStream @out) => new OutCh(@out);
        private sealed class ChIn : java.io.InputStream
        {
            private readonly ReadableByteChannel ch; internal ChIn(ReadableByteChannel ch) { this.ch = ch; }
            public override int read() { var b = java.nio.ByteBuffer.allocate(1); int n = ch.read(b); return n <= 0 ? -1 : b.get(0); }
            public override int read(byte[] b, int off, int len) { if (len == 0) return 0; return ch.read(java.nio.ByteBuffer.wrap(b, off, len)); }
            public override void close() => ch.close();
        }
        private sealed class ChOut : java.io.OutputStream
        {
            private readonly WritableByteChannel ch; internal ChOut(WritableByteChannel ch) { this.ch = ch; }
            public override void write(int b) => ch.write(java.nio.ByteBuffer.wrap(new[] { (byte)b }));
            public override void write(byte[] b, int off, int len) { var bb = java.nio.ByteBuffer.wrap(b, off, len); while (bb.hasRemaining()) ch.write(bb); }
            public override void close() => ch.close();
        }
        private sealed class InCh : java.lang.Object, ReadableByteChannel
        {
            private readonly java.io.InputStream @in; private bool open = true; internal InCh(java.io.InputStream i) { @in = i; }
            public int read(java.nio.ByteBuffer dst) { byte[] b = new byte[dst.remaining()]; int n = @in.read(b, 0, b.Length); if (n > 0) dst.put(b, 0, n); return n; }
            public bool isOpen() => open;
            public void close() { open = false; @in.close(); }
            void global::System.IDisposable.Dispose() => close();
        }
        private sealed class OutCh : java.lang.Object, WritableByteChannel
        {
            private readonly java.io.OutputStream @out; private bool open = true; internal OutCh(java.io.OutputStream o) { @out = o; }
            public int write(java.nio.ByteBuffer src) { byte[] b = new byte[src.remaining()]; src.get(b); @out.write(b, 0, b.Length); return b.Length; }
            public bool isOpen() => open;
            public void close() { open = false; @out.close(); }
            void global::System.IDisposable.Dispose() => close();
        }
    }
}
