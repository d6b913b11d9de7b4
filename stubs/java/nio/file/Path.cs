// Stand-in for java.nio.file: Path/Paths/FileSystem(s) for the default file system and zip file systems, the options and visitor types.
namespace java.nio.file
{
    public partial interface Path : java.lang.Comparable, java.lang.Iterable, Watchable
    {
        FileSystem getFileSystem();
        bool isAbsolute();
        Path getRoot();
        Path getFileName();
        Path getParent();
        int getNameCount();
        Path getName(int index);
        Path subpath(int beginIndex, int endIndex);
        bool startsWith(Path other);
        bool startsWith(string other);
        bool endsWith(Path other);
        bool endsWith(string other);
        Path normalize();
        Path resolve(Path other);
        Path resolve(string other);
        Path resolveSibling(Path other);
        Path resolveSibling(string other);
        Path relativize(Path other);
        java.net.URI toUri();
        Path toAbsolutePath();
        Path toRealPath(params LinkOption[] options);
        java.io.File toFile();
        string toString();
    }
    public partial interface Watchable { }
    public partial interface OpenOption { }
    public partial interface CopyOption { }
    public partial interface PathMatcher { bool matches(Path path); }

    public sealed partial class LinkOption : java.lang.Enum, OpenOption, CopyOption
    {
        private LinkOption(string n, int o) : base(n, o) { }
        public static readonly LinkOption NOFOLLOW_LINKS = new LinkOption("NOFOLLOW_LINKS", 0);
        public static LinkOption[] values() => new[] { NOFOLLOW_LINKS };
        public static LinkOption valueOf(string name) => name == "NOFOLLOW_LINKS" ? NOFOLLOW_LINKS : throw new java.lang.IllegalArgumentException("No enum constant java.nio.file.LinkOption." + name);
        public enum __Enum { NOFOLLOW_LINKS }
    }
    public sealed partial class StandardCopyOption : java.lang.Enum, CopyOption
    {
        private StandardCopyOption(string n, int o) : base(n, o) { }
        public static readonly StandardCopyOption REPLACE_EXISTING = new StandardCopyOption("REPLACE_EXISTING", 0), COPY_ATTRIBUTES = new StandardCopyOption("COPY_ATTRIBUTES", 1), ATOMIC_MOVE = new StandardCopyOption("ATOMIC_MOVE", 2);
        public static StandardCopyOption[] values() => new[] { REPLACE_EXISTING, COPY_ATTRIBUTES, ATOMIC_MOVE };
        public static StandardCopyOption valueOf(string name) => global::System.Array.Find(values(), v => v.name() == name) ?? throw new java.lang.IllegalArgumentException("No enum constant java.nio.file.StandardCopyOption." + name);
        public enum __Enum { REPLACE_EXISTING, COPY_ATTRIBUTES, ATOMIC_MOVE }
    }
    public sealed partial class StandardOpenOption : java.lang.Enum, OpenOption
    {
        private StandardOpenOption(string n, int o) : base(n, o) { }
        public static readonly StandardOpenOption READ = new StandardOpenOption("READ", 0), WRITE = new StandardOpenOption("WRITE", 1), APPEND = new StandardOpenOption("APPEND", 2),
            TRUNCATE_EXISTING = new StandardOpenOption("TRUNCATE_EXISTING", 3), CREATE = new StandardOpenOption("CREATE", 4), CREATE_NEW = new StandardOpenOption("CREATE_NEW", 5),
            DELETE_ON_CLOSE = new StandardOpenOption("DELETE_ON_CLOSE", 6), SPARSE = new StandardOpenOption("SPARSE", 7), SYNC = new StandardOpenOption("SYNC", 8), DSYNC = new StandardOpenOption("DSYNC", 9);
        public static StandardOpenOption[] values() => new[] { READ, WRITE, APPEND, TRUNCATE_EXISTING, CREATE, CREATE_NEW, DELETE_ON_CLOSE, SPARSE, SYNC, DSYNC };
        public static StandardOpenOption valueOf(string name) => global::System.Array.Find(values(), v => v.name() == name) ?? throw new java.lang.IllegalArgumentException("No enum constant java.nio.file.StandardOpenOption." + name);
        public enum __Enum { READ, WRITE, APPEND, TRUNCATE_EXISTING, CREATE, CREATE_NEW, DELETE_ON_CLOSE, SPARSE, SYNC, DSYNC }
    }
    public sealed partial class FileVisitOption : java.lang.Enum
    {
        private FileVisitOption(string n, int o) : base(n, o) { }
        public static readonly FileVisitOption FOLLOW_LINKS = new FileVisitOption("FOLLOW_LINKS", 0);
        /// <summary>
        /// Unlike Java enums, this stub declares no valueOf(String), so FileVisitOption has no
        /// lookup by name.
        /// </summary>
        public static FileVisitOption[] values() => new[] { FOLLOW_LINKS };
        public enum __Enum { FOLLOW_LINKS }
    }
    public sealed partial class FileVisitResult : java.lang.Enum
    {
        private FileVisitResult(string n, int o) : base(n, o) { }
        public static readonly FileVisitResult CONTINUE = new FileVisitResult("CONTINUE", 0), TERMINATE = new FileVisitResult("TERMINATE", 1),
            SKIP_SUBTREE = new FileVisitResult("SKIP_SUBTREE", 2), SKIP_SIBLINGS = new FileVisitResult("SKIP_SIBLINGS", 3);
        public static FileVisitResult[] values() => new[] { CONTINUE, TERMINATE, SKIP_SUBTREE, SKIP_SIBLINGS };
        public static FileVisitResult valueOf(string name) => global::System.Array.Find(values(), v => v.name() == name) ?? throw new java.lang.IllegalArgumentException("No enum constant java.nio.file.FileVisitResult." + name);
        public enum __Enum { CONTINUE, TERMINATE, SKIP_SUBTREE, SKIP_SIBLINGS }
    }

