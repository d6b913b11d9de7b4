// Stand-in for java.nio.file.Files over System.IO, and the zip file system (a zip read into memory and written back on close).
using SIO = global::System.IO;

namespace java.nio.file
{
    internal sealed class ZipFileSystem : FileSystem
    {
        internal readonly string zipPath;
        internal readonly global::System.Collections.Generic.SortedDictionary<string, byte[]> files = new global::System.Collections.Generic.SortedDictionary<string, byte[]>(global::System.StringComparer.Ordinal);
        internal readonly global::System.Collections.Generic.SortedSet<string> dirs = new global::System.Collections.Generic.SortedSet<string>(global::System.StringComparer.Ordinal) { "/" };
        internal readonly global::System.Collections.Generic.Dictionary<string, long> times = new global::System.Collections.Generic.Dictionary<string, long>();
        private bool open = true, dirty;

        internal ZipFileSystem(string zipPath, bool create)
        {
            this.zipPath = zipPath;
            // A missing zip opened without create throws FileSystemNotFoundException only when its
            // path has no extension; otherwise it opens empty and is marked dirty so close writes
            // it out, whereas Java's zip file system refuses a missing zip unless create is set.
            if (SIO.File.Exists(zipPath))
            {
                try
                {
                    using var z = global::System.IO.Compression.ZipFile.OpenRead(zipPath);
                    foreach (var e in z.Entries)
                    {
                        string n = "/" + e.FullName.TrimStart('/');
                        if (n.EndsWith("/")) { addDirs(n.TrimEnd('/')); continue; }
                        using var s = e.Open(); var ms = new SIO.MemoryStream(); s.CopyTo(ms);
                        files[n] = ms.ToArray(); times[n] = e.LastWriteTime.ToUnixTimeMilliseconds();
                        addDirs(parentOf(n));
                    }
                }
                catch (SIO.InvalidDataException e) { throw new ProviderNotFoundException("Provider not found: " + e.Message); }
            }
            else if (!create && SIO.Path.GetExtension(zipPath).Length == 0) throw new FileSystemNotFoundException(zipPath);
            else if (!create) { dirty = true; }
        }
        internal static string parentOf(string n) { int i = n.LastIndexOf('/'); return i <= 0 ? "/" : n.Substring(0, i); }
        internal void addDirs(string d) { while (d.Length > 1 && dirs.Add(d)) d = parentOf(d); }
        /// <summary>
        /// After close only writes fail, through this check; reads and lookups keep working on the
        /// in-memory maps, unlike Java's zip file system, which throws ClosedFileSystemException on
        /// any use after close.
        /// </summary>
        internal void markDirty() { if (!open) throw new ClosedFileSystemException(); dirty = true; }
        internal string key(Path p) => "/" + string.Join("/", ((FsPath)p.toAbsolutePath().normalize()).names);
        public override Path getPath(string first, params string[] more)
        {
            var sb = new global::System.Text.StringBuilder(first);
            if (more != null) foreach (var m in more) if (m.Length > 0) { if (sb.Length > 0) sb.Append('/'); sb.Append(m); }
            return FsPath.parse(this, sb.ToString());
        }
        internal override FsPath __path(string p) => FsPath.parse(this, p);
        public override string getSeparator() => "/";
        public override bool isOpen() => open;
        public override bool isReadOnly() => false;
        public override void close()
        {
            if (!open) return;
            open = false;
            if (!dirty) return;
            string tmp = zipPath + ".tmp" + global::System.Environment.ProcessId;
            using (var fsStream = new SIO.FileStream(tmp, SIO.FileMode.Create))
            using (var z = new global::System.IO.Compression.ZipArchive(fsStream, global::System.IO.Compression.ZipArchiveMode.Create))
            {
                foreach (var d in dirs) if (d != "/" && !hasChildren(d)) z.CreateEntry(d.Substring(1) + "/");
                foreach (var f in files)
                {
                    var e = z.CreateEntry(f.Key.Substring(1));
                    if (times.TryGetValue(f.Key, out long t)) e.LastWriteTime = global::System.DateTimeOffset.FromUnixTimeMilliseconds(t);
                    using var s = e.Open(); s.Write(f.Value, 0, f.Value.Length);
                }
            }
            SIO.File.Move(tmp, zipPath, true);
        }
        private bool hasChildren(string d) { string p = d + "/"; foreach (var f in files.Keys) if (f.StartsWith(p)) return true; foreach (var x in dirs) if (x.StartsWith(p)) return true; return false; }
        internal global::System.Collections.Generic.IEnumerable<string> children(string d)
        {
            string p = d == "/" ? "/" : d + "/";
            var r = new global::System.Collections.Generic.SortedSet<string>(global::System.StringComparer.Ordinal);
            foreach (var f in files.Keys) if (f.StartsWith(p) && f.IndexOf('/', p.Length) < 0) r.Add(f);
            foreach (var x in dirs) if (x != d && x.StartsWith(p) && x.IndexOf('/', p.Length) < 0) r.Add(x);
            return r;
        }
    }

