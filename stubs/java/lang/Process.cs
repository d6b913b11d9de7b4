// Stand-in for java.lang.Process, ProcessBuilder and Runtime.exec, handing on to System.Diagnostics.Process.
using global::System.Collections.Generic;
using global::System.Threading.Tasks;
using Diag = global::System.Diagnostics;

namespace java.lang
{
    public abstract partial class Process : Object
    {
        public abstract java.io.OutputStream getOutputStream();
        public abstract java.io.InputStream getInputStream();
        public abstract java.io.InputStream getErrorStream();
        public abstract int waitFor();
        public abstract int exitValue();
        public abstract void destroy();
        public virtual Process destroyForcibly() { destroy(); return this; }
        public virtual bool isAlive()
        {
            try { exitValue(); return false; } catch (IllegalThreadStateException) { return true; }
        }
        public virtual long pid() => throw new UnsupportedOperationException();
        public virtual bool waitFor(long timeout, java.util.concurrent.TimeUnit unit)
        {
            long end = global::System.Environment.TickCount64 + unit.toMillis(timeout);
            while (isAlive())
            {
                long left = end - global::System.Environment.TickCount64;
                if (left <= 0) return false;
                Thread.sleep(global::System.Math.Min(left, 100L));
            }
            return true;
        }
    }

    internal sealed class NetProcess : Process
    {
        private readonly Diag.Process p;
        private readonly java.io.InputStream stdout, stderr;
        private readonly java.io.OutputStream stdin;
        private readonly List<Task> pumps = new List<Task>();

        internal NetProcess(Diag.Process p, ProcessBuilder.Redirect outRedirect, ProcessBuilder.Redirect errRedirect, bool merge)
        {
            this.p = p;
            // When input is not piped, the stub returns a stream that silently discards writes,
            // unlike Java, whose null output stream throws IOException on write. When input comes
            // from a file, the child's real stdin is returned, and the copy task started in start
            // also writes to it, whereas Java returns the null stream.
            stdin = p.StartInfo.RedirectStandardInput ? java.io.OutputStream.__fromStream(p.StandardInput.BaseStream) : java.io.OutputStream.__fromStream(global::System.IO.Stream.Null);
            global::System.IO.Stream o = p.StartInfo.RedirectStandardOutput ? p.StandardOutput.BaseStream : null;
            global::System.IO.Stream e = p.StartInfo.RedirectStandardError ? p.StandardError.BaseStream : null;
            // Merging happens only when both outputs are piped or sent to files. With standard
            // output inherited, standard error stays separate and can be read from getErrorStream,
            // while Java would send it to the inherited output. The two streams are copied by
            // separate tasks, so their interleaving need not match the order in which the child
            // wrote them.
            if (merge && o != null && e != null)
            {
                var pipe = new global::System.IO.Pipes.AnonymousPipeServerStream(global::System.IO.Pipes.PipeDirection.In);
                var writer = new global::System.IO.Pipes.AnonymousPipeClientStream(global::System.IO.Pipes.PipeDirection.Out, pipe.ClientSafePipeHandle);
                object gate = new object();
                Task a = pump(o, writer, gate), b = pump(e, writer, gate);
                Task.WhenAll(a, b).ContinueWith(_ => writer.Dispose());
                o = pipe;
                e = null;
            }
            stdout = sink(o, outRedirect);
            stderr = sink(e, errRedirect);
        }

        private Task pump(global::System.IO.Stream from, global::System.IO.Stream to, object gate) => Task.Run(() =>
        {
            byte[] buf = new byte[8192];
            int n;
            try
            {
                while ((n = from.Read(buf, 0, buf.Length)) > 0)
                    lock (gate) { to.Write(buf, 0, n); to.Flush(); }
            }
            catch (global::System.IO.IOException) { }
            catch (global::System.ObjectDisposedException) { }
        });

        private java.io.InputStream sink(global::System.IO.Stream s, ProcessBuilder.Redirect r)
        {
            if (s == null) return java.io.InputStream.__fromStream(global::System.IO.Stream.Null);
            if (r.type() == ProcessBuilder.Redirect.Type.WRITE || r.type() == ProcessBuilder.Redirect.Type.APPEND)
            {
                // The file is opened only after the child has started, so a file that cannot be
                // opened fails here with a .NET exception while the child keeps running. Java
                // opens redirect files before launching and throws java.io.IOException from start.
                var file = new global::System.IO.FileStream(r.file().getPath(), r.type() == ProcessBuilder.Redirect.Type.APPEND ? global::System.IO.FileMode.Append : global::System.IO.FileMode.Create, global::System.IO.FileAccess.Write, global::System.IO.FileShare.ReadWrite);
                Task t = pump(s, file, new object());
                pumps.Add(t.ContinueWith(_ => file.Dispose()));
                return java.io.InputStream.__fromStream(global::System.IO.Stream.Null);
            }
            return java.io.InputStream.__fromStream(s);
        }

