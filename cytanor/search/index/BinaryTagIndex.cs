/*
 * Keeps one tag's token index as a tree of numbered layer nodes, with node 0 always the root, and
 * can persist each node and a metadata file in a directory for the tag. Disk work is deferred:
 * storeNode, removeNode and finishIndexing only queue a task in a static map shared by all
 * instances and keyed by file path. Those tasks run when that map times them out, or in bulk
 * through flushPendingFiles on shutdown or maintenance. getNode serves nodes from a cache and
 * loads them from disk on demand. Any add or remove that changes the tree re-stores the root and
 * marks listeners of the matching token or condition as changed.
 */
using System;
using cytanor.cache;
using cytanor.cache.shutdown;
using cytanor.lib.io;
using cytanor.lib.json;
using cytanor.logging;
using cytanor.persistence;
using cytanor.search.command;
using java.io;
using java.lang;
using java.nio.file;
using java.nio.file.attribute;
using java.util;
using java.util.concurrent;
using java.util.concurrent.atomic;
using java.util.function;

namespace cytanor.search.index;

internal class BinaryTagIndex : TagIndex
{
	private const string FILENAME = "index.data";

	/// <summary>
	/// Compared with the stored "version" property. A mismatch makes the constructor discard the
	/// saved tree and start from an empty root.
	/// </summary>
	private const string FORMAT_VERSION = "2";

	/// <summary>
	/// Metadata key under which fileCounter is saved, so node ids keep growing across restarts
	/// instead of reusing existing file names.
	/// </summary>
	private const string FILECOUNTER = "filecounter";

	/// <summary>
	/// First byte of every node file. loadNode reads it to choose which layer type to deserialise.
	/// </summary>
	private const char BRANCH = 'B';

	private const char LEAF = 'L';

	private static Bon BON;

	/// <summary>
	/// Static, so tasks from every index share one queue and one set of flush hooks.
	/// </summary>
	private static MemoryStoreMap PENDING_FILES;

	/// <summary>
	/// Used as the listener-map key whenever a token is null, because ConcurrentHashMap does not
	/// accept null keys.
	/// </summary>
	private static IComparable NULL_TOKEN;

	/// <summary>
	/// Token type derived from the tag's data type by resolveTokenClass and handed to the layer
	/// readers.
	/// </summary>
	private readonly Class tokenClass;

	private readonly IndexSearchEngine engine;

	/// <summary>
	/// Maps node id to layer. It is a timed cache when backed by a directory and a plain HashMap in
	/// memory-only mode, where it is the only copy of each node.
	/// </summary>
	private readonly Map nodes;

	/// <summary>
	/// Last node id handed out. storeSplit increments it before use, so new nodes get ids from 1
	/// upward and id 0 stays reserved for the root.
	/// </summary>
	private AtomicInteger fileCounter;

	private File directory;

	private AbstractBasicLayer root;

	/// <summary>
	/// True once the index is complete. isNew returns its negation, and storeSplit only rewrites
	/// the metadata while it is set.
	/// </summary>
	private bool indexed;

	/// <summary>
	/// Created lazily under lock(this) by handleTokenChangedListener; null until the first listener
	/// registers.
	/// </summary>
	private ConcurrentHashMap tokenListeners;

	private ConcurrentHashMap conditionListeners;

	static BinaryTagIndex()
	{
		BON = new Bon();
		PENDING_FILES = new MemoryStoreMap();
		// Queued tasks that reach their timeout are handed to PendingFileTimeout and executed, so
		// writes reach disk without an explicit flush.
		PENDING_FILES.setTimeout(10, true);
		PENDING_FILES.addTimeoutListener(new PendingFileTimeout());
		// Both hooks drain the whole queue so no deferred write is lost when the process stops or
		// enters maintenance.
		ShutdownManager.add(new ShutdownFlush());
		MaintenanceMode.addListener(new MaintenanceFlush());
		NULL_TOKEN = "null.88487u7u6fodk4fcum69y";
	}