    internal sealed class Attrs : java.lang.Object, java.nio.file.attribute.BasicFileAttributes
    {
        private readonly bool dir, file, link; private readonly long len, mod, created, access;
        private readonly object key;
        internal Attrs(bool dir, bool file, bool link, long len, long mod, long created, long access, object key) { this.dir = dir; this.file = file; this.link = link; this.len = len; this.mod = mod; this.created = created; this.access = access; this.key = key; }
        public java.nio.file.attribute.FileTime lastModifiedTime() => java.nio.file.attribute.FileTime.fromMillis(mod);
        public java.nio.file.attribute.FileTime lastAccessTime() => java.nio.file.attribute.FileTime.fromMillis(access);
        public java.nio.file.attribute.FileTime creationTime() => java.nio.file.attribute.FileTime.fromMillis(created);
        public bool isRegularFile() => file;
        public bool isDirectory() => dir;
        public bool isSymbolicLink() => link;
        public bool isOther() => !file && !dir && !link;
        public long size() => len;
        public object fileKey() => key;
    }

    public sealed partial class Files : java.lang.Object
    {
        private Files() { }
        private static string native(Path p) => ((FsPath)p).toString().Length == 0 ? "." : ((FsPath)p).toString();
        private static ZipFileSystem zip(Path p) => ((FsPath)p).fs as ZipFileSystem;
        private static bool has(object[] opts, object o) { if (opts != null) foreach (var x in opts) if (x == o) return true; return false; }
        private static java.io.IOException map(global::System.Exception e, Path p, Path other = null) => e switch
        {
            SIO.FileNotFoundException or SIO.DirectoryNotFoundException => new NoSuchFileException(p.toString()),
            global::System.UnauthorizedAccessException => new AccessDeniedException(p.toString()),
            SIO.IOException io when io.Message.Contains("exists") => new FileAlreadyExistsException(other?.toString() ?? p.toString()),
            _ => new FileSystemException(p.toString(), other?.toString(), e.Message)
        };

