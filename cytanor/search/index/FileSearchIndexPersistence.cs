/*
 * Stores one search index on disk under a single directory: a JSON map of index attributes in a
 * data file, an empty marker file that flags the index for rebuilding, and per-tag indexes created
 * as BinaryTagIndex objects that share this object's engine and directory. When the directory is
 * null, most operations do nothing or return null, false or an empty result. Rebuilding works in
 * two steps. copy() marks the live index for reindex and returns a persistence for a fresh sibling
 * "_copy" directory. replaceWith later flushes pending tag files, points every tag index back at
 * the live path, deletes the live directory and moves the copy into its place. setEngine has to
 * run before createTag, because each tag index receives the engine as it stands when the tag is
 * created.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

using java.io;
using java.lang;
using java.nio.@file;
using java.util;

using cytanor.lib.io;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.persistence;

namespace cytanor.search.index{
    [Signature("<ID:Ljava/lang/Object;>Ljava/lang/Object;Lcom/solrivik/persistence/SearchIndexPersistence<TID;>;")]
    [SourceFile("SourceFile")]
    public class FileSearchIndexPersistence : Object, SearchIndexPersistence
    {

        /// <summary>
        /// Name of the attribute file inside the index directory, read and written as JSON.
        /// </summary>
        private const string FILENAME = "index.data";
        /// <summary>
        /// Marker file whose existence alone signals that the index must be rebuilt; its content is
        /// never read.
        /// </summary>
        private const string NEED_REINDEX = ".needReindex";
        [Signature("Lcom/solrivik/search/index/IndexSearchEngine<TID;>;")]
        private IndexSearchEngine engine = null;
        /// <summary>
        /// Root of this index on disk; when null, the disk operations in this class skip their
        /// work.
        /// </summary>
        private File indexDir = null;

        [LineNumberTable(new byte[] {
            159, 132, 162, 105, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileSearchIndexPersistence(File indexDir) : 
            base()
        {
            this.indexDir = indexDir;
        }

        [LineNumberTable(new byte[] {
            159, 99, 66, 109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void delete()
        {
            // Removes the whole directory tree, including the attribute file, the reindex marker
            // and the tag files; replaceWith relies on this before moving the copy into place.
            IOFunctions.deleteDir(this.indexDir);
        }

        [Signature("(Lcom/solrivik/search/index/IndexSearchEngine<TID;>;)V")]
        [LineNumberTable(new byte[] {
            159, 129, 66, 104
        })]
        public virtual void setEngine(IndexSearchEngine engine)
        {
            this.engine = engine;
        }

        [LineNumberTable(60)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.io.IOException"
        })]
        [Signature("(Lcom/solrivik/search/SearchTag;)Lcom/solrivik/search/index/TagIndex<TID;>;")]
        public virtual TagIndex createTag(SearchTag searchTag)
        {
            return new BinaryTagIndex(this.engine, this.indexDir, searchTag);
        }

        [LineNumberTable(68)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool needReindex()
        {
            bool result;
            if (this.indexDir != null)
            {
                // Only existence is tested, so an empty marker file is enough.
                result = new File(this.indexDir, ".needReindex").exists();
            }
            else
            {
                result = false;
            }
            return result;
        }

        [LineNumberTable(new byte[] {
            159, 123, 66, 105, 156
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.io.IOException"
        })]
        public virtual void markForReindex()
        {
            if (this.indexDir == null )
                return;
            File file= new File(this.indexDir, ".needReindex");
            // createNewFile leaves an existing marker untouched, so repeated calls are harmless.
            file.createNewFile();
        }

        [LineNumberTable(new byte[] {
            159, 121, 130, 105, 131, 119, 111, 127, 18, 
            63, 112, 43, 159, 14, 191, 118
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        public virtual Map loadIndexAttributes()
        {
            if (this.indexDir == null )
                return null;
            // Any failure (a missing file, an unreadable stream, malformed JSON or an error on
            // close) lands in the catch and yields an empty HashMap, so only a null directory
            // produces null.
            File dataFile = new File(this.indexDir, "index.data");
            try
            {
                FastBufferedInputStream inputStream = new FastBufferedInputStream(new FileInputStream(dataFile));
                try
                {
                    Class clazz = ikvm.@internal.ClassLiteral<HashMap>.Value;
                    return (Map)new Json().fromJson(inputStream, clazz);
                }
                finally
                {
                    inputStream.close();
                }
            }
            catch (System.Exception)
            {
                return new HashMap();
            }
        }

        [LineNumberTable(new byte[] {
            159, 117, 162, 109, 119, 111, 122, 95, 28,
            31, 40, 142, 127, 23
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.io.IOException"
        })]
        [Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
        public virtual void saveIndexAttributes([DynamicAnnotation((byte)64, "Ljavax/annotation/Nonnull;")] Map props)
        {
            if (this.indexDir == null )
                return;
            // Creates the directory first, so the first save on a brand-new index can open its
            // output stream.
            this.indexDir.mkdirs();
            File dataFile = new File(this.indexDir, "index.data");
            // Opening the FileOutputStream truncates any existing attribute file before the new
            // JSON is written.
            FastBufferedOutputStream outputStream = new FastBufferedOutputStream(new FileOutputStream(dataFile));
            try
            {
                new Json().toJson(props, outputStream);
            }
            catch (System.Exception ex)
            {
                // On a write failure the stream is still closed, any close error is attached as
                // suppressed, and the original exception is rethrown.
                try
                {
                    outputStream.close();
                }
                catch (System.Exception closeEx)
                {
                    Throwable.instancehelper_addSuppressed(ex, closeEx);
                }
                throw;
            }
            // Close on the success path; a failure here propagates to the caller.
            outputStream.close();
        }

        [LineNumberTable(new byte[] {
            159, 114, 162, 105, 143
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getName()
        {
            // Last path segment only; for example, a directory "/data/idx" gives "idx".
            return this.indexDir != null ? this.indexDir.getName() : null;
        }

        [LineNumberTable(new byte[] {
            159, 111, 162, 105, 136
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void saveOutstanding()
        {
            // flushPendingFiles is a static call on BinaryTagIndex and takes no directory; it runs
            // only when this index has one.
            if (this.indexDir != null)
                BinaryTagIndex.flushPendingFiles();
        }

        [LineNumberTable(new byte[] {
            159, 108, 130, 105, 127, 12, 124, 138, 131
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.io.IOException"
        })]
        [Signature("()Lcom/solrivik/persistence/SearchIndexPersistence<TID;>;")]
        public virtual SearchIndexPersistence copy()
        {
            File copyDir;
            if (this.indexDir != null)
            {
                // The sibling path is the full directory path plus "_copy"; for example,
                // "/data/idx" becomes "/data/idx_copy".
                copyDir = new File(new StringBuilder().append(this.indexDir).append("_copy").toString());
                File reindexMarker = new File(this.indexDir, ".needReindex");
                // The live index is marked before the copy exists, so needReindex on the live
                // directory stays true until replaceWith deletes that directory.
                reindexMarker.createNewFile();
                // Clears whatever an earlier copy left behind so the new copy starts from an empty
                // directory.
                IOFunctions.deleteDir(copyDir);
            }
            else
                copyDir = null;
            // Without a directory, the copy also has none, and its disk operations become no-ops.
            return new FileSearchIndexPersistence(copyDir);
        }

        [LineNumberTable(new byte[] {
            159, 104, 98, 108, 136, 134, 127, 2, 114,
            131, 103, 159, 20
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.io.IOException"
        })]
        [Signature("(Lcom/solrivik/persistence/SearchIndexPersistence<TID;>;Ljava/util/Map<Lcom/solrivik/search/SearchTag;Lcom/solrivik/search/index/TagIndex<TID;>;>;)V")]
        public virtual void replaceWith(SearchIndexPersistence copy, Map searchTags)
        {
            if (this.indexDir != null)
            {
                // The argument must be a FileSearchIndexPersistence, normally the result of
                // copy(); any other implementation fails this cast.
                FileSearchIndexPersistence copyPersistence = (FileSearchIndexPersistence)copy;
                // Pending tag files are flushed before any tag index is repointed or the live
                // directory is deleted.
                BinaryTagIndex.flushPendingFiles();
                Iterator iterator = searchTags.values().iterator();
                while (iterator.hasNext())
                {
                    // Each tag index is pointed at the live path, which holds the copy's files
                    // once the move below completes.
                    TagIndex tagIndex = (TagIndex)iterator.next();
                    ((BinaryTagIndex)tagIndex).initDirectory(this.indexDir);
                }
                // The live directory must be gone before the copy is moved onto its path.
                this.delete();
                // ATOMIC_MOVE makes the rename all-or-nothing; if the file system cannot move
                // atomically, Files.move throws instead of copying.
                CopyOption[] options = new CopyOption[2]{ StandardCopyOption.REPLACE_EXISTING, StandardCopyOption.ATOMIC_MOVE };
                Files.move(copyPersistence.indexDir.toPath(), this.indexDir.toPath(), options);
            }
        }
    }
}