    public partial interface FileVisitor
    {
        FileVisitResult preVisitDirectory(object dir, java.nio.file.attribute.BasicFileAttributes attrs);
        FileVisitResult visitFile(object file, java.nio.file.attribute.BasicFileAttributes attrs);
        FileVisitResult visitFileFailed(object file, java.io.IOException exc);
        FileVisitResult postVisitDirectory(object dir, java.io.IOException exc);
    }
    public partial class SimpleFileVisitor : java.lang.Object, FileVisitor
    {
        protected SimpleFileVisitor() { }
        public virtual FileVisitResult preVisitDirectory(object dir, java.nio.file.attribute.BasicFileAttributes attrs)
        {
            if (dir == null || attrs == null) throw new java.lang.NullPointerException();
            return FileVisitResult.CONTINUE;
        }
        public virtual FileVisitResult visitFile(object file, java.nio.file.attribute.BasicFileAttributes attrs)
        {
            if (file == null || attrs == null) throw new java.lang.NullPointerException();
            return FileVisitResult.CONTINUE;
        }
        public virtual FileVisitResult visitFileFailed(object file, java.io.IOException exc) => throw exc;
        /// <summary>
        /// This stub does not check for a null dir, and visitFileFailed does not check for a null
        /// file; Java's SimpleFileVisitor throws NullPointerException for either before doing
        /// anything else.
        /// </summary>
        public virtual FileVisitResult postVisitDirectory(object dir, java.io.IOException exc)
        {
            if (exc != null) throw exc;
            return FileVisitResult.CONTINUE;
        }
    }

    public partial interface DirectoryStream : java.io.Closeable, java.lang.Iterable
    {
        public partial interface Filter { bool accept(object entry); }
    }

