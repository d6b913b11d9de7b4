/*
 * Writes one entry of a PDF document outline (bookmark tree) as an indirect dictionary, holding a
 * nesting level, a target page and a vertical position. Items are joined into a tree through
 * SetParent and AddChild before writing, because siblings and counts are worked out only when
 * WriteBody runs. WriteBody links to the nearest same-level siblings, found among the root's nodes
 * for level 1 and otherwise among the parent item's children. It then writes a negative Count when
 * there are children, followed by the title, Parent, Prev/Next, destination and First/Last
 * entries.
 */
using cytanor.font;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model
{
	public class OutlineItem : PdfDictionary
	{
		private byte level;
		private int top;
		private string title;
		private PdfObject parent;
		private java.util.ArrayList children;
		private PdfObject previous;
		private PdfObject next;
		private int count;
		private PageObject page;

		/// <summary>
		/// Title, parent, sibling and destination entries are written only for items with a parent,
		/// while First/Last depend only on having children.
		/// </summary>
		private void WriteEntries(MemoryStream ms)
		{
			if (parent != null)
			{
				ms.write(PdfSyntax.TitleKeyData);
				byte[] titleBytes;
				try
				{
					// The title becomes a Unicode PDF text string: UTF-16BE bytes preceded by the
					// FE FF byte order mark written in the next lines.
					titleBytes = global::java.lang.String.instancehelper_getBytes(title, "UTF-16BE");
					MemoryStream withBom = new MemoryStream();
					withBom.write(254);
					withBom.write(255);
					for (int i = 0; i < titleBytes.Length; i++)
					{
						withBom.write(titleBytes[i]);
					}
					titleBytes = withBom.toByteArray();
				}
				catch (java.io.UnsupportedEncodingException)
				{
					// Fallback when the encoding is unavailable: FontMapper's bytes for the title,
					// with no byte order mark.
					titleBytes = FontMapper.getBytes(title);
				}
				cytanor.report.renderer.pdf.writers.PdfPrimitiveWriter.WriteEncryptedString(titleBytes, ms, GetObjectNumber(), GetContext());
				ms.write(PdfSyntax.ParentKeyData);
				ms.write(parent.GetReference());
				if (previous != null)
				{
					ms.write(PdfSyntax.PrevKeyData);
					ms.write(previous.GetReference());
				}
				if (next != null)
				{
					ms.write(PdfSyntax.NextKeyData);
					ms.write(next.GetReference());
				}
				// The destination targets the page with /XYZ, a left of 0 and a top taken from
				// top, so top 700 gives "/XYZ 0 700".
				ms.write(PdfSyntax.DestStartData);
				page.Serialize(ms);
				ms.write(FontMapper.getBytes(" /XYZ 0 "));
				ms.writeIntAsString(top);
				ms.write(PdfSyntax.DestEndData);
			}
			if (children != null && children.size() > 0)
			{
				OutlineItem first = (OutlineItem)children.@get(0);
				OutlineItem last = (OutlineItem)children.@get(children.size() - 1);
				// A first or last child without a reference is logged, and its key is left out
				// rather than writing a broken reference.
				if (first == null || first.GetReference() == null)
				{
					BaseUtils.info("PDF Export first elem = " + first + " obj ID=null");
				}
				else
				{
					ms.write(PdfSyntax.FirstKeyData);
					ms.write(first.GetReference());
				}
				if (last == null || last.GetReference() == null)
				{
					BaseUtils.info("PDF Export last elem = " + last + " obj ID=null");
				}
				else
				{
					ms.write(PdfSyntax.LastKeyData);
					ms.write(last.GetReference());
				}
			}
		}

		public virtual byte GetLevel()
		{
			return level;
		}

		private void LinkSiblings(java.util.ArrayList siblings)
		{
			// Scans outward from this item's position for the nearest item of the same level,
			// skipping deeper items in between. With levels [1,2,1], index 0 gets index 2 as next
			// and no previous. When no match is found, previous or next keeps its earlier value.
			int index = siblings.indexOf(this);
			for (int i = index - 1; i >= 0; i--)
			{
				if (((OutlineItem)siblings.@get(i)).GetLevel() == level)
				{
					previous = (PdfObject)siblings.@get(i);
					break;
				}
			}
			for (int i = index + 1; i < siblings.size(); i++)
			{
				if (((OutlineItem)siblings.@get(i)).GetLevel() == level)
				{
					next = (PdfObject)siblings.@get(i);
					break;
				}
			}
		}

		internal OutlineItem(PdfContext context, int level, PageObject page, int top, string title) : base(context, PdfObject.ObjectKind.IndirectFoot)
		{
			this.level = (byte)level;
			this.title = title;
			this.page = page;
			this.top = top;
		}

		public virtual void SetParent(PdfObject parent)
		{
			this.parent = parent;
		}

		public virtual PdfObject GetParent()
		{
			return parent;
		}

		public virtual void AddChild(OutlineItem child)
		{
			if (children == null)
			{
				children = new java.util.ArrayList();
			}
			children.@add(child);
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			// A level below 1 or a missing parent leaves the dictionary body empty.
			if (level < 1 || parent == null)
			{
				return;
			}
			if (level == 1)
			{
				// Level 1 items sit directly under the outline root, so the parent is cast to
				// OutlineRoot.
				java.util.ArrayList nodes = ((OutlineRoot)parent).GetNodes();
				if (nodes == null || nodes.isEmpty())
				{
					return;
				}
				LinkSiblings(nodes);
			}
			else
			{
				java.util.ArrayList siblings = ((OutlineItem)parent).children;
				if (siblings == null || siblings.isEmpty())
				{
					return;
				}
				LinkSiblings(siblings);
			}
			if (children != null)
			{
				// Count keeps its old value when there are no children.
				count = children.size();
			}
			if (count > 0)
			{
				ms.write(PdfSyntax.CountKeyData);
				// In PDF a negative Count marks the item as closed, so three children write
				// "/Count -3".
				ms.writeIntAsString(-count);
			}
			WriteEntries(ms);
		}

		public override void CollectReferences(java.util.Set references)
		{
			base.CollectReferences(references);
			// Children are included so that the objects referenced by First/Last are collected
			// too.
			PdfObject.AddReferences(references, children);
		}
	}
}