	/// <summary>
	/// With a directory, this tries to resume the saved tree. The tree is kept only if the metadata
	/// matches the format version, the data type and the id type, and root node 0 can be loaded.
	/// Otherwise it starts over with an empty leaf as root. With f null, nodes live only in memory.
	/// </summary>
	internal BinaryTagIndex(IndexSearchEngine ise, File f, SearchTag st)
		: base(st)
	{
		fileCounter = new AtomicInteger();
		tokenClass = resolveTokenClass();
		engine = ise;
		if (f != null)
		{
			initDirectory(f);
			Files.createDirectories(directory.toPath(), new FileAttribute[0]);
			MemoryStoreMap cache = new MemoryStoreMap();
			cache.setTimeout(900, true);
			nodes = cache;
			try
			{
				FileInputStream input = new FileInputStream(new File(directory, FILENAME));
				try
				{
					// The metadata file holds a Properties object serialised as JSON;
					// WriteMetadataTask writes it.
					Properties props = (Properties)new Json().fromJson(input, ikvm.@internal.ClassLiteral<Properties>.Value);
					// All three must match. For example, if the stored "datatype" differs from
					// getDataType(), indexed is false, root stays null, and the reset below runs.
					indexed = FORMAT_VERSION.Equals(props.getProperty("version"))
						&& Objects.equals(props.getProperty("datatype"), getDataType().toString())
						&& Objects.equals(props.getProperty("iddatatype"), ise.getIdType().getSimpleName());
					if (indexed)
					{
						int counter = Integer.parseInt(props.getProperty(FILECOUNTER));
						fileCounter.set(counter);
						// loadNode returns null when the file is missing or unreadable; the
						// null-root check below handles that.
						root = loadNode(Integer.valueOf(0));
					}
				}
				finally
				{
					input.close();
				}
			}
			catch (System.Exception)
			{
				// A missing metadata file or an unparsable counter lands here, leaving the index
				// unindexed.
				indexed = false;
			}
			// Reached both for mismatched metadata and for a root that failed to load. The counter
			// restarts at 0, and the empty root is queued to overwrite node 0's file.
			if (root == null)
			{
				indexed = false;
				fileCounter.set(0);
				root = new LeafLayer();
				storeNode(Integer.valueOf(0), root);
			}
		}
		else
		{
			nodes = new HashMap();
			root = new LeafLayer();
			indexed = false;
		}
	}

	/// <summary>
	/// Gives each half of a split the next node id and queues it for storage. It then clears the
	/// layer reference, so the split afterwards carries only lowerId and upperId. If indexing is
	/// already complete, the metadata is re-queued so the increased counter is persisted.
	/// </summary>
	internal virtual void storeSplit(LayerSplit split)
	{
		if (split.lower != null)
		{
			Integer id = Integer.valueOf(fileCounter.incrementAndGet());
			split.lowerId = id;
			storeNode(id, split.lower);
			split.lower = null;
		}
		if (split.upper != null)
		{
			Integer id = Integer.valueOf(fileCounter.incrementAndGet());
			split.upperId = id;
			storeNode(id, split.upper);
			split.upper = null;
		}
		if (indexed)
		{
			finishIndexing();
		}
	}

	internal virtual void initDirectory(File f)
	{
		// One subdirectory per tag, named by the tag's string form.
		directory = new File(f, getTag().ToString());
	}

	/// <summary>
	/// Marks exact-token listeners as changed first. It then tests every registered condition
	/// against the token through TokenChangedNotifier and notifyListeners.
	/// </summary>
	private void fireTokenChanged(IComparable token)
	{
		// Same null mapping as handleTokenChangedListener, so a listener registered for a null
		// token is found here.
		IComparable key = ((token != null) ? token : NULL_TOKEN);
		if (tokenListeners != null)
		{
			List listeners = (List)tokenListeners.get(key);
			if (listeners != null)
			{
				Iterator iterator = listeners.iterator();
				while (iterator.hasNext())
				{
					SearchResultListener listener = (SearchResultListener)iterator.next();
					listener.markChanged();
				}
			}
		}
		if (conditionListeners != null)
		{
			conditionListeners.forEach(new TokenChangedNotifier(key));
		}
	}

	private static void notifyListeners(IComparable token, TokenCondition condition, List listeners)
	{
		if (condition.matches(token))
		{
			Iterator iterator = listeners.iterator();
			while (iterator.hasNext())
			{
				SearchResultListener listener = (SearchResultListener)iterator.next();
				listener.markChanged();
			}
		}
	}

