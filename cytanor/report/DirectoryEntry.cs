using cytanor.shared.utils;

namespace cytanor.report
{
	/// <summary>
	/// One entry of the directory of an OLE compound document (the container of an XLS file), as
	/// OleDocumentBuilder writes it: the name, the type (1 storage, 2 stream, 5 root), the ids of
	/// the left and right sibling and of the first child (-1 for none), and for a stream its data.
	/// The builder notes where in the directory it wrote the start block and size fields, to fill
	/// them in once the data is placed.
	/// </summary>
	public class DirectoryEntry : java.lang.Object
	{
		/// <summary>The name, as characters; at most 31 are written.</summary>
		internal readonly char[] name;

		/// <summary>The name's length in characters, with the terminator.</summary>
		internal int nameLength;

		/// <summary>The entry type: 1 storage, 2 stream, 5 root storage.</summary>
		internal int type;

		/// <summary>The id of the left sibling, -1 for none.</summary>
		internal int leftSibling;

		/// <summary>The id of the right sibling, -1 for none.</summary>
		internal int rightSibling;

		/// <summary>The id of the first child, -1 for none.</summary>
		internal int firstChild;

		/// <summary>The size of the stream data in bytes.</summary>
		internal int size;

		/// <summary>Where in the directory the start block field of this entry lies.</summary>
		internal int startBlockOffset;

		/// <summary>Where in the directory the size field of this entry lies.</summary>
		internal int sizeOffset;

		/// <summary>The stream's data; the builder drops it once written.</summary>
		internal MemoryStream data;

		/// <summary>The entry's own id in the directory.</summary>
		internal readonly int id;

		/// <summary>An entry named name with the stream data (null for a storage), its id and its type.</summary>
		public DirectoryEntry(string name, MemoryStream data, int id, int type)
		{
			this.name = name.ToCharArray();
			this.nameLength = name.Length + 1;
			this.data = data;
			this.size = (data == null) ? 0 : data.size();
			this.id = id;
			this.type = type;
			this.leftSibling = -1;
			this.rightSibling = -1;
			this.firstChild = -1;
		}

		/// <summary>The id of the first child entry (a storage's content), -1 for none.</summary>
		public virtual int ChildId
		{
			get
			{
				return firstChild;
			}
			set
			{
				firstChild = value;
			}
		}
	}
}
