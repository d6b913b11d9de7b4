// Stand-in for smaller java.util classes: StringTokenizer, UUID, Base64, BitSet, EventObject, Observable/Observer,
// Timer/TimerTask, Currency, ServiceLoader, Scanner, PriorityQueue.
using Sys = global::System;
using ST = global::System.Threading;
using SText = global::System.Text;
using SCG = global::System.Collections.Generic;
using System.Linq;

namespace java.util
{
    public partial class StringTokenizer : java.lang.Object, Enumeration
    {
        readonly string str, delims; readonly bool retDelims;
        int pos;
        public StringTokenizer(string str) : this(str, " \t\n\r\f", false) { }
        public StringTokenizer(string str, string delim) : this(str, delim, false) { }
        public StringTokenizer(string str, string delim, bool returnDelims) { this.str = str ?? throw new java.lang.NullPointerException(); delims = delim; retDelims = returnDelims; }
        /// <summary>
        /// A null delimiter string means no delimiters here, so the rest of the text is one token,
        /// while Java's tokenizer may throw NullPointerException later.
        /// </summary>
        bool IsDelim(char c) => delims != null && delims.IndexOf(c) >= 0;
        int SkipDelims(int p) { if (!retDelims) while (p < str.Length && IsDelim(str[p])) p++; return p; }
        int ScanToken(int p)
        {
            int start = p;
            while (p < str.Length && !IsDelim(str[p])) p++;
            if (retDelims && start == p && p < str.Length) p++;
            return p;
        }
        public virtual bool hasMoreTokens() => SkipDelims(pos) < str.Length;
        public virtual string nextToken()
        {
            pos = SkipDelims(pos);
            if (pos >= str.Length) throw new NoSuchElementException();
            int start = pos;
            pos = ScanToken(pos);
            return str.Substring(start, pos - start);
        }
        /// <summary>
        /// The given delimiters hold for this call only, and later calls go back to the
        /// constructor's set, unlike Java, where nextToken(delim) makes them the new default.
        /// </summary>
        public virtual string nextToken(string delim) { var t = new StringTokenizer(str.Substring(pos), delim, retDelims); string s = t.nextToken(); pos += t.pos; return s; }
        public virtual bool hasMoreElements() => hasMoreTokens();
        public virtual object nextElement() => nextToken();
        public virtual int countTokens()
        {
            int n = 0, p = pos;
            while (true) { p = SkipDelims(p); if (p >= str.Length) break; p = ScanToken(p); n++; }
            return n;
        }
    }

    public sealed partial class UUID : java.lang.Object, java.io.Serializable.__Interface, java.lang.Comparable
    {
        readonly long msb, lsb;
        public UUID(long mostSigBits, long leastSigBits) { msb = mostSigBits; lsb = leastSigBits; }
        static UUID FromBytes(byte[] d)
        {
            long m = 0, l = 0;
            for (int i = 0; i < 8; i++) m = (m << 8) | d[i];
            for (int i = 8; i < 16; i++) l = (l << 8) | d[i];
            return new UUID(m, l);
        }
        public static UUID randomUUID()
        {
            byte[] d = Sys.Security.Cryptography.RandomNumberGenerator.GetBytes(16);
            d[6] = (byte)((d[6] & 0x0f) | 0x40); d[8] = (byte)((d[8] & 0x3f) | 0x80);
            return FromBytes(d);
        }
        public static UUID nameUUIDFromBytes(byte[] name)
        {
            byte[] d = Sys.Security.Cryptography.MD5.HashData(name);
            d[6] = (byte)((d[6] & 0x0f) | 0x30); d[8] = (byte)((d[8] & 0x3f) | 0x80);
            return FromBytes(d);
        }
        public static UUID fromString(string name)
        {
            string[] p = name.Split('-');
            if (p.Length != 5) throw new java.lang.IllegalArgumentException("Invalid UUID string: " + name);
            try
            {
                long[] v = p.Select(x => Sys.Convert.ToInt64(x, 16)).ToArray();
                return new UUID((v[0] << 32) | ((v[1] & 0xffff) << 16) | (v[2] & 0xffff), ((v[3] & 0xffff) << 48) | (v[4] & 0xffffffffffffL));
            }
            catch (Sys.FormatException) { throw new java.lang.IllegalArgumentException("Invalid UUID string: " + name); }
        }
        public long getMostSignificantBits() => msb;
        public long getLeastSignificantBits() => lsb;
        public int version() => (int)((msb >> 12) & 0x0f);
        public int variant() => (int)((ulong)lsb >> (int)(64 - ((ulong)lsb >> 62))) & (int)(lsb >> 63);
        public override string toString() =>
            ((ulong)msb >> 32).ToString("x8") + "-" + ((msb >> 16) & 0xffff).ToString("x4") + "-" + (msb & 0xffff).ToString("x4") + "-" +
            (((ulong)lsb >> 48) & 0xffff).ToString("x4") + "-" + (lsb & 0xffffffffffffL).ToString("x12");
        public override int hashCode() { long h = msb ^ lsb; return (int)(h >> 32) ^ (int)h; }
        public override bool equals(object o) => o is UUID u && u.msb == msb && u.lsb == lsb;
        public int compareTo(object o) { var u = (UUID)o; int c = msb.CompareTo(u.msb); return c != 0 ? c : lsb.CompareTo(u.lsb); }
        int Sys.IComparable.CompareTo(object o) => compareTo(o);
    }

