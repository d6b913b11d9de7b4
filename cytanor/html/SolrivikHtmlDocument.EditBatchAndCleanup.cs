using cytanor.html.utils;
using javax.swing.@event;
using javax.swing.text;
using HTML = cytanor.html.css.HTML;

namespace cytanor.html
{
	/// <summary>
	/// The editing internals the other pieces share: parsing HTML into a place of the tree,
	/// removing text and elements within an edit, edit batches and the model check.
	/// </summary>
	public partial class SolrivikHtmlDocument
	{
		/// <summary>Counts the begin and end of edit batches; an undo or redo takes its own pair off again.</summary>
		internal int editCount;

		private int editBatchDepth;

		/// <summary>Opens a batch of edits (an undo or redo replays one).</summary>
		internal virtual void beginEditBatch()
		{
			editBatchDepth++;
			editCount++;
		}

		/// <summary>Closes a batch of edits; closing more often than opened does nothing more than count.</summary>
		internal virtual void endEditBatch()
		{
			if (editBatchDepth > 0)
			{
				editBatchDepth--;
			}
			editCount++;
		}

		/// <summary>
		/// Parses HTML into the tree at pos, under parent (null: the paragraph at pos), next to
		/// reference: before it when <paramref name="before"/>, else after it; a reference that is
		/// the parent itself puts the new content at its end. Unless <paramref name="keepApart"/>,
		/// the inserted range is spliced with its neighbours. The changes are recorded in events
		/// (a new list when null) and returned as one insert event, not yet fired.
		/// </summary>
		private AbstractDocument.DefaultDocumentEvent parseLight(java.io.Reader @in, int pos, Element parent, Element reference, bool before, bool keepApart, EventList events, object sourceID)
		{
			if (events == null)
			{
				events = new EventList();
			}
			if (parent == null)
			{
				parent = getParagraphElement(pos);
				if (parent == null)
				{
					parent = getDefaultRootElement();
				}
			}
			int index = -1;
			if (reference != null)
			{
				if (reference == parent)
				{
					index = parent.getElementCount();
				}
				else if (reference.getParentElement() == parent)
				{
					index = ElementUtils.getChildIndex(parent, reference) + (before ? 0 : 1);
				}
			}
			int oldLength = getContent().length();
			new SolrivikHtmlParser().parse(@in, this, (AbstractDocument.BranchElement)parent, pos, events, false, sourceID, index);
			int inserted = getContent().length() - oldLength;
			if (!keepApart && inserted > 0)
			{
				splice(parent, pos, events, false);
				splice(parent, pos + inserted, events, false);
			}
			ExtendedDocuementEvent evt = new ExtendedDocuementEvent(this, pos, inserted, DocumentEvent.EventType.INSERT, this);
			events.fillEvent(evt);
			evt.end();
			return evt;
		}

		/// <summary>Removes len characters at offs: the elements inside the range, then the text (all of it: a new body).</summary>
		private void removeImpl(int offs, int len, EventList list)
		{
			if (len <= 0)
			{
				return;
			}
			// Emptying the whole model starts a new body, with the persistent styles and the
			// default font of the document's properties.
			if (offs == 0 && len >= getModelLength())
			{
				clearBody(list);
				return;
			}
			removeRange(getDefaultRootElement(), offs, offs + len, list);
			list.addEvent(getContent().remove(offs, len));
			checkAndCleanModelRecurse(getDefaultRootElement(), list);
		}

		/// <summary>
		/// Takes an element out of the tree (its text stays for the caller to remove). A parent
		/// left empty goes with it, up to the body.
		/// </summary>
		private void removeCompleteImpl(Element toRemove, EventList list)
		{
			Element parent = toRemove.getParentElement();
			if (parent == null)
			{
				return;
			}
			if (parent.getElementCount() == 1 && parent.getParentElement() != null && parent.getAttributes().getAttribute(StyleConstants.NameAttribute) != HTML.Tag.BODY)
			{
				removeCompleteImpl(parent, list);
				return;
			}
			int index = ElementUtils.getChildIndex(parent, toRemove);
			if (index < 0)
			{
				return;
			}
			Element[] removed = new Element[] { toRemove };
			((AbstractDocument.BranchElement)parent).replace(index, 1, new Element[0]);
			if (list != null)
			{
				list.getEventFor(parent, index, removed, new Element[0]);
			}
		}

