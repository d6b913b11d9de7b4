/*
 * Shows a line-number gutter beside a JTextPane. The pane's editor kit makes SyntaxDocument
 * documents and an LnViewFactory. The section view fills the gutter background. Each paragraph
 * view widens its left inset by areaWidth and draws its paragraph's number on its first row, with
 * gray marks on its wrapped rows. The views read the pane's areaWidth, areaColor and
 * lineNumbersVisible at paint time. A key binding and setLineNumbersVisible flip the gutter, but
 * only while the pane is editable.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.html;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.awt.image;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.text;
using ikvm.@internal;
using ikvm.runtime;
using Object = java.lang.Object;
using String = java.lang.String;
using Math = java.lang.Math;
using Action = javax.swing.Action;

namespace cytanor.editor;

[Serializable]
public class LineNumTextPane : JTextPane
{
	[Serializable]
	[SpecialName]
	[EnclosingMethod(null, "createDefaultEditorKit", "()Ljavax.swing.text.EditorKit;")]
	internal class LineNumEditorKit : StyledEditorKit
	{
		private const long serialVersionUID = 1L;

		[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
		internal LineNumTextPane pane;

		[LineNumberTable(new byte[] { 159, 101, 130, 103 })]
		public override Document createDefaultDocument()
		{
			// Every document this kit creates is a SyntaxDocument.
			return new SyntaxDocument();
		}

		[LineNumberTable(160)]
		internal LineNumEditorKit(LineNumTextPane pane)
		{
			this.pane = pane;
		}

		[HideFromJava]
		protected LineNumEditorKit(SerializationInfo info, StreamingContext ctxt)
			: base(info, ctxt)
		{
		}

		[LineNumberTable(172)]
		public override ViewFactory getViewFactory()
		{
			// A new factory is built on each call, each tied to the same pane.
			return new LnViewFactory(pane);
		}
	}

	internal class LnViewFactory : Object, ViewFactory
	{
		[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
		internal LineNumTextPane pane;

		[LineNumberTable(240)]
		internal LnViewFactory(LineNumTextPane pane)
		{
			this.pane = pane;
		}

		[LineNumberTable(new byte[]
		{
			159, 80, 66, 104, 103, 110, 106, 110, 117,
			110, 236, 75, 110, 106, 110, 202
		})]
		public virtual View create(Element elem)
		{
			// Element names pick the view, and null or unknown names fall back to LabelView.
			string name = elem.getName();
			if (name != null)
			{
				if (String.instancehelper_equals(name, "content"))
				{
					return new LabelView(elem);
				}
				if (String.instancehelper_equals(name, "paragraph"))
				{
					return new LnParagraphView(pane, elem);
				}
				if (String.instancehelper_equals(name, "section"))
				{
					// Axis 1 is View.Y_AXIS, so paragraphs stack vertically.
					return new SectionView(this, elem, 1);
				}
				if (String.instancehelper_equals(name, "component"))
				{
					return new ComponentView(elem);
				}
				if (String.instancehelper_equals(name, "icon"))
				{
					return new IconView(elem);
				}
			}
			return new LabelView(elem);
		}

		[SpecialName]
		[EnclosingMethod(null, "create", "(Ljavax.swing.text.Element;)Ljavax.swing.text.View;")]
		internal class SectionView : BoxView
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal LnViewFactory factory;

			[LineNumberTable(255)]
			internal SectionView(LnViewFactory factory, Element elem, int axis)
				: base(elem, axis)
			{
				this.factory = factory;
			}

			[LineNumberTable(new byte[]
			{
				159, 78, 130, 115, 119, 159, 7, 139
			})]
			public override void paint(Graphics g, Shape allocation)
			{
				// The gutter is filled before the children paint, so numbers and marks land on top
				// of it. Its height is the container height minus one.
				if (factory.pane.isLineNumbersVisible())
				{
					g.setColor(factory.pane.areaColor);
					g.fillRect(0, 0, factory.pane.areaWidth, ((Component)getContainer()).getHeight() - 1);
				}
				base.paint(g, allocation);
			}
		}
	}

	/// <summary>
	/// Paints gutter marks per row of a wrapped paragraph. The number is the paragraph's position
	/// among its siblings plus one.
	/// </summary>
	internal class LnParagraphView : ParagraphView
	{
		[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
		internal LineNumTextPane pane;

		[LineNumberTable(new byte[] { 159, 70, 130, 104, 106 })]
		public LnParagraphView(LineNumTextPane pane, Element e)
			: base(e)
		{
			this.pane = pane;
		}

		[LineNumberTable(new byte[]
		{
			159, 62, 130, 106, 106, 113, 115, 100, 108, 104,
			110, 113, 114, 107, 102, 111, 108, 115, 127, 33,
			127, 42, 99, 108, 115, 223, 33
		})]
		protected override void paintChild(Graphics g, Rectangle r, int n)
		{
			base.paintChild(g, r, n);
			// Row n of this paragraph. Example: the third paragraph has index 2, so it shows 3.
			int lineNumber = getPreviousLineCount() + 1;
			if (pane.isLineNumbersVisible())
			{
				g.setFont(g.getFont().deriveFont(Font.PLAIN));
				if (n == 0)
				{
					g.setColor(Color.black);
					string text = String.valueOf(lineNumber);
					int stringWidth = g.getFontMetrics().stringWidth(text);
					// Right-aligns the number 5 px inside the gutter. Example: with areaWidth 35
					// and a number 14 px wide, x is 16.
					int x = pane.areaWidth - 5 - stringWidth;
					int y = r.y + r.height - 3;
					g.drawString(text, x, y);
				}
				else if (getViewCount() - 1 == n)
				{
					g.setColor(Color.gray);
					int digitWidth = g.getFontMetrics().stringWidth("0");
					// The last wrapped row gets an L shape: a line down to mid-row, then a 4 px
					// tick to the right. A one-row paragraph takes only the n == 0 branch, so it
					// shows a number and no marks.
					g.drawLine(pane.areaWidth - 6 - digitWidth / 2, r.y, pane.areaWidth - 6 - digitWidth / 2, r.y + r.height / 2);
					g.drawLine(pane.areaWidth - 6 - digitWidth / 2, r.y + r.height / 2, pane.areaWidth - 2 - digitWidth / 2, r.y + r.height / 2);
				}
				else
				{
					g.setColor(Color.gray);
					int digitWidth = g.getFontMetrics().stringWidth("0");
					// Middle rows get a full-height vertical line, which joins the marks above and
					// below.
					g.drawLine(pane.areaWidth - 6 - digitWidth / 2, r.y, pane.areaWidth - 6 - digitWidth / 2, r.y + r.height);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 54, 98, 104, 104, 99, 103, 107, 3, 231,
			69
		})]
		public virtual int getPreviousLineCount()
		{
			// A linear search for this view among its parent's children, so each call costs time
			// in proportion to the paragraph count. If the view is not found, the child count is
			// returned.
			View parent = getParent();
			int count = parent.getViewCount();
			for (int i = 0; i < count; i++)
			{
				if (parent.getView(i) == this)
				{
					return i;
				}
			}
			return count;
		}

		[LineNumberTable(300)]
		protected override short getLeftInset()
		{
			// The text moves right by the gutter width only while numbers are shown.
			return (short)((!pane.isLineNumbersVisible()) ? base.getLeftInset() : (base.getLeftInset() + pane.areaWidth));
		}

		[LineNumberTable(new byte[]
		{
			159, 65, 98, 105, 108, 106, 15, 199
		})]
		public override void paint(Graphics g, Shape a)
		{
			base.paint(g, a);
			// paintChild is called for every row after the base painting, so each row gets its
			// gutter marks.
			for (int i = 0; i < getViewCount(); i++)
			{
				Shape childAllocation = getChildAllocation(i, a);
				paintChild(g, childAllocation.getBounds(), i);
			}
		}
	}

	[Serializable]
	[SpecialName]
	[EnclosingMethod(null, "init", "()V")]
	internal class ToggleLineNumbersAction : AbstractAction
	{
		private const long serialVersionUID = 1L;

		[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
		internal LineNumTextPane pane;

		[LineNumberTable(124)]
		internal ToggleLineNumbersAction(LineNumTextPane pane)
		{
			this.pane = pane;
		}

		[LineNumberTable(new byte[] { 159, 110, 98, 127, 0 })]
		public override void actionPerformed(ActionEvent e)
		{
			pane.setLineNumbersVisible(!pane.isLineNumbersVisible());
		}

		[HideFromJava]
		protected ToggleLineNumbersAction(SerializationInfo info, StreamingContext ctxt)
			: base(info, ctxt)
		{
		}
	}

	private const long serialVersionUID = 1L;

	private int areaWidth;

	private Color areaColor;

	private bool lineNumbersVisible;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 112, 162, 110, 232, 72, 114, 148
	})]
	private void init()
	{
		// The L key with the modifier mask from SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK toggles the gutter
		// through the "lines" action.
		KeyStroke keyStroke = KeyStroke.getKeyStroke(KeyEvent.VK_L, SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK);
		// init runs from the constructor. The key binding and action map put the "lines" name on
		// the toggle action.
		ToggleLineNumbersAction action = new ToggleLineNumbersAction(this);
		getInputMap().put(keyStroke, "lines");
		getActionMap().put("lines", action);
	}

	[LineNumberTable(new byte[]
	{
		159, 118, 162, 110, 106, 133, 137, 106, 103, 15,
		233, 69, 105, 104, 106, 110, 116
	})]
	public virtual void setTabs(int charactersPerTab)
	{
		// Tab width is measured in widths of the space character of the current font.
		FontMetrics fontMetrics = getFontMetrics(getFont());
		int charWidth = fontMetrics.charWidth(' ');
		int tabWidth = charWidth * charactersPerTab;
		// Ten stops at whole multiples of the tab width. Example: a space 7 px wide with 4
		// characters per tab gives 28, 56 up to 280.
		TabStop[] tabStops = new TabStop[10];
		int i = 0;
		while (i < tabStops.Length)
		{
			int tabNumber = i + 1;
			tabStops[i] = new TabStop((float)(tabNumber * tabWidth));
			i++;
		}
		TabSet tabset = new TabSet(tabStops);
		SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet();
		StyleConstants.setTabSet((MutableAttributeSet)(object)simpleAttributeSet, tabset);
		int length = getDocument().getLength();
		// False merges the tab set into the existing paragraph attributes. Only text already in
		// the document at call time is covered.
		getStyledDocument().setParagraphAttributes(0, length, (AttributeSet)(object)simpleAttributeSet, false);
	}

	[LineNumberTable(196)]
	public virtual bool isLineNumbersVisible()
	{
		return lineNumbersVisible;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 125, 66, 233, 50, 169, 187, 232, 73, 103,
		106
	})]
	public LineNumTextPane()
	{
		// Any gutter width set by setFont before this point is replaced with 35.
		areaWidth = 35;
		areaColor = new Color(225, 225, 225);
		lineNumbersVisible = true;
		init();
		setTabs(4);
	}

	[LineNumberTable(80)]
	public override bool getScrollableTracksViewportWidth()
	{
		// The pane is not sized to the viewport width, so long lines stay whole and the pane
		// scrolls sideways.
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 120, 130, 125, 106
	})]
	public override void setSize(Dimension d)
	{
		// The pane is widened to at least its parent's width so it still fills the viewport. This
		// needs a parent, and getParent() returning null throws.
		d.width = Math.max(d.width, getParent().getWidth());
		base.setSize(d);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 107, 130, 137, 105, 111, 186, 35, 162, 104
	})]
	public override void scrollRectToVisible(Rectangle rect)
	{
		if (isLineNumbersVisible())
		{
			try
			{
				// The x of the first text position lies just right of the gutter. A target at or
				// left of it scrolls to x 0, which keeps the gutter in view.
				Rectangle rectangle = modelToView(0);
				if (rect.x <= rectangle.x)
				{
					rect.x = 0;
				}
			}
			catch (BadLocationException)
			{
			}
		}
		base.scrollRectToVisible(rect);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(160)]
	protected override EditorKit createDefaultEditorKit()
	{
		return new LineNumEditorKit(this);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 97, 162, 100, 115, 143, 106
	})]
	public override void setFont(Font font)
	{
		if (font != null)
		{
			// The gutter is as wide as "99999" in the new font, but never under 35 px. A null font
			// keeps the old width.
			int width = getFontMetrics(font).stringWidth("99999");
			areaWidth = Math.max(35, width);
		}
		base.setFont(font);
	}

	[LineNumberTable(new byte[]
	{
		159, 91, 97, 67, 105, 130, 104, 104, 106, 137
	})]
	public virtual void setLineNumbersVisible(bool b)
	{
		// Calls on a non-editable pane are ignored, including the key binding.
		if (!isEditable())
		{
			return;
		}
		bool oldVisible = lineNumbersVisible;
		lineNumbersVisible = b;
		if (lineNumbersVisible != oldVisible)
		{
			// A repaint happens only when the flag actually changes.
			repaint();
		}
	}

	[LineNumberTable(221)]
	public virtual Color getNumberAreaColor()
	{
		return areaColor;
	}

	[LineNumberTable(new byte[]
	{
		159, 85, 130, 100, 136
	})]
	public virtual void setNumberAreaColor(Color numberAreaColor)
	{
		// A null color is ignored. No repaint is asked for, so the new color shows at the next
		// paint.
		if (numberAreaColor != null)
		{
			areaColor = numberAreaColor;
		}
	}

	[HideFromJava]
	protected LineNumTextPane(SerializationInfo info, StreamingContext ctxt)
		: base(info, ctxt)
	{
	}
}
