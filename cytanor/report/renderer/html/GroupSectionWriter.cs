/*
 * Writes the nested div elements of report groups into the HTML stream and tracks which ones are
 * still open. WriteDelayedGroupHeaders turns each pending section into a LayoutNode, writes its
 * opening div and anchor, and pushes the node on the open stack. CloseOpenNodes pops nodes, writes
 * their closing tags and puts their sections back at the front of the pending list, so the next
 * header pass reopens them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using cytanor.report.renderer.html.tree;
using cytanor.shared.utils;
using java.lang;
using java.util;

namespace cytanor.report.renderer.html
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class GroupSectionWriter : global::java.lang.Object
	{
		/// <summary>
		/// Nodes whose div has been written but not yet closed; the top of the stack is the
		/// innermost one.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/Stack<Lcom/solrivik/report/renderer/html/tree/LayoutNode;>;")]
		private Stack openNodes;

		/// <summary>
		/// Sections whose opening div still has to be written by the next header pass.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/report/renderer/html/tree/PageSection;>;")]
		private List pendingSections;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 98, 169, 140 })]
		public GroupSectionWriter()
		{
			openNodes = new Stack();
			pendingSections = new ArrayList();
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 162, 99, 109, 100, 149 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		internal virtual PageSection PopPendingSection()
		{
			PageSection result = null;
			int num = pendingSections.size();
			if (num != 0)
			{
				// Takes the last entry, so this returns the most recently appended section, or
				// null when the list is empty.
				result = (PageSection)pendingSections.remove(num - 1);
			}

			return result;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(54)]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		internal virtual LayoutNode PopOpenNode()
		{
			return openNodes.isEmpty() ? null : ((LayoutNode)openNodes.pop());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(64)]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		internal virtual LayoutNode PeekOpenNode()
		{
			return openNodes.isEmpty() ? null : ((LayoutNode)openNodes.peek());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 118, 161, 67, 100, 144, 142 })]
		internal virtual void AddPendingSection(PageSection section, bool atStart)
		{
			int num = (atStart ? 1 : 0);
			if (num != 0)
			{
				pendingSections.add(0, section);
			}
			else
			{
				pendingSections.add(section);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 124, 161, 67, 177, 107, 108, 104, 131, 108, 136, 108, 104, 105,
			134
		})]
		internal virtual void CloseOpenNodes(MemoryStream ms, StyleSheetWriter styleWriter, bool closeAll)
		{
			int num = (closeAll ? 1 : 0);
			if (openNodes.size() == 0)
			{
				return;
			}

			while (true)
			{
				LayoutNode node;
				if ((node = PopOpenNode()) == null)
				{
					break;
				}

				// Without closeAll, only inline nodes are closed: the first non-inline node is
				// pushed back and stays open along with everything below it. Nodes are inline when
				// their header was written with primary set.
				if (num == 0 && !node.IsInline())
				{
					PushOpenNode(node);
					break;
				}

				// The style writer is optional; when it is given, each node that needs a closing
				// tag has its group style added before its div is closed.
				if (styleWriter != null && node.NeedsClosingTag())
				{
					styleWriter.AddGroupStyle(node);
				}

				ms.writeASCII(" </div>");
				PageSection section = node.GetOwner();
				// Each closed section goes to the front of the list. Closing the stack A, B, C (C
				// on top) therefore leaves the pending list as A, B, C, and the next header pass
				// reopens them in the same nesting.
				AddPendingSection(section, true);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 114, 65, 67, 104, 127, 5, 107, 127, 18,
			103, 108, 109, 108, 108, 103, 105, 127, 34, 100,
			102, 110
		})]
		internal virtual void WriteDelayedGroupHeaders(MemoryStream ms, bool primary)
		{
			int num = (primary ? 1 : 0);
			// The first new node links back to the innermost node still open, or to null when
			// nothing is open.
			LayoutNode previous = PeekOpenNode();
			Iterator iterator = pendingSections.iterator();
			while (iterator.hasNext())
			{
				PageSection section = (PageSection)iterator.next();
				// CreateSection builds a new unique name on every call, so a reopened section gets
				// a different class from the one it had when first opened.
				LayoutNode node = section.CreateSection(num != 0, previous);
				ms.writeASCII(new StringBuilder().append("<div class=\"").append(node.GetCssClass())
					.append("\" style=\"position:relative\">")
					.toString());
				HtmlDocumentWriter.WriteNewLine(ms);
				ms.writeASCII("<a name='");
				// The anchor uses the section's base name, which is the same for every opening;
				// the class uses the unique name.
				ms.writeUTF8(section.GetBaseName());
				ms.writeASCII("'>");
				ms.writeASCII("</a>");
				HtmlDocumentWriter.WriteNewLine(ms);
				PushOpenNode(node);
				HtmlDocumentWriter.Log("writeDelayedGroupHeaders",
					new StringBuilder().append("open ")
						.append(node.GetCssClass())
						.append(
							"; rewrite: ")
						.append(node.IsInline())
						.toString());
				previous = node;
			}

			// Every pending section has been opened by this point, so the list starts empty for
			// the next pass.
			pendingSections.clear();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 130, 110 })]
		internal virtual void PushOpenNode(LayoutNode node)
		{
			openNodes.push(node);
		}
	}
}
