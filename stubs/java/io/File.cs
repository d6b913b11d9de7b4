// Stand-in for java.io.File, its filters and RandomAccessFile, over System.IO.
using SIO = global::System.IO;

namespace java.io
{
    public partial interface FileFilter { bool accept(File pathname); }
    public partial interface FilenameFilter { bool accept(File dir, string name); }

    public partial class File : java.lang.Object, java.io.Serializable.__Interface, java.lang.Comparable
    {
        public static readonly char separatorChar = SIO.Path.DirectorySeparatorChar;
        public static readonly string separator = separatorChar.ToString();
        public static readonly char pathSeparatorChar = SIO.Path.PathSeparator;
        public static readonly string pathSeparator = pathSeparatorChar.ToString();

        private readonly string path;

        private static string normalize(string p)
        {
            if (p == null) throw new java.lang.NullPointerException();
            // Where '/' is the separator, backslashes are turned into slashes here too; Java's
            // File on Unix keeps a backslash as an ordinary name character.
            if (separatorChar == '/') p = p.Replace('\\', '/');
            else p = p.Replace('/', '\\');
            var sb = new global::System.Text.StringBuilder(p.Length);
            for (int i = 0; i < p.Length; i++)
            {
                if (p[i] == separatorChar && sb.Length > 0 && sb[sb.Length - 1] == separatorChar && !(separatorChar == '\\' && i == 1)) continue;
                sb.Append(p[i]);
            }
            if (sb.Length > 1 && sb[sb.Length - 1] == separatorChar && !(sb.Length == 3 && sb[1] == ':')) sb.Length--;
            return sb.ToString();
        }

        public File(string pathname) { path = normalize(pathname); }
        public File(string parent, string child)
        {
            if (child == null) throw new java.lang.NullPointerException();
            path = parent == null ? normalize(child) : parent.Length == 0 ? normalize(separator + child) : normalize(parent + separator + child);
        }
        public File(File parent, string child) : this(parent?.path, child) { }
        public File(java.net.URI uri)
        {
            if (!uri.isAbsolute() || !"file".Equals(uri.getScheme(), global::System.StringComparison.OrdinalIgnoreCase)) throw new java.lang.IllegalArgumentException("URI scheme is not \"file\"");
            path = normalize(new global::System.Uri(uri.toString()).LocalPath);
        }

        public virtual string getName() { int i = path.LastIndexOf(separatorChar); return i < 0 ? path : path.Substring(i + 1); }
        public virtual string getParent()
        {
            int i = path.LastIndexOf(separatorChar);
            if (i < 0) return null;
            if (i == 0) return path.Length > 1 ? separator : null;
            if (separatorChar == '\\' && i == 2 && path[1] == ':') return path.Substring(0, 3);
            return path.Substring(0, i);
        }
        public virtual File getParentFile() { string p = getParent(); return p == null ? null : new File(p); }
        public virtual string getPath() => path;
        public virtual bool isAbsolute() => SIO.Path.IsPathFullyQualified(path.Length == 0 ? "x" : path);
        public virtual string getAbsolutePath() => isAbsolute() ? path : normalize(SIO.Path.Combine(java.lang.System.getProperty("user.dir"), path));
        public virtual File getAbsoluteFile() => new File(getAbsolutePath());
        /// <summary>
        /// Only a link at the final path element is followed, and any failure is swallowed; Java
        /// resolves symbolic links in every element of the path.
        /// </summary>
        public virtual string getCanonicalPath()
        {
            string full = SIO.Path.GetFullPath(getAbsolutePath());
            try
            {
                var fi = new SIO.FileInfo(full);
                var target = fi.Exists ? fi.ResolveLinkTarget(true) : new SIO.DirectoryInfo(full).Exists ? new SIO.DirectoryInfo(full).ResolveLinkTarget(true) : null;
                if (target != null) full = target.FullName;
            }
            catch (global::System.Exception) { }
            return normalize(full);
        }
        public virtual File getCanonicalFile() => new File(getCanonicalPath());
        public virtual java.nio.file.Path toPath() => java.nio.file.Paths.get(path);
        public virtual java.net.URL toURL() => new java.net.URL(toURI().toString());
        public virtual java.net.URI toURI()
        {
            string p = getAbsolutePath().Replace('\\', '/');
            if (!p.StartsWith("/")) p = "/" + p;
            if (!p.EndsWith("/") && isDirectory()) p += "/";
            return new java.net.URI("file", null, p, null);
        }

