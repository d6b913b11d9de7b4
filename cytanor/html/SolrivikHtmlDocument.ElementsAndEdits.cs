/*
 * Supplies the element types, the edit event and the undo record that the HTML document uses to
 * change its element tree and to undo and redo those changes. BoxElement is a branch and
 * ContentElement a leaf, and both can deep-copy themselves under a new parent through the
 * document's create methods. EventList gathers element edit buffers, works out the furthest offset
 * they touch and drops buffers that are empty or belong to removed elements.
 * ExtendedDocuementEvent records every undoable edit and groups element changes by paragraph. It
 * wraps undo and redo in an edit batch, then fires listener updates. HtmlAttributeUndoableEdit
 * snapshots an element's attributes so that an attribute change can be undone.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using javax.swing.@event;
using javax.swing.text;
using javax.swing.undo;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.html.utils;

namespace cytanor.html
{
	public partial class SolrivikHtmlDocument : javax.swing.text.html.HTMLDocument, cytanor.html.CssDocument, Document
	{
		public partial class EventList : ArrayList
		{
			/// <summary>
			/// Gives the largest end offset among the added and removed children of every
			/// ElementEditBuffer in the list, or 0 when there is none. For example, if one buffer
			/// added a child ending at 12 and removed one ending at 30, the result is 30.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				158, 210, 66, 99, 122, 108, 109, 110, 153, 107, byte.MaxValue, 3, 35, 227, 59, 236,
				72, 154, 107, byte.MaxValue, 3, 35, 227, 59, 236, 73, 102
			})]
			public virtual int getEndOffset()
			{
				int num = 0;
				java.util.Iterator enumerator = iterator();
				while (enumerator.hasNext())
				{
					object obj = enumerator.next();
					if (obj is ElementEditBuffer)
					{
						Element[] childrenAdded = ((ElementEditBuffer)obj).getChildrenAdded();
						Element[] childrenRemoved = ((ElementEditBuffer)obj).getChildrenRemoved();
						foreach (Element element in childrenAdded)
						{
							try
							{
								if (element.getEndOffset() > num)
								{
									num = element.getEndOffset();
								}
							}
							catch (System.Exception ex)
							{
								// A child whose offset lookup throws a NullPointerException is
								// skipped, so a half-built element does not stop the scan; any
								// other exception is rethrown.
								NullPointerException ex2 = ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None);
								if (ex2 == null)
								{
									throw;
								}
							}
						}
						// Removed children count too, because the range a change touched can reach
						// past where the added children now end.
						Element[] array = childrenRemoved;
						foreach (Element element2 in array)
						{
							try
							{
								if (element2.getEndOffset() > num)
								{
									num = element2.getEndOffset();
								}
							}
							catch (System.Exception ex)
							{
								NullPointerException ex2 = ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None);
								if (ex2 == null)
								{
									throw;
								}
							}
						}
					}
				}
				return num;
			}

			[LineNumberTable(683)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool add(object o)
			{
				return base.add(o);
			}

			[LineNumberTable(new byte[]
			{
				158, 203, 162, 99, 106, 105, 123, 139, 133, 99
			})]
			public virtual void clean()
			{
				// Drops every ElementEditBuffer whose element has no children left, and keeps all
				// other entries.
				for (int i = 0; i < this.size(); )
				{
					object obj = this.get(i);
					if (obj is ElementEditBuffer && ((ElementEditBuffer)obj).getElement().getElementCount() == 0)
					{
						// The index is not advanced after a removal, because the next entry shifts
						// into slot i.
						this.remove(i);
					}
					else
					{
						i++;
					}
				}
			}

			[Signature("(Ljava/util/List<Ljavax/swing/text/Element;>;)V")]
			[LineNumberTable(new byte[]
			{
				158, 240, 162, 103, 119, 105, 148, 131, 125, 107,
				133, 138, 143, 99
			})]
			private void cleanUp(List toRemove)
			{
				// Maps each buffer's element to its buffer. If two buffers share an element, only
				// the later one in list order stays in the map and can be removed below.
				HashMap hashMap = new HashMap();
				java.util.Iterator enumerator = this.iterator();
				while (enumerator.hasNext())
				{
					object obj = enumerator.next();
					if (obj is ElementEditBuffer)
					{
						hashMap.put(((ElementEditBuffer)obj).getElement(), obj);
					}
				}
				java.util.Iterator enumerator2 = toRemove.iterator();
				while (enumerator2.hasNext())
				{
					Element element = (Element)enumerator2.next();
					// Taking the entry out of the map means each buffer is removed at most once,
					// so repeated elements in toRemove or in the subtree do nothing more.
					object obj2 = hashMap.remove(element);
					if (obj2 != null)
					{
						this.remove(obj2);
						// Buffers of all descendants of a removed element are also discarded,
						// walking down with ElementUtils.getAllChildren.
						this.cleanUpRecurseion(ElementUtils.getAllChildren(element), hashMap);
					}
				}
			}

			[LineNumberTable(new byte[]
			{
				158, 234, 162, 112, 106, 101, 106, 238, 60, 231,
				71
			})]
			[Signature("([Ljavax/swing/text/Element;Ljava/util/HashMap<Ljavax/swing/text/Element;Ljava/lang/Object;>;)V")]
			private void cleanUpRecurseion(Element[] toRemove, HashMap eventHash)
			{
				Element[] array = toRemove;
				int num = array.Length;
				int i = 0;
				while (i < num)
				{
					Element element = array[i];
					// Recursion stops at a child with no buffer in the map, so descendants below
					// such a child keep their buffers.
					object obj = eventHash.remove(element);
					if (obj != null)
					{
						this.remove(obj);
						this.cleanUpRecurseion(ElementUtils.getAllChildren(element), eventHash);
					}
					i++;
				}
			}

			[LineNumberTable(new byte[]
			{
				158, 230, 98, 104
			})]
			public virtual void setChild(EventList child)
			{
				this.child = child;
			}

			[HideFromJava]
			protected EventList(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		[Implements(new string[] { "cytanor.html.SolrivikHtmlDocument$ElementClonable" })]
		[Serializable]
		public class BoxElement : AbstractDocument.BranchElement, SolrivikHtmlDocument.ElementClonable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SolrivikHtmlDocument document;

			// The owning document, used when cloning to create the new branch.
			[LineNumberTable(new byte[]
			{
				155, 146, 130, 104, 108
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public BoxElement(SolrivikHtmlDocument document, Element parent, AttributeSet a) : base(document, parent, a)
			{
				// Kept so that clone can create the copy through this document's
				// createBranchElement.
				this.document = document;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				155, 132, 66, 104, 140, 127, 9, 99, 255, 22,
				60, 234, 71
			})]
			public override int getEndOffset()
			{
				// Scans children from last to first and returns the end offset of the first one
				// that does not throw a NullPointerException. For example, with three children
				// where the last is an empty branch that throws, the second child's end is used.
				// With no usable child, the base class answer is returned.
				int elementCount = this.getElementCount();
				for (int i = elementCount - 1; i >= 0; i--)
				{
					try
					{
						return this.getElement(i).getEndOffset();
					}
					catch (System.Exception ex)
					{
						NullPointerException ex2 = ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None);
						if (ex2 == null)
						{
							throw;
						}
						// The failing child is logged at debug level only, and the scan moves to
						// the previous child.
						Logger.debug(new StringBuilder().append("Element ").append(this.getElement(i).getName()).append(" has no leafs").toString());
					}
				}
				return base.getEndOffset();
			}

			[LineNumberTable(new byte[]
			{
				155, 144, 162, 109, 100, 138
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string getName()
			{
				// The NameAttribute value takes priority over the base class name.
				object attribute = this.getAttribute(StyleConstants.NameAttribute);
				if (attribute != null)
				{
					return attribute.ToString();
				}
				return base.getName();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				155, 137, 98, 104, 138, 105, 114, 223, 15, 3,
				99, 232, 57, 234, 74
			})]
			public override int getStartOffset()
			{
				// Returns the start of the first child that is a leaf or has children of its own,
				// so empty branches at the front do not decide the start. A Java exception from a
				// child is logged, that child is skipped, and the base class start is used when no
				// child qualifies.
				int elementCount = this.getElementCount();
				for (int i = 0; i < elementCount; i++)
				{
					try
					{
						Element element = this.getElement(i);
						if (element.getElementCount() > 0 || element.isLeaf())
						{
							return this.getElement(i).getStartOffset();
						}
					}
					catch (System.Exception ex)
					{
						java.lang.Exception ex2 = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
						if (ex2 == null)
						{
							throw;
						}
						Logger.error(ex2);
					}
				}
				return base.getStartOffset();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				155, 141, 162, 121, 111, 104, 50, 167, 106
			})]
			public virtual Element clone(Element parent)
			{
				// Makes a deep copy: a new branch with a copy of this element's attributes is
				// created under the given parent, each child is cloned with the new branch as its
				// parent, and the clones are put in with one replace. Every child must implement
				// ElementClonable, or the cast fails.
				SolrivikHtmlDocument.BoxElement boxElement = this.document.createBranchElement(parent, this.getAttributes().copyAttributes());
				Element[] children = ElementUtils.getChildren(this, 0, this.getElementCount());
				for (int i = 0; i < children.Length; i++)
				{
					children[i] = ((SolrivikHtmlDocument.ElementClonable)children[i]).clone(boxElement);
				}
				boxElement.replace(0, 0, children);
				return boxElement;
			}

			[LineNumberTable(new byte[]
			{
				155, 128, 66, 103, 127, 3, 100, 159, 12, 105,
				191, 18, 104, 136, 114, 127, 160, 109, 99, 159,
				81, 99
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string toString()
			{
				string text = "";
				// The NAME attribute is looked up only when this element's own set defines it;
				// when present it is shown in quotes after the element name.
				object obj = (!this.getAttributes().isDefined(cytanor.html.css.HTML.Attribute.NAME)) ? null : this.getAttribute(cytanor.html.css.HTML.Attribute.NAME);
				if (obj != null)
				{
					text = new StringBuilder().append(" '").append(obj.ToString()).append("'").toString();
				}
				// An element with no children has no offsets to show, so it reports itself as
				// empty.
				if (this.getElementCount() == 0)
				{
					return new StringBuilder().append("BoxElement(").append(this.getName()).append(text).append(", empty)\n").ToString();
				}
				try
				{
					int startOffset = this.getStartOffset();
					int endOffset = this.getEndOffset();
					try
					{
						// Reads the covered text, for example getText(5, 7) for offsets 5 to 12.
						// Text longer than 100 characters is cut to its first 100, followed by
						// "...".
						string text2 = this.document.getText(startOffset, endOffset - startOffset);
						return new StringBuilder().append("BoxElement(").append(this.getName()).append(text).append(" ")
							.append(startOffset)
							.append(":")
							.append(endOffset)
							.append("):")
							.append((text2.Length <= 100) ? text2 : new StringBuilder().append(text2.Substring(0, 100)).append("...").toString())
							.append("\n")
							.ToString();
					}
					catch (BadLocationException)
					{
						// When the offsets fall outside the document text, only the offsets are
						// shown.
						return new StringBuilder().append("BoxElement(").append(this.getName()).append(text).append(" ")
							.append(startOffset)
							.append(":")
							.append(endOffset)
							.append(")\n")
							.ToString();
					}
				}
				catch (System.Exception ex)
				{
					NullPointerException ex2 = ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None);
					if (ex2 == null)
					{
						throw;
					}
					// A NullPointerException while working out the offsets gives a short form with
					// only the child count, marked unfinished.
					return new StringBuilder().append("BoxElement(").append(this.getName()).append(text).append(", ")
						.append(this.getElementCount())
						.append(" children, unfinished )\n")
						.ToString();
				}
			}

			[HideFromJava]
			protected BoxElement(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		[Serializable]
		[InnerClass(null, Modifiers.Private)]
		internal class HtmlAttributeUndoableEdit : cytanor.html.@event.AttributeUndoableEdit
		{
			/// <summary>
			/// Attributes that redo puts on the element.
			/// </summary>
			private AttributeSet newAttributes;

			/// <summary>
			/// Snapshot of the element's attributes taken by the constructor, restored by undo.
			/// </summary>
			private AttributeSet copy;

			/// <summary>
			/// When true, redo clears all attributes before adding newAttributes. When false,
			/// newAttributes are merged into the existing ones.
			/// </summary>
			private bool isReplacing;

			private Element element;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SolrivikHtmlDocument document;

			[LineNumberTable(new byte[]
			{
				158, 142, 65, 68, 104, 106, 104, 104, 168, 114
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public HtmlAttributeUndoableEdit(SolrivikHtmlDocument document, Element element, AttributeSet newAttributes, bool isReplacing) : base(element)
			{
				this.document = document;
				this.element = element;
				this.newAttributes = newAttributes;
				this.isReplacing = isReplacing;
				// The snapshot is taken here, so the edit must be built before the element's
				// attributes change, or undo would restore the changed state.
				this.copy = element.getAttributes().copyAttributes();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 138, 66, 114, 105, 136, 109, 116
			})]
			[Throws(new string[] { "javax.swing.undo.CannotRedoException" })]
			public override void redo()
			{
				// The element's attribute set must be mutable, or this cast fails.
				MutableAttributeSet mutableAttributeSet = (MutableAttributeSet)this.element.getAttributes();
				if (this.isReplacing)
				{
					mutableAttributeSet.removeAttributes(mutableAttributeSet);
				}
				mutableAttributeSet.addAttributes(this.newAttributes);
				// After the attribute set changes, fillAttributes is called on the element; undo
				// does the same after restoring.
				this.document.fillAttributes(this.element);
			}

			[LineNumberTable(new byte[]
			{
				158, 135, 130, 114, 104, 109, 116
			})]
			[Throws(new string[] { "javax.swing.undo.CannotUndoException" })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void undo()
			{
				MutableAttributeSet mutableAttributeSet = (MutableAttributeSet)this.element.getAttributes();
				// Clears the set fully before restoring the snapshot, so attributes added by the
				// change do not survive the undo.
				mutableAttributeSet.removeAttributes(mutableAttributeSet);
				mutableAttributeSet.addAttributes(this.copy);
				this.document.fillAttributes(this.element);
			}

			[HideFromJava]
			protected HtmlAttributeUndoableEdit(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		[Serializable]
		public class ExtendedDocuementEvent : DefaultDocumentEvent
		{
			/// <summary>
			/// Element changes grouped by the paragraph that ElementUtils.getParagraphFor returns
			/// for each changed element; null until the first element change is added.
			/// </summary>
			[Signature("Ljava/util/HashMap<Ljavax/swing/text/Element;Ljava/util/ArrayList<Ljavax/swing/event/DocumentEvent$ElementChange;>;>;")]
			private HashMap editByParagraph;

			/// <summary>
			/// Every edit added through addEdit, in the order added; null until the first edit.
			/// </summary>
			[Signature("Ljava/util/ArrayList<Ljavax/swing/undo/UndoableEdit;>;")]
			private ArrayList changes;

			/// <summary>
			/// The current direction of this event. Undo and redo toggle it between INSERT and
			/// REMOVE so that listeners are told which way the text last moved.
			/// </summary>
			private DocumentEvent.EventType type;

			/// <summary>
			/// A negative value means the structure change length is the event's own length.
			/// </summary>
			private int contentChangeLen;

			/// <summary>
			/// A negative value means the structure change starts at the event's own offset.
			/// </summary>
			private int contentChangeStart;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SolrivikHtmlDocument document;

			[LineNumberTable(new byte[]
			{
				158, 162, 130, 140, 103, 108, 122, 148, 141, 110,
				108, 111, 110, 108, 143, 108, byte.MaxValue, 0, 74, 108,
				39, 108, 229, 55, 98, 105, 139, 105, 171, 108,
				36, 99, 99
			})]
			[Throws(new string[] { "javax.swing.undo.CannotUndoException" })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void undo()
			{
				// The endEditBatch in finally runs even after the explicit one above, so a batch
				// opened here is always closed, including when base.undo throws and the failure is
				// logged and reported to the caller.
				this.document.beginEditBatch();
				try
				{
					base.undo();
					this.document.endEditBatch();
					this.document.editCount = this.document.editCount - 2;
					// Buffer cleanup happens only when this event holds element changes grouped
					// under the default root element.
					if (this.hasEditsFor(this.document.getDefaultRootElement()))
					{
						this.document.removeUnusedBuffers();
					}
					// An undone insert is reported as a remove and an undone remove as an insert.
					// Any other type becomes CHANGE.
					if (this.type == DocumentEvent.EventType.INSERT)
					{
						this.type = DocumentEvent.EventType.REMOVE;
						this.document.fireRemoveUpdate(this);
					}
					else if (this.type == DocumentEvent.EventType.REMOVE)
					{
						this.type = DocumentEvent.EventType.INSERT;
						this.document.fireInsertUpdate(this);
					}
					else
					{
						this.type = DocumentEvent.EventType.CHANGE;
						this.document.fireChangedUpdate(this);
					}
				}
				catch (System.Exception ex)
				{
					java.lang.Exception ex2 = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (ex2 == null)
					{
						throw;
					}
					if (Logger.doesLog(0))
					{
						Logger.critical("Unable to perform Undo");
					}
					if (Logger.doesLog(1))
					{
						Logger.error(ex2);
					}
					// The original failure is only logged; callers receive a plain
					// CannotUndoException.
					throw new CannotUndoException();
				}
				finally
				{
					this.document.endEditBatch();
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 180, 130, 106, 136
			})]
			public virtual int getStructureChangeStart()
			{
				// For example, an event made with offs 10 and changeStart -1 reports 10, while
				// changeStart 4 reports 4.
				if (this.contentChangeStart >= 0)
				{
					return this.contentChangeStart;
				}
				return base.getOffset();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 183, 98, 106, 136
			})]
			public virtual int getStructureChangeLen()
			{
				// For example, an event made with len 3 and changeLen -1 reports 3, while
				// changeLen 8 reports 8.
				if (this.contentChangeLen >= 0)
				{
					return this.contentChangeLen;
				}
				return base.getLength();
			}

			[Signature("()Ljava/util/ArrayList<Ljavax/swing/undo/UndoableEdit;>;")]
			[LineNumberTable(912)]
			public virtual ArrayList getAllChanges()
			{
				return this.changes;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(921)]
			public virtual bool hasEditsFor(Element paragraph)
			{
				return this.editByParagraph != null && this.editByParagraph.containsKey(paragraph);
			}

			[LineNumberTable(930)]
			[Signature("(Ljavax/swing/text/Element;)Ljava/util/ArrayList<Ljavax/swing/event/DocumentEvent$ElementChange;>;")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual ArrayList getEditsFor(Element paragraph)
			{
				// Null when no element change has been added at all, or when the given paragraph
				// has none.
				return (this.editByParagraph == null) ? null : ((ArrayList)this.editByParagraph.get(paragraph));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 177, 130, 105, 140, 110, 108, 105, 172, 104,
				109, 115, 100, 103, 143, 142
			})]
			public override bool addEdit(UndoableEdit anEdit)
			{
				// Every edit is kept in changes; element changes are also filed under their
				// paragraph before the edit is passed to the base class.
				if (this.changes == null)
				{
					this.changes = new ArrayList();
				}
				this.changes.add(anEdit);
				if (anEdit is DocumentEvent.ElementChange)
				{
					if (this.editByParagraph == null)
					{
						this.editByParagraph = new HashMap();
					}
					DocumentEvent.ElementChange elementChange = (DocumentEvent.ElementChange)anEdit;
					// Changes inside the same paragraph share one list, so getEditsFor returns
					// them together, in the order they were added.
					Element paragraphFor = ElementUtils.getParagraphFor(elementChange.getElement());
					ArrayList arrayList = (ArrayList)this.editByParagraph.get(paragraphFor);
					if (arrayList == null)
					{
						arrayList = new ArrayList();
						this.editByParagraph.put(paragraphFor, arrayList);
					}
					arrayList.add((DocumentEvent.ElementChange)anEdit);
				}
				return base.addEdit(anEdit);
			}

			[LineNumberTable(938)]
			public override DocumentEvent.EventType getType()
			{
				return this.type;
			}

			[LineNumberTable(new byte[]
			{
				158, 153, 130, 108, 103, 108, 148, 141, 110, 108,
				111, 110, 108, 143, 108, 143
			})]
			[Throws(new string[] { "javax.swing.undo.CannotUndoException" })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void redo()
			{
				// Unlike undo, redo has no try or finally, so if base.redo throws, the batch
				// opened here is not closed by this method.
				this.document.beginEditBatch();
				base.redo();
				this.document.endEditBatch();
				if (this.hasEditsFor(this.document.getDefaultRootElement()))
				{
					this.document.removeUnusedBufferEvents();
				}
				// The type is toggled again, so after an undo and a redo an INSERT event is
				// reported as INSERT once more.
				if (this.type == DocumentEvent.EventType.INSERT)
				{
					this.type = DocumentEvent.EventType.REMOVE;
					this.document.fireRemoveUpdate(this);
				}
				else if (this.type == DocumentEvent.EventType.REMOVE)
				{
					this.type = DocumentEvent.EventType.INSERT;
					this.document.fireInsertUpdate(this);
				}
				else
				{
					this.type = DocumentEvent.EventType.CHANGE;
					this.document.fireChangedUpdate(this);
				}
			}

			/// <summary>An event whose structure change covers the same range as its text change.</summary>
			public ExtendedDocuementEvent(SolrivikHtmlDocument document, int offs, int len, DocumentEvent.EventType type, AbstractDocument doc) : this(document, offs, len, -1, -1, type, doc)
			{
			}

			/// <summary>An event whose structure change starts at offs and is changeLen long.</summary>
			public ExtendedDocuementEvent(SolrivikHtmlDocument document, int offs, int len, int changeLen, DocumentEvent.EventType type, AbstractDocument doc) : this(document, offs, len, -1, changeLen, type, doc)
			{
			}

			/// <summary>
			/// An event of the text change [offs, offs+len) whose element changes cover changeLen
			/// characters from changeStart (a negative value: the text change's own).
			/// </summary>
			public ExtendedDocuementEvent(SolrivikHtmlDocument document, int offs, int len, int changeStart, int changeLen, DocumentEvent.EventType type, AbstractDocument doc) : base(doc, offs, len, type)
			{
				this.document = document;
				this.type = type;
				contentChangeStart = changeStart;
				contentChangeLen = changeLen;
			}

			[HideFromJava]
			protected ExtendedDocuementEvent(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		[Implements(new string[] { "cytanor.html.SolrivikHtmlDocument$ElementClonable" })]
		[Serializable]
		public partial class ContentElement : AbstractDocument.LeafElement, SolrivikHtmlDocument.ElementClonable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SolrivikHtmlDocument document;

			[LineNumberTable(new byte[]
			{
				155, 120, 162, 104, 112
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ContentElement(SolrivikHtmlDocument document, Element parent, AttributeSet a, int offs0, int offs1) : base(document, parent, a, offs0, offs1)
			{
				this.document = document;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				155, 117, 66, 109, 100, 138
			})]
			public override string getName()
			{
				object attribute = this.getAttribute(StyleConstants.NameAttribute);
				if (attribute != null)
				{
					return attribute.ToString();
				}
				return base.getName();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(4208)]
			public virtual Element clone(Element parent)
			{
				// The leaf copy keeps this element's current start and end offsets and a copy of
				// its attributes, and is placed under the given parent.
				return this.document.createLeafElement(parent, this.getAttributes().copyAttributes(), this.getStartOffset(), this.getEndOffset());
			}
		}
	}
}