        public override java.io.OutputStream getOutputStream() => stdin;
        public override java.io.InputStream getInputStream() => stdout;
        public override java.io.InputStream getErrorStream() => stderr;
        public override int waitFor()
        {
            try
            {
                while (!p.WaitForExit(200))
                    if (Thread.interrupted()) throw new InterruptedException();
                Task.WaitAll(pumps.ToArray());
            }
            catch (global::System.Threading.ThreadInterruptedException) { throw new InterruptedException(); }
            return p.ExitCode;
        }
        public override int exitValue()
        {
            if (!p.HasExited) throw new IllegalThreadStateException("process hasn't exited");
            return p.ExitCode;
        }
        public override void destroy()
        {
            // Kill(true) ends the whole process tree at once, unlike Java's destroy, which targets
            // only this process and leaves its children running.
            try { if (!p.HasExited) p.Kill(true); } catch (global::System.InvalidOperationException) { }
        }
        public override bool isAlive() => !p.HasExited;
        public override long pid() => p.Id;
    }

    public sealed partial class ProcessBuilder : Object
    {
        private List<string> cmd;
        private java.io.File dir;
        private bool mergeError;
        private Redirect inRedirect = Redirect.PIPE, outRedirect = Redirect.PIPE, errRedirect = Redirect.PIPE;
        internal string[] envp;

        public ProcessBuilder(params string[] command) { cmd = new List<string>(command); }
        public ProcessBuilder(java.util.List command) { this.command(command); }

        public ProcessBuilder command(params string[] command) { cmd = new List<string>(command); return this; }
        public ProcessBuilder command(java.util.List command)
        {
            if (command == null) throw new NullPointerException();
            cmd = new List<string>();
            for (int i = 0; i < command.size(); i++) cmd.Add((string)command.get(i));
            return this;
        }
        public string[] commandArray() => cmd.ToArray();
        public java.io.File directory() => dir;
        public ProcessBuilder directory(java.io.File directory) { dir = directory; return this; }
        public bool redirectErrorStream() => mergeError;
        public ProcessBuilder redirectErrorStream(bool redirectErrorStream) { mergeError = redirectErrorStream; return this; }
        public ProcessBuilder redirectInput(Redirect source) { inRedirect = source; return this; }
        public ProcessBuilder redirectOutput(Redirect destination) { outRedirect = destination; return this; }
        public ProcessBuilder redirectError(Redirect destination) { errRedirect = destination; return this; }
        public ProcessBuilder redirectInput(java.io.File file) => redirectInput(Redirect.from(file));
        public ProcessBuilder redirectOutput(java.io.File file) => redirectOutput(Redirect.to(file));
        public ProcessBuilder redirectError(java.io.File file) => redirectError(Redirect.to(file));
        public Redirect redirectInput() => inRedirect;
        public Redirect redirectOutput() => outRedirect;
        public Redirect redirectError() => errRedirect;
        public ProcessBuilder inheritIO() { inRedirect = outRedirect = errRedirect = Redirect.INHERIT; return this; }

        // The JVM launcher, <java.home>/bin/java [options] mainClass args, stands for this same program: the runtime
        // has no separate launcher, so the program is started again with the -D options and the arguments after
        // the main class (its start hands them on the same way).
        private static List<string> launcher(List<string> c)
        {
            string sep = java.io.File.separator;
            if (c[0] != System.getProperty("java.home") + sep + "bin" + sep + "java") return c;
            string host = global::System.Environment.ProcessPath;
            var r = new List<string> { host };
            if (global::System.IO.Path.GetFileNameWithoutExtension(host) == "dotnet")
                r.Add(global::System.Reflection.Assembly.GetEntryAssembly().Location);
            int i = 1;
            for (; i < c.Count && c[i].StartsWith("-"); i++)
                if (c[i].StartsWith("-D")) r.Add(c[i]);
            for (i++; i < c.Count; i++) r.Add(c[i]);
            return r;
        }