        public static bool exists(Path path, params LinkOption[] options)
        {
            var z = zip(path);
            if (z != null) { string k = z.key(path); return z.files.ContainsKey(k) || z.dirs.Contains(k); }
            string n = native(path);
            return SIO.File.Exists(n) || SIO.Directory.Exists(n);
        }
        public static bool notExists(Path path, params LinkOption[] options) => !exists(path, options);
        public static bool isDirectory(Path path, params LinkOption[] options) { var z = zip(path); return z != null ? z.dirs.Contains(z.key(path)) : SIO.Directory.Exists(native(path)); }
        public static bool isRegularFile(Path path, params LinkOption[] options) { var z = zip(path); return z != null ? z.files.ContainsKey(z.key(path)) : SIO.File.Exists(native(path)); }
        public static bool isSymbolicLink(Path path) => zip(path) == null && exists(path) && new SIO.FileInfo(native(path)).LinkTarget != null;
        /// <summary>
        /// Existence alone counts as readable; Java also checks access rights.
        /// </summary>
        public static bool isReadable(Path path) => exists(path);
        public static bool isWritable(Path path) => zip(path) != null ? exists(path) : new java.io.File(native(path)).canWrite();
        public static bool isExecutable(Path path) => zip(path) == null && new java.io.File(native(path)).canExecute();
        public static bool isHidden(Path path) => zip(path) == null && new java.io.File(native(path)).isHidden();
        public static bool isSameFile(Path path, Path path2) => java.lang.Object.instancehelper_equals(path, path2) || java.lang.Object.instancehelper_equals(path.toRealPath(), path2.toRealPath());
        public static long size(Path path) => readAttributes(path, (java.lang.Class)null).size();
        public static java.nio.file.attribute.FileTime getLastModifiedTime(Path path, params LinkOption[] options) => readAttributes(path, (java.lang.Class)null).lastModifiedTime();
        public static Path setLastModifiedTime(Path path, java.nio.file.attribute.FileTime time)
        {
            var z = zip(path);
            if (z != null) { z.times[z.key(path)] = time.toMillis(); z.markDirty(); return path; }
            if (!new java.io.File(native(path)).setLastModified(time.toMillis())) throw new NoSuchFileException(path.toString());
            return path;
        }
        public static java.nio.file.attribute.BasicFileAttributes readAttributes(Path path, java.lang.Class type, params LinkOption[] options)
        {
            var z = zip(path);
            if (z != null)
            {
                string k = z.key(path);
                if (z.files.TryGetValue(k, out var b)) { long t = z.times.TryGetValue(k, out long tt) ? tt : 0; return new Attrs(false, true, false, b.Length, t, t, t, null); }
                if (z.dirs.Contains(k)) return new Attrs(true, false, false, 0, 0, 0, 0, null);
                throw new NoSuchFileException(path.toString());
            }
            string n = native(path);
            SIO.FileSystemInfo fi = SIO.Directory.Exists(n) ? new SIO.DirectoryInfo(n) : new SIO.FileInfo(n);
            if (!fi.Exists) throw new NoSuchFileException(path.toString());
            bool link = fi.LinkTarget != null;
            bool nofollow = has(options, LinkOption.NOFOLLOW_LINKS);
            return new Attrs(fi is SIO.DirectoryInfo, fi is SIO.FileInfo, link && nofollow, fi is SIO.FileInfo f ? f.Length : 4096,
                new global::System.DateTimeOffset(fi.LastWriteTimeUtc).ToUnixTimeMilliseconds(), new global::System.DateTimeOffset(fi.CreationTimeUtc).ToUnixTimeMilliseconds(),
                new global::System.DateTimeOffset(fi.LastAccessTimeUtc).ToUnixTimeMilliseconds(), fi.FullName);
        }