		/// <summary>
		/// Joins the last line of pasted text with the text that follows it: the line break leaf at
		/// pos is removed when more content follows. True when a character was removed.
		/// </summary>
		private bool appendEditLine(EventList list, int pos)
		{
			Element leaf = ElementUtils.getLeafAt(getDefaultRootElement(), pos);
			if (leaf == null || !java.lang.Boolean.TRUE.equals(leaf.getAttributes().getAttribute("CR")) || leaf.getEndOffset() - leaf.getStartOffset() != 1)
			{
				return false;
			}
			if (pos + 1 >= getModelLength())
			{
				return false;
			}
			removeCompleteImpl(leaf, list);
			list.addEvent(getContent().remove(pos, 1));
			return true;
		}

		/// <summary>Inserts text as a new content leaf in front of elem, in elem's parent.</summary>
		private void insertStringBeforeStart(Element elem, string str, AttributeSet a)
		{
			int offs = elem.getStartOffset();
			int len = str.Length;
			EventList list = new EventList();
			bool locked = false;
			try
			{
				if (getCurrentWriter() != java.lang.Thread.currentThread())
				{
					writeLock();
					locked = true;
				}
				AbstractDocument.Content content = getContent();
				// The text goes in after the first character together with a copy of it, and the
				// original character is then removed, so positions at offs stay in place.
				string next = content.getString(offs, 1);
				list.addEvent(content.insertString(offs + 1, str + next));
				list.addEvent(content.remove(offs, 1));
				Element leaf = elem.isLeaf() ? elem : ElementUtils.getLeafAt(elem, offs);
				Element parent = elem.getParentElement();
				// Taken before the crop, which puts a new leaf in elem's place when elem is the leaf.
				int index = ElementUtils.getChildIndex(parent, elem);
				cropElement(leaf, offs + len, leaf.getEndOffset(), list);
				SimpleAttributeSet attrs = new SimpleAttributeSet();
				if (a != null)
				{
					attrs.addAttributes(ElementUtils.removeNonessentialAttributes(a, parent));
				}
				attrs.removeAttribute("CR");
				attrs.addAttribute(StyleConstants.NameAttribute, HTML.Tag.CONTENT);
				ContentElement added = createLeafElement(parent, attrs, offs, offs + len);
				Element[] adds = new Element[] { added };
				((AbstractDocument.BranchElement)parent).replace(index, 0, adds);
				list.getEventFor(parent, index, new Element[0], adds);
				styleResolver.fillAttributesNonLocked(added, null);
			}
			catch (BadLocationException ex)
			{
				if (Logger.doesLog(1))
				{
					Logger.error(ex);
				}
			}
			finally
			{
				if (locked)
				{
					writeUnlock();
				}
			}
			fireUpdateEvent(offs, len, DocumentEvent.EventType.INSERT, list);
		}

		/// <summary>Takes the scratch bodies some edits leave under the root (every root child after the first body), recording the change.</summary>
		private void removeUnusedBuffers()
		{
			removeExtraBodies(new EventList());
		}

		/// <summary>As <see cref="removeUnusedBuffers"/>, without recording events (a redo replays them already).</summary>
		private void removeUnusedBufferEvents()
		{
			removeExtraBodies(null);
		}

		private void removeExtraBodies(EventList list)
		{
			Element root = getDefaultRootElement();
			bool bodySeen = false;
			for (int i = 0; i < root.getElementCount(); i++)
			{
				Element child = root.getElement(i);
				if (child.getAttributes().getAttribute(StyleConstants.NameAttribute) != HTML.Tag.BODY)
				{
					continue;
				}
				if (!bodySeen)
				{
					bodySeen = true;
					continue;
				}
				Element[] removed = new Element[] { child };
				((AbstractDocument.BranchElement)root).replace(i, 1, new Element[0]);
				if (list != null)
				{
					list.getEventFor(root, i, removed, new Element[0]);
				}
				i--;
			}
		}

		/// <summary>
		/// Drops what the structure must not hold: branches without children and empty leaves
		/// (the document's last leaf excepted).
		/// </summary>
		private void checkAndCleanModelRecurse(Element elem, EventList list)
		{
			if (elem.isLeaf())
			{
				return;
			}
			for (int i = elem.getElementCount() - 1; i >= 0; i--)
			{
				Element child = elem.getElement(i);
				bool empty = child.isLeaf() ? child.getStartOffset() >= child.getEndOffset() && child.getEndOffset() < getModelLength() : child.getElementCount() == 0;
				if (!child.isLeaf() && !empty)
				{
					checkAndCleanModelRecurse(child, list);
					empty = child.getElementCount() == 0;
				}
				if (empty && elem.getElementCount() > 1)
				{
					Element[] removed = new Element[] { child };
					((AbstractDocument.BranchElement)elem).replace(i, 1, new Element[0]);
					if (list != null)
					{
						list.getEventFor(elem, i, removed, new Element[0]);
					}
				}
			}
		}
	}
}