    public abstract partial class FileSystem : java.lang.Object, java.io.Closeable
    {
        protected FileSystem() { }
        public abstract Path getPath(string first, params string[] more);
        public abstract string getSeparator();
        public abstract bool isOpen();
        public abstract bool isReadOnly();
        public abstract void close();
        /// <summary>
        /// This stub always throws UnsupportedOperationException, even on the default file system,
        /// whereas Java's default file system returns its root directories.
        /// </summary>
        public virtual java.lang.Iterable getRootDirectories() => throw new java.lang.UnsupportedOperationException();
        public virtual PathMatcher getPathMatcher(string syntaxAndPattern)
        {
            int c = syntaxAndPattern.IndexOf(':');
            if (c <= 0) throw new java.lang.IllegalArgumentException();
            string syntax = syntaxAndPattern.Substring(0, c), pat = syntaxAndPattern.Substring(c + 1);
            string rx = syntax.ToLowerInvariant() switch
            {
                "regex" => pat,
                "glob" => globToRegex(pat),
                _ => throw new java.lang.UnsupportedOperationException("Syntax '" + syntax + "' not recognized")
            };
            return new RegexMatcher(new global::System.Text.RegularExpressions.Regex("^(?:" + rx + ")$"));
        }
        private sealed class RegexMatcher : java.lang.Object, PathMatcher
        {
            private readonly global::System.Text.RegularExpressions.Regex rx;
            internal RegexMatcher(global::System.Text.RegularExpressions.Regex rx) { this.rx = rx; }
            public bool matches(Path path) => rx.IsMatch(path.toString());
        }
        internal static string globToRegex(string g)
        {
            var sb = new global::System.Text.StringBuilder();
            bool inGroup = false;
            for (int i = 0; i < g.Length; i++)
            {
                char c = g[i];
                switch (c)
                {
                    // On every platform, a single '*' or '?' here matches neither '/' nor '\'.
                    // Java's Unix glob excludes only '/', and its Windows glob excludes only '\'.
                    case '*': if (i + 1 < g.Length && g[i + 1] == '*') { sb.Append(".*"); i++; } else sb.Append("[^/\\\\]*"); break;
                    case '?': sb.Append("[^/\\\\]"); break;
                    case '{': sb.Append("(?:"); inGroup = true; break;
                    case '}': sb.Append(')'); inGroup = false; break;
                    case ',': sb.Append(inGroup ? "|" : ","); break;
                    // An unclosed '[' becomes a literal bracket here, whereas Java's glob
                    // translation throws PatternSyntaxException for a missing ']'.
                    case '[': int e = g.IndexOf(']', i); if (e < 0) { sb.Append("\\["); break; } sb.Append('[').Append(g.Substring(i + 1, e - i - 1).Replace("!", "^").Replace("\\", "\\\\")).Append(']'); i = e; break;
                    // A backslash at the end of the pattern is silently dropped here, whereas Java
                    // throws PatternSyntaxException because there is no character to escape.
                    case '\\': if (i + 1 < g.Length) { sb.Append(global::System.Text.RegularExpressions.Regex.Escape(g[i + 1].ToString())); i++; } break;
                    default: sb.Append(global::System.Text.RegularExpressions.Regex.Escape(c.ToString())); break;
                }
            }
            return sb.ToString();
        }
        void global::System.IDisposable.Dispose() => close();
        internal abstract FsPath __path(string p);
    }

    public sealed partial class FileSystems : java.lang.Object
    {
        private FileSystems() { }
        public static FileSystem getDefault() => DefaultFileSystem.Instance;
        /// <summary>
        /// The ClassLoader argument is ignored, and the call goes straight to the built-in zip
        /// handling; Java uses the loader to search for further installed providers.
        /// </summary>
        public static FileSystem newFileSystem(Path path, java.lang.ClassLoader loader) => newFileSystem(path, (java.util.Map)null);
        public static FileSystem newFileSystem(Path path, java.util.Map env)
        {
            if (!(path is FsPath p) || !(p.fs is DefaultFileSystem)) throw new ProviderNotFoundException("Provider not found");
            return new ZipFileSystem(p.toAbsolutePath().toString(), env != null && "true".Equals(env.get("create") is string s ? s : env.get("create")?.ToString()));
        }
        /// <summary>
        /// Each call here opens a fresh zip file system, so a second call with the same jar URI
        /// succeeds. Java's zip provider throws FileSystemAlreadyExistsException if one is already
        /// open for that file.
        /// </summary>
        public static FileSystem newFileSystem(java.net.URI uri, java.util.Map env)
        {
            string s = uri.toString();
            if (!s.StartsWith("jar:")) throw new ProviderNotFoundException("Provider \"" + uri.getScheme() + "\" not found");
            string file = s.Substring(4); int bang = file.IndexOf("!/"); if (bang >= 0) file = file.Substring(0, bang);
            return newFileSystem(Paths.get(new java.net.URI(file)), env);
        }
    }