        public static Path createDirectory(Path dir, params java.nio.file.attribute.FileAttribute[] attrs)
        {
            if (exists(dir)) throw new FileAlreadyExistsException(dir.toString());
            var parent = dir.toAbsolutePath().getParent();
            if (parent != null && !isDirectory(parent)) throw new NoSuchFileException(dir.toString());
            var z = zip(dir);
            if (z != null) { z.addDirs(z.key(dir)); z.markDirty(); return dir; }
            try { SIO.Directory.CreateDirectory(native(dir)); } catch (global::System.Exception e) { throw map(e, dir); }
            return dir;
        }
        public static Path createDirectories(Path dir, params java.nio.file.attribute.FileAttribute[] attrs)
        {
            if (isDirectory(dir)) return dir;
            if (exists(dir)) throw new FileAlreadyExistsException(dir.toString());
            var z = zip(dir);
            if (z != null) { z.addDirs(z.key(dir)); z.markDirty(); return dir; }
            try { SIO.Directory.CreateDirectory(native(dir)); } catch (global::System.Exception e) { throw map(e, dir); }
            return dir;
        }
        public static Path createFile(Path path, params java.nio.file.attribute.FileAttribute[] attrs)
        {
            if (exists(path)) throw new FileAlreadyExistsException(path.toString());
            write(path, new byte[0]);
            return path;
        }
        /// <summary>
        /// A null prefix becomes "tmp", where Java's Files leaves the name without a prefix; the
        /// attributes are ignored.
        /// </summary>
        public static Path createTempFile(string prefix, string suffix, params java.nio.file.attribute.FileAttribute[] attrs) => java.io.File.createTempFile(prefix ?? "tmp", suffix).toPath();
        public static Path createTempFile(Path dir, string prefix, string suffix, params java.nio.file.attribute.FileAttribute[] attrs) => java.io.File.createTempFile(prefix ?? "tmp", suffix, dir.toFile()).toPath();
        public static Path createTempDirectory(string prefix, params java.nio.file.attribute.FileAttribute[] attrs) => createTempDirectory(Paths.get(java.lang.System.getProperty("java.io.tmpdir")), prefix, attrs);
        public static Path createTempDirectory(Path dir, string prefix, params java.nio.file.attribute.FileAttribute[] attrs)
        {
            for (;;)
            {
                var p = dir.resolve((prefix ?? "") + global::System.Random.Shared.NextInt64(long.MaxValue));
                if (!exists(p)) { SIO.Directory.CreateDirectory(native(p)); return p; }
            }
        }

        public static void delete(Path path)
        {
            var z = zip(path);
            if (z != null)
            {
                string k = z.key(path);
                if (z.files.Remove(k)) { z.markDirty(); return; }
                if (z.dirs.Contains(k)) { if (global::System.Linq.Enumerable.Any(z.children(k))) throw new DirectoryNotEmptyException(path.toString()); z.dirs.Remove(k); z.markDirty(); return; }
                throw new NoSuchFileException(path.toString());
            }
            string n = native(path);
            try
            {
                if (SIO.File.Exists(n)) SIO.File.Delete(n);
                else if (SIO.Directory.Exists(n))
                {
                    if (global::System.Linq.Enumerable.Any(SIO.Directory.EnumerateFileSystemEntries(n))) throw new DirectoryNotEmptyException(path.toString());
                    SIO.Directory.Delete(n);
                }
                else throw new NoSuchFileException(path.toString());
            }
            catch (java.io.IOException) { throw; }
            catch (global::System.Exception e) { throw map(e, path); }
        }
        public static bool deleteIfExists(Path path) { if (!exists(path)) return false; delete(path); return true; }

