/*
 * Keeps a most-recently-used list, newest first and capped at a size. The list is loaded from a
 * file on construction and written back to it by a shutdown hook. Subclasses can override
 * fromString and toString to store other entry types as text lines.
 */
namespace cytanor.lib.io
{
	public class MRU : global::java.lang.Object
	{
		private global::java.io.File file;
		
		private global::java.util.ArrayList entries;
		
		private int  size;
		
		public MRU(global::java.io.File mru, int count)
		{
			file = mru;
			// A count below 1 falls back to 10, which is how the one-argument constructor's -1
			// becomes 10.
			size = count >= 1 ? count : 10;
			entries = new global::java.util.ArrayList();
			init();
			global::java.lang.Runtime.getRuntime().addShutdownHook(new MRU.MyThread(this));
		}
		
		private void  init()
		{
			string[] arr = cytanor.lib.util.IOFunctions.loadList(file);
			// The file holds the newest entry first, so pushing from the last line back rebuilds
			// the same order.
			for (int i = arr.Length - 1; i >= 0; i--)
			{
				object o = fromString(arr[i]);
				if (o != null)
				{
					pushEntry(o);
				}
			}
		}
		
		protected internal virtual object  fromString(string line)
		{
			return line;
		}
		
		public virtual void  pushEntry(object newentry)
		{
			// An entry already present is neither added again nor moved to the front; a new entry
			// goes first, and the oldest is dropped once the size limit is passed.
			if (!entries.contains(newentry))
			{
				entries.add(0, newentry);
				if (entries.size() > size)
				{
					entries.remove(entries.size() - 1);
				}
			}
		}
		
		protected internal virtual string  toString(object entry)
		{
			return (string) entry;
		}
		
		public MRU(global::java.io.File mru) : this(mru, -1)
		{
		}
		
		public virtual int  getSize()
		{
			return entries.size();
		}
		
		public virtual object[] getMRUEntries()
		{
			object[] mruEntries = new object[entries.size()];
			entries.toArray(mruEntries);
			return mruEntries;
		}
		
		public virtual object  popEntry()
		{
			if (!entries.isEmpty())
			{
				return entries.remove(0);
			}
			return null;
		}
		
		public virtual void  saveMRU()
		{
			string[] arr = new string[entries.size()];
			for (int i = 0; i < arr.Length; i++)
			{
				arr[i] = toString(entries.get(i));
			}
			cytanor.lib.util.IOFunctions.saveList(file, arr);
		}
		
		internal class MyThread : global::java.lang.Thread
		{
			internal readonly MRU mru;
			
			internal MyThread(MRU mru)
			{
				this.mru = mru;
			}
			
			public override void  run()
			{
				mru.saveMRU();
			}
		}
	}
}
