/*
 * Builds, for one app key, a single combined resource per resource name out of descriptions
 * registered with the plugin manager, and produces that resource's bytes on demand. The
 * constructor sorts descriptions by priority and drops those for other app keys. The first
 * description for each name becomes the stored CombinedFile, and later ones append their URLs,
 * message bundles and runtime data into it. A CombinedFile assembles its output in memory in a
 * fixed order: runtime data streams, then each URL's content, then one addI18n(...) call holding
 * the merged message keys as JSON. Its last-modified time is the newest time any of its URLs
 * reports.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.classloader;
using cytanor.http.servlet;
using cytanor.lib.io;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.plugin;
using ikvm.@internal;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.net;
using java.util;
using java.util.function;

namespace cytanor.@file
{
    public class FileCombiner : Object
    {
        /// <summary>
        /// Maps resource name to the merged CombinedFile for this instance's app key. It is filled
        /// only by the constructor and read by getCombinedFile.
        /// </summary>
        [Signature("Ljava/util/HashMap<Ljava/lang/String;Lcom/solrivik/file/FileCombiner$CombinedFile;>;")]
        private HashMap combinedFiles;

        /// <summary>
        /// Sorts the given list in place, so the caller's list is reordered. Collections.sort is
        /// stable, so descriptions with equal priority keep their list order. Example: a
        /// description with priority 5 listing b.js and one with priority 10 listing a.js, both
        /// named all.js, yield one entry whose URLs are [b.js, a.js].
        /// </summary>
        [LineNumberTable(new byte[] { 159, 130, 130, 233, 49, 236, 82, 237, 71, 127, 0, 111, 131, 119, 120, 110, 110, 101,
            127, 2, 105, 131, 110, 101, 127, 2, 105, 131, 99, 153, 102 })]
        [Signature("(Ljava/lang/String;Ljava/util/List<+Lcom/solrivik/file/CombinedFileDescription;>;)V")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileCombiner(string appKey, List combinedFileDescriptions)
        {
            combinedFiles = new HashMap();
            Collections.sort(combinedFileDescriptions, new PriorityComparator(this));
            Iterator iterator = combinedFileDescriptions.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                    break;
                CombinedFileDescription combinedFileDescription =
                    (CombinedFileDescription)iterator.next();
                // Descriptions registered for any other app key are ignored.
                if (!String.instancehelper_equals(appKey, combinedFileDescription.getAppKey()))
                    continue;
                // The name was already seen, so this description is merged into the earlier entry,
                // which has lower or equal priority. That entry's mime type is kept.
                if (combinedFiles.containsKey(combinedFileDescription.getResourceName()))
                {
                    CombinedFile combinedFile =
                        (CombinedFile)combinedFiles.get(combinedFileDescription.getResourceName());
                    // The stored object is the first description's own CombinedFile instance, so
                    // merging changes that description's list too.
                    combinedFile.addAll(combinedFileDescription.getCombinedFile());
                    ArrayList messages = combinedFileDescription.getCombinedFile().getMessages();
                    // A CombinedFile creates its message and runtime-data lists only on the first
                    // add, so they are null until then and must be checked.
                    if (messages != null)
                    {
                        Iterator iterator1 = messages.iterator();
                        while (true)
                        {
                            if (!iterator1.hasNext())
                                break;
                            I18nMessages i18nMessage = (I18nMessages)iterator1.next();
                            combinedFile.addMessages(i18nMessage);
                        }
                    }

                    ArrayList runtimeDatas = combinedFileDescription.getCombinedFile().getRuntimeDatas();
                    if (runtimeDatas != null)
                    {
                        Iterator iterator2 = runtimeDatas.iterator();
                        while (true)
                        {
                            if (!iterator2.hasNext())
                                break;
                            RuntimeData runtimeData = (RuntimeData)iterator2.next();
                            combinedFile.addRuntimeData(runtimeData);
                        }
                    }

                    // Skips the put below so the merged entry is not replaced by this
                    // description's file.
                    continue;
                }

                // This is the first description for the name, and later ones with the same name
                // merge into this instance.
                combinedFiles.put(combinedFileDescription.getResourceName(),
                    combinedFileDescription.getCombinedFile());
            }
        }

        /// <summary>
        /// Loads every CombinedFileDescription known to the plugin manager and keeps only those for
        /// appKey.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 132, 130, 121 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileCombiner(string appKey) : this(appKey,
            ServerPluginManager.getInstance().get(ClassLiteral<CombinedFileDescription>.Value))
        {
        }

        /// <summary>
        /// Returns null for a name that no matching description declared.
        /// </summary>
        [LineNumberTable(91)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CombinedFile getCombinedFile(string name)
        {
            return (CombinedFile)combinedFiles.get(name);
        }

        /// <summary>
        /// An ordered list of source URLs, plus optional message bundles and runtime data sources,
        /// that getData emits together as one resource.
        /// </summary>
        [System.Serializable]
        [Signature("Ljava/util/ArrayList<Ljava/net/URL;>;")]
        public class CombinedFile : ArrayList
        {
            /// <summary>
            /// Reset to -1 and recomputed on every getLastModified call. The value -1 means no time
            /// has been found yet.
            /// </summary>
            private long lastModified;
            private string mimeType;
            [Signature("Ljava/util/ArrayList<Lcom/solrivik/classloader/I18nMessages;>;")]
            private ArrayList messages;
            [Signature("Ljava/util/ArrayList<Lcom/solrivik/file/FileCombiner$RuntimeData;>;")]
            private ArrayList runtimeDatas;

            /// <summary>
            /// Every add path, including the untyped bridge and the constructor, ends here, so a
            /// null URL throws NullPointerException before it reaches the list.
            /// </summary>
            [LineNumberTable(new byte[] { 159, 112, 162, 100, 145 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual bool add(URL url)
            {
                if (url == null)
                    throw new NullPointerException("URL is NULL");
                return base.add(url);
            }

            /// <summary>
            /// Picks message bundles for the calling thread's client locale.
            /// </summary>
            [LineNumberTable(211)]
            [Throws(new string[] { "java.io.IOException" })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual byte[] getData()
            {
                return this.getData(ClientLocale.getThreadLocale());
            }

            /// <summary>
            /// Builds the whole result in memory on each call, so every source is read again and
            /// callers get a fresh array each time.
            /// </summary>
            [LineNumberTable(new byte[]
            {
                159, 87, 98, 103, 108, 127, 5, 107, 100, 151, 95, 31, byte.MaxValue, 40, 60, 207, 127,
                25, 166, 127, 4, 109, 120, 95, 34, 31, 43, 143, 127, 28, 134, 140, 104, 127, 9, 119,
                106, 106, 111, 116, 99, 198, 105, 127, 1, 111, 159, 1
            })]
            [Throws(new string[] { "java.io.IOException" })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual byte[] getData(Locale locale)
            {
                FastByteArrayOutputStream arrayOutputStream = new FastByteArrayOutputStream();
                // Runtime data comes first, in the order it was added. A source that returns a
                // null stream contributes nothing.
                if (this.runtimeDatas != null)
                {
                    for (Iterator iterator = this.runtimeDatas.iterator(); iterator.hasNext();)
                    {
                        RuntimeData runtimeData = (RuntimeData)iterator.next();
                        InputStream dataStream = runtimeData.getDataStream();
                        System.Exception throwable = null;
                        // Works like try-with-resources. If copying fails, a failure while closing
                        // is attached as suppressed to the original exception, which is rethrown.
                        // Otherwise the stream is closed normally and a close failure propagates.
                        // getData closes every stream it obtains.
                        try
                        {
                            if (dataStream != null)
                                IOFunctions.copyData(dataStream, arrayOutputStream);
                        }
                        catch (System.Exception ex)
                        {
                            throwable = ex;
                            throw;
                        }
                        finally
                        {
                            if (dataStream != null)
                            {
                                if (throwable != null)
                                {
                                    try
                                    {
                                        dataStream.close();
                                    }
                                    catch (System.Exception closeException)
                                    {
                                        Throwable.instancehelper_addSuppressed(throwable, closeException);
                                    }
                                }
                                else
                                    dataStream.close();
                            }
                        }
                    }
                }

                // URL contents follow in list order with no separator between them. A failure
                // opening or reading any URL aborts the whole call.
                for (Iterator iterator = this.iterator(); iterator.hasNext();)
                {
                    URL url = (URL)iterator.next();
                    InputStream inputStream = url.openStream();
                    System.Exception throwable = null;
                    try
                    {
                        IOFunctions.copyData(inputStream, arrayOutputStream);
                    }
                    catch (System.Exception ex)
                    {
                        throwable = ex;
                        throw;
                    }
                    finally
                    {
                        if (inputStream != null)
                        {
                            if (throwable != null)
                            {
                                try
                                {
                                    inputStream.close();
                                }
                                catch (System.Exception closeException)
                                {
                                    Throwable.instancehelper_addSuppressed(throwable, closeException);
                                }
                            }
                            else
                                inputStream.close();
                        }
                    }
                }

                // All bundles are flattened into one key map. When two bundles share a key, the
                // later bundle's value wins because put replaces it. Example: {a=1, b=2} followed
                // by {b=3} gives {a=1, b=3}.
                if (this.messages != null)
                {
                    HashMap hashMap = new HashMap();
                    Iterator iterator1 = this.messages.iterator();
                    while (true)
                    {
                        if (!iterator1.hasNext())
                            break;
                        I18nMessages i18nMessages = (I18nMessages)iterator1.next();
                        // A null locale uses the bundle lookup that takes no locale argument.
                        ResourceBundle resourceBundle = locale == null ? i18nMessages.getBundle() :
                            i18nMessages.getBundle(locale);
                        Enumeration keys = resourceBundle.getKeys();
                        while (true)
                        {
                            if (!keys.hasMoreElements())
                                break;
                            string key = (string)keys.nextElement();
                            hashMap.put(key, resourceBundle.getString(key));
                        }
                    }

                    // The map is written as the text addI18n({...}); followed by a newline, UTF-8
                    // encoded, after all file contents.
                    UTF8StreamWriter utF8StreamWriter = new UTF8StreamWriter(arrayOutputStream);
                    utF8StreamWriter.append(CharSequence.Cast("addI18n("));
                    new Json().toJson(hashMap, Appendable.Cast(utF8StreamWriter));
                    utF8StreamWriter.append(CharSequence.Cast(");\n"));
                }

                return arrayOutputStream.toByteArray();
            }

            /// <summary>
            /// lastModified starts at -1. Each URL goes through add, so a null entry throws.
            /// </summary>
            [LineNumberTable(new byte[]
                { 159, 115, 162, 233, 54, 233, 75, 104, 113, 42, 167 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public CombinedFile(string mimetype, params URL[] fileUrls)
            {
                lastModified = -1L;
                mimeType = mimetype;
                URL[] urlArray = fileUrls;
                int num1 = urlArray.Length;
                int num2 = 0;
                while (true)
                {
                    if (num2 >= num1)
                        break;
                    URL url = urlArray[num2];
                    @add(url);
                    ++num2;
                }
            }

            /// <summary>
            /// Opens a connection to each URL and keeps the largest reported time. The input stream
            /// is opened and closed again only to release the connection. An IOException is logged
            /// and that URL is skipped. If the list is empty, or every URL fails, -1 remains and
            /// the current time is returned. Example: reported times 1000 and 2500 give 2500. The
            /// method is synchronized because it rewrites the shared field.
            /// </summary>
            [LineNumberTable(new byte[]
                { 159, 109, 130, 105, 159, 0, 104, 120, 190, 3, 99, 141, 102 })]
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            public virtual long getLastModified()
            {
                this.lastModified = -1L;
                Iterator iterator = this.iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                        break;

                    URL url = (URL)iterator.next();
                    try
                    {
                        URLConnection urlConnection = url.openConnection();
                        this.lastModified = Math.max(this.lastModified, urlConnection.getLastModified());
                        urlConnection.getInputStream().close();
                    }
                    catch (IOException ioException)
                    {
                        LogManager.getConfigLogger().error(ioException);
                    }
                }

                return lastModified != -1L ? lastModified : java.lang.System.currentTimeMillis();
            }

            /// <summary>
            /// Wraps a freshly built byte array, so the stream does not change if sources change
            /// later.
            /// </summary>
            [LineNumberTable(154)]
            [Throws(new string[] { "java.io.IOException" })]
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            public virtual InputStream getStream(Locale locale)
            {
                return new FastByteArrayInputStream(this.getData(locale));
            }

            /// <summary>
            /// Same as getStream(Locale), but uses the calling thread's client locale.
            /// </summary>
            [LineNumberTable(163)]
            [Throws(new string[] { "java.io.IOException" })]
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            public virtual InputStream getStream()
            {
                return new FastByteArrayInputStream(this.getData());
            }

            /// <summary>
            /// Creates the list on the first call. Duplicates are kept, so a bundle added twice is
            /// read twice by getData.
            /// </summary>
            [LineNumberTable(new byte[] { 159, 100, 162, 105, 140, 110 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void addMessages(I18nMessages msg)
            {
                if (this.messages == null)
                    this.messages = new ArrayList();
                this.messages.add(msg);
            }

            /// <summary>
            /// Null until addMessages has been called once. The FileCombiner constructor relies on
            /// this and checks for null.
            /// </summary>
            [LineNumberTable(182)]
            [Signature("()Ljava/util/ArrayList<Lcom/solrivik/classloader/I18nMessages;>;")]
            public virtual ArrayList getMessages()
            {
                return this.messages;
            }

            /// <summary>
            /// Creates the list on the first call. The order of adds is the order getData writes
            /// the streams.
            /// </summary>
            [LineNumberTable(new byte[] { 159, 95, 162, 105, 140, 110 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void addRuntimeData(RuntimeData runtimeData)
            {
                if (this.runtimeDatas == null)
                    this.runtimeDatas = new ArrayList();
                this.runtimeDatas.add(runtimeData);
            }

            /// <summary>
            /// Null until addRuntimeData has been called once.
            /// </summary>
            [LineNumberTable(202)]
            [Signature("()Ljava/util/ArrayList<Lcom/solrivik/file/FileCombiner$RuntimeData;>;")]
            public virtual ArrayList getRuntimeDatas()
            {
                return this.runtimeDatas;
            }

            [LineNumberTable(275)]
            public virtual string getMimeType()
            {
                return this.mimeType;
            }

            /// <summary>
            /// Returns true unconditionally.
            /// </summary>
            [LineNumberTable(284)]
            public virtual bool isCachingAllowed()
            {
                return true;
            }

            /// <summary>
            /// Untyped add from the collection interface. The cast sends it through the null check,
            /// and a non-URL argument throws ClassCastException.
            /// </summary>
            [LineNumberTable(98)]
            [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool add(object obj)
            {
                return this.add((URL)obj);
            }

            /// <summary>
            /// Deserialization constructor that passes the serialization data to the base list
            /// constructor.
            /// </summary>
            [HideFromJava]
            protected CombinedFile(
                SerializationInfo info,
                StreamingContext context)
                : base(info, context)
            {
            }
        }

        /// <summary>
        /// Orders descriptions by ascending getPrio. It is used only by the FileCombiner
        /// constructor's sort.
        /// </summary>
        [Signature(
            "Ljava/lang/Object;Ljava/util/Comparator<Lcom/solrivik/file/CombinedFileDescription;>;")]
        [EnclosingMethod(null, "<init>", "(Ljava.lang.String;Ljava.util.List;)V")]
        internal class PriorityComparator : Object, Comparator
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal FileCombiner outer;

            [LineNumberTable(53)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal PriorityComparator(FileCombiner fc)
            {
                this.outer = fc;
            }

            [LineNumberTable(57)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int comparePrio(CombinedFileDescription cfd1, CombinedFileDescription cfd2)
            {
                // The result is negative when cfd1 has the lower priority, so lower priorities
                // sort first. Example: 5 and 10 give -5.
                return cfd1.getPrio() - cfd2.getPrio();
            }

            [Modifiers(Modifiers.Public | Modifiers.Synthetic)]
            [LineNumberTable(53)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int compare(object obj1, object obj2)
            {
                // The casts make any element that is not a CombinedFileDescription throw
                // ClassCastException.
                return this.comparePrio((CombinedFileDescription)obj1, (CombinedFileDescription)obj2);
            }

            /// <summary>
            /// This member and the ones below forward Comparator's default combinators to their
            /// shared implementations, with this comparator as the primary key.
            /// </summary>
            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual Comparator thenComparing(Comparator b) =>
                Comparator.__DefaultMethods.thenComparing(this, b);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual Comparator reversed() => Comparator.__DefaultMethods.reversed(this);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual Comparator thenComparing(Function b, Comparator c) =>
                Comparator.__DefaultMethods.thenComparing(this, b, c);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual Comparator thenComparing(Function b) =>
                Comparator.__DefaultMethods.thenComparing(this, b);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual Comparator thenComparingInt(ToIntFunction b) =>
                Comparator.__DefaultMethods.thenComparingInt(this, b);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual Comparator thenComparingLong(ToLongFunction b) =>
                Comparator.__DefaultMethods.thenComparingLong(this, b);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual Comparator thenComparingDouble(ToDoubleFunction b) =>
                Comparator.__DefaultMethods.thenComparingDouble(this, b);

            /// <summary>
            /// Equality is identity, through Object's equals.
            /// </summary>
            bool java.util.Comparator.equals(object b) => Object.instancehelper_equals(this, b);
        }

        /// <summary>
        /// A source of bytes written before the URL contents in getData. An implementation may
        /// return null to contribute nothing. getData closes any stream it returns.
        /// </summary>
        public interface RuntimeData
        {
            InputStream getDataStream();
        }
    }
}