	/// <summary>
	/// Updates the cache immediately so reads see the new node at once. The file "&lt;id&gt;.idx"
	/// is only queued and is written later.
	/// </summary>
	internal virtual void storeNode(Integer id, AbstractBasicLayer node)
	{
		nodes.put(id, node);
		if (directory == null)
		{
			return;
		}
		string path = getFilePath(new StringBuilder().append(id).append(".idx")
			.toString());
		PENDING_FILES.put(path, new WriteNodeTask(this, path, node));
	}

	private string getFilePath(string name)
	{
		return new StringBuilder().append(directory.getPath()).append(File.separatorChar)
			.append(name)
			.toString();
	}

	/// <summary>
	/// Reads "&lt;id&gt;.idx" with its first byte as the type marker; any byte other than LEAF is
	/// read as a branch. Read errors are logged and return null, the same as a missing file.
	/// </summary>
	private AbstractBasicLayer loadNode(Integer id)
	{
		File file = new File(directory, new StringBuilder().append(id).append(".idx")
			.toString());
		if (file.exists())
		{
			try
			{
				FastBufferedInputStream input = new FastBufferedInputStream(new FileInputStream(file), 16384);
				try
				{
					if (input.read() == LEAF)
					{
						return new LeafLayer(BON, input, engine.getIdType(), tokenClass);
					}
					return new BranchLayer(this, BON, input, tokenClass);
				}
				finally
				{
					input.close();
				}
			}
			catch (System.Exception ex)
			{
				LogManager.getConfigLogger().error(ex);
			}
		}
		return null;
	}

	/// <summary>
	/// String, ID and StringMap map to string; Integer and IntegerMap map to Integer; Long maps to
	/// Long. Because the constructor calls this, any other data type makes construction throw.
	/// </summary>
	private Class resolveTokenClass()
	{
		SearchDataType type = getDataType();
		if (type == SearchDataType.String || type == SearchDataType.ID || type == SearchDataType.StringMap)
		{
			return ikvm.@internal.ClassLiteral<string>.Value;
		}
		if (type == SearchDataType.Integer || type == SearchDataType.IntegerMap)
		{
			return ikvm.@internal.ClassLiteral<Integer>.Value;
		}
		if (type == SearchDataType.Long)
		{
			return ikvm.@internal.ClassLiteral<Long>.Value;
		}
		string message = new StringBuilder().append("Unknown data type: ").append(getDataType())
			.toString();
		throw new IllegalStateException(message);
	}

	/// <summary>
	/// In memory-only mode this only sets the flag. Otherwise it also queues the metadata write.
	/// </summary>
	protected internal override void finishIndexing()
	{
		indexed = true;
		if (directory == null)
		{
			return;
		}
		string path = getFilePath(FILENAME);
		PENDING_FILES.put(path, new WriteMetadataTask(this, path));
	}

