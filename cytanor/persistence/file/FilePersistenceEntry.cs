/*
 * Stores persistence entries as files under a base directory, mapping each entry path to a file by
 * dropping the path's first character. An entry can hold a value and children at once. When a
 * value file must gain children, it is moved into a new directory of the same name as a "!data"
 * file, and reads go through that file whenever the entry is a directory. Writes first create
 * missing parent directories, and deletions then remove parents that have become empty. Search
 * matches a regex against absolute file paths while walking the tree lazily, and cuts the base
 * directory's path off each match to rebuild the entry.
 */
using cytanor.error;
using cytanor.lib.io;
using cytanor.lib.util;
using cytanor.persistence.spi;
using java.io;
using java.lang;
using java.nio.charset;
using java.util;
using java.util.function;
using java.util.regex;

namespace cytanor.persistence.file
{
	internal class FilePersistenceEntry : PersistenceEntry
	{
		private readonly File baseDir;

		private readonly File file;

		/// <summary>
		/// Path as returned by checkName. Its first character is skipped when mapping to the file,
		/// so the path keeps a leading character that the file name does not.
		/// </summary>
		private readonly string path;

		/// <summary>
		/// Name of the file that holds an entry's value once the entry's own file has become a
		/// directory.
		/// </summary>
		private const string DATA = "!data";

		internal FilePersistenceEntry(File baseDir, string name)
		{
			Objects.requireNonNull(baseDir);
			this.baseDir = baseDir;
			path = PersistenceHelper.checkName(name);
			file = new File(baseDir, path.Substring(1));
		}

		public virtual FilePersistenceEntry parentEntry()
		{
			string parentPath = PersistenceHelper.getParentPath(path);
			if ((object)parentPath == null)
			{
				return null;
			}
			return new FilePersistenceEntry(baseDir, parentPath);
		}

		public virtual FilePersistenceEntry resolveEntry(string name)
		{
			string resolved = PersistenceHelper.resolve(path, name);
			return new FilePersistenceEntry(baseDir, resolved);
		}

		/// <summary>
		/// Reads use "!data" inside a directory, otherwise the file itself. A missing file is
		/// returned unchanged, so the read fails and the getters return null.
		/// </summary>
		private File dataFile()
		{
			File result;
			if (file.isDirectory())
			{
				result = new File(file, DATA);
			}
			else
			{
				result = file;
			}
			return result;
		}

		/// <summary>
		/// Climbs from the parent to the first existing directory. A regular file met on the way is
		/// an ancestor that holds a value, so it is converted into a directory. For example,
		/// writing a/b/c while a is a file leaves a/!data holding the old value, and a/b is then
		/// created.
		/// </summary>
		private void prepareParentDirs()
		{
			File parent = file.getParentFile();
			File current = parent;
			while (!current.isDirectory())
			{
				if (current.isFile())
				{
					// The value needs a temporary sibling name because the directory cannot be
					// made while the file still occupies the name.
					File toFile = new File(current.getParentFile(), "!data_");
					current.renameTo(toFile);
					current.mkdir();
					toFile.renameTo(new File(current, DATA));
					break;
				}
				current = current.getParentFile();
			}
			// Only needed when the walk passed the immediate parent, that is, when some level was
			// missing or was a file.
			if (current != parent)
			{
				parent.mkdirs();
			}
		}

		/// <summary>
		/// File.delete on a directory succeeds only when the directory is empty, so the climb stops
		/// at the first parent that still has content or at the root, where parentEntry is null.
		/// </summary>
		private void deleteEmptyParents()
		{
			FilePersistenceEntry entry = this;
			while (true)
			{
				FilePersistenceEntry parent = entry.parentEntry();
				if (parent == null)
				{
					break;
				}
				if (!parent.file.delete())
				{
					break;
				}
				entry = parent;
			}
		}

		public override string getPath()
		{
			return path;
		}