        /// <summary>
        /// Reports true for any existing path; Java checks whether the application may actually
        /// read it.
        /// </summary>
        public virtual bool canRead() => exists();
        /// <summary>
        /// Any existing directory counts as writable here, and a file is judged only by its
        /// read-only attribute; Java checks whether the application may actually write to the path.
        /// </summary>
        public virtual bool canWrite()
        {
            if (SIO.Directory.Exists(path)) return true;
            return SIO.File.Exists(path) && (new SIO.FileInfo(path).Attributes & SIO.FileAttributes.ReadOnly) == 0;
        }
        public virtual bool canExecute() => SIO.Directory.Exists(path) || (SIO.File.Exists(path) && !global::System.OperatingSystem.IsWindows() && (SIO.File.GetUnixFileMode(path) & (SIO.UnixFileMode.UserExecute | SIO.UnixFileMode.GroupExecute | SIO.UnixFileMode.OtherExecute)) != 0);
        public virtual bool exists() => path.Length == 0 ? false : SIO.File.Exists(path) || SIO.Directory.Exists(path);
        public virtual bool isDirectory() => path.Length > 0 && SIO.Directory.Exists(path);
        public virtual bool isFile() => path.Length > 0 && SIO.File.Exists(path);
        /// <summary>
        /// A leading dot counts as hidden on every system here; Java's File on Windows goes by the
        /// hidden attribute alone, and on Unix by the leading dot alone.
        /// </summary>
        public virtual bool isHidden() => getName().StartsWith(".") || (exists() && (SIO.File.GetAttributes(path) & SIO.FileAttributes.Hidden) != 0);
        public virtual long lastModified()
        {
            if (SIO.File.Exists(path)) return new global::System.DateTimeOffset(SIO.File.GetLastWriteTimeUtc(path)).ToUnixTimeMilliseconds();
            if (SIO.Directory.Exists(path)) return new global::System.DateTimeOffset(SIO.Directory.GetLastWriteTimeUtc(path)).ToUnixTimeMilliseconds();
            return 0;
        }
        public virtual long length() => SIO.File.Exists(path) ? new SIO.FileInfo(path).Length : 0;
        public virtual bool createNewFile()
        {
            try { using (new SIO.FileStream(path, SIO.FileMode.CreateNew)) { } return true; }
            catch (SIO.IOException) when (exists()) { return false; }
            catch (global::System.Exception e) when (e is SIO.IOException || e is global::System.UnauthorizedAccessException) { throw new IOException(e.Message, e); }
        }
        public virtual bool delete()
        {
            try
            {
                if (SIO.File.Exists(path)) { SIO.File.Delete(path); return true; }
                if (SIO.Directory.Exists(path)) { SIO.Directory.Delete(path, false); return true; }
            }
            catch (global::System.Exception) { }
            return false;
        }
        private static readonly global::System.Collections.Generic.HashSet<string> onExit = new global::System.Collections.Generic.HashSet<string>();
        public virtual void deleteOnExit()
        {
            lock (onExit)
            {
                // Paths are deleted in the hash set's order; Java deletes registered files in
                // reverse order of registration, so a directory registered before its contents is
                // removed after them.
                if (onExit.Count == 0) global::System.AppDomain.CurrentDomain.ProcessExit += (s, e) => { lock (onExit) foreach (string p in onExit) new File(p).delete(); };
                onExit.Add(getAbsolutePath());
            }
        }
        public virtual string[] list()
        {
            if (!SIO.Directory.Exists(path)) return null;
            try
            {
                var r = new global::System.Collections.Generic.List<string>();
                foreach (string e in SIO.Directory.EnumerateFileSystemEntries(path)) r.Add(SIO.Path.GetFileName(e));
                return r.ToArray();
            }
            catch (global::System.Exception) { return null; }
        }
        public virtual string[] list(FilenameFilter filter)
        {
            string[] names = list();
            if (names == null || filter == null) return names;
            var r = new global::System.Collections.Generic.List<string>();
            foreach (string n in names) if (filter.accept(this, n)) r.Add(n);
            return r.ToArray();
        }
        public virtual File[] listFiles()
        {
            string[] names = list();
            if (names == null) return null;
            var r = new File[names.Length];
            for (int i = 0; i < names.Length; i++) r[i] = new File(this, names[i]);
            return r;
        }
        public virtual File[] listFiles(FilenameFilter filter)
        {
            string[] names = list();
            if (names == null) return null;
            var r = new global::System.Collections.Generic.List<File>();
            foreach (string n in names) if (filter == null || filter.accept(this, n)) r.Add(new File(this, n));
            return r.ToArray();
        }
        public virtual File[] listFiles(FileFilter filter)
        {
            string[] names = list();
            if (names == null) return null;
            var r = new global::System.Collections.Generic.List<File>();
            foreach (string n in names) { var f = new File(this, n); if (filter == null || filter.accept(f)) r.Add(f); }
            return r.ToArray();
        }
        public virtual bool mkdir()
        {
            if (exists()) return false;
            string parent = getParent();
            if (parent != null && !SIO.Directory.Exists(new File(parent).getAbsolutePath())) return false;
            try { SIO.Directory.CreateDirectory(path); return true; } catch (global::System.Exception) { return false; }
        }
        public virtual bool mkdirs()
        {
            if (exists()) return false;
            try { SIO.Directory.CreateDirectory(path); return true; } catch (global::System.Exception) { return false; }
        }
        public virtual bool renameTo(File dest)
        {
            if (dest == null) throw new java.lang.NullPointerException();
            try
            {
                if (SIO.File.Exists(path)) { SIO.File.Move(path, dest.path, !SIO.Directory.Exists(dest.path)); return true; }
                if (SIO.Directory.Exists(path) && !dest.exists()) { SIO.Directory.Move(path, dest.path); return true; }
            }
            catch (global::System.Exception) { }
            return false;
        }
        public virtual bool setLastModified(long time)
        {
            if (time < 0) throw new java.lang.IllegalArgumentException("Negative time");
            var t = global::System.DateTimeOffset.FromUnixTimeMilliseconds(time).UtcDateTime;
            try
            {
                if (SIO.File.Exists(path)) { SIO.File.SetLastWriteTimeUtc(path, t); return true; }
                if (SIO.Directory.Exists(path)) { SIO.Directory.SetLastWriteTimeUtc(path, t); return true; }
            }
            catch (global::System.Exception) { }
            return false;
        }
        public virtual bool setReadOnly() => setWritable(false);
        public virtual bool setWritable(bool writable) => setWritable(writable, true);
        /// <summary>
        /// ownerOnly is ignored, and a directory is left unchanged while still reporting true; Java
        /// sets or clears the write permission bits.
        /// </summary>
        public virtual bool setWritable(bool writable, bool ownerOnly)
        {
            if (!exists()) return false;
            try
            {
                if (SIO.File.Exists(path))
                {
                    var fi = new SIO.FileInfo(path);
                    fi.IsReadOnly = !writable;
                }
                return true;
            }
            catch (global::System.Exception) { return false; }
        }
        /// <summary>
        /// The argument is ignored and nothing changes; Java sets or clears read permission and
        /// returns whether that succeeded.
        /// </summary>
        public virtual bool setReadable(bool readable) => exists();
        public virtual bool setReadable(bool readable, bool ownerOnly) => exists();
        public virtual bool setExecutable(bool executable) => setExecutable(executable, true);
        public virtual bool setExecutable(bool executable, bool ownerOnly)
        {
            if (!exists()) return false;
            if (global::System.OperatingSystem.IsWindows()) return true;
            try
            {
                var m = SIO.File.GetUnixFileMode(path);
                var bits = ownerOnly ? SIO.UnixFileMode.UserExecute : SIO.UnixFileMode.UserExecute | SIO.UnixFileMode.GroupExecute | SIO.UnixFileMode.OtherExecute;
                SIO.File.SetUnixFileMode(path, executable ? m | bits : m & ~bits);
                return true;
            }
            catch (global::System.Exception) { return false; }
        }
        public static File[] listRoots()
        {
            var r = new global::System.Collections.Generic.List<File>();
            foreach (string d in SIO.Directory.GetLogicalDrives()) r.Add(new File(d));
            return r.ToArray();
        }
        private SIO.DriveInfo drive() { try { return new SIO.DriveInfo(SIO.Path.GetPathRoot(getAbsolutePath())); } catch (global::System.Exception) { return null; } }
        public virtual long getTotalSpace() => drive()?.TotalSize ?? 0;
        public virtual long getFreeSpace() => drive()?.TotalFreeSpace ?? 0;
        public virtual long getUsableSpace() => drive()?.AvailableFreeSpace ?? 0;