	/// <summary>
	/// Registers or unregisters a listener. Equals on a map type first replaces the token with the
	/// first element the root search yields, and returns if there is none. IN recurses once per
	/// element as KeyEquals. Other operators except KeyEquals go to conditionListeners. Equals and
	/// KeyEquals end in tokenListeners keyed by convert(token).
	/// </summary>
	protected internal override void handleTokenChangedListener(object token, SearchCondition condition, SearchResultListener listener, bool add)
	{
		if (token == null)
		{
			token = NULL_TOKEN;
		}
		SearchCondition.SearchTermOperator op = condition.getOperator();
		if (op == SearchCondition.SearchTermOperator.Equals)
		{
			SearchDataType type = getDataType();
			if (type == SearchDataType.StringMap || type == SearchDataType.IntegerMap)
			{
				IdResultHolder result = new IdResultHolder();
				AbstractBasicLayer node = root;
				node.search(token, condition, result, getTag(), null);
				result.seal();
				if (((HashSet)result.sealedContainer).isEmpty())
				{
					return;
				}
				token = ((HashSet)result.sealedContainer).iterator().next();
			}
		}
		else if (op == SearchCondition.SearchTermOperator.IN)
		{
			SearchCondition single = new SearchCondition(condition, SearchCondition.SearchTermOperator.KeyEquals);
			lock (this)
			{
				// For IN, the token must be a Collection; each element is registered separately
				// under a KeyEquals condition.
				Iterator iterator = ((Collection)token).iterator();
				while (iterator.hasNext())
				{
					handleTokenChangedListener(iterator.next(), single, listener, add);
				}
			}
			return;
		}
		else if (op != SearchCondition.SearchTermOperator.KeyEquals)
		{
			lock (this)
			{
				if (conditionListeners == null)
				{
					conditionListeners = new ConcurrentHashMap();
				}
				TokenCondition conditionKey = new TokenCondition(token, condition.getOperator());
				List conditionList = (List)conditionListeners.get(conditionKey);
				if (conditionList == null)
				{
					// Copy-on-write lists let fireTokenChanged iterate without locking while
					// registrations change concurrently.
					conditionList = new CopyOnWriteArrayList();
					conditionListeners.put(conditionKey, conditionList);
				}
				if (add)
				{
					conditionList.add(listener);
				}
				else
				{
					conditionList.remove(listener);
					// Empty lists are dropped, so fireTokenChanged does not test conditions that
					// no listener needs.
					if (conditionList.size() == 0)
					{
						conditionListeners.remove(conditionKey);
					}
				}
			}
			return;
		}
		object key = convert(token);
		lock (this)
		{
			if (tokenListeners == null)
			{
				tokenListeners = new ConcurrentHashMap();
			}
			List list = (List)tokenListeners.get(key);
			if (list == null)
			{
				list = new CopyOnWriteArrayList();
				tokenListeners.put(key, list);
			}
			if (add)
			{
				list.add(listener);
			}
			else
			{
				list.remove(listener);
				if (list.size() == 0)
				{
					tokenListeners.remove(key);
				}
			}
		}
	}

	protected internal override bool isNew()
	{
		return !indexed;
	}

	/// <summary>
	/// Drops the node from the cache and queues deletion of its file. A queued write for the same
	/// path is superseded only if the map replaces the entry on put.
	/// </summary>
	internal virtual void removeNode(Integer id)
	{
		nodes.remove(id);
		if (directory == null)
		{
			return;
		}
		string path = getFilePath(new StringBuilder().append(id).append(".idx")
			.toString());
		PENDING_FILES.put(path, new DeleteNodeTask(path));
	}

	/// <summary>
	/// Lookup order is cache, then disk. If both fail, an asynchronous reindex is started and an
	/// empty leaf is returned and cached, so the caller can continue.
	/// </summary>
	internal virtual AbstractBasicLayer getNode(Integer id)
	{
		AbstractBasicLayer node = (AbstractBasicLayer)nodes.get(id);
		if (node == null)
		{
			if (directory != null)
			{
				node = loadNode(id);
			}
			if (node == null)
			{
				engine.reIndexAsync();
				node = new LeafLayer();
			}
			nodes.put(id, node);
		}
		return node;
	}

	protected internal override void search(object value, SearchCondition condition, SearchResultHolder map, string token)
	{
		root.search(value, condition, map, getTag(), token);
	}

	protected internal override void getAllIds(SearchResultHolder map, SearchCondition condition)
	{
		root.search(map, getTag(), condition);
	}

	/// <summary>
	/// When the root grows beyond MAX_ENTRIES, it is split and the new root becomes a branch over
	/// the halves. For example, with fileCounter at 4, the halves become nodes 5 and 6 and
	/// separatorKey divides them. The root is re-stored as node 0 in every changed case.
	/// </summary>
	protected internal override void addToken(object id, IComparable value)
	{
		bool changed = root.add(id, value);
		if (changed)
		{
			if (root.size() > AbstractBasicLayer.MAX_ENTRIES)
			{
				LayerSplit split = root.split();
				storeSplit(split);
				root = new BranchLayer(this, split.lowerId, split.separatorKey, split.upperId);
			}
			storeNode(Integer.valueOf(0), root);
			fireTokenChanged(value);
		}
	}

