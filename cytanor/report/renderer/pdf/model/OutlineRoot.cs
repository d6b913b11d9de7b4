/*
 * Keeps the document outline as a flat list of OutlineItem nodes in arrival order, while the tree
 * lives in each item's parent link and child list. AddNode hangs each new item under the nearest
 * earlier node of lower level, found by climbing from the last appended node, so entries must
 * arrive in reading order. WriteBody writes the total node count, the first node as First and the
 * last top-level node as Last.
 */
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model
{
	public class OutlineRoot : PdfDictionary
	{
		public virtual void AddNode(int level, string title, PageObject page, int position)
		{
			// Level 0 is ignored silently and negative levels only produce a debug message;
			// neither adds a node.
			if (level == 0)
			{
				return;
			}
			if (level < 0)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new global::java.lang.StringBuilder().append("PDF export: node ").append(level).toString());
				}
				return;
			}
			if (page == null)
			{
				return;
			}
			OutlineItem item = new OutlineItem(this.GetContext(), level, page, position, title);
			if (level == 1)
			{
				item.SetParent(this);
			}
			else
			{
				// An item of level 2 or deeper that arrives before any node has nothing to climb
				// from and is dropped.
				if (this.isEmpty())
				{
					return;
				}
				OutlineItem parent = (OutlineItem)this.nodes.get(this.GetNodeCount() - 1);
				// Example: the last node is level 3, under a level-2 node, under a level-1 node; a
				// new level-2 item climbs past both and lands under the level-1 node.
				while (parent != null && level <= (int)(sbyte)parent.GetLevel())
				{
					parent = (object)parent.GetParent() as OutlineItem;
				}
				item.SetParent(parent);
				if (parent != null)
				{
					parent.AddChild(item);
				}
			}
			this.AppendNode(item);
		}

		public virtual global::java.util.ArrayList GetNodes()
		{
			return this.nodes;
		}

		public virtual int GetNodeCount()
		{
			return this.nodes.size();
		}

		protected internal virtual void AppendNode(OutlineItem item)
		{
			if (item == null)
			{
				return;
			}
			this.nodes.add(item);
		}

		internal virtual byte[] GetBytesForLevel(int i)
		{
			// Requires a non-empty list; it climbs from the last node until the level is at most
			// i, so i = 1 yields the last top-level item.
			OutlineItem item = (OutlineItem)this.nodes.get(this.GetNodeCount() - 1);
			int num = (sbyte)item.GetLevel();
			while (num > i)
			{
				item = (OutlineItem)(object)item.GetParent();
				num = (sbyte)item.GetLevel();
			}
			return item.GetReference();
		}

		public virtual bool isEmpty()
		{
			return (this.GetNodeCount() == 0) ? true : false;
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			if (this.isEmpty())
			{
				return;
			}
			ms.write(PdfSyntax.OutlinesCountKeyData);
			ms.writeIntAsString(this.GetNodeCount());
			ms.write(PdfSyntax.FirstKeyData);
			ms.write(((OutlineItem)this.nodes.get(0)).GetReference());
			ms.write(PdfSyntax.LastKeyData);
			byte[] array = this.GetBytesForLevel(1);
			ms.write(array);
		}

		public override void CollectReferences(global::java.util.Set s)
		{
			base.CollectReferences(s);
			PdfObject.AddReferences(s, this.nodes);
		}

		private readonly byte reserved;

		private readonly global::java.util.ArrayList nodes;

		public OutlineRoot(PdfContext context, DocumentCatalog catalog) : base(context, PdfObject.ObjectKind.IndirectFoot)
		{
			this.nodes = new global::java.util.ArrayList();
			catalog.SetPageLabels(this);
		}
	}
}