        private static readonly global::System.Random tmpRandom = new global::System.Random();
        public static File createTempFile(string prefix, string suffix) => createTempFile(prefix, suffix, null);
        public static File createTempFile(string prefix, string suffix, File directory)
        {
            if (prefix.Length < 3) throw new java.lang.IllegalArgumentException("Prefix string \"" + prefix + "\" too short: length must be at least 3");
            suffix ??= ".tmp";
            string dir = directory?.getPath() ?? java.lang.System.getProperty("java.io.tmpdir");
            for (;;)
            {
                long n;
                lock (tmpRandom) n = tmpRandom.NextInt64(long.MaxValue);
                var f = new File(dir, prefix + n + suffix);
                try { using (new SIO.FileStream(f.path, SIO.FileMode.CreateNew)) { } return f; }
                catch (SIO.IOException) when (f.exists()) { }
                catch (global::System.Exception e) when (e is SIO.IOException || e is global::System.UnauthorizedAccessException) { throw new IOException(e.Message, e); }
            }
        }

        /// <summary>
        /// Ordinal and case-sensitive on every system; Java's File on Windows compares paths
        /// ignoring case and lowercases the path for hashCode, while this hash uses it as is.
        /// </summary>
        public virtual int compareTo(object o) => string.CompareOrdinal(path, ((File)o).path);
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object obj) => obj is File f && compareTo(f) == 0;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(path) ^ 1234321;
        public override string toString() => path;
    }

    public partial class RandomAccessFile : java.lang.Object, DataOutput, DataInput, Closeable
    {
        private readonly SIO.FileStream fs;
        public RandomAccessFile(string name, string mode) : this(new File(name), mode) { }
        public RandomAccessFile(File file, string mode)
        {
            // "rws" and "rwd" open the file the same way as "rw" here, with no synchronous writes;
            // Java writes content, and for "rws" also metadata, through to the storage device on
            // each update.
            bool rw = mode switch { "r" => false, "rw" or "rws" or "rwd" => true, _ => throw new java.lang.IllegalArgumentException("Illegal mode \"" + mode + "\" must be one of \"r\", \"rw\", \"rws\", or \"rwd\"") };
            string p = file.getPath();
            try { fs = new SIO.FileStream(p, rw ? SIO.FileMode.OpenOrCreate : SIO.FileMode.Open, rw ? SIO.FileAccess.ReadWrite : SIO.FileAccess.Read, SIO.FileShare.ReadWrite | SIO.FileShare.Delete); }
            catch (global::System.Exception e) when (e is SIO.IOException || e is global::System.UnauthorizedAccessException || e is global::System.ArgumentException) { throw new FileNotFoundException(p + " (" + e.Message + ")"); }
        }
        private T io<T>(global::System.Func<T> f)
        {
            try { return f(); }
            catch (global::System.ObjectDisposedException) { throw new IOException("Stream Closed"); }
            catch (SIO.IOException e) { throw new IOException(e.Message, e); }
        }
        public virtual int read() => io(() => fs.ReadByte());
        public virtual int read(byte[] b) => read(b, 0, b.Length);
        public virtual int read(byte[] b, int off, int len) { if (len == 0) return 0; int n = io(() => fs.Read(b, off, len)); return n == 0 ? -1 : n; }
        public void readFully(byte[] b) => readFully(b, 0, b.Length);
        public void readFully(byte[] b, int off, int len) { int n = 0; while (n < len) { int c = read(b, off + n, len - n); if (c < 0) throw new EOFException(); n += c; } }
        public int skipBytes(int n) { if (n <= 0) return 0; long pos = getFilePointer(), len = length(); long np = global::System.Math.Min(pos + n, len); seek(np); return (int)(np - pos); }
        public virtual void write(int b) => io(() => { fs.WriteByte((byte)b); return 0; });
        public virtual void write(byte[] b) => write(b, 0, b.Length);
        public virtual void write(byte[] b, int off, int len) => io(() => { fs.Write(b, off, len); return 0; });
        public virtual long getFilePointer() => io(() => fs.Position);
        public virtual void seek(long pos) { if (pos < 0) throw new IOException("Negative seek offset"); io(() => fs.Position = pos); }
        public virtual long length() => io(() => fs.Length);
        public virtual void setLength(long newLength) => io(() => { fs.SetLength(newLength); return 0; });
        public virtual void close() => fs.Dispose();
        void global::System.IDisposable.Dispose() => close();
        public FileDescriptor getFD() => new FileDescriptor(fs);
        public java.nio.channels.FileChannel getChannel() => new java.nio.channels.FileChannel.__Stream(fs);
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
        public string readLine()
        {
            var sb = new global::System.Text.StringBuilder();
            int c = -1; bool eol = false;
            while (!eol)
            {
                switch (c = read())
                {
                    case -1: case '\n': eol = true; break;
                    case '\r': eol = true; long cur = getFilePointer(); if (read() != '\n') seek(cur); break;
                    default: sb.Append((char)c); break;
                }
            }
            return c == -1 && sb.Length == 0 ? null : sb.ToString();
        }
        public string readUTF() => DataInputStream.readUTF(this);
        public void writeBoolean(bool v) => write(v ? 1 : 0);
        public void writeByte(int v) => write(v);
        public void writeShort(int v) => write(new[] { (byte)(v >> 8), (byte)v });
        public void writeChar(int v) => write(new[] { (byte)(v >> 8), (byte)v });
        public void writeInt(int v) => write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
        public void writeLong(long v) { writeInt((int)(v >> 32)); writeInt((int)v); }
        public void writeFloat(float v) => writeInt(global::System.BitConverter.SingleToInt32Bits(v));
        public void writeDouble(double v) => writeLong(global::System.BitConverter.DoubleToInt64Bits(v));
        public void writeBytes(string s) { foreach (char c in s) write((byte)c); }
        public void writeChars(string s) { foreach (char c in s) writeChar(c); }
        public void writeUTF(string s) { byte[] b = DataCoding.modifiedUtf8(s); writeShort(b.Length); write(b); }
    }
}