		public override void setBytes(byte[] value)
		{
			prepareParentDirs();
			try
			{
				FileOutputStream fileOutputStream = new FileOutputStream(file);
				try
				{
					fileOutputStream.write(value);
				}
				finally
				{
					fileOutputStream.close();
				}
			}
			catch (IOException ex)
			{
				if (file.isDirectory())
				{
					File toFile = new File(file, DATA);
					try
					{
						FileOutputStream dataOutputStream = new FileOutputStream(toFile);
						try
						{
							dataOutputStream.write(value);
						}
						finally
						{
							dataOutputStream.close();
						}
					}
					catch (IOException)
					{
						ErrorCode.throwAny(ex);
					}
					return;
				}
				ErrorCode.throwAny(ex);
			}
		}

		public override bool exists()
		{
			return file.exists();
		}

		/// <summary>
		/// listFiles is null when the entry is not a directory, which yields an empty list. Names
		/// that resolve or the constructor reject are skipped silently.
		/// </summary>
		public override List getChildren()
		{
			ArrayList arrayList = new ArrayList();
			File[] array = file.listFiles();
			if (array != null)
			{
				string parentPath = getPath();
				File[] array2 = array;
				int num = array2.Length;
				for (int i = 0; i < num; i++)
				{
					File subFile = array2[i];
					try
					{
						string resolved = PersistenceHelper.resolve(parentPath, subFile.getName());
						arrayList.add(new FilePersistenceEntry(baseDir, resolved));
					}
					catch (Exception)
					{
					}
				}
			}
			return arrayList;
		}

		public override Iterable search(string pattern)
		{
			// The pattern is appended to the absolute file path, so the regex matches whole
			// absolute paths. Cutting off the base path's length turns "/base/a/b" back into
			// "/a/b".
			string text = PersistenceHelper.searchPatternToRegex(new File(file.getAbsoluteFile(), pattern).toString());
			Pattern p = Pattern.compile(text);
			int i = baseDir.getAbsolutePath().Length;
			return new SearchResult(this, p, i);
		}

		/// <summary>
		/// Returns null on any IOException, including when the entry is missing.
		/// </summary>
		public override string getString()
		{
			try
			{
				return IOFunctions.readString(dataFile(), StandardCharsets.UTF_8);
			}
			catch (IOException)
			{
			}
			return null;
		}

		public override byte[] getBytes()
		{
			try
			{
				return IOFunctions.readBytes(dataFile());
			}
			catch (IOException)
			{
			}
			return null;
		}

		public override InputStream getInputStream()
		{
			try
			{
				return new FastBufferedInputStream(new FileInputStream(dataFile()));
			}
			catch (IOException)
			{
			}
			return null;
		}

		public override void setString(string value)
		{
			setBytes(java.lang.String.instancehelper_getBytes(value, StandardCharsets.UTF_8));
		}

		/// <summary>
		/// Unlike setBytes, this has no fallback to "!data" when the entry is a directory.
		/// </summary>
		public override void setInputStream(InputStream value)
		{
			prepareParentDirs();
			try
			{
				FileOutputStream fileOutputStream = new FileOutputStream(file);
				try
				{
					IOFunctions.copyData(value, fileOutputStream);
				}
				finally
				{
					fileOutputStream.close();
				}
			}
			catch (IOException ex)
			{
				ErrorCode.throwAny(ex);
			}
		}

		/// <summary>
		/// The caller owns the returned stream and must close it.
		/// </summary>
		public override OutputStream getOutputStream()
		{
			prepareParentDirs();
			try
			{
				return new FileOutputStream(file);
			}
			catch (IOException ex)
			{
				ErrorCode.throwAny(ex);
			}
			return null;
		}

		/// <summary>
		/// For a directory this is the length of "!data", which is 0 when that file is absent.
		/// </summary>
		public override long size()
		{
			if (file.isDirectory())
			{
				return new File(file, DATA).length();
			}
			return file.length();
		}

		public override void deleteTree()
		{
			// When deleteDir reports failure but the file is gone anyway, nothing is thrown and
			// the parents are left in place.
			if (IOFunctions.deleteDir(file))
			{
				deleteEmptyParents();
			}
			else if (file.exists())
			{
				ErrorCode.throwAny(new IOException("Persistence entry was not deleted: " + getPath()));
			}
		}

