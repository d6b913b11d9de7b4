/*
 * Records changes to an HTML document's element tree, grouped by parent element, and turns them
 * into a document event. ImpliedElement can rebuild itself as a real branch element that holds its
 * current children, and it replaces children with range clamping. ElementEditBuffer collects the
 * children added to and removed from one parent; an add and a remove of the same element cancel
 * each other. EventList stores these buffers alongside other undoable edits, folds each new change
 * into a matching buffer or starts a new one, can mirror events into a chained child list, and
 * finally copies everything into a DefaultDocumentEvent. StaticTimeout gives the same timeout for
 * every URL.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.html.utils;

using cytanor.html;
using javax.swing.@event;
using java.util;
using java.util.function;
using javax.swing.text.html;
using javax.swing.text;
using javax.swing.undo;
using java.net;
using java.util.concurrent.locks;
using java.util.concurrent;
using java.io;
using javax.swing;
using System.Collections.Generic;

namespace cytanor.html
{
	public partial class SolrivikHtmlDocument : HTMLDocument, CssDocument, Document
	{
		public partial class ImpliedElement : AbstractDocument.BranchElement, ElementClonable, AttributeSet
		{
			/// <summary>
			/// Builds a branch element under the given parent, named after the configuration's
			/// default block, while holding the owner document's write lock. The new element
			/// receives this element's current children as the same objects, not copies, and its
			/// attributes are then filled in by the owner document. The write lock is released in
			/// the finally block even if creating or filling the element throws.
			/// </summary>
			[LineNumberTableAttribute(new byte[] {
				159, 52, 98, 108, 103, 124, 111, 127, 10, 
				109, 135, 108, 36, 3})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public virtual Element clone(Element parent)
			{
				try
				{
					this.ownerDocument.writeLock();
					SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet();
					simpleAttributeSet.addAttribute(StyleConstants.NameAttribute, this.ownerDocument.configuration.getDefaultBlock());
					SolrivikHtmlDocument.BoxElement boxElement = this.ownerDocument.createBranchElement(parent, simpleAttributeSet);
					// toArray makes a new array, but this element's own children list is not
					// changed here.
					boxElement.replace(0, 0, (Element[])this.children.toArray(new Element[this.children.size()]));
					this.ownerDocument.fillAttributes(boxElement);
					return boxElement;
				}
				finally
				{
					this.ownerDocument.writeUnlock();
				}
			}
			
			/// <summary>
			/// Works on the children list directly. If start is inside the list, up to len children
			/// are removed at start and newElements are inserted there in order. For example, with
			/// 3 children, start 2 and len 5, len is clamped to 1, so only the child at index 2 is
			/// removed. If start is at or past the end, len is ignored and newElements are
			/// appended. A null newElements array means removal only, and a len of zero or less
			/// removes nothing.
			/// </summary>
			[LineNumberTableAttribute(new byte[] {
				159, 48, 130, 114, 101, 113, 144, 103, 46, 
				199, 103, 103, 50, 233, 69, 100, 116, 47, 
				233, 69})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public override  void replace(int start, int len, Element[] newElements)
			{
				if (start < this.children.size())
				{
					if (len > 0)
					{
						if (start + len > this.children.size())
						{
							len = this.children.size() - start;
						}
						for (int index = 0; index < len; ++index)
						{
							// Removes at the same index each time, because every removal shifts
							// the later children left.
							this.children.remove(start);
						}
					}
					if (newElements != null)
					{
						for (int index = 0; index < newElements.Length; ++index)
						{
							this.children.add(start + index, newElements[index]);
						}
					}
				}
				else
				{
					if (newElements != null)
					{
						foreach (Element element in newElements)
						{
							this.children.add(element);
						}
					}
				}
			}
			
			AttributeSet javax.swing.text.AttributeSet.getResolveParent() => base.getResolveParent();
			
			bool javax.swing.text.AttributeSet.containsAttributes(AttributeSet attributes) => base.containsAttributes(attributes);
			
			[HideFromJava]
			protected ImpliedElement(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}
		
		
		/// <summary>
		/// Accumulates the net child changes for one parent element: removed and added hold the
		/// elements, and index is the lowest child index touched so far.
		/// </summary>
		[InnerClassAttribute(null, Modifiers.Protected | Modifiers.Static)]
		public class ElementEditBuffer : java.lang.Object
		{
			[SignatureAttribute("Ljava/util/ArrayList<Ljavax/swing/text/Element;>;")]
			internal ArrayList removed;
			[SignatureAttribute("Ljava/util/ArrayList<Ljavax/swing/text/Element;>;")]
			internal ArrayList added;
			
			internal Element parent;
			
			internal int index;
			
			/// <summary>
			/// One comparator shared by all buffers; it is created in the static constructor.
			/// </summary>
			private static SolrivikHtmlDocument.ElementEditBuffer.Sorter SORTER;
			[LineNumberTableAttribute(new byte[] {
				159, 22})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public virtual Element[] getChildrenRemoved()
			{
				return (Element[])this.removed.toArray(new Element[this.removed.size()]);
			}
			[LineNumberTableAttribute(new byte[] {
				159, 18})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public virtual Element[] getChildrenAdded()
			{
				return (Element[])this.added.toArray(new Element[this.added.size()]);
			}
			/// <summary>
			/// Copies the given arrays into new lists, so later changes to the caller's arrays do
			/// not affect the buffer. A null array gives an empty list, and duplicates in the
			/// arrays are kept.
			/// </summary>
			[LineNumberTableAttribute(new byte[] {
				159, 53, 130, 105, 108, 100, 113, 47, 
				199, 108, 101, 122, 47, 201, 104, 104})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public ElementEditBuffer(Element parent, int index, Element[] removes, Element[] adds)
			{
				this.removed = new ArrayList();
				if (removes != null)
				{
					foreach (Element removesElement in removes)
					{
						this.removed.add(removesElement);
					}
				}
				this.added = new ArrayList();
				if (adds != null)
				{
					foreach (Element element in adds)
					{
						this.added.add(element);
					}
				}
				this.index = index;
				this.parent = parent;
			}
			[LineNumberTableAttribute(new byte[] {
				159, 9})]
			public virtual  Element getElement()
			{
				return this.parent;
			}
			[LineNumberTableAttribute(new byte[] {
				159, 13})]
			public virtual  int getIndex()
			{
				return this.index;
			}
			[LineNumberTableAttribute(new byte[] {
				159, 17})]
			public virtual  void setIndex(int index)
			{
				this.index = index;
			}
			/// <summary>
			/// If e is still pending as an addition, it is dropped from added and true is returned,
			/// meaning the add and the remove cancel out. Otherwise e is recorded as removed, at
			/// most once, and false is returned.
			/// </summary>
			[LineNumberTableAttribute(new byte[] {
				159, 37, 162, 111, 111, 142, 131})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public virtual bool addRemove(Element e)
			{
				if (!this.added.remove(e))
				{
					if (!this.removed.contains(e))
					{
						this.removed.add(e);
					}
					return false;
				}
				return true;
			}
			/// <summary>
			/// The mirror of addRemove: re-adding an element that is pending as removed just drops
			/// it from removed. Otherwise it is recorded as added, at most once.
			/// </summary>
			[LineNumberTableAttribute(new byte[] {
				159, 33, 98, 111, 111, 174})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public virtual void addAdd(Element e)
			{
				if (!this.removed.remove(e))
				{
					if (!this.added.contains(e))
					{
						this.added.add(e);
					}
				}
			}
			/// <summary>
			/// Sorts both lists in place by offset, so the buffer's own order changes. It then
			/// wraps parent, index and the sorted arrays in an ElementEdit.
			/// </summary>
			[LineNumberTableAttribute(new byte[] {
				159, 28, 130, 113, 113})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public virtual AbstractDocument.ElementEdit getElementEdit()
			{
				Collections.sort((List)this.added, (Comparator)cytanor.html.SolrivikHtmlDocument.ElementEditBuffer.SORTER);
				Collections.sort((List)this.removed, (Comparator)cytanor.html.SolrivikHtmlDocument.ElementEditBuffer.SORTER);
				return new AbstractDocument.ElementEdit(this.parent, this.index, getChildrenRemoved(), getChildrenAdded());
			}
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public override string toString()
			{
				return "Add: " + this.added + "\n Remove: " + this.removed + " \n@" + this.parent + ":" + this.parent.GetHashCode();
			}
			/// <summary>
			/// The smallest start offset among all added and removed elements. When both lists are
			/// empty it stays int.MaxValue.
			/// </summary>
			[LineNumberTableAttribute(new byte[] {
				159, 25, 66, 103, 119, 127, 2, 106, 136, 
				131, 119, 127, 3, 107, 137, 131})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public virtual int getStartOffset()
			{
				int startOffset = int.MaxValue;
				if (this.added != null && this.added.size() > 0)
				{
					java.util.Iterator iterator = this.added.iterator();
					while (iterator.hasNext())
					{
						Element element = (Element)iterator.next();
						if (element.getStartOffset() < startOffset)
						{
							startOffset = element.getStartOffset();
						}
					}
				}
				if (this.removed != null && this.removed.size() > 0)
				{
					java.util.Iterator iterator = this.removed.iterator();
					while (iterator.hasNext())
					{
						Element element = (Element)iterator.next();
						if (element.getStartOffset() < startOffset)
						{
							startOffset = element.getStartOffset();
						}
					}
				}
				return startOffset;
			}
			/// <summary>
			/// The largest end offset among all added and removed elements. When both lists are
			/// empty it stays -1.
			/// </summary>
			[LineNumberTableAttribute(new byte[] {
				159, 20, 162, 99, 119, 127, 2, 106, 136, 
				131, 119, 127, 3, 107, 137, 131})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public virtual int getEndOffset()
			{
				int endOffset = -1;
				if (this.added != null && this.added.size() > 0)
				{
					java.util.Iterator iterator = this.added.iterator();
					while (iterator.hasNext())
					{
						Element element = (Element)iterator.next();
						if (element.getEndOffset() > endOffset)
						{
							endOffset = element.getEndOffset();
						}
					}
				}
				if (this.removed != null && this.removed.size() > 0)
				{
					java.util.Iterator iterator = this.removed.iterator();
					while (iterator.hasNext())
					{
						Element element = (Element)iterator.next();
						if (element.getEndOffset() > endOffset)
						{
							endOffset = element.getEndOffset();
						}
					}
				}
				return endOffset;
			}
			/// <summary>
			/// Orders elements by start offset, then by end offset. For example, a span of 5..10
			/// against 5..12 gives 0 for the starts, then 10 - 12 = -2, so 5..10 sorts first.
			/// </summary>
			[InnerClassAttribute(null, Modifiers.Private | Modifiers.Static)]
			[SignatureAttribute("Ljava/lang/Object;Ljava/util/Comparator<Ljavax/swing/text/Element;>;")]
			internal class Sorter : java.lang.Object, Comparator
			{
				[LineNumberTableAttribute(new byte[] {
					159, 57, 66, 111, 100, 131})]
				[MethodImplAttribute(MethodImplOptions.NoInlining)]
				public virtual int compare(Element o1, Element o2)
				{
					int result = o1.getStartOffset() - o2.getStartOffset();
					if (result != 0)
					{
						return result;
					}
					return o1.getEndOffset() - o2.getEndOffset();
				}
				[LineNumberTableAttribute(new byte[] {
					159, 55})]
				[MethodImplAttribute(MethodImplOptions.NoInlining)]
				public virtual int compare(object obj1, object obj2)
				{
					// Untyped entry point used by Collections.sort; every entry must be an Element
					// or the cast throws.
					return this.compare((Element)obj1, (Element)obj2);
				}
				[LineNumberTableAttribute(new byte[] {
					159, 50})]
				[MethodImplAttribute(MethodImplOptions.NoInlining)]
				internal Sorter()
				{
				}
				/// <summary>
				/// These members forward the interface's default methods to the shared Comparator
				/// implementations.
				/// </summary>
				[HideFromJava]
				public virtual Comparator thenComparing(Comparator other) => Comparator.__DefaultMethods.thenComparing(this, other);
				[HideFromJava]
				public virtual Comparator reversed() => Comparator.__DefaultMethods.reversed(this);
				[HideFromJava]
				public virtual Comparator thenComparing(Function keyExtractor, Comparator keyComparator) => Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
				[HideFromJava]
				public virtual Comparator thenComparing(Function keyExtractor) => Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
				[HideFromJava]
				public virtual Comparator thenComparingInt(ToIntFunction keyExtractor) => Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
				bool java.util.Comparator.equals(object obj) => Equals(obj);
				[HideFromJava]
				public virtual Comparator thenComparingLong(ToLongFunction keyExtractor) => Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
				[HideFromJava]
				public virtual Comparator thenComparingDouble(ToDoubleFunction keyExtractor) => Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}
			[LineNumberTableAttribute(new byte[] {
				159, 26})]
			static ElementEditBuffer()
			{
				cytanor.html.SolrivikHtmlDocument.ElementEditBuffer.SORTER = new cytanor.html.SolrivikHtmlDocument.ElementEditBuffer.Sorter();
			}
		}
		
		
		/// <summary>
		/// A TimeoutProvider that ignores the URL and always returns the value given to the
		/// constructor.
		/// </summary>
		[InnerClassAttribute(null, Modifiers.Private | Modifiers.Static)]
		internal class StaticTimeout : java.lang.Object, TimeoutProvider
		{
			
			private int timeout;
			[LineNumberTableAttribute(new byte[] {
				159, 115, 162, 105, 104})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public StaticTimeout(int timeout)
			{
				this.timeout = timeout;
			}
			[LineNumberTableAttribute(new byte[] {
				159, 117})]
			public virtual int getTimeout(URL connection)
			{
				return this.timeout;
			}
		}
		
		
		[SignatureAttribute("Ljava/util/ArrayList<Ljava/lang/Object;>;")]
		[Serializable]
		public partial class EventList : ArrayList
		{
			
			/// <summary>
			/// Optional chained list; events added here are passed on to it as well, and
			/// getEventFor delegates to it.
			/// </summary>
			private SolrivikHtmlDocument.EventList child;
			[LineNumberTableAttribute(new byte[] {
				159, 6})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public EventList()
			{
				this.child = null;
			}
			[LineNumberTableAttribute(new byte[] {
				159, 11, 130, 105, 104})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public EventList(SolrivikHtmlDocument.EventList child)
			{
				this.child = child;
			}
			/// <summary>
			/// The smallest start offset among the added and removed children of every
			/// ElementEditBuffer in the list; other entries are ignored. An element whose offset
			/// lookup throws a null-pointer exception is skipped. The result is int.MaxValue when
			/// nothing is found.
			/// </summary>
			[LineNumberTableAttribute(new byte[] {
				159, 19, 98, 103, 122, 108, 109, 110, 153, 
				107, 191, 3, 35, 227, 59, 236, 72, 154, 
				107, 191, 3, 35, 227, 59, 236, 73, 102})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public virtual int getStartOffset()
			{
				int startOffset = int.MaxValue;
				java.util.Iterator iterator = this.iterator();
				while (iterator.hasNext())
				{
					object current = iterator.next();
					if (current is SolrivikHtmlDocument.ElementEditBuffer)
					{
						SolrivikHtmlDocument.ElementEditBuffer buffer = (SolrivikHtmlDocument.ElementEditBuffer)current;
						Element[] childrenAdded = buffer.getChildrenAdded();
						Element[] childrenRemoved = buffer.getChildrenRemoved();
						foreach (Element element in childrenAdded)
						{
							try
							{
								if (element.getStartOffset() < startOffset)
								{
									startOffset = element.getStartOffset();
								}
							}
							catch (Exception ex) when (ex is NullReferenceException || ex is java.lang.NullPointerException)
							{
							}
						}
						foreach (Element element in childrenRemoved)
						{
							try
							{
								if (element.getStartOffset() < startOffset)
								{
									startOffset = element.getStartOffset();
								}
							}
							catch (Exception ex) when (ex is NullReferenceException || ex is java.lang.NullPointerException)
							{
							}
						}
					}
				}
				return startOffset;
			}
			/// <summary>
			/// Appends the event here and then recursively down the whole child chain, so each list
			/// in the chain holds it.
			/// </summary>
			[LineNumberTableAttribute(new byte[] {
				159, 226, 162, 105, 105, 143})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public virtual void addEvent(object otherEvent)
			{
				this.add(otherEvent);
				if (this.child != null)
				{
					this.child.addEvent(otherEvent);
				}
			}
			/// <summary>
			/// Copies the collected changes, in list order, into docEvent. A buffer becomes an
			/// ElementEdit only if it still has additions or removals, so buffers whose changes
			/// cancelled out add nothing. Every other entry must be an UndoableEdit, or the cast
			/// throws.
			/// </summary>
			[LineNumberTableAttribute(new byte[] {
				159, 223, 162, 122, 105, 104, 157, 142, 99, 
				142, 102})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public virtual void fillEvent(AbstractDocument.DefaultDocumentEvent docEvent)
			{
				java.util.Iterator iterator = this.iterator();
				while (iterator.hasNext())
				{
					object current = iterator.next();
					if (current is SolrivikHtmlDocument.ElementEditBuffer)
					{
						SolrivikHtmlDocument.ElementEditBuffer buffer = (SolrivikHtmlDocument.ElementEditBuffer)current;
						if (buffer.added.size() > 0 || buffer.removed.size() > 0)
						{
							docEvent.addEdit(buffer.getElementEdit());
						}
					}
					else
					{
						docEvent.addEdit((UndoableEdit)current);
					}
				}
			}
			/// <summary>
			/// Finds or creates the buffer that records this child change and merges the change
			/// into it. With a child list, the work is delegated and any buffer it returns is also
			/// stored here once. Otherwise the list is searched from newest to oldest for a buffer
			/// with the same parent whose offset range meets the new change. Returns the buffer
			/// only if it still holds changes after merging.
			/// </summary>
			[LineNumberTableAttribute(new byte[] {
				159, 218, 98, 103, 122, 108, 109, 110, 153, 
				107, 191, 3, 35, 227, 59, 236, 72, 154, 
				107, 191, 3, 35, 227, 59, 236, 73, 102})]
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			public virtual SolrivikHtmlDocument.ElementEditBuffer getEventFor(Element parent, int index, Element[] removes, Element[] adds)
			{
				SolrivikHtmlDocument.ElementEditBuffer elementEditBuffer = null;
				if (this.child != null)
				{
					elementEditBuffer = this.child.getEventFor(parent, index, removes, adds);
					if (elementEditBuffer != null && !this.contains(elementEditBuffer))
					{
						this.add(elementEditBuffer);
					}
				}
				else
				{
					ArrayList removedAgain = null;
					for (int i = this.size() - 1; i >= 0; i--)
					{
						object obj = this.get(i);
						if (obj is SolrivikHtmlDocument.ElementEditBuffer && ((SolrivikHtmlDocument.ElementEditBuffer)obj).getElement() == parent)
						{
							elementEditBuffer = (SolrivikHtmlDocument.ElementEditBuffer)obj;
							// Logging is set to level -1 while offsets are read. The finally block
							// restores it on every path, including the continue below.
							int logLevel = Logger.getLogLevel();
							Logger.setLogLevel(-1);
							try
							{
								int start = -1;
								// The range of the change comes from the first and last removed
								// elements when the first one has children, otherwise from the
								// added ones. A start of -1 skips the overlap test, and the buffer
								// is then merged without one.
								bool useRemoves = removes != null && removes.Length > 0 && removes[0].getElementCount() > 0;
								if (useRemoves)
								{
									start = removes[0].getStartOffset();
								}
								else
								{
									if (adds != null && adds.Length > 0 && adds[0].getElementCount() > 0)
									{
										start = adds[0].getStartOffset();
									}
								}
								if (start >= 0)
								{
									int end = useRemoves ? removes[removes.Length - 1].getEndOffset() : adds[adds.Length - 1].getEndOffset();
									if (end >= 0)
									{
										int endOffset = elementEditBuffer.getEndOffset();
										int startOffset = elementEditBuffer.getStartOffset();
										// A disjoint range rejects this buffer and the search goes
										// on to older ones. For example, a buffer spanning 10..20
										// and a change at 25..30 do not meet, because 25 > 20. A
										// change at 15..30 does meet it and is merged.
										if (start > endOffset || end < startOffset)
										{
											elementEditBuffer = null;
											continue;
										}
									}
								}
							}
							catch (Exception ex) when (ex is NullReferenceException || ex is java.lang.NullPointerException)
							{
							}
							finally
							{
								Logger.setLogLevel(logLevel);
							}
							// Keeps the lowest index seen, so the buffer's index never moves past
							// an earlier change.
							if (index < elementEditBuffer.getIndex())
							{
								elementEditBuffer.setIndex(index);
							}
							// Removed elements that only cancel a pending add are gathered in
							// removedAgain for cleanUp after the loop.
							if (removes != null)
							{
								foreach (Element element in removes)
								{
									if (elementEditBuffer.addRemove(element))
									{
										if (removedAgain == null)
										{
											removedAgain = new ArrayList();
										}
										removedAgain.add(element);
									}
								}
							}
							if (adds != null)
							{
								foreach (Element element in adds)
								{
									elementEditBuffer.addAdd(element);
								}
							}
							// Only the newest matching buffer takes the change.
							break;
						}
					}
					if (removedAgain != null)
					{
						this.cleanUp(removedAgain);
					}
					// No buffer matched, so the change starts a new buffer at the end of the list.
					if (elementEditBuffer == null)
					{
						elementEditBuffer = new SolrivikHtmlDocument.ElementEditBuffer(parent, index, removes, adds);
						this.add(elementEditBuffer);
					}
				}
				// A buffer left empty after cancellation stays in the list, but null is returned
				// and fillEvent later skips it.
				if (elementEditBuffer != null && (elementEditBuffer.added != null && elementEditBuffer.added.size() > 0 || elementEditBuffer.removed != null && elementEditBuffer.removed.size() > 0))
				{
					return elementEditBuffer;
				}
				return null;
			}
		}
	}
}