	/// <summary>
	/// Only a change reported by the root leads to re-storing node 0 and notifying listeners.
	/// </summary>
	protected internal override void removeToken(object id, IComparable value)
	{
		bool changed = root.remove(id, value);
		if (changed)
		{
			storeNode(Integer.valueOf(0), root);
			fireTokenChanged(value);
		}
	}

	/// <summary>
	/// Smallest token from a forward iteration, or null when the index is empty.
	/// </summary>
	protected internal override object getMinToken()
	{
		Iterator iterator = root.iterator(true, true, null, new MinTokenFilter());
		return iterator.hasNext() ? iterator.next() : null;
	}

	/// <summary>
	/// Backward iteration, so the first value is the largest token; null when empty.
	/// </summary>
	protected internal override object getMaxToken()
	{
		Iterator iterator = root.iterator(false, true, null, new MaxTokenFilter());
		return iterator.hasNext() ? iterator.next() : null;
	}

	protected internal override Iterator createIterator(bool forward, bool values, IComparable startsWith, Predicate filter)
	{
		return root.iterator(forward, values, startsWith, filter);
	}

	/// <summary>
	/// Each entry is removed before it runs, so a failing task is not retried. An IOException is
	/// logged and the loop goes on; other exceptions stop the flush.
	/// </summary>
	internal static void flushPendingFiles()
	{
		Iterator iterator = PENDING_FILES.entrySet().iterator();
		while (iterator.hasNext())
		{
			PendingFileTask task = (PendingFileTask)((Map.Entry)iterator.next()).getValue();
			iterator.remove();
			try
			{
				if (task != null)
				{
					task.execute();
				}
			}
			catch (IOException ex)
			{
				LogManager.getConfigLogger().error(ex);
			}
		}
	}

	internal abstract class PendingFileTask
	{
		internal abstract void execute();
	}

	/// <summary>
	/// Keeps a reference to the node, so the file holds the node's state at execution time rather
	/// than at queue time.
	/// </summary>
	internal class WriteNodeTask : PendingFileTask
	{
		private readonly BinaryTagIndex index;

		private readonly string path;

		private readonly AbstractBasicLayer node;

		internal WriteNodeTask(BinaryTagIndex index, string path, AbstractBasicLayer node)
		{
			this.index = index;
			this.path = path;
			this.node = node;
		}

		internal override void execute()
		{
			// Recreates the tag directory in case it was removed since the index was created.
			index.directory.mkdirs();
			FastBufferedOutputStream output = new FastBufferedOutputStream(new FileOutputStream(path), 16384);
			try
			{
				// An exact type match is used here, so any node whose type is not exactly LeafLayer is
				// marked as a branch.
				output.write(node.GetType() != typeof(LeafLayer) ? BRANCH : LEAF);
				node.write(BON, output);
			}
			finally
			{
				output.close();
			}
		}
	}

	/// <summary>
	/// Reads the counter when it runs, so the saved value includes every id assigned before the
	/// flush.
	/// </summary>
	internal class WriteMetadataTask : PendingFileTask
	{
		private readonly BinaryTagIndex index;

		private readonly string path;

		internal WriteMetadataTask(BinaryTagIndex index, string path)
		{
			this.index = index;
			this.path = path;
		}

		internal override void execute()
		{
			// JSON is built in memory first, so a serialisation failure leaves the existing file
			// untouched.
			FastByteArrayOutputStream buffer = new FastByteArrayOutputStream();
			Properties properties = new Properties();
			properties.setProperty("version", FORMAT_VERSION);
			properties.setProperty("datatype", index.getDataType().toString());
			properties.setProperty("iddatatype", index.engine.getIdType().getSimpleName());
			properties.setProperty(FILECOUNTER, Integer.toString(index.fileCounter.get()));
			new Json().toJson(properties, buffer);
			byte[] data = buffer.toByteArray();
			File file = new File(path);
			file.getParentFile().mkdirs();
			FileOutputStream output = new FileOutputStream(file);
			try
			{
				output.write(data);
			}
			finally
			{
				output.close();
			}
		}
	}

	internal class DeleteNodeTask : PendingFileTask
	{
		private readonly string path;

		internal DeleteNodeTask(string path)
		{
			this.path = path;
		}