    public sealed partial class Paths : java.lang.Object
    {
        private Paths() { }
        public static Path get(string first, params string[] more) => FileSystems.getDefault().getPath(first, more);
        public static Path get(java.net.URI uri)
        {
            string scheme = uri.getScheme();
            if (scheme == null) throw new java.lang.IllegalArgumentException("Missing scheme");
            if (scheme.Equals("file", global::System.StringComparison.OrdinalIgnoreCase)) return new java.io.File(uri).toPath();
            if (scheme.Equals("jar", global::System.StringComparison.OrdinalIgnoreCase))
            {
                string s = uri.toString().Substring(4); int bang = s.IndexOf("!/");
                // This stub opens a new zip file system on every call. Java's Paths.get for a jar
                // URI looks up one that is already open and throws FileSystemNotFoundException if
                // none is.
                var fs = FileSystems.newFileSystem(new java.net.URI("jar:" + s.Substring(0, bang)), null);
                return fs.getPath(s.Substring(bang + 1));
            }
            throw new FileSystemNotFoundException("Provider \"" + scheme + "\" not installed");
        }
    }

    // A path of one of the stand-in's file systems: a root ("" or "/" or "C:\") and names.
    internal sealed class FsPath : java.lang.Object, Path
    {
        internal readonly FileSystem fs;
        internal readonly string root;
        internal readonly string[] names;
        private readonly char sep;
        internal FsPath(FileSystem fs, string root, string[] names) { this.fs = fs; this.root = root ?? ""; this.names = names; sep = fs.getSeparator()[0]; }
        internal static FsPath parse(FileSystem fs, string p)
        {
            char sep = fs.getSeparator()[0];
            if (sep == '\\') p = p.Replace('/', '\\');
            string root = "";
            if (sep == '/' && p.StartsWith("/")) root = "/";
            else if (sep == '\\' && p.Length >= 2 && p[1] == ':') root = p.Substring(0, p.Length >= 3 && p[2] == '\\' ? 3 : 2);
            else if (sep == '\\' && p.StartsWith("\\")) root = "\\";
            if (p.IndexOf('\0') >= 0) throw new InvalidPathException(p, "Nul character not allowed");
            var parts = p.Substring(root.Length).Split(sep, global::System.StringSplitOptions.RemoveEmptyEntries);
            return new FsPath(fs, root, parts);
        }
        public FileSystem getFileSystem() => fs;
        public bool isAbsolute() => sep == '/' ? root.Length > 0 : root.Length >= 3;
        public Path getRoot() => root.Length == 0 ? null : new FsPath(fs, root, new string[0]);
        public Path getFileName() => names.Length == 0 ? (root.Length == 0 ? this : null) : new FsPath(fs, "", new[] { names[names.Length - 1] });
        public Path getParent() => names.Length == 0 || (names.Length == 1 && root.Length == 0) ? null : new FsPath(fs, root, names[..^1]);
        public int getNameCount() => names.Length == 0 && root.Length == 0 ? 1 : names.Length;
        /// <summary>
        /// For the empty path, getNameCount reports 1 but names is empty, so getName(0) throws
        /// here. Java returns the empty path itself.
        /// </summary>
        public Path getName(int index) { if (index < 0 || index >= names.Length) throw new java.lang.IllegalArgumentException(); return new FsPath(fs, "", new[] { names[index] }); }
        public Path subpath(int b, int e) { if (b < 0 || e > names.Length || b >= e) throw new java.lang.IllegalArgumentException(); return new FsPath(fs, "", names[b..e]); }
        private static FsPath of(Path p) => (FsPath)p;
        public bool startsWith(Path other)
        {
            var o = of(other);
            // Names and roots are compared ordinally (case-sensitively) here on every platform,
            // whereas Java's Windows paths compare them ignoring case; the same holds for
            // endsWith, equals and compareTo below.
            if (o.fs != fs || o.root != root || o.names.Length > names.Length) return false;
            for (int i = 0; i < o.names.Length; i++) if (o.names[i] != names[i]) return false;
            return true;
        }
        public bool startsWith(string other) => startsWith(fs.getPath(other));
        public bool endsWith(Path other)
        {
            var o = of(other);
            if (o.root.Length > 0) return o.root == root && o.names.Length == names.Length && startsWith(o);
            if (o.names.Length > names.Length) return false;
            for (int i = 0; i < o.names.Length; i++) if (o.names[o.names.Length - 1 - i] != names[names.Length - 1 - i]) return false;
            return true;
        }
        public bool endsWith(string other) => endsWith(fs.getPath(other));
        public Path normalize()
        {
            var r = new global::System.Collections.Generic.List<string>();
            foreach (var n in names)
            {
                if (n == ".") continue;
                if (n == ".." && r.Count > 0 && r[^1] != "..") { r.RemoveAt(r.Count - 1); continue; }
                if (n == ".." && root.Length > 0) continue;
                r.Add(n);
            }
            return new FsPath(fs, root, r.ToArray());
        }
        public Path resolve(Path other)
        {
            var o = of(other);
            if (o.root.Length > 0) return o;
            if (o.names.Length == 0) return this;
            var n = new string[names.Length + o.names.Length];
            names.CopyTo(n, 0); o.names.CopyTo(n, names.Length);
            return new FsPath(fs, root, n);
        }
        public Path resolve(string other) => resolve(fs.getPath(other));
        public Path resolveSibling(Path other) { var p = getParent(); return p == null ? other : p.resolve(other); }
        public Path resolveSibling(string other) => resolveSibling(fs.getPath(other));
        public Path relativize(Path other)
        {
            var o = of(other);
            if (o.root != root) throw new java.lang.IllegalArgumentException("'other' is different type of Path");
            int i = 0;
            while (i < names.Length && i < o.names.Length && names[i] == o.names[i]) i++;
            var r = new global::System.Collections.Generic.List<string>();
            for (int k = i; k < names.Length; k++) r.Add("..");
            for (int k = i; k < o.names.Length; k++) r.Add(o.names[k]);
            return new FsPath(fs, "", r.Count == 0 ? new[] { "" } : r.ToArray());
        }
        public java.net.URI toUri()
        {
            if (fs is ZipFileSystem z) return new java.net.URI("jar:" + new java.io.File(z.zipPath).toURI().toString() + "!" + toAbsolutePath().toString());
            return new java.io.File(toAbsolutePath().toString()).toURI();
        }
        public Path toAbsolutePath()
        {
            if (isAbsolute()) return this;
            if (fs is ZipFileSystem) return new FsPath(fs, "/", names);
            return parse(fs, global::System.IO.Path.GetFullPath(toString().Length == 0 ? "." : toString(), java.lang.System.getProperty("user.dir")));
        }
        /// <summary>
        /// The options are ignored, so symbolic links are always resolved on the default file
        /// system. In Java, passing NOFOLLOW_LINKS leaves them unresolved.
        /// </summary>
        public Path toRealPath(params LinkOption[] options)
        {
            var a = (FsPath)toAbsolutePath().normalize();
            if (!Files.exists(a)) throw new NoSuchFileException(a.toString());
            if (fs is DefaultFileSystem) return parse(fs, new java.io.File(a.toString()).getCanonicalPath());
            return a;
        }
        public java.io.File toFile()
        {
            if (!(fs is DefaultFileSystem)) throw new java.lang.UnsupportedOperationException();
            return new java.io.File(toString());
        }
        public java.util.Iterator iterator()
        {
            var l = new global::System.Collections.Generic.List<object>();
            foreach (var n in names) l.Add(new FsPath(fs, "", new[] { n }));
            return new ArrayIter(l);
        }
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (var n in names) yield return new FsPath(fs, "", new[] { n });
        }
        private sealed class ArrayIter : java.lang.Object, java.util.Iterator
        {
            private readonly global::System.Collections.Generic.List<object> l; private int i;
            internal ArrayIter(global::System.Collections.Generic.List<object> l) { this.l = l; }
            public bool hasNext() => i < l.Count;
            public object next() => i < l.Count ? l[i++] : throw new java.util.NoSuchElementException();
            public void remove() => throw new java.lang.UnsupportedOperationException();
        }
        public int compareTo(object o) => string.CompareOrdinal(toString(), o.ToString());
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        /// <summary>
        /// Equality here is by exact string and file-system identity, which on Windows can treat
        /// two paths as different that Java would consider equal because they differ only in letter
        /// case.
        /// </summary>
        public override bool equals(object o) => o is FsPath p && p.fs == fs && p.toString() == toString();
        public override int hashCode() => java.lang.String.instancehelper_hashCode(toString());
        public override string toString() => root + string.Join(sep, names);
    }

    internal sealed class DefaultFileSystem : FileSystem
    {
        internal static readonly DefaultFileSystem Instance = new DefaultFileSystem();
        public override Path getPath(string first, params string[] more)
        {
            var sb = new global::System.Text.StringBuilder(first);
            if (more != null) foreach (var m in more) if (m.Length > 0) { if (sb.Length > 0) sb.Append(getSeparator()); sb.Append(m); }
            return FsPath.parse(this, sb.ToString());
        }
        internal override FsPath __path(string p) => FsPath.parse(this, p);
        public override string getSeparator() => java.io.File.separator;
        public override bool isOpen() => true;
        public override bool isReadOnly() => false;
        public override void close() => throw new java.lang.UnsupportedOperationException();
    }

    public partial class FileSystemException : java.io.IOException
    {
        private readonly string file, other, reason;
        public FileSystemException(string file) : base((string)null) { this.file = file; }
        public FileSystemException(string file, string other, string reason) : base(reason) { this.file = file; this.other = other; this.reason = reason; }
        public virtual string getFile() => file;
        public virtual string getOtherFile() => other;
        public virtual string getReason() => reason;
        public override string getMessage()
        {
            if (file == null && other == null) return reason;
            var sb = new global::System.Text.StringBuilder();
            if (file != null) sb.Append(file);
            if (other != null) sb.Append(" -> ").Append(other);
            if (reason != null) sb.Append(": ").Append(reason);
            return sb.ToString();
        }
    }
    public partial class NoSuchFileException : FileSystemException { public NoSuchFileException(string file) : base(file) { } public NoSuchFileException(string file, string other, string reason) : base(file, other, reason) { } }
    public partial class FileAlreadyExistsException : FileSystemException { public FileAlreadyExistsException(string file) : base(file) { } public FileAlreadyExistsException(string file, string other, string reason) : base(file, other, reason) { } }
    public partial class DirectoryNotEmptyException : FileSystemException { public DirectoryNotEmptyException(string dir) : base(dir) { } }
    public partial class NotDirectoryException : FileSystemException { public NotDirectoryException(string file) : base(file) { } }
    public partial class AccessDeniedException : FileSystemException { public AccessDeniedException(string file) : base(file) { } public AccessDeniedException(string file, string other, string reason) : base(file, other, reason) { } }
    public partial class AtomicMoveNotSupportedException : FileSystemException { public AtomicMoveNotSupportedException(string source, string target, string reason) : base(source, target, reason) { } }
    public partial class InvalidPathException : java.lang.IllegalArgumentException
    {
        private readonly string input;
        public InvalidPathException(string input, string reason) : base(reason) { this.input = input; }
        public virtual string getInput() => input;
        public virtual string getReason() => base.getMessage();
        public override string getMessage() => getReason() + ": " + input;
    }
    public partial class ProviderNotFoundException : java.lang.RuntimeException { public ProviderNotFoundException(string msg) : base(msg) { } }
    public partial class FileSystemNotFoundException : java.lang.RuntimeException { public FileSystemNotFoundException(string msg) : base(msg) { } }
    public partial class ClosedFileSystemException : java.lang.IllegalStateException { }
}