		/// <summary>
		/// The value is removed first. Deleting the directory then succeeds only if no children
		/// remain, so the children survive.
		/// </summary>
		public override void deleteValue()
		{
			if (file.isDirectory())
			{
				File data = new File(file, DATA);
				data.delete();
			}
			if (file.delete())
			{
				deleteEmptyParents();
			}
		}

		public override long lastModified()
		{
			return file.lastModified();
		}

		public override PersistenceEntry getParent()
		{
			return parentEntry();
		}

		public override PersistenceEntry resolve(string str)
		{
			return resolveEntry(str);
		}

		/// <summary>
		/// Walks depth-first, using a stack of queues with one queue per directory listing. A
		/// one-entry lookahead in nextEntryValue lets repeated hasNext calls leave the walk
		/// unchanged.
		/// </summary>
		internal class SearchIterator : Iterator
		{
			private FilePersistenceEntry nextEntryValue;

			private ArrayDeque pending;

			internal Pattern pattern;

			internal int prefixLength;

			internal FilePersistenceEntry owner;

			public virtual PersistenceEntry nextEntry()
			{
				if (!hasNext())
				{
					throw new NoSuchElementException();
				}
				FilePersistenceEntry entry = nextEntryValue;
				nextEntryValue = null;
				return entry;
			}

			public virtual bool hasNext()
			{
				if (nextEntryValue == null)
				{
					while (true)
					{
						ArrayDeque arrayDeque = (ArrayDeque)pending.peekLast();
						if (arrayDeque == null)
						{
							return false;
						}
						// Takes from the end of the top queue, and pops the queue once it is
						// exhausted.
						File current = (File)arrayDeque.pollLast();
						if (current == null)
						{
							pending.removeLast();
							continue;
						}
						File[] array = current.listFiles();
						if (array != null)
						{
							// A directory's listing is pushed before the directory itself is
							// matched, so its contents are visited before its remaining siblings.
							pending.add(new ArrayDeque(Arrays.asList(array)));
						}
						string text = current.getAbsolutePath();
						if (!pattern.matcher(CharSequence.Cast(text)).matches())
						{
							continue;
						}
						// Matched paths that the constructor rejects are skipped, and the search
						// continues.
						string name = text.Substring(prefixLength);
						try
						{
							nextEntryValue = new FilePersistenceEntry(owner.baseDir, name);
							break;
						}
						catch (Exception)
						{
						}
					}
				}
				return nextEntryValue != null;
			}

			/// <summary>
			/// Only the descendants are seeded, so the searched entry itself is never returned.
			/// </summary>
			internal SearchIterator(FilePersistenceEntry entry, Pattern p, int i)
			{
				owner = entry;
				pattern = p;
				prefixLength = i;
				pending = new ArrayDeque();
				File[] array = owner.file.listFiles();
				if (array != null)
				{
					pending.add(new ArrayDeque(Arrays.asList(array)));
				}
			}

			public virtual object next()
			{
				return nextEntry();
			}

			public virtual void remove()
			{
				Iterator.__DefaultMethods.remove(this);
			}

			public virtual void forEachRemaining(Consumer p)
			{
				Iterator.__DefaultMethods.forEachRemaining(this, p);
			}
		}

		private sealed class SearchResult : Iterable
		{
			private readonly FilePersistenceEntry entry;

			private readonly Pattern pattern;

			private readonly int prefixLength;

			internal SearchResult(FilePersistenceEntry value, Pattern pattern, int numOfPrefixChars)
			{
				entry = value;
				this.pattern = pattern;
				prefixLength = numOfPrefixChars;
			}

			/// <summary>
			/// Every call starts a fresh walk of the current file tree.
			/// </summary>
			public Iterator iterator()
			{
				return new SearchIterator(entry, pattern, prefixLength);
			}

			global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
			{
				return new global::ikvm.lang.IterableEnumerator(this);
			}

			public void forEach(Consumer p)
			{
				Iterable.__DefaultMethods.forEach(this, p);
			}

			public Spliterator spliterator()
			{
				return Iterable.__DefaultMethods.spliterator(this);
			}
		}
	}
}
