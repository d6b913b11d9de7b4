/*
 * Keeps a most-recently-used list of files, converting entries to and from strings for the base
 * MRU class; only File entries are accepted.
 */
using global::java.io;
using global::java.lang;

namespace cytanor.lib.io
{
	public class FileMRU : MRU
	{
		public FileMRU(File mru) : base(mru)
		{
		}

		public FileMRU(File mru, int count) : base(mru, count)
		{
		}

		public virtual File[] getFiles()
		{
			object[] mruEntries = this.getMRUEntries();
			File[] array = new File[mruEntries.Length];
			global::java.lang.System.arraycopy(mruEntries, 0, array, 0, array.Length);
			return array;
		}

		public virtual void pushEntry(File newentry)
		{
			base.pushEntry(newentry);
		}

		public override void pushEntry(object newentry)
		{
			// Rejecting other types keeps every entry a File, which getFiles and popFile rely on
			// when they cast.
			if (!(newentry is File))
			{
				throw new IllegalArgumentException();
			}
			base.pushEntry(newentry);
		}

		public virtual File popFile()
		{
			return (File)this.popEntry();
		}

		protected internal override object fromString(string line)
		{
			File file = new File(line);
			// Missing paths and directories come back as null.
			if (!file.isFile())
			{
				return null;
			}
			return file;
		}

		protected internal override string toString(object entry)
		{
			File file = (File)entry;
			string result;
			try
			{
				// Falls back to the plain path when the canonical form cannot be resolved.
				result = file.getCanonicalPath();
			}
			catch (global::java.io.IOException)
			{
				return file.getPath();
			}
			return result;
		}
	}
}