    public partial class Base64 : java.lang.Object
    {
        Base64() { }
        public static Encoder getEncoder() => new Encoder(false, false, -1, true);
        public static Encoder getUrlEncoder() => new Encoder(true, false, -1, true);
        public static Encoder getMimeEncoder() => new Encoder(false, true, 76, true);
        /// <summary>
        /// The lineSeparator argument is ignored and lines are always broken with CRLF, unlike
        /// Java, which checks the given separator and then uses it.
        /// </summary>
        public static Encoder getMimeEncoder(int lineLength, byte[] lineSeparator) => new Encoder(false, true, lineLength / 4 * 4, true);
        public static Decoder getDecoder() => new Decoder(false, false);
        public static Decoder getUrlDecoder() => new Decoder(true, false);
        public static Decoder getMimeDecoder() => new Decoder(false, true);

        public partial class Encoder : java.lang.Object
        {
            readonly bool url, mime, pad; readonly int lineMax;
            internal Encoder(bool url, bool mime, int lineMax, bool pad) { this.url = url; this.mime = mime; this.lineMax = lineMax; this.pad = pad; }
            public Encoder withoutPadding() => new Encoder(url, mime, lineMax, false);
            public string encodeToString(byte[] src) => Encode(src);
            public byte[] encode(byte[] src) => SText.Encoding.ASCII.GetBytes(Encode(src));
            internal string Encode(byte[] src)
            {
                string s = Sys.Convert.ToBase64String(src);
                if (!pad) s = s.TrimEnd('=');
                if (url) s = s.Replace('+', '-').Replace('/', '_');
                if (mime && lineMax > 0 && s.Length > lineMax)
                {
                    var sb = new SText.StringBuilder();
                    for (int i = 0; i < s.Length; i += lineMax) { if (i > 0) sb.Append("\r\n"); sb.Append(s, i, Sys.Math.Min(lineMax, s.Length - i)); }
                    s = sb.ToString();
                }
                return s;
            }
            /// <summary>
            /// Written bytes are buffered and encoded only on close, while Java's wrapping stream
            /// writes encoded output as data arrives.
            /// </summary>
            public java.io.OutputStream wrap(java.io.OutputStream os) => new EncOut(this, os);
            sealed class EncOut : java.io.OutputStream
            {
                readonly Encoder e; readonly java.io.OutputStream os; readonly Sys.IO.MemoryStream buf = new Sys.IO.MemoryStream(); bool closed;
                internal EncOut(Encoder e, java.io.OutputStream os) { this.e = e; this.os = os; }
                public override void write(int b) => buf.WriteByte((byte)b);
                public override void write(byte[] b, int off, int len) => buf.Write(b, off, len);
                public override void close()
                {
                    if (closed) return;
                    closed = true;
                    byte[] o = SText.Encoding.ASCII.GetBytes(e.Encode(buf.ToArray()));
                    os.write(o, 0, o.Length);
                    os.close();
                }
            }
        }
        public partial class Decoder : java.lang.Object
        {
            readonly bool url, mime;
            internal Decoder(bool url, bool mime) { this.url = url; this.mime = mime; }
            public byte[] decode(string src)
            {
                // In URL mode '+' and '/' are still accepted, which Java's URL decoder rejects,
                // and any text after the first '=' is dropped without a check.
                string s = src;
                if (mime) s = new string(s.Where(c => char.IsLetterOrDigit(c) || c == '+' || c == '/' || c == '=').ToArray());
                else if (url) s = s.Replace('-', '+').Replace('_', '/');
                else if (s.IndexOfAny(new[] { '-', '_', ' ', '\n', '\r' }) >= 0) throw new java.lang.IllegalArgumentException("Illegal base64 character");
                int eq = s.IndexOf('=');
                string body = eq >= 0 ? s.Substring(0, eq) : s;
                if (body.Length % 4 == 1) throw new java.lang.IllegalArgumentException("Last unit does not have enough valid bits");
                body = body.PadRight((body.Length + 3) / 4 * 4, '=');
                try { return Sys.Convert.FromBase64String(body); }
                catch (Sys.FormatException ex) { throw new java.lang.IllegalArgumentException(ex.Message); }
            }
            public byte[] decode(byte[] src) => decode(SText.Encoding.Latin1.GetString(src));
            /// <summary>
            /// The whole source stream is read and decoded at once here, while Java's wrapped
            /// stream decodes as it is read.
            /// </summary>
            public java.io.InputStream wrap(java.io.InputStream @is)
            {
                var ms = new Sys.IO.MemoryStream(); byte[] b = new byte[4096]; int n;
                while ((n = @is.read(b, 0, b.Length)) > 0) ms.Write(b, 0, n);
                return new BytesIn(decode(ms.ToArray()));
            }
            sealed class BytesIn : java.io.InputStream
            {
                readonly byte[] d; int p;
                internal BytesIn(byte[] d) => this.d = d;
                public override int read() => p < d.Length ? d[p++] : -1;
                public override int available() => d.Length - p;
            }
        }
    }