        public static Path copy(Path source, Path target, params CopyOption[] options)
        {
            bool replace = has(options, StandardCopyOption.REPLACE_EXISTING);
            if (!exists(source)) throw new NoSuchFileException(source.toString());
            if (exists(target))
            {
                if (!replace) throw new FileAlreadyExistsException(target.toString());
                // When both are directories and REPLACE_EXISTING is set, the target is kept as it
                // is, even if not empty; Java deletes an empty target directory and throws
                // DirectoryNotEmptyException for a non-empty one.
                if (isDirectory(target) && isDirectory(source)) return target;
                delete(target);
            }
            if (isDirectory(source)) { createDirectory(target); return target; }
            var sz = zip(source); var tz = zip(target);
            if (sz == null && tz == null)
            {
                try { SIO.File.Copy(native(source), native(target), replace); if (has(options, StandardCopyOption.COPY_ATTRIBUTES)) SIO.File.SetLastWriteTimeUtc(native(target), SIO.File.GetLastWriteTimeUtc(native(source))); }
                catch (global::System.Exception e) { throw map(e, source, target); }
                return target;
            }
            write(target, readAllBytes(source));
            if (has(options, StandardCopyOption.COPY_ATTRIBUTES)) setLastModifiedTime(target, getLastModifiedTime(source));
            return target;
        }
        public static long copy(java.io.InputStream @in, Path target, params CopyOption[] options)
        {
            if (exists(target)) { if (!has(options, StandardCopyOption.REPLACE_EXISTING)) throw new FileAlreadyExistsException(target.toString()); delete(target); }
            byte[] b = @in.readAllBytes();
            write(target, b);
            return b.Length;
        }
        public static long copy(Path source, java.io.OutputStream @out)
        {
            byte[] b = readAllBytes(source);
            @out.write(b, 0, b.Length);
            return b.Length;
        }
        public static Path move(Path source, Path target, params CopyOption[] options)
        {
            bool replace = has(options, StandardCopyOption.REPLACE_EXISTING);
            if (!exists(source)) throw new NoSuchFileException(source.toString());
            if (zip(source) == null && zip(target) == null)
            {
                string s = native(source), t = native(target);
                if (exists(target))
                {
                    if (!replace && !has(options, StandardCopyOption.ATOMIC_MOVE)) throw new FileAlreadyExistsException(target.toString());
                    if (SIO.Directory.Exists(t)) { if (global::System.Linq.Enumerable.Any(SIO.Directory.EnumerateFileSystemEntries(t))) throw new DirectoryNotEmptyException(target.toString()); SIO.Directory.Delete(t); }
                }
                try
                {
                    if (SIO.Directory.Exists(s)) SIO.Directory.Move(s, t);
                    else SIO.File.Move(s, t, true);
                }
                catch (global::System.Exception e) { throw map(e, source, target); }
                return target;
            }
            copy(source, target, options);
            delete(source);
            return target;
        }