		/// <summary>
		/// The boolean returned by delete is ignored, so a file that is already missing causes no
		/// error.
		/// </summary>
		internal override void execute()
		{
			new File(path).delete();
		}
	}

	/// <summary>
	/// Callback for PENDING_FILES: a task that times out in the queue is executed, with I/O errors
	/// logged.
	/// </summary>
	internal sealed class PendingFileTimeout : CacheTimeoutListener
	{
		public void onTimeout(string path, PendingFileTask task)
		{
			try
			{
				task.execute();
			}
			catch (IOException ex)
			{
				LogManager.getConfigLogger().error(ex);
			}
		}

		/// <summary>
		/// Untyped callback entry point; it casts the entry and forwards it to onTimeout.
		/// </summary>
		public void timeout(object key, object value)
		{
			onTimeout((string)key, (PendingFileTask)value);
		}
	}

	/// <summary>
	/// Ordering among shutdown finalizers comes from the interface defaults; only onShutdown adds
	/// behaviour.
	/// </summary>
	internal sealed class ShutdownFlush : ShutdownFinalizer
	{
		public void onShutdown()
		{
			flushPendingFiles();
		}

		public int compareTo(object obj)
		{
			return ShutdownFinalizer.__DefaultMethods.compareTo(this, obj);
		}

		public int order()
		{
			return ShutdownFinalizer.__DefaultMethods.order(this);
		}

		public int compareTo(ShutdownFinalizer other)
		{
			return ShutdownFinalizer.__DefaultMethods.compareTo(this, other);
		}

		int IComparable.CompareTo(object obj)
		{
			return compareTo(obj);
		}
	}

	/// <summary>
	/// Flushes on the maintenance shutdown callback; prepare, finish and ordering use the interface
	/// defaults.
	/// </summary>
	internal sealed class MaintenanceFlush : MaintenanceModeListener
	{
		public void shutdown()
		{
			flushPendingFiles();
		}

		public int compareTo(object obj)
		{
			return MaintenanceModeListener.__DefaultMethods.compareTo(this, obj);
		}

		public void prepare()
		{
			MaintenanceModeListener.__DefaultMethods.prepare(this);
		}

		public void finish()
		{
			MaintenanceModeListener.__DefaultMethods.finish(this);
		}

		public int order()
		{
			return MaintenanceModeListener.__DefaultMethods.order(this);
		}

		public int compareTo(MaintenanceModeListener other)
		{
			return MaintenanceModeListener.__DefaultMethods.compareTo(this, other);
		}

		int IComparable.CompareTo(object obj)
		{
			return compareTo(obj);
		}
	}

	/// <summary>
	/// Accepts every token, so getMinToken simply takes the first value of the iteration.
	/// </summary>
	private sealed class MinTokenFilter : Predicate
	{
		public bool test(object obj)
		{
			return true;
		}

		public Predicate @and(Predicate predicate)
		{
			return Predicate.__DefaultMethods.and(this, predicate);
		}

		public Predicate negate()
		{
			return Predicate.__DefaultMethods.negate(this);
		}

		public Predicate @or(Predicate predicate)
		{
			return Predicate.__DefaultMethods.or(this, predicate);
		}
	}

	private sealed class MaxTokenFilter : Predicate
	{
		public bool test(object obj)
		{
			return true;
		}

		public Predicate @and(Predicate predicate)
		{
			return Predicate.__DefaultMethods.and(this, predicate);
		}

		public Predicate negate()
		{
			return Predicate.__DefaultMethods.negate(this);
		}

		public Predicate @or(Predicate predicate)
		{
			return Predicate.__DefaultMethods.or(this, predicate);
		}
	}

	/// <summary>
	/// Binds the changed token so that ConcurrentHashMap.forEach can test it against each
	/// TokenCondition key and its listener list.
	/// </summary>
	private sealed class TokenChangedNotifier : BiConsumer
	{
		private readonly IComparable token;

		internal TokenChangedNotifier(IComparable token)
		{
			this.token = token;
		}

		public void accept(object key, object value)
		{
			notifyListeners(token, (TokenCondition)key, (List)value);
		}

		public BiConsumer andThen(BiConsumer biConsumer)
		{
			return BiConsumer.__DefaultMethods.andThen(this, biConsumer);
		}
	}
}
