/*
 * Holds the group tree as one opaque byte array in an archive entry named "grouptree". The array
 * comes from RenderData in the one-argument constructor or is filled by Read. Write emits the
 * bytes with no length prefix, so Read recovers them by copying everything the copier yields from
 * the stream.
 */
namespace cytanor.viewer.archive
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public sealed class GroupTreeSection : global::cytanor.viewer.archive.ArchiveEntry
	{
		/// <summary>
		/// Unset after the parameterless constructor until Read assigns it.
		/// </summary>
		private byte[] groupTree;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 66, 110 })]
		public GroupTreeSection() : base("grouptree")
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 130, 110, 109 })]
		public GroupTreeSection(global::cytanor.viewer.RenderData rd) : base("grouptree")
		{
			groupTree = rd.getGroupTree();
		}

		[global::IKVM.Attributes.LineNumberTable(51)]
		public byte[] getGroupTree()
		{
			return groupTree;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 66, 111 })]
		public override void Write(global::java.io.DataOutputStream dos)
		{
			// Writes the raw bytes only; the entry's size is not recorded.
			dos.write(groupTree);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 125, 98, 103, 105, 103, 109 })]
		public override void Read(global::java.io.DataInputStream dis)
		{
			global::java.io.ByteArrayOutputStream byteArrayOutputStream = new global::java.io.ByteArrayOutputStream();
			global::cytanor.viewer.archive.StreamCopier copier = new global::cytanor.viewer.archive.StreamCopier(dis, byteArrayOutputStream);
			// With no stored length, the tree is whatever CopyAll delivers from dis.
			copier.CopyAll();
			groupTree = byteArrayOutputStream.toByteArray();
		}
	}
}