    public partial class BitSet : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        Sys.Collections.BitArray bits;
        public BitSet() : this(64) { }
        public BitSet(int nbits) { if (nbits < 0) throw new java.lang.NegativeArraySizeException("nbits < 0: " + nbits); bits = new Sys.Collections.BitArray(nbits); }
        void Grow(int n) { if (n > bits.Length) bits.Length = Sys.Math.Max(n, bits.Length * 2); }
        public virtual bool get(int i) { if (i < 0) throw new java.lang.IndexOutOfBoundsException("bitIndex < 0: " + i); return i < bits.Length && bits[i]; }
        public virtual void set(int i) { if (i < 0) throw new java.lang.IndexOutOfBoundsException("bitIndex < 0: " + i); Grow(i + 1); bits[i] = true; }
        public virtual void set(int i, bool v) { if (v) set(i); else clear(i); }
        /// <summary>
        /// When from is greater than to, nothing happens here, while Java throws
        /// IndexOutOfBoundsException.
        /// </summary>
        public virtual void set(int from, int to) { for (int i = from; i < to; i++) set(i); }
        public virtual void set(int from, int to, bool v) { for (int i = from; i < to; i++) set(i, v); }
        /// <summary>
        /// A negative index reaches the BitArray indexer and raises a .NET
        /// ArgumentOutOfRangeException, not Java's IndexOutOfBoundsException.
        /// </summary>
        public virtual void clear(int i) { if (i < bits.Length) bits[i] = false; }
        public virtual void clear(int from, int to) { for (int i = from; i < to && i < bits.Length; i++) bits[i] = false; }
        public virtual void clear() => bits.SetAll(false);
        public virtual void flip(int i) => set(i, !get(i));
        public virtual void flip(int from, int to) { for (int i = from; i < to; i++) flip(i); }
        public virtual int cardinality() { int n = 0; for (int i = 0; i < bits.Length; i++) if (bits[i]) n++; return n; }
        public virtual int length() { for (int i = bits.Length - 1; i >= 0; i--) if (bits[i]) return i + 1; return 0; }
        public virtual int size() => (bits.Length + 63) / 64 * 64;
        public virtual bool isEmpty() => length() == 0;
        public virtual int nextSetBit(int from) { for (int i = from; i < bits.Length; i++) if (bits[i]) return i; return -1; }
        public virtual int nextClearBit(int from) { int i = from; while (i < bits.Length && bits[i]) i++; return i; }
        public virtual int previousSetBit(int from) { for (int i = Sys.Math.Min(from, bits.Length - 1); i >= 0; i--) if (bits[i]) return i; return -1; }
        public virtual void and(BitSet o) { for (int i = 0; i < bits.Length; i++) bits[i] = bits[i] && o.get(i); }
        public virtual void or(BitSet o) { for (int i = o.length() - 1; i >= 0; i--) if (o.get(i)) set(i); }
        public virtual void xor(BitSet o) { for (int i = Sys.Math.Max(length(), o.length()) - 1; i >= 0; i--) set(i, get(i) ^ o.get(i)); }
        public virtual void andNot(BitSet o) { for (int i = 0; i < bits.Length; i++) if (o.get(i)) bits[i] = false; }
        public virtual bool intersects(BitSet o) { for (int i = 0; i < bits.Length; i++) if (bits[i] && o.get(i)) return true; return false; }
        public override bool equals(object o)
        {
            if (!(o is BitSet b)) return false;
            int n = Sys.Math.Max(length(), b.length());
            for (int i = 0; i < n; i++) if (get(i) != b.get(i)) return false;
            return true;
        }
        public override int hashCode()
        {
            long h = 1234;
            int words = (length() + 63) / 64;
            for (int w = words - 1; w >= 0; w--)
            {
                long word = 0;
                for (int k = 0; k < 64; k++) if (get(w * 64 + k)) word |= 1L << k;
                h ^= word * (w + 1);
            }
            return (int)((h >> 32) ^ h);
        }
        public override object clone() { var c = (BitSet)MemberwiseClone(); c.bits = (Sys.Collections.BitArray)bits.Clone(); return c; }
        public override string toString()
        {
            var sb = new SText.StringBuilder("{");
            bool first = true;
            for (int i = 0; i < bits.Length; i++) if (bits[i]) { if (!first) sb.Append(", "); sb.Append(i); first = false; }
            return sb.Append('}').ToString();
        }
    }

    public partial class EventObject : java.lang.Object, java.io.Serializable.__Interface
    {
        [Sys.NonSerialized] protected object source;
        protected EventObject(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }
        public EventObject(object source) { this.source = source ?? throw new java.lang.IllegalArgumentException("null source"); }
        public virtual object getSource() => source;
        public override string toString() => getClass().getName() + "[source=" + JU.Str(source) + "]";
    }

    public partial interface Observer { void update(Observable o, object arg); }
    public partial class Observable : java.lang.Object
    {
        bool changed;
        readonly SCG.List<Observer> obs = new SCG.List<Observer>();
        public Observable() { }
        public virtual void addObserver(Observer o) { if (o == null) throw new java.lang.NullPointerException(); lock (this) if (!obs.Contains(o)) obs.Add(o); }
        public virtual void deleteObserver(Observer o) { lock (this) obs.Remove(o); }
        public virtual void deleteObservers() { lock (this) obs.Clear(); }
        public virtual int countObservers() { lock (this) return obs.Count; }
        public virtual void notifyObservers() => notifyObservers(null);
        public virtual void notifyObservers(object arg)
        {
            Observer[] local;
            lock (this) { if (!changed) return; local = obs.ToArray(); clearChanged(); }
            for (int i = local.Length - 1; i >= 0; i--) local[i].update(this, arg);
        }
        protected virtual void setChanged() { lock (this) changed = true; }
        protected virtual void clearChanged() { lock (this) changed = false; }
        public virtual bool hasChanged() { lock (this) return changed; }
    }

    public abstract partial class TimerTask : java.lang.Object, java.lang.Runnable
    {
        internal readonly object sync = new object();
        internal int state; // 0 virgin, 1 scheduled, 2 executed, 3 cancelled
        internal long nextExecutionTime, period;
        protected TimerTask() { }
        public abstract void run();
        public virtual bool cancel() { lock (sync) { bool r = state == 1; state = 3; return r; } }
        public virtual long scheduledExecutionTime() { lock (sync) return period < 0 ? nextExecutionTime + period : nextExecutionTime - period; }
    }

    // One Java thread runs the tasks in time order, as java.util.Timer does.
    public partial class Timer : java.lang.Object
    {
        readonly SCG.List<TimerTask> queue = new SCG.List<TimerTask>();
        readonly java.lang.Thread thread;
        bool cancelled;
        static int serial;
        /// <summary>
        /// Interlocked.Increment yields 1 first, so the first default thread name is Timer-1,
        /// whereas Java numbers timers from Timer-0.
        /// </summary>
        public Timer() : this("Timer-" + ST.Interlocked.Increment(ref serial) , false) { }
        public Timer(bool isDaemon) : this("Timer-" + ST.Interlocked.Increment(ref serial), isDaemon) { }
        public Timer(string name) : this(name, false) { }
        public Timer(string name, bool isDaemon)
        {
            thread = new java.lang.Thread(new java.util.function.Fn.R(Loop), name);
            thread.setDaemon(isDaemon);
            thread.start();
        }
        static long Now() => java.lang.System.currentTimeMillis();
        void Sched(TimerTask task, long time, long period)
        {
            if (time < 0) throw new java.lang.IllegalArgumentException("Illegal execution time.");
            lock (queue)
            {
                if (cancelled) throw new java.lang.IllegalStateException("Timer already cancelled.");
                lock (task.sync)
                {
                    if (task.state != 0) throw new java.lang.IllegalStateException("Task already scheduled or cancelled");
                    task.nextExecutionTime = time; task.period = period; task.state = 1;
                }
                queue.Add(task);
                ST.Monitor.PulseAll(queue);
            }
        }
        public virtual void schedule(TimerTask task, long delay) { if (delay < 0) throw new java.lang.IllegalArgumentException("Negative delay."); Sched(task, Now() + delay, 0); }
        public virtual void schedule(TimerTask task, Date time) => Sched(task, time.getTime(), 0);
        public virtual void schedule(TimerTask task, long delay, long period) { if (delay < 0) throw new java.lang.IllegalArgumentException("Negative delay."); if (period <= 0) throw new java.lang.IllegalArgumentException("Non-positive period."); Sched(task, Now() + delay, -period); }
        public virtual void schedule(TimerTask task, Date firstTime, long period) { if (period <= 0) throw new java.lang.IllegalArgumentException("Non-positive period."); Sched(task, firstTime.getTime(), -period); }
        public virtual void scheduleAtFixedRate(TimerTask task, long delay, long period) { if (delay < 0) throw new java.lang.IllegalArgumentException("Negative delay."); if (period <= 0) throw new java.lang.IllegalArgumentException("Non-positive period."); Sched(task, Now() + delay, period); }
        public virtual void scheduleAtFixedRate(TimerTask task, Date firstTime, long period) { if (period <= 0) throw new java.lang.IllegalArgumentException("Non-positive period."); Sched(task, firstTime.getTime(), period); }
        public virtual void cancel() { lock (queue) { cancelled = true; queue.Clear(); ST.Monitor.PulseAll(queue); } }
        public virtual int purge() { lock (queue) return queue.RemoveAll(t => t.state == 3); }
        void Loop()
        {
            while (true)
            {
                TimerTask task; bool fire;
                lock (queue)
                {
                    while (queue.Count == 0 && !cancelled) ST.Monitor.Wait(queue);
                    if (cancelled) return;
                    task = queue.OrderBy(t => t.nextExecutionTime).First();
                    long now = Now(), exec;
                    lock (task.sync)
                    {
                        if (task.state == 3) { queue.Remove(task); continue; }
                        exec = task.nextExecutionTime;
                        fire = exec <= now;
                        if (fire)
                        {
                            if (task.period == 0) { queue.Remove(task); task.state = 2; }
                            else task.nextExecutionTime = task.period < 0 ? now - task.period : exec + task.period;
                        }
                    }
                    if (!fire) { ST.Monitor.Wait(queue, Sys.TimeSpan.FromMilliseconds(Sys.Math.Min(exec - now, int.MaxValue))); continue; }
                }
                try { task.run(); }
                catch (Sys.Exception) { lock (queue) { cancelled = true; queue.Clear(); } throw; }
            }
        }
    }

    public sealed partial class Currency : java.lang.Object, java.io.Serializable.__Interface
    {
        static readonly SCG.Dictionary<string, Currency> byCode = new SCG.Dictionary<string, Currency>();
        readonly string code, symbol, name; readonly int digits;
        Currency(string code, string symbol, string name, int digits) { this.code = code; this.symbol = symbol; this.name = name; this.digits = digits; }
        static SCG.IEnumerable<(Sys.Globalization.CultureInfo c, Sys.Globalization.RegionInfo r)> Regions()
        {
            foreach (var c in Sys.Globalization.CultureInfo.GetCultures(Sys.Globalization.CultureTypes.SpecificCultures))
            {
                Sys.Globalization.RegionInfo r;
                try { r = new Sys.Globalization.RegionInfo(c.Name); } catch (Sys.ArgumentException) { continue; }
                yield return (c, r);
            }
        }
        public static Currency getInstance(string currencyCode)
        {
            if (currencyCode == null) throw new java.lang.NullPointerException();
            lock (byCode)
            {
                if (byCode.TryGetValue(currencyCode, out var cur)) return cur;
                foreach (var (c, r) in Regions())
                    if (r.ISOCurrencySymbol == currencyCode)
                        return byCode[currencyCode] = new Currency(currencyCode, r.CurrencySymbol, r.CurrencyEnglishName, c.NumberFormat.CurrencyDecimalDigits);
                // Any unknown code of three uppercase letters is accepted, with two fraction
                // digits and the code as its symbol and name, while Java throws
                // IllegalArgumentException for codes missing from its currency data.
                if (currencyCode.Length == 3 && currencyCode.All(char.IsUpper)) return byCode[currencyCode] = new Currency(currencyCode, currencyCode, currencyCode, 2);
            }
            throw new java.lang.IllegalArgumentException();
        }
        public static Currency getInstance(Locale locale)
        {
            if (locale.getCountry().Length == 0) throw new java.lang.IllegalArgumentException();
            try { return getInstance(new Sys.Globalization.RegionInfo(locale.getCountry()).ISOCurrencySymbol); }
            catch (Sys.ArgumentException) { throw new java.lang.IllegalArgumentException(); }
        }
        public static Set getAvailableCurrencies() { var s = new HashSet(); foreach (var (_, r) in Regions()) s.add(getInstance(r.ISOCurrencySymbol)); return s; }
        public string getCurrencyCode() => code;
        public string getSymbol() => symbol;
        public string getSymbol(Locale locale)
        {
            try { var r = new Sys.Globalization.RegionInfo(locale.getCountry()); if (r.ISOCurrencySymbol == code) return r.CurrencySymbol; } catch (Sys.ArgumentException) { }
            return code;
        }
        public int getDefaultFractionDigits() => digits;
        public string getDisplayName() => name;
        /// <summary>
        /// The locale is ignored and the English name from .NET region data is returned, while Java
        /// gives a localized name.
        /// </summary>
        public string getDisplayName(Locale locale) => name;
        /// <summary>
        /// Always 0 in this stub, unlike Java, which returns the ISO 4217 numeric code.
        /// </summary>
        public int getNumericCode() => 0;
        public override string toString() => code;
    }

    // Implementations are the non-abstract classes in the loaded assemblies that implement or extend the service type.
    public sealed partial class ServiceLoader : java.lang.Object, java.lang.Iterable
    {
        readonly java.lang.Class service;
        SCG.List<object> found;
        ServiceLoader(java.lang.Class service) { this.service = service ?? throw new java.lang.NullPointerException(); }
        public static ServiceLoader load(java.lang.Class service) => new ServiceLoader(service);
        /// <summary>
        /// This overload and the next ignore the loader or caller argument, which Java uses to find
        /// provider configuration files.
        /// </summary>
        public static ServiceLoader load(java.lang.Class service, java.lang.ClassLoader loader) => new ServiceLoader(service);
        public static ServiceLoader load(java.lang.Class service, ikvm.@internal.CallerID caller) => new ServiceLoader(service);
        public static ServiceLoader loadInstalled(java.lang.Class service) => new ServiceLoader(service);
        public void reload() => found = null;
        /// <summary>
        /// Every provider is created on the first call to iterator or findFirst, while Java creates
        /// each one only when its iterator reaches it.
        /// </summary>
        SCG.List<object> Find()
        {
            if (found != null) return found;
            var t = service.getType();
            var list = new SCG.List<object>();
            foreach (var asm in Sys.AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic) continue;
                Sys.Type[] types;
                try { types = asm.GetTypes(); } catch (Sys.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                foreach (var c in types)
                {
                    if (c == t || c.IsAbstract || c.IsInterface || !t.IsAssignableFrom(c) || c.ContainsGenericParameters) continue;
                    if (c.GetConstructor(Sys.Type.EmptyTypes) == null) continue;
                    try { list.Add(Sys.Activator.CreateInstance(c)); }
                    catch (Sys.Exception e) { throw new ServiceConfigurationError(service.getName() + ": Provider " + c.FullName + " could not be instantiated", e); }
                }
            }
            return found = list;
        }
        public Iterator iterator() => new Collections.SeqIterator(((SCG.IEnumerable<object>)Find()).GetEnumerator());
        public Optional findFirst() { var l = Find(); return l.Count == 0 ? Optional.empty() : Optional.of(l[0]); }
        Sys.Collections.IEnumerator Sys.Collections.IEnumerable.GetEnumerator() => Find().GetEnumerator();
        public override string toString() => "java.util.ServiceLoader[" + service.getName() + "]";
    }
    public partial class ServiceConfigurationError : java.lang.Error
    {
        public ServiceConfigurationError(string msg) : base(msg) { }
        public ServiceConfigurationError(string msg, Sys.Exception cause) : base(msg, cause) { }
    }

    // Whitespace-delimited tokens from a stream or string.
    public sealed partial class Scanner : java.lang.Object, Iterator, java.io.Closeable
    {
        readonly SCG.Queue<string> tokens = new SCG.Queue<string>();
        readonly java.io.InputStream src; readonly java.io.Reader rsrc;
        bool eof;
        SText.StringBuilder partial = new SText.StringBuilder();
        public Scanner(java.io.InputStream source) { src = source; }
        /// <summary>
        /// The charset name is ignored, and Fill turns each byte into one char, so multi-byte
        /// encodings are not decoded as Java would decode them.
        /// </summary>
        public Scanner(java.io.InputStream source, string charsetName) { src = source; }
        public Scanner(java.io.Reader source) { rsrc = source; }
        public Scanner(string source) { foreach (var t in source.Split((char[])null, Sys.StringSplitOptions.RemoveEmptyEntries)) tokens.Enqueue(t); eof = true; }
        void Fill()
        {
            while (tokens.Count == 0 && !eof)
            {
                int c = src != null ? src.read() : rsrc.read();
                if (c < 0) { eof = true; if (partial.Length > 0) { tokens.Enqueue(partial.ToString()); partial.Clear(); } break; }
                if (char.IsWhiteSpace((char)c)) { if (partial.Length > 0) { tokens.Enqueue(partial.ToString()); partial.Clear(); } }
                else partial.Append((char)c);
            }
        }
        public bool hasNext() { Fill(); return tokens.Count > 0; }
        public object next() { Fill(); if (tokens.Count == 0) throw new NoSuchElementException(); return tokens.Dequeue(); }
        public bool hasNextInt() { Fill(); return tokens.Count > 0 && int.TryParse(tokens.Peek(), out _); }
        public int nextInt() { string s = (string)next(); try { return java.lang.Integer.parseInt(s); } catch (java.lang.NumberFormatException) { throw new InputMismatchException(s); } }
        public long nextLong() { string s = (string)next(); try { return java.lang.Long.parseLong(s); } catch (java.lang.NumberFormatException) { throw new InputMismatchException(s); } }
        public void remove() => throw new java.lang.UnsupportedOperationException();
        public void close() { src?.close(); rsrc?.close(); }
        void Sys.IDisposable.Dispose() => close();
    }

    public partial class PriorityQueue : AbstractQueue, java.io.Serializable.__Interface
    {
        readonly SCG.List<object> heap = new SCG.List<object>();
        readonly Comparator cmp; readonly Sys.Func<object, object, int> f;
        int modCount;
        public PriorityQueue() : this(11, null) { }
        public PriorityQueue(int initialCapacity) : this(initialCapacity, null) { }
        public PriorityQueue(Comparator comparator) : this(11, comparator) { }
        /// <summary>
        /// initialCapacity is ignored, so a value below 1 does not throw IllegalArgumentException
        /// as it does in Java.
        /// </summary>
        public PriorityQueue(int initialCapacity, Comparator comparator) { cmp = comparator; f = JU.Cmp(comparator); }
        /// <summary>
        /// Natural ordering is always used, while Java keeps the comparator of a SortedSet or
        /// PriorityQueue argument.
        /// </summary>
        public PriorityQueue(Collection c) : this(11, null) { addAll(c); }
        public virtual Comparator comparator() => cmp;
        public override bool offer(object e)
        {
            if (e == null) throw new java.lang.NullPointerException();
            if (heap.Count == 0 && cmp == null) f(e, e);
            heap.Add(e); modCount++;
            int i = heap.Count - 1;
            while (i > 0) { int p = (i - 1) / 2; if (f(heap[i], heap[p]) >= 0) break; (heap[i], heap[p]) = (heap[p], heap[i]); i = p; }
            return true;
        }
        public override object peek() => heap.Count == 0 ? null : heap[0];
        public override object poll() => heap.Count == 0 ? null : RemoveAt(0);
        object RemoveAt(int i)
        {
            object r = heap[i]; modCount++;
            int last = heap.Count - 1;
            heap[i] = heap[last]; heap.RemoveAt(last);
            if (i < heap.Count) { Down(i); Up(i); }
            return r;
        }
        void Up(int i) { while (i > 0) { int p = (i - 1) / 2; if (f(heap[i], heap[p]) >= 0) break; (heap[i], heap[p]) = (heap[p], heap[i]); i = p; } }
        void Down(int i)
        {
            while (true)
            {
                int l = 2 * i + 1, r = l + 1, m = i;
                if (l < heap.Count && f(heap[l], heap[m]) < 0) m = l;
                if (r < heap.Count && f(heap[r], heap[m]) < 0) m = r;
                if (m == i) return;
                (heap[i], heap[m]) = (heap[m], heap[i]); i = m;
            }
        }
        public override bool remove(object o) { for (int i = 0; i < heap.Count; i++) if (JU.Eq(o, heap[i])) { RemoveAt(i); return true; } return false; }
        public override int size() => heap.Count;
        public override void clear() { heap.Clear(); modCount++; }
        public override object[] toArray() => heap.ToArray();
        public override Iterator iterator() => new Itr(this);
        sealed class Itr : java.lang.Object, Iterator
        {
            readonly PriorityQueue q; readonly object[] snap; int i, expected; object last;
            internal Itr(PriorityQueue q) { this.q = q; snap = q.heap.ToArray(); expected = q.modCount; }
            public bool hasNext() => i < snap.Length;
            public object next() { if (q.modCount != expected) throw new ConcurrentModificationException(); if (i >= snap.Length) throw new NoSuchElementException(); return last = snap[i++]; }
            public void remove() { if (last == null) throw new java.lang.IllegalStateException(); q.remove(last); last = null; expected = q.modCount; }
        }
    }
}