        public static java.io.InputStream newInputStream(Path path, params OpenOption[] options)
        {
            var z = zip(path);
            if (z != null) { if (!z.files.TryGetValue(z.key(path), out var b)) throw new NoSuchFileException(path.toString()); return new java.io.ByteArrayInputStream(b); }
            string n = native(path);
            if (SIO.Directory.Exists(n)) throw new java.io.IOException(path + ": Is a directory");
            try { return java.io.InputStream.__fromStream(new SIO.FileStream(n, SIO.FileMode.Open, SIO.FileAccess.Read, SIO.FileShare.ReadWrite | SIO.FileShare.Delete)); }
            catch (global::System.Exception e) { throw map(e, path); }
        }
        public static java.io.OutputStream newOutputStream(Path path, params OpenOption[] options)
        {
            bool append = has(options, StandardOpenOption.APPEND), createNew = has(options, StandardOpenOption.CREATE_NEW);
            // TRUNCATE_EXISTING and WRITE are never consulted: an existing file is cut to zero
            // unless APPEND is given, and a zip entry likewise starts empty, whereas Java
            // overwrites in place without truncating when WRITE or CREATE comes without
            // TRUNCATE_EXISTING.
            bool create = options == null || options.Length == 0 || has(options, StandardOpenOption.CREATE) || createNew;
            if (createNew && exists(path)) throw new FileAlreadyExistsException(path.toString());
            if (!create && !exists(path)) throw new NoSuchFileException(path.toString());
            var z = zip(path);
            if (z != null)
            {
                string k = z.key(path);
                if (!z.dirs.Contains(ZipFileSystem.parentOf(k))) throw new NoSuchFileException(path.toString());
                return new ZipEntryOut(z, k, append && z.files.TryGetValue(k, out var old) ? old : null);
            }
            try
            {
                var mode = createNew ? SIO.FileMode.CreateNew : append ? SIO.FileMode.Append : create ? SIO.FileMode.Create : SIO.FileMode.Truncate;
                return java.io.OutputStream.__fromStream(new SIO.FileStream(native(path), mode, SIO.FileAccess.Write, SIO.FileShare.ReadWrite | SIO.FileShare.Delete));
            }
            catch (global::System.Exception e) { throw map(e, path); }
        }
        private sealed class ZipEntryOut : java.io.ByteArrayOutputStream
        {
            private readonly ZipFileSystem z; private readonly string k; private bool closed;
            internal ZipEntryOut(ZipFileSystem z, string k, byte[] initial) { this.z = z; this.k = k; if (initial != null) write(initial, 0, initial.Length); }
            public override void close()
            {
                if (closed) return;
                closed = true; z.files[k] = toByteArray(); z.times[k] = java.lang.System.currentTimeMillis(); z.markDirty();
            }
        }
        public static java.io.BufferedReader newBufferedReader(Path path) => newBufferedReader(path, java.nio.charset.StandardCharsets.UTF_8);
        public static java.io.BufferedReader newBufferedReader(Path path, java.nio.charset.Charset cs) => new java.io.BufferedReader(new java.io.InputStreamReader(newInputStream(path), cs));
        public static java.io.BufferedWriter newBufferedWriter(Path path, params OpenOption[] options) => newBufferedWriter(path, java.nio.charset.StandardCharsets.UTF_8, options);
        public static java.io.BufferedWriter newBufferedWriter(Path path, java.nio.charset.Charset cs, params OpenOption[] options) => new java.io.BufferedWriter(new java.io.OutputStreamWriter(newOutputStream(path, options), cs));
        public static byte[] readAllBytes(Path path) { using var i = newInputStream(path); return i.readAllBytes(); }
        public static string readString(Path path) => readString(path, java.nio.charset.StandardCharsets.UTF_8);
        public static string readString(Path path, java.nio.charset.Charset cs) => cs.__encoding.GetString(readAllBytes(path));
        public static Path write(Path path, byte[] bytes, params OpenOption[] options)
        {
            using (var o = newOutputStream(path, options)) o.write(bytes, 0, bytes.Length);
            return path;
        }
        public static Path writeString(Path path, java.lang.CharSequence csq, params OpenOption[] options) => write(path, global::System.Text.Encoding.UTF8.GetBytes(csq.toString()), options);
        public static Path writeString(Path path, java.lang.CharSequence csq, java.nio.charset.Charset cs, params OpenOption[] options) => write(path, cs.__encoding.GetBytes(csq.toString()), options);
        public static string probeContentType(Path path) => java.net.URLConnection.guessContentTypeFromName(path.getFileName()?.toString());

        private static global::System.Collections.Generic.List<Path> children(Path dir)
        {
            var r = new global::System.Collections.Generic.List<Path>();
            var z = zip(dir);
            if (z != null) { foreach (var c in z.children(z.key(dir))) r.Add(dir.resolve(c.Substring(c.LastIndexOf('/') + 1))); return r; }
            try { foreach (var e in SIO.Directory.EnumerateFileSystemEntries(native(dir))) r.Add(dir.resolve(SIO.Path.GetFileName(e))); }
            catch (global::System.Exception e) { throw map(e, dir); }
            return r;
        }
        /// <summary>
        /// Entries are listed eagerly and every iterator() call gives a fresh iterator, whereas
        /// Java's DirectoryStream reads lazily and throws IllegalStateException on a second
        /// iterator() call or after close.
        /// </summary>
        public static DirectoryStream newDirectoryStream(Path dir) => new DirStream(children(dir));
        public static DirectoryStream newDirectoryStream(Path dir, string glob)
        {
            var m = new global::System.Text.RegularExpressions.Regex("^(?:" + FileSystem.globToRegex(glob) + ")$");
            return new DirStream(children(dir).FindAll(p => m.IsMatch(p.getFileName().toString())));
        }
        public static DirectoryStream newDirectoryStream(Path dir, DirectoryStream.Filter filter) => new DirStream(children(dir).FindAll(p => filter.accept(p)));
        private sealed class DirStream : java.lang.Object, DirectoryStream
        {
            private readonly global::System.Collections.Generic.List<Path> items;
            internal DirStream(global::System.Collections.Generic.List<Path> items) { this.items = items; }
            public java.util.Iterator iterator() => new It(items);
            global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() => items.GetEnumerator();
            public void close() { }
            void global::System.IDisposable.Dispose() { }
            private sealed class It : java.lang.Object, java.util.Iterator
            {
                private readonly global::System.Collections.Generic.List<Path> l; private int i;
                internal It(global::System.Collections.Generic.List<Path> l) { this.l = l; }
                public bool hasNext() => i < l.Count;
                public object next() => i < l.Count ? l[i++] : throw new java.util.NoSuchElementException();
                public void remove() => throw new java.lang.UnsupportedOperationException();
            }
        }