        public Process start()
        {
            if (cmd.Count == 0) throw new IndexOutOfBoundsException();
            var run = launcher(cmd);
            var si = new Diag.ProcessStartInfo(run[0]) { UseShellExecute = false };
            for (int i = 1; i < run.Count; i++) si.ArgumentList.Add(run[i]);
            if (dir != null) si.WorkingDirectory = dir.getPath();
            if (envp != null)
            {
                si.Environment.Clear();
                foreach (string kv in envp)
                {
                    int eq = kv.IndexOf('=');
                    if (eq > 0) si.Environment[kv.Substring(0, eq)] = kv.Substring(eq + 1);
                }
            }
            si.RedirectStandardInput = inRedirect.type() != Redirect.Type.INHERIT;
            si.RedirectStandardOutput = outRedirect.type() != Redirect.Type.INHERIT;
            si.RedirectStandardError = errRedirect.type() != Redirect.Type.INHERIT || (mergeError && si.RedirectStandardOutput);
            Diag.Process p;
            try { p = Diag.Process.Start(si); }
            catch (global::System.ComponentModel.Win32Exception e) { throw new java.io.IOException("Cannot run program \"" + cmd[0] + "\"" + (dir != null ? " (in directory \"" + dir.getPath() + "\")" : "") + ": error=" + e.NativeErrorCode + ", " + e.Message); }
            if (inRedirect.type() == Redirect.Type.READ)
            {
                // As with output files, the input file is opened after the child starts. A missing
                // file gives a .NET FileNotFoundException rather than the java.io.IOException that
                // Java's start throws before launching.
                var input = global::System.IO.File.OpenRead(inRedirect.file().getPath());
                Task.Run(() => { try { input.CopyTo(p.StandardInput.BaseStream); p.StandardInput.Close(); } catch (global::System.IO.IOException) { } finally { input.Dispose(); } });
            }
            return new NetProcess(p, outRedirect, errRedirect, mergeError);
        }

        public abstract partial class Redirect : Object
        {
            public static readonly Redirect PIPE = new Simple(Type.PIPE), INHERIT = new Simple(Type.INHERIT);
            public abstract Type type();
            public virtual java.io.File file() => null;
            public static Redirect from(java.io.File file) => new ToFile(Type.READ, file);
            public static Redirect to(java.io.File file) => new ToFile(Type.WRITE, file);
            public static Redirect appendTo(java.io.File file) => new ToFile(Type.APPEND, file);
            public override string toString() => file() == null ? type().toString() : "redirect to " + (type() == Type.APPEND ? "append to " : type() == Type.READ ? "read from " : "write to ") + "file \"" + file().getPath() + "\"";

            private sealed class Simple : Redirect
            {
                private readonly Type t;
                internal Simple(Type t) { this.t = t; }
                public override Type type() => t;
            }

            private sealed class ToFile : Redirect
            {
                private readonly Type t;
                private readonly java.io.File f;
                internal ToFile(Type t, java.io.File f) { this.t = t; this.f = f ?? throw new NullPointerException(); }
                public override Type type() => t;
                public override java.io.File file() => f;
                public override bool equals(object o) => o is ToFile r && r.t == t && Object.instancehelper_equals(r.f, f);
                public override int hashCode() => Object.instancehelper_hashCode(f) ^ t.ordinal();
            }

            public sealed partial class Type : Enum
            {
                public static readonly Type PIPE = new Type("PIPE", 0), INHERIT = new Type("INHERIT", 1), READ = new Type("READ", 2), WRITE = new Type("WRITE", 3), APPEND = new Type("APPEND", 4);
                private Type(string name, int ordinal) : base(name, ordinal) { }
                public static Type[] values() => new[] { PIPE, INHERIT, READ, WRITE, APPEND };
            }
        }
    }

    public partial class Runtime
    {
        public Process exec(string command) => exec(command, null, null);
        public Process exec(string command, string[] envp) => exec(command, envp, null);
        public Process exec(string command, string[] envp, java.io.File dir)
        {
            if (command == null) throw new NullPointerException();
            if (command.Length == 0) throw new IllegalArgumentException("Empty command");
            string[] parts = command.Split(new[] { ' ', '\t', '\n', '\r', '\f' }, global::System.StringSplitOptions.RemoveEmptyEntries);
            return exec(parts, envp, dir);
        }
        public Process exec(string[] cmdarray) => exec(cmdarray, null, null);
        public Process exec(string[] cmdarray, string[] envp) => exec(cmdarray, envp, null);
        public Process exec(string[] cmdarray, string[] envp, java.io.File dir)
        {
            var pb = new ProcessBuilder(cmdarray).directory(dir);
            pb.envp = envp;
            return pb.start();
        }
    }
}
