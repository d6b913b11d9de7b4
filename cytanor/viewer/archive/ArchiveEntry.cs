using java.io;

namespace cytanor.viewer.archive
{
	/// <summary>
	/// One section of a .jra archive, stored as the zip entry of its name: "info" (versions),
	/// "pages", "grouptree" and "fonts". CreateForEntryName makes the empty section for an entry name when the
	/// archive is read, so it can Read its data.
	/// </summary>
	public abstract class ArchiveEntry : java.lang.Object
	{
		private readonly string name;

		protected ArchiveEntry(string name)
		{
			this.name = name;
		}

		public virtual string getName()
		{
			return name;
		}

		public abstract void Write(DataOutputStream dos);

		public abstract void Read(DataInputStream dis);

		/// <summary>The empty section stored under the entry name, or null for a name no section has.</summary>
		public static ArchiveEntry CreateForEntryName(string name)
		{
			switch (name)
			{
			case "info":
				return new InfoEntry();
			case "pages":
				return new PageStore();
			case "grouptree":
				return new GroupTreeSection();
			case "fonts":
				return new FontSection();
			default:
				return null;
			}
		}
	}
}
