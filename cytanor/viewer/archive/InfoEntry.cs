/*
 * Stores the archive's version strings as the "info" section, behind a short fixed byte marker.
 * Write puts out the marker's length, the marker bytes, and then the two strings in modified
 * UTF-8. Read checks the length and the marker before reading the strings back in the same order.
 */
using java.io;
using System;

namespace cytanor.viewer.archive
{
	public sealed class InfoEntry : ArchiveEntry
	{
		public InfoEntry()
			: base("info")
		{
		}

		public InfoEntry(String ccVersion, String archiveVersion)
			: base("info")
		{
			this.ccVersion = ccVersion;
			this.archiveVersion = archiveVersion;
		}

		public String GetCcVersion()
		{
			return this.ccVersion;
		}

		public String GetArchiveVersion()
		{
			return this.archiveVersion;
		}

		public override void Write(DataOutputStream dos)
		{
			dos.writeInt(magic.Length);
			dos.write(magic);
			dos.writeUTF(this.ccVersion);
			dos.writeUTF(this.archiveVersion);
			dos.flush();
		}

		public override void Read(DataInputStream dis)
		{
			int num = dis.readInt();
			// The stored length must match the marker's length before the marker bytes are read.
			// Otherwise an IOException is thrown.
			if (num != magic.Length)
			{
				String text = "Invalid magic ID";
				throw new IOException(text);
			}
			byte[] b = new byte[num];
			dis.readFully(b);
			// Only the first three marker bytes are compared, which is the full length of the
			// marker set up in the static constructor.
			if (b[0] != magic[0] || b[1] != magic[1] || b[2] != magic[2])
			{
				String text = "Invalid magic ID";
				throw new IOException(text);
			}

			this.ccVersion = dis.readUTF();
			this.archiveVersion = dis.readUTF();
		}

		static InfoEntry()
		{
			magic = System.Text.Encoding.ASCII.GetBytes("JRA");
		}

		private static readonly byte[] magic;

		private String ccVersion;

		private String archiveVersion;
	}
}