        public static java.util.stream.Stream walk(Path start, params FileVisitOption[] options) => walk(start, int.MaxValue, options);
        /// <summary>
        /// The options are ignored and the whole tree is collected into a list before the stream is
        /// returned, where Java walks lazily.
        /// </summary>
        public static java.util.stream.Stream walk(Path start, int maxDepth, params FileVisitOption[] options)
        {
            var all = new global::System.Collections.Generic.List<object>();
            void rec(Path p, int depth)
            {
                all.Add(p);
                if (depth < maxDepth && isDirectory(p)) foreach (var c in children(p)) rec(c, depth + 1);
            }
            if (!exists(start)) throw new NoSuchFileException(start.toString());
            rec(start, 0);
            return java.util.stream.Stream.__Methods.of(all.ToArray());
        }
        public static java.util.stream.Stream list(Path dir) => java.util.stream.Stream.__Methods.of(children(dir).ToArray());
        public static java.util.List readAllLines(Path path) => readAllLines(path, java.nio.charset.StandardCharsets.UTF_8);
        public static java.util.List readAllLines(Path path, java.nio.charset.Charset cs)
        {
            var l = new java.util.ArrayList();
            using (var r = newBufferedReader(path, cs)) for (string s; (s = r.readLine()) != null;) l.add(s);
            return l;
        }
        public static Path walkFileTree(Path start, FileVisitor visitor) => walkFileTree(start, int.MaxValue, visitor);
        /// <summary>
        /// Attributes are read without NOFOLLOW_LINKS, so a symbolic link is never reported as one
        /// and a link to a directory is entered, whereas Java's walkFileTree does not follow links
        /// unless FOLLOW_LINKS is given.
        /// </summary>
        public static Path walkFileTree(Path start, int maxDepth, FileVisitor visitor)
        {
            walk(start, maxDepth, visitor);
            return start;
        }
        private static FileVisitResult walk(Path p, int depth, FileVisitor v)
        {
            java.nio.file.attribute.BasicFileAttributes a;
            try { a = readAttributes(p, (java.lang.Class)null); }
            catch (java.io.IOException e) { return v.visitFileFailed(p, e); }
            if (depth <= 0 || !a.isDirectory()) return v.visitFile(p, a);
            var r = v.preVisitDirectory(p, a);
            if (r != FileVisitResult.CONTINUE) return r == FileVisitResult.SKIP_SUBTREE ? FileVisitResult.CONTINUE : r;
            java.io.IOException failure = null;
            global::System.Collections.Generic.List<Path> kids = null;
            try { kids = children(p); } catch (java.io.IOException e) { failure = e; }
            if (kids != null)
                foreach (var c in kids)
                {
                    r = walk(c, depth - 1, v);
                    if (r == FileVisitResult.TERMINATE) return r;
                    if (r == FileVisitResult.SKIP_SIBLINGS) break;
                }
            return v.postVisitDirectory(p, failure);
        }
    }
}
