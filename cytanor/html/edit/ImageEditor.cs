/*
 * Lets the user select, resize and move an IMG element in an editable JEditorPane with the mouse,
 * and opens a properties dialog for it. The pane reports the box view under the pointer through
 * setSelectedView. That view becomes currentState, or pendingState while another image is active.
 * A press on or inside the outline calls activateEditor, which blocks caret moves and shows
 * handles. Drags then edit the shared outline rectangle in place, and paint draws it. On release,
 * a resize writes CSS width and height to the element, while a move cuts the element's HTML and
 * pastes it at the drop offset; revertOutline then rebuilds the state from the new layout.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.html.css;
using cytanor.html.edit.image;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using cytanor.html.views;
using IKVM.Attributes;
using ikvm.@internal;
using java.awt;
using java.awt.@event;
using java.io;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.text;
using BoxView = cytanor.html.views.BoxView;
using Enum = java.lang.Enum;
using List = java.util.List;
using Position = javax.swing.text.Position;

namespace cytanor.html.edit
{
	[Implements(new string[] { "cytanor.html.edit.ElementEditor", "cytanor.html.edit.EditPainter" })]
	public class ImageEditor : MouseAdapter, ElementEditor, EditPainter
	{
		// Classifies where the pointer is relative to the selected outline: one of eight edges or
		// corners, inside, or outside. Each constant carries a predefined AWT cursor type that
		// mouseMoved shows while hovering.
		[System.Serializable]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/html/edit/ImageEditor$BORDER;>;")]
		[Modifiers(Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[InnerClass(null, Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal sealed class BORDER : Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static BORDER N;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static BORDER NW;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static BORDER NE;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static BORDER E;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static BORDER W;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static BORDER S;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static BORDER SE;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static BORDER SW;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static BORDER INSIDE;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static BORDER OUTSIDE;

			/// <summary>
			/// Predefined cursor type constant from java.awt.Cursor, turned into a Cursor object by
			/// getCursor.
			/// </summary>
			private int cursor;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static BORDER[] enumValues;

			[Modifiers(Modifiers.Public | Modifiers.Static)]
			[LineNumberTable(56)]
			public static BORDER[] values()
			{
				// Returns a copy of the shared constant array, so changes made by callers never
				// reach it.
				return (BORDER[])enumValues.Clone();
			}

			[Modifiers(Modifiers.Private)]
			[Signature("(I)V")]
			[LineNumberTable(new byte[] { 159, 123, 66, 107, 104 })]
			private BORDER(string str, int i, int cursor)
				: base(str, i)
			{
				this.cursor = cursor;
				System.GC.KeepAlive(this);
			}

			[Modifiers(Modifiers.Public | Modifiers.Static)]
			[LineNumberTable(56)]
			public static BORDER valueOf(string name)
			{
				return (BORDER)Enum.valueOf(ClassLiteral<BORDER>.Value, name);
			}

			/// <summary>
			/// Ordinals 0 to 9 follow the order here. BorderSwitchMap maps each ordinal to its own
			/// case number, so mouseDragged does not depend on this order.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 128, 130, 114, 114, 114, 115, 115, 115, 114, 114, 115, 243, 53 })]
			static BORDER()
			{
				N      = new BORDER("N", 0, Cursor.N_RESIZE_CURSOR);
				NW     = new BORDER("NW", 1, Cursor.NW_RESIZE_CURSOR);
				NE     = new BORDER("NE", 2, Cursor.NE_RESIZE_CURSOR);
				E      = new BORDER("E", 3, Cursor.E_RESIZE_CURSOR);
				W      = new BORDER("W", 4, Cursor.W_RESIZE_CURSOR);
				S      = new BORDER("S", 5, Cursor.S_RESIZE_CURSOR);
				SE     = new BORDER("SE", 6, Cursor.SE_RESIZE_CURSOR);
				SW     = new BORDER("SW", 7, Cursor.SW_RESIZE_CURSOR);
				INSIDE = new BORDER("INSIDE", 8, Cursor.MOVE_CURSOR);
				OUTSIDE = new BORDER("OUTSIDE", 9, Cursor.DEFAULT_CURSOR);
				enumValues = new BORDER[]
				{
					 N, NW, NE, E, W, S, SE, SW, INSIDE, OUTSIDE
				};
			}

			[LineNumberTable(85)]
			public Cursor getCursor()
			{
				// Looks the cursor up by its stored type each time instead of keeping a Cursor
				// instance.
				return Cursor.getPredefinedCursor(cursor);
			}
		}

		// Holds one selected image: its view, its outline in editor coordinates, its model
		// element, and the border zone last found by updateLocation. mouseDragged changes the
		// outline in place, so the outline is also the live preview of a resize or move.
		[InnerClass(null, Modifiers.Private)]
		public class State : Object
		{
			private ImageView current;

			private Rectangle outline;

			private Element   refElement;

			/// <summary>
			/// Null until updateLocation first classifies a pointer for this state.
			/// </summary>
			private BORDER    dragBorder;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ImageEditor ie;
			
			[LineNumberTable(new byte[] { 159, 116, 98, 112, 104, 104, 105 })]
			public State(ImageEditor ie, ImageView current, Rectangle outline, Element refElement)
			{
				this.ie = ie;

				this.current    = current;
				this.outline    = outline;
				this.refElement = refElement;
			}

			/// <summary>
			/// These static accessors let the editor and its nested action read and write the
			/// private fields.
			/// </summary>
			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(92)]
			internal static ImageView getCurrent(State state)
			{
				return state.current;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(92)]
			internal static Rectangle getOutline(State state)
			{
				return state.outline;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(92)]
			internal static BORDER getDragBorder(State state)
			{
				return state.dragBorder;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(92)]
			internal static Element getRefElement(State state)
			{
				return state.refElement;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(92)]
			internal static BORDER setDragBorder(State state, BORDER border)
			{
				return state.dragBorder = border;
			}
		}

		private const int TOLERANCE = 3;

		// Set by setEditor. Most methods dereference it without a check, so it must be set before
		// any mouse event or paint call.
		private JEditorPane editor;

		// The selected image. While pressed is true, it is the active image being edited.
		private State      currentState;

		// Another image reported by setSelectedView while the current one is active. A later press
		// on it switches the selection to it.
		private State      pendingState;

		// True from activateEditor until deactivateEditor, which is while the caret blocker is
		// installed and the outline is drawn.
		private bool       pressed;

		// Set by mouseDragged so that mouseReleased commits changes only after a real drag, not
		// after a plain click.
		private bool       isDrag;

		// Offset from the press point to the outline's top-left corner, so a move keeps the grab
		// position. An outline origin of (40,20) and a press at (50,30) give (-10,-10).
		private Point      startPoint;

		[LineNumberTable(new byte[] { 159, 36, 130, 105, 141, 104, 105, 158, 104, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void deactivateEditor()
		{
			// activateEditor is the only place that installs the navigation filter, so the filter
			// is removed only when the editor was active.
			if (pressed)
			{
				editor.setNavigationFilter(null);
			}

			pressed = false;
			if (currentState != null)
			{
				// Repaints 4 pixels around the outline, because the handles reach 3 pixels past it
				// and would otherwise stay on screen.
				editor.repaint(expand(State.getOutline(currentState), 4));
			}

			currentState = null;
			editor.setCursor(Cursor.getDefaultCursor());
		}

		[LineNumberTable(463)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Rectangle expand(Rectangle source, int amount)
		{
			// Grows the rectangle by amount on every side and leaves the source unchanged:
			// (10,10,100,50) grown by 4 gives (6,6,108,58).
			return new Rectangle(source.x - amount, source.y - amount, source.width + amount * 2, source.height + amount * 2);
		}

		[LineNumberTable(new byte[]
											 {
												 159, 48, 162, 100, 130, 104, 123, 127, 3, 123,
												 127, 4, 100, 100, 146, 100, 146, 178, 101, 100,
												 146, 100, 146, 175, 100, 143, 100, 143, 111, 143,
												 205
											 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void updateLocation(MouseEvent e, State state)
		{
			// A null state is ignored, so callers can pass pendingState without checking it.
			if (state == null)
			{
				return;
			}

			Rectangle outline = State.getOutline(state);
			// Each flag is 1 when the pointer's x or y lies within 3 pixels of that edge's
			// coordinate. For example, with x=10 and width=100, a pointer at x=108 sets right,
			// since it is within 3 of 110.
			int       left    = Math.abs(e.getX() - outline.x) > 3 ? 0 : 1;
			int       right   = Math.abs(e.getX() - outline.x - outline.width) > 3 ? 0 : 1;
			int       top     = Math.abs(e.getY() - outline.y) > 3 ? 0 : 1;
			int       bottom  = Math.abs(e.getY() - outline.y - outline.height) > 3 ? 0 : 1;
			// Top and bottom are tested before left and right, so a pointer near both the top and
			// the left edge becomes NW rather than N or W.
			if (top != 0)
			{
				if (left != 0)
				{
					State.setDragBorder(state, BORDER.NW);
				}
				else
				{
					if (right != 0)
					{
						State.setDragBorder(state, BORDER.NE);
					}
					else
					{
						State.setDragBorder(state, BORDER.N);
					}
				}

				return;
			}

			if (bottom != 0)
			{
				if (left != 0)
				{
					State.setDragBorder(state, BORDER.SW);
				}
				else
				{
					if (right != 0)
					{
						State.setDragBorder(state, BORDER.SE);
					}
					else
					{
						State.setDragBorder(state, BORDER.S);
					}
				}

				return;
			}

			if (left != 0)
			{
				State.setDragBorder(state, BORDER.W);
			}
			else
			{
				if (right != 0)
				{
					State.setDragBorder(state, BORDER.E);
				}
				else
				{
					// The rectangle itself is tested only when no edge is near, which yields
					// INSIDE or OUTSIDE.
					if (outline.contains(e.getPoint()))
					{
						State.setDragBorder(state, BORDER.INSIDE);
					}
					else
					{
						State.setDragBorder(state, BORDER.OUTSIDE);
					}
				}
			}
		}

		[LineNumberTable(new byte[] { 159, 32, 130, 136, 242, 69, 104, 104, 105, 155 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void activateEditor(State state)
		{
			// Makes the state the active selection. The CaretBlocker ignores moveDot calls while
			// editing, the pending image is cleared, and the outline area is repainted so the
			// handles appear.
			pressed = true;
			editor.setNavigationFilter(new CaretBlocker(this));
			currentState = state;
			pendingState = null;
			if (State.getCurrent(state) != null)
			{
				editor.repaint(expand(State.getOutline(state), 4));
			}
		}

		[LineNumberTable(new byte[]
											 {
												 159, 55, 162, 127, 4, 218, 121, 103, 104, 158,
												 108, 147, 127, 13, 255, 19, 69, 3, 99, 136
											 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void revertOutline(State state)
		{
			// Rebuilds currentState from the current layout after the document changed. The view's
			// start offset is mapped to a shape in the root view, the shape's centre is
			// hit-tested, and the bounds of the view found there become the new outline. The root
			// view's first child is taken as the HTML root, sized to its full outer extent.
			HtmlRootView htmlRootView = (HtmlRootView)editor.getUI().getRootView(editor).getView(0);
			Rectangle    parentView   = new Rectangle(0, 0, htmlRootView.getOuterWidth(), htmlRootView.getOuterHeight());
			try
			{
				Shape shape = htmlRootView.modelToView(State.getCurrent(state).getStartOffset(), parentView, Position.Bias.Forward);
				if (shape != null)
				{
					Rectangle bounds = shape.getBounds();
					Point     point  = new Point((int)bounds.getCenterX(), (int)bounds.getCenterY());
					ViewPositionInfo viewPositionInfo = htmlRootView.getViewForPosition(point, parentView);
					// If the hit is not an image view, currentState stays as it was.
					if (viewPositionInfo != null && viewPositionInfo.getView() is ImageView)
					{
						// The new state's drag border stays null until updateLocation runs for it
						// again.
						currentState = new State(this, (ImageView)viewPositionInfo.getView(), viewPositionInfo.getBounds(), viewPositionInfo.getView().getElement());
						editor.repaint(expand(State.getOutline(currentState), 5));
					}
				}
			}
			catch (BadLocationException ex)
			{
				// A bad offset is only logged, and the selection is left unchanged.
				Logger.error(ex);
			}
		}

		[LineNumberTable(new byte[]
											 {
												 159, 14, 66, 111, 108, 104, 108, 106
											 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void drawResizeMarker(Graphics2D g, int x, int y)
		{
			// Draws a 7 by 7 handle centred on (x, y), spanning x-3 to x+3, filled green with a
			// black border.
			Rectangle rectangle = new Rectangle(x - 3, y - 3, 7, 7);
			g.setColor(Color.GREEN);
			g.fill(rectangle);
			g.setColor(Color.BLACK);
			g.draw(rectangle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 162, 233, 160, 71, 136 })]
		public ImageEditor()
		{
			pressed = false;
			isDrag  = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(133)]
		public virtual HTML.Tag[] getHandledTags()
		{
			// Registers this editor for IMG elements only.
			return new HTML.Tag[] { HTML.Tag.IMG };
		}

		[LineNumberTable(141)]
		public virtual MouseAdapter getMouseHandler()
		{
			// The editor itself receives the pane's mouse events through its MouseAdapter
			// overrides.
			return this;
		}

		[LineNumberTable(new byte[]
											 {
												 159, 105, 98, 110, 105, 135, 131, 131, 108, 99,
												 109, 100, 116, 148, 145, 151, 159, 6, 181, 131,
												 105, 135
											 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool setSelectedView(BoxView view, Rectangle viewOutline, Element refElement)
		{
			// The return value tells the caller whether this editor claims the view under the
			// pointer. In a read-only pane the method only clears an existing selection, returning
			// true if there was one.
			if (!editor.isEditable())
			{
				if (currentState != null)
				{
					deactivateEditor();
					return true;
				}

				return false;
			}

			if (view is ImageView)
			{
				// rect is the caller's rectangle object, so the inset shift below changes
				// viewOutline as well.
				Rectangle rect   = viewOutline;
				Insets    insets = editor.getInsets();
				if (insets != null)
				{
					rect.x += insets.left;
					rect.y += insets.top;
				}

				// With no active editing, the image under the pointer simply becomes the
				// selection.
				if (currentState == null || !pressed)
				{
					currentState = new State(this, (ImageView)view, rect, refElement);
				}
				else
				{
					// While active, a different image becomes pendingState. A view that is already
					// current or already pending is not replaced, so its drag border survives
					// repeated reports.
					if (State.getCurrent(currentState) != view &&
							(pendingState == null || State.getCurrent(pendingState) != view))
					{
						pendingState = new State(this, (ImageView)view, rect, refElement);
					}
				}

				return true;
			}

			if (!pressed)
			{
				deactivateEditor();
			}

			// Over a non-image view this returns false while active. Otherwise deactivateEditor
			// has just cleared currentState, so it returns true.
			return currentState == null;
		}

		[LineNumberTable(new byte[] { 159, 96, 162, 104 })]
		public virtual void setEditor(JEditorPane editor)
		{
			this.editor = editor;
		}

		[LineNumberTable(new byte[]
											 {
												 159, 94, 162, 105, 130, 109, 136, 223, 25, 111,
												 117, 117, 195, 122, 227, 69, 223, 29, 111, 117,
												 117, 195, 122, 195, 101, 147, 121, 121, 101, 127,
												 0, 147, 103, 105, 117, 104
											 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void mouseDragged(MouseEvent e)
		{
			if (currentState == null)
			{
				return;
			}

			// Applies the drag to the outline in place, according to the border grabbed at press
			// time. BorderSwitchMap turns the border into a case number: 1 to 3 move the top edge,
			// 4 to 6 the bottom, 3, 6 and 7 the left, and 2, 5 and 8 the right. INSIDE and OUTSIDE
			// map to 0 and skip both switches.
			Rectangle rect   = State.getOutline(currentState);
			// getBounds returns a copy taken before the edits, so the repaint union below covers
			// both the old and the new outline.
			Rectangle bounds = rect.getBounds();
			switch (BorderSwitchMap.mapping[State.getDragBorder(currentState).ordinal()])
			{
				case 1:
				case 2:
				case 3:
				{
					// Keeps the bottom fixed and the height at least 1. With the bottom at 60,
					// pointer y 30 gives y=30 and height 30; pointer y 80 gives y=59 and height 1.
					int num2 = rect.y + rect.height;
					rect.y      = Math.min(num2 - 1, e.getY());
					rect.height = Math.max(1, num2 - e.getY());
					break;
				}

				case 4:
				case 5:
				case 6:
					// The top stays fixed, and the height is clamped to 1 when the pointer goes
					// above the top.
					rect.height = Math.max(1, e.getY() - rect.y);
					break;
			}

			switch (BorderSwitchMap.mapping[State.getDragBorder(currentState).ordinal()])
			{
				case 3:
				case 6:
				case 7:
				{
					// Same rule as the top edge, on the x axis: the right edge stays fixed and the
					// width is at least 1.
					int num = rect.x + rect.width;
					rect.x     = Math.min(num - 1, e.getX());
					rect.width = Math.max(1, num - e.getX());
					break;
				}

				case 2:
				case 5:
				case 8:
					// The left edge stays fixed, and the width is clamped to 1 when the pointer
					// goes left of it.
					rect.width = Math.max(1, e.getX() - rect.x);
					break;
			}

			int delta = 25;
			if (State.getDragBorder(currentState) == BORDER.INSIDE)
			{
				// A move keeps the grab offset: startPoint (-10,-10) with the pointer at (70,60)
				// places the outline at (60,50). The caret follows the pointer's model position to
				// mark the drop point. setDot is not intercepted, because CaretBlocker overrides
				// only moveDot.
				rect.x = startPoint.x + e.getX();
				rect.y = startPoint.y + e.getY();
				delta  = 50;
				editor.getCaret().setDot(editor.getUI().viewToModel(editor, e.getPoint()));
			}

			// Marks the event consumed so that listeners which check this, such as DefaultCaret,
			// do not extend a text selection during the drag.
			e.consume();
			bounds = bounds.union(rect);
			editor.repaint(expand(bounds, delta));
			isDrag = true;
		}

		[LineNumberTable(new byte[]
											 {
												 159, 79, 130, 105, 130, 110, 126
											 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void mouseMoved(MouseEvent e)
		{
			// Only while active: the pointer is reclassified and the matching resize, move or
			// default cursor is shown.
			if (!pressed)
			{
				return;
			}

			updateLocation(e, currentState);
			editor.setCursor(State.getDragBorder(currentState).getCursor());
		}

		[LineNumberTable(new byte[]
											 {
												 159, 76, 130, 110, 110, 115, 127, 27, 143, 103,
												 123, 175
											 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void mousePressed(MouseEvent e)
		{
			// Both states are classified so the decision below can use either one.
			updateLocation(e, currentState);
			updateLocation(e, pendingState);
			// A press on or inside the current outline activates it and records the grab offset. A
			// press outside it drops the selection and falls back to the pending image, if the
			// press hit that one. A press with no selected image is handled like a press outside
			// the outline.
			if (currentState != null && State.getDragBorder(currentState) != BORDER.OUTSIDE)
			{
				startPoint = new Point(State.getOutline(currentState).x - e.getX(), State.getOutline(currentState).y - e.getY());
				activateEditor(currentState);
			}
			else
			{
				// deactivateEditor clears currentState first, so the pending image, if hit, takes
				// its place.
				deactivateEditor();
				if (pendingState != null && State.getDragBorder(pendingState) != BORDER.OUTSIDE)
				{
					activateEditor(pendingState);
				}
			}
		}

		[LineNumberTable(new byte[]
											 {
												 159, 71, 66, 108, 104, 105, 130, 150, 109, 126,
												 118, 109, 103, 105, 112, 152, 104, 111, 106, 134,
												 176, 127, 5, 157, 114, 104, 106, 159, 1, 110, 147,
												 127, 13, 255, 33, 71, 227, 60, 99, 168, 3,
												 99, 168, 99, 126, 141, 134, 115, 104, 127, 8,
												 127, 8, 150, 173
											 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void mouseReleased(MouseEvent e)
		{
			// Commits a finished drag. A move re-inserts the element's HTML at the drop offset,
			// and a resize writes CSS width and height. Both end by rebuilding the outline from
			// the new layout.
			if (!isDrag)
			{
				return;
			}

			isDrag = false;
			if (currentState == null)
			{
				return;
			}

			if (State.getDragBorder(currentState) == BORDER.INSIDE)
			{
				Element refElement = State.getRefElement(currentState);
				int     offset     = editor.getUI().viewToModel(editor, e.getPoint());
				// A drop inside the element's own range counts as no move: the old area is
				// repainted and the outline is restored from the layout.
				if (offset >= refElement.getStartOffset() && offset <= refElement.getEndOffset())
				{
					editor.repaint(expand(State.getOutline(currentState), 5));
					revertOutline(currentState);
					return;
				}

				Document         document       = editor.getDocument();
				// The element's range is written out as HTML text before it is removed, so it can
				// be pasted back at the drop point.
				CharArrayWriter  writer         = new CharArrayWriter();
				SolrivikHtmlDocument document2      = (SolrivikHtmlDocument)document;
				int              length         = refElement.getEndOffset() - refElement.getStartOffset();
				SolrivikHtmlWriter   solrivikHtmlWriter = new SolrivikHtmlWriter(writer, document2, refElement.getStartOffset(), length);
				try
				{
					solrivikHtmlWriter.write();
					document.remove(refElement.getStartOffset(), length);
					// When offset is past the element's end offset, the removed length is
					// subtracted before pasting. For example, a length of 1 and an offset of 150
					// give 149.
					if (offset > refElement.getEndOffset())
					{
						offset -= length;
					}

					document2.pasteHTML(writer.toString(), offset, offset);
					// The pasted image is found again the same way as in revertOutline, and it
					// becomes currentState.
					HtmlRootView htmlRootView = (HtmlRootView)editor.getUI().getRootView(editor).getView(0);
					Rectangle    parentView   = new Rectangle(0, 0, htmlRootView.getOuterWidth(), htmlRootView.getOuterHeight());
					Shape        shape        = htmlRootView.modelToView(offset, parentView, Position.Bias.Forward);
					if (shape != null)
					{
						Rectangle bounds = shape.getBounds();
						Point     point  = new Point((int)bounds.getCenterX(), (int)bounds.getCenterY());
						ViewPositionInfo viewPositionInfo = htmlRootView.getViewForPosition(point, parentView);
						if (viewPositionInfo != null && viewPositionInfo.getView() is ImageView)
						{
							currentState = new State(this, (ImageView)viewPositionInfo.getView(), viewPositionInfo.getBounds(), viewPositionInfo.getView().getElement());
							editor.repaint(expand(State.getOutline(currentState), 5));
						}
					}
				}
				catch (BadLocationException ex)
				{
					Logger.error(ex);
				}
				catch (IOException ex)
				{
					Logger.error(ex);
				}

				return;
			}

			SolrivikHtmlDocument   htmlDocument = (SolrivikHtmlDocument)editor.getDocument();
			SimpleAttributeSet attributes   = new SimpleAttributeSet();
			// Resize path: the outline's pixel size, already changed in place during the drag, is
			// stored as CSS width and height on the element.
			attributes.addAttribute(CSS.Attribute.WIDTH, new LengthUnit(State.getOutline(currentState).width));
			attributes.addAttribute(CSS.Attribute.HEIGHT, new LengthUnit(State.getOutline(currentState).height));
			htmlDocument.setElementAttributes(State.getRefElement(currentState), attributes, false);
			revertOutline(currentState);
		}

		[LineNumberTable(new byte[]
											 {
												 159, 25, 162, 105, 130, 104, 142, 105, 130, 108,
												 104, 108, 127, 20, 104, 127, 7, 127, 7, 127,
												 21, 127, 21, 113, 116, 123, 123, 127, 3, 107,
												 125, 159, 5, 107, 125, 191, 7
											 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void paint(Graphics g)
		{
			// Draws the active selection over the pane.
			if (currentState == null)
			{
				return;
			}

			State state = currentState;
			// A view without a parent is no longer in the layout, so the selection is dropped
			// instead of being drawn.
			if (State.getCurrent(state).getParent() == null)
			{
				deactivateEditor();
				return;
			}

			if (pressed)
			{
				Graphics2D g2 = (Graphics2D)g;
				g2.setColor(Color.GRAY);
				// Dashed gray stroke, 3 on and 5 off. The four edges are drawn as separate lines.
				g2.setStroke(new BasicStroke(1f, BasicStroke.CAP_SQUARE, BasicStroke.JOIN_BEVEL, 1f, new float[] { 3f, 5f }, 0f));
				Rectangle outline = State.getOutline(state);
				g2.drawLine(outline.x, outline.y, outline.x, outline.y + outline.height);
				g2.drawLine(outline.x, outline.y, outline.x + outline.width, outline.y);
				g2.drawLine(outline.x + outline.width, outline.y, outline.x + outline.width, outline.y + outline.height);
				g2.drawLine(outline.x, outline.y + outline.height, outline.x + outline.width, outline.y + outline.height);
				// Handles use a solid 1-pixel stroke. The corner handles are always drawn.
				g2.setStroke(new BasicStroke(1f));
				drawResizeMarker(g2, outline.x, outline.y);
				drawResizeMarker(g2, outline.x, outline.y + outline.height);
				drawResizeMarker(g2, outline.x + outline.width, outline.y);
				drawResizeMarker(g2, outline.x + outline.width, outline.y + outline.height);
				// The middle handles of the top and bottom edges appear only when the width
				// exceeds 15 pixels, and the side handles only when the height does.
				if (outline.width > 15)
				{
					drawResizeMarker(g2, outline.x + outline.width / 2, outline.y);
					drawResizeMarker(g2, outline.x + outline.width / 2, outline.y + outline.height);
				}

				if (outline.height > 15)
				{
					drawResizeMarker(g2, outline.x, outline.y + outline.height / 2);
					drawResizeMarker(g2, outline.x + outline.width, outline.y + outline.height / 2);
				}
			}
		}

		[LineNumberTable(524)]
		public virtual EditPainter getPainter()
		{
			// The editor paints its own overlay through paint.
			return this;
		}

		[Signature("()Ljava/util/List<Ljavax/swing/Action;>;")]
		[LineNumberTable(new byte[] { 159, 9, 66, 123, 131, 103, 243, 97 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getMenuEntries()
		{
			// Offers an entry only when an image is selected and the pointer was last classified
			// as on or inside its outline. Otherwise it returns null, not an empty list.
			if (currentState == null || State.getDragBorder(currentState) == BORDER.OUTSIDE)
			{
				return null;
			}

			ArrayList arrayList = new ArrayList();
			arrayList.add(new ImagePropertiesAction(this, "Image Properties"));
			return arrayList;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(51)]
		internal static JEditorPane getEditor(ImageEditor owner)
		{
			// These accessors let the nested action classes reach the private fields.
			return owner.editor;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(51)]
		internal static State getCurrentState(ImageEditor owner)
		{
			return owner.currentState;
		}


		// Maps each BORDER ordinal to a fixed case number for mouseDragged: N 1, NE 2, NW 3, S 4,
		// SE 5, SW 6, W 7, E 8. INSIDE and OUTSIDE keep the default of 0. Each assignment is
		// guarded, so a missing constant leaves its slot at 0.
		[SpecialName]
		[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[EnclosingMethod(null, null, null)]
		internal class BorderSwitchMap : Object
		{
			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			internal static int[] mapping;

			[LineNumberTable(201)]
			internal BorderSwitchMap()
			{
			}

			[LineNumberTable(201)]
			static BorderSwitchMap()
			{
				mapping = new int[BORDER.values().Length];
				try
				{
					mapping[BORDER.N.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}

				try
				{
					mapping[BORDER.NE.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}

				try
				{
					mapping[BORDER.NW.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}

				try
				{
					mapping[BORDER.S.ordinal()] = 4;
				}
				catch (NoSuchFieldError)
				{
				}

				try
				{
					mapping[BORDER.SE.ordinal()] = 5;
				}
				catch (NoSuchFieldError)
				{
				}

				try
				{
					mapping[BORDER.SW.ordinal()] = 6;
				}
				catch (NoSuchFieldError)
				{
				}

				try
				{
					mapping[BORDER.W.ordinal()] = 7;
				}
				catch (NoSuchFieldError)
				{
				}

				try
				{
					mapping[BORDER.E.ordinal()] = 8;
				}
				catch (NoSuchFieldError)
				{
				}
			}
		}

		// Installed by activateEditor and removed by deactivateEditor. Its empty moveDot drops
		// every moveDot request while the outline is being edited.
		[SpecialName]
		[EnclosingMethod(null, "activateEditor", "(Lcytanor.html.edit.ImageEditor$State;)V")]
		internal class CaretBlocker : NavigationFilter
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ImageEditor owner;

			[LineNumberTable(444)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CaretBlocker(ImageEditor editor)
			{
				owner = editor;
			}

			[LineNumberTable(447)]
			public override void moveDot(NavigationFilter.FilterBypass fb, int dot, Position.Bias bias)
			{
			}
		}

		// Menu action that edits the selected image in a dialog with floating, image-property and
		// box-model panels, then applies any changed attributes to the element.
		[System.Serializable]
		[EnclosingMethod(null, "getMenuEntries", "()Ljava.util.List;")]
		[SpecialName]
		internal class ImagePropertiesAction : AbstractAction
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ImageEditor owner;

			[LineNumberTable(536)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ImagePropertiesAction(ImageEditor editor, string name)
				: base(name)
			{
				owner = editor;
			}

			[HideFromJava]
			protected ImagePropertiesAction(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}

			[LineNumberTable(new byte[]
												 {
													 159, 7, 66, 127, 10, 121, 121, 119, 114, 127,
													 28, 114, 104, 109, 109, 119, 111, 159, 10, 111,
													 159, 10, 104, 104, 104, 105, 107, 120, 123, 115,
													 153
												 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void actionPerformed(ActionEvent e)
			{
				EditDialog editDialog = new EditDialog("Image Properties", SwingUtilities.getWindowAncestor(ImageEditor.getEditor(owner)), new EditDialog.EditPanel[]
				{
					new PanelFloating(State.getCurrent(ImageEditor.getCurrentState(owner))),
					new PanelImageProps(State.getCurrent(ImageEditor.getCurrentState(owner))),
					new PanelBoxModel(State.getCurrent(ImageEditor.getCurrentState(owner)))
				});
				editDialog.setLocationRelativeTo(ImageEditor.getEditor(owner));
				// The dialog's top-left corner is placed at the outline's centre, converted to
				// screen coordinates.
				Point     point  = new Point((int)State.getOutline(ImageEditor.getCurrentState(owner)).getCenterX(), (int)State.getOutline(ImageEditor.getCurrentState(owner)).getCenterY());
				Rectangle bounds = editDialog.getBounds();
				SwingUtilities.convertPointToScreen(point, ImageEditor.getEditor(owner));
				bounds.x = point.x;
				bounds.y = point.y;
				Rectangle bounds2 = ImageEditor.getEditor(owner).getGraphicsConfiguration().getBounds();
				// Pulls the dialog back inside the screen bounds of the editor's graphics
				// configuration. With a screen ending at 1920, a dialog at x 1800 with width 400
				// overflows by 280, so x becomes 1520. The same is done for y.
				if (bounds.getMaxX() > bounds2.getMaxX())
				{
					bounds.x -= bounds.x + bounds.width - bounds2.x - bounds2.width;
				}

				if (bounds.getMaxY() > bounds2.getMaxY())
				{
					bounds.y -= bounds.y + bounds.height - bounds2.y - bounds2.height;
				}

				editDialog.setBounds(bounds);
				editDialog.setModal(true);
				// Because the dialog is modal, setVisible blocks here, so getAttributes reads the
				// result after the dialog closes.
				editDialog.setVisible(true);
				AttributeSet attributes = editDialog.getAttributes();
				// An empty attribute set leaves the document and the outline untouched.
				if (attributes.getAttributeCount() > 0)
				{
					SolrivikHtmlDocument solrivikHtmlDocument =
						(SolrivikHtmlDocument)ImageEditor.getEditor(owner).getDocument();
					solrivikHtmlDocument.setElementAttributes(State.getRefElement(ImageEditor.getCurrentState(owner)), attributes, false);
					// Sets the same document on the pane again, then rebuilds the outline from the
					// new layout.
					ImageEditor.getEditor(owner).setDocument(solrivikHtmlDocument);
					owner.revertOutline(ImageEditor.getCurrentState(owner));
				}
			}
		}
	}
}
