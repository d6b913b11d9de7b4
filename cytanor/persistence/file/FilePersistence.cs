/*
 * Implements the store as plain files under one root folder. Entry paths resolve against "/" and
 * are placed under that root. Event logs and search indexes live in fixed subfolders. Locks come
 * from ThreadUtils, listeners and events are ignored, and the node count is one.
 */
using cytanor.persistence.spi;
using cytanor.search.index;
using cytanor.thread;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.nio.file;
using System.Runtime.CompilerServices;

namespace cytanor.persistence.file
{
	[SourceFile("FilePersistence.java")]
	public class FilePersistence : Object, Persistence
	{
		/// <summary>
		/// Set once by the constructor; every path below is derived from it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private File root;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(58)]
		public virtual Path getPersistenceFolder()
		{
			return root.toPath();
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 98, 105, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FilePersistence(File root)
		{
			this.root = root;
		}

		[LineNumberTable(42)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PersistenceEntry resolve(string path)
		{
			// The path is resolved against "/" first, so relative and absolute paths name entries
			// from the same root.
			return new FilePersistenceEntry(root, PersistenceHelper.resolve("/", path));
		}

		[LineNumberTable(50)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getUID()
		{
			// The UID is the hex hash of the root path text: the same folder always yields the
			// same UID, and different folders can collide.
			return Integer.toHexString(String.instancehelper_hashCode(root.toString()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(66)]
		public virtual EventLogPersistence getEventLogPersistence(string name)
		{
			// For example, the name "audit" maps to the file eventlog/audit.csv under the root
			// folder.
			return new FileEventLogPersistence(new File(getPersistenceFolder().resolve("eventlog").toFile(), new StringBuilder().append(name).append(".csv").toString()));
		}

		/// <summary>
		/// Does nothing: the folder store keeps no listeners, and sendEvent below delivers nothing.
		/// </summary>
		[Signature("<T:Ljava/lang/Object;>(Lcom/solrivik/persistence/PersistenceListener<TT;>;)V")]
		[LineNumberTable(75)]
		public virtual void registerListener(PersistenceListener listener)
		{
		}

		[LineNumberTable(83)]
		[Signature("<T:Ljava/lang/Object;>(TT;)V")]
		public virtual void sendEvent(object @event)
		{
		}

		[LineNumberTable(90)]
		public virtual int getNodeCount()
		{
			return 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(98)]
		[Signature("<ID:Ljava/lang/Object;>(Ljava/lang/String;)Lcom/solrivik/persistence/SearchIndexPersistence<TID;>;")]
		public virtual SearchIndexPersistence getSearchIndexPersistence(string name)
		{
			// For example, the name "users" maps to the folder index/users under the root.
			return new FileSearchIndexPersistence(new File(root, new StringBuilder().append("index/").append(name).toString()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(107)]
		public virtual ServerLock tryLock(string key)
		{
			// Locks come from ThreadUtils rather than from the folder, so they coordinate only
			// what ThreadUtils covers.
			return ThreadUtils.tryLock(key);
		}

		[LineNumberTable(116)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ServerLock tryReadLock(string key)
		{
			return ThreadUtils.tryReadLock(key);
		}

		[LineNumberTable(125)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ServerLock tryWriteLock(string key)
		{
			return ThreadUtils.tryWriteLock(key);
		}

		public virtual ServerLock tryLock(cytanor.id.GUID uid)
		{
			// Both object-key overloads turn the key into text and lock through tryLock(string).
			return Persistence.__DefaultMethods.tryLock(this, uid);
		}

		public virtual ServerLock tryLock(Class key)
		{
			return Persistence.__DefaultMethods.tryLock(this, key);
		}
	}
}
