/*
 * Builds a color-picking menu from a shared list of preset colors followed by one translated
 * "Custom" text entry, giving each entry a JMenuItem with a swatch icon and a translated or hex
 * label. Choosing an item stores its value as the selected color and runs mouseClickedCL. That
 * method either accepts the Color directly or, for the text entry, opens a color chooser and
 * inserts the picked color into the shared list. Every registered ActionListener is then notified
 * with this object as source.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.image;
using java.awt.@event;
using java.io;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.editor
{
	public class ColorList : java.lang.Object
	{
		/// <summary>
		/// Menu action for one entry; its "obj" value holds the Color or text that getMenuItems
		/// stored, and firing it passes that value to the owning list.
		/// </summary>
		[System.Serializable]
		[EnclosingMethod(null, "getMenuItems", "()[Ljavax.swing.JMenuItem;")]
		[SpecialName]
		internal class ColorAction : AbstractAction
		{
			private const long serialVersionUID = 1L;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ColorList owner;

			[LineNumberTable(170)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ColorAction(ColorList owner)
			{
				this.owner = owner;
			}

			[LineNumberTable(new byte[] { 159, 98, 66, 120, 110 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void actionPerformed(ActionEvent e)
			{
				owner.selectedColor = getValue("obj");
				owner.mouseClickedCL();
			}

			[HideFromJava]
			protected ColorAction(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		private const long serialVersionUID = 1L;

		internal const int COLOR_BLACK = 0;

		internal const int COLOR_BLUE = 255;

		internal const int COLOR_FUCHSIA = 16711935;

		internal const int COLOR_GRAY = 8421504;

		internal const int COLOR_GREEN = 32768;

		internal const int COLOR_LIME = 65280;

		internal const int COLOR_MAROON = 8388608;

		internal const int COLOR_NAVY = 128;

		internal const int COLOR_OLIVE = 8421376;

		internal const int COLOR_PURPLE = 8388736;

		internal const int COLOR_RED = 16711680;

		internal const int COLOR_SILVER = 12632256;

		internal const int COLOR_TEAL = 32896;

		internal const int COLOR_WHITE = 16777215;

		internal const int COLOR_YELLOW = 16776960;

		internal const int COLOR_ORANGE = 16753920;

		internal const int COLOR_CYAN = 65535;

		/// <summary>
		/// Shared by every instance: 17 preset Colors, then the "Custom" string; picked colors go
		/// just before that string, so menus built later by any instance include them.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Ljava/lang/Object;>;")]
		private static ArrayList COLOR_ITEMS;

		[Signature("Ljava/util/ArrayList<Ljava/awt/event/ActionListener;>;")]
		private ArrayList actList;

		/// <summary>
		/// Item of the last Color entry seen by getMenuItems; mouseClickedCL uses it as the
		/// chooser's parent and rewrites its action to show a newly picked color.
		/// </summary>
		private JMenuItem rememberedItem = null;

		private object selectedColor = Color.black;

		/// <summary>
		/// Last Color accepted directly by mouseClickedCL; null until then, and it seeds the
		/// chooser when no selection color is set.
		/// </summary>
		private Color currentColor;

		private Color selectioncolor;

		[LineNumberTable(new byte[]
			{
				159, 107, 162, 113, 127, 14, 103, 120, 109, 115, 115, 109, 125, 136, 99, 146,
				113, 63, 0, 167
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mouseClickedCL()
		{
			// A non-Color value means the Custom text was chosen; if the dialog returns null,
			// nothing is stored, but listeners below are still notified.
			if (!(selectedColor is Color))
			{
				Color colorIKVM = JColorChooser.showDialog(rememberedItem,
					(string)HtmlEditorUtils.getTranslation("Color_Dialog_Title"),
					(Color)(((object)selectioncolor == null) ? currentColor : selectioncolor));
				if (colorIKVM != null)
				{
					// Inserting at size()-1 keeps the Custom text last: with 18 entries, the new
					// color takes index 17 and Custom moves to 18.
					COLOR_ITEMS.add(COLOR_ITEMS.size() - 1, colorIKVM);
					// rememberedItem must already be set by getMenuItems, or this dereferences
					// null.
					javax.swing.Action action = rememberedItem.getAction();
					action.putValue("ShortDescription", getColorText(colorIKVM));
					action.putValue("Name", getColorText(colorIKVM));
					action.putValue("obj", colorIKVM);
					javax.swing.Action action2 = action;
					action2.putValue("SmallIcon", new ImageIcon(createImage(colorIKVM)));
					selectedColor = colorIKVM;
				}
			}
			else
			{
				currentColor = (Color)selectedColor;
			}
			// Each listener gets a fresh event with id 0 and no command string, so it must read
			// the result through getColor.
			for (int i = 0; i < actList.size(); i++)
			{
				((ActionListener)actList.get(i)).actionPerformed((ActionEvent)((object)new ActionEvent(this, 0,
					(string)null)));
			}
		}

		[LineNumberTable(new byte[]
		{159, 88, 66, 105, 138, 115, 159, 160, 147, 142, 142, 142, 142, 142, 142, 142, 142, 142, 142, 142,
		 142, 142, 142, 142, 142, 142})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getColorText(object value)
		{
			// Non-Color entries such as the Custom text are labelled with their own string.
			if (!(value is Color))
			{
				return value.ToString();
			}
			// The mask drops the alpha byte: opaque Color.blue gives 0xFF0000FF & 0xFFFFFF = 255,
			// matching COLOR_BLUE.
			int rgb = ((Color)value).getRGB() & COLOR_WHITE;
			// Color.green (0,255,0) matches COLOR_LIME, and Color.lightGray (192,192,192) matches
			// COLOR_SILVER; only new Color(COLOR_GREEN) is labelled Green.
			switch (rgb)
			{
				case COLOR_BLACK:
					return HtmlEditorUtils.getTranslation("Black");
				case COLOR_BLUE:
					return HtmlEditorUtils.getTranslation("Blue");
				case COLOR_CYAN:
					return HtmlEditorUtils.getTranslation("Cyan");
				case COLOR_GRAY:
					return HtmlEditorUtils.getTranslation("Gray");
				case COLOR_GREEN:
					return HtmlEditorUtils.getTranslation("Green");
				case COLOR_SILVER:
					return HtmlEditorUtils.getTranslation("Silver");
				case COLOR_FUCHSIA:
					return HtmlEditorUtils.getTranslation("Fuchsia");
				case COLOR_ORANGE:
					return HtmlEditorUtils.getTranslation("Orange");
				case COLOR_RED:
					return HtmlEditorUtils.getTranslation("Red");
				case COLOR_WHITE:
					return HtmlEditorUtils.getTranslation("White");
				case COLOR_YELLOW:
					return HtmlEditorUtils.getTranslation("Yellow");
				case COLOR_LIME:
					return HtmlEditorUtils.getTranslation("Lime");
				case COLOR_MAROON:
					return HtmlEditorUtils.getTranslation("Maroon");
				case COLOR_NAVY:
					return HtmlEditorUtils.getTranslation("Navy");
				case COLOR_OLIVE:
					return HtmlEditorUtils.getTranslation("Olive");
				case COLOR_PURPLE:
					return HtmlEditorUtils.getTranslation("Purple");
				case COLOR_TEAL:
					return HtmlEditorUtils.getTranslation("Teal");
				default:
					// Unmatched colors show as uppercase hex without zero padding, so rgb 0x00ABCD
					// gives "ABCD".
					return Integer.toHexString(rgb).ToUpperInvariant();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{159, 93, 162, 108, 105, 104, 109, 109, 108, 141})]
		private Image createImage(object o)
		{
			// For a Color, the swatch is filled over x 0..14, y 3..11, and the black outline
			// reaches x 15, y 12; other values leave the image unpainted.
			BufferedImage bufferedImage = new BufferedImage(16, 16, 6);
			if (o is Color)
			{
				Graphics graphics = bufferedImage.getGraphics();
				graphics.setColor((Color)o);
				graphics.fillRect(0, 3, 15, 9);
				graphics.setColor(Color.black);
				graphics.drawRect(0, 3, 15, 9);
			}
			return bufferedImage;
		}

		[LineNumberTable(new byte[] {159, 137, 130, 233, 125, 140, 136})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColorList()
		{
			actList = new ArrayList();
		}

		[LineNumberTable(new byte[] {159, 118, 130, 104, 105, 131})]
		public virtual Color getColor()
		{
			// Yields null when the stored value is the Custom text or any other non-Color.
			object obj = selectedColor;
			if (!(obj is Color))
			{
				obj = null;
			}
			return (Color)obj;
		}

		[LineNumberTable(new byte[] {159, 115, 130, 104})]
		public virtual void setColor(object selectedColor)
		{
			// Accepts any object; a non-Color makes the next mouseClickedCL open the chooser.
			this.selectedColor = selectedColor;
		}

		[LineNumberTable(new byte[] {159, 113, 162, 104})]
		public virtual void setSelectionColor(Color c)
		{
			// When non-null, this seeds the chooser in preference to currentColor.
			selectioncolor = c;
		}

		[LineNumberTable(128)]
		public virtual Color getSelectionColor()
		{
			return selectioncolor;
		}

		[LineNumberTable(new byte[] {159, 108, 66, 110})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addActionListener(ActionListener l)
		{
			actList.add(l);
		}

		[LineNumberTable(new byte[]
			{
				159, 101, 162, 103, 115, 109, 232, 74, 115, 115, 109, 125, 105, 105, 137, 234,
				44, 234, 86
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual JMenuItem[] getMenuItems()
		{
			ArrayList arrayList = new ArrayList();
			// Each entry gets its own ColorAction bound to this instance, with name and tooltip
			// both from getColorText.
			for (int i = 0; i < COLOR_ITEMS.size(); i++)
			{
				object obj = COLOR_ITEMS.get(i);
				javax.swing.Action action = new ColorAction(this);
				action.putValue("ShortDescription", getColorText(obj));
				action.putValue("Name", getColorText(obj));
				action.putValue("obj", obj);
				javax.swing.Action action2 = action;
				action2.putValue("SmallIcon", new ImageIcon(createImage(obj)));
				JMenuItem jMenuItem = new JMenuItem(action);
				// Only Color entries are remembered, so after the loop this holds the item of the
				// last Color, the one just before the Custom entry.
				if (obj is Color)
				{
					rememberedItem = jMenuItem;
				}
				arrayList.add(jMenuItem);
			}
			return (JMenuItem[])arrayList.toArray((object[])new JMenuItem[arrayList.size()]);
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 66, 171, 113, 113, 113, 113, 113, 113, 118, 113, 113, 113, 113, 118, 118, 118, 118, 118,
			118, 118
		})]
		static ColorList()
		{
			// This order fixes the menu order; the Custom string must stay last because
			// mouseClickedCL inserts at size()-1.
			COLOR_ITEMS = new ArrayList();
			COLOR_ITEMS.add(Color.black);
			COLOR_ITEMS.add(Color.blue);
			COLOR_ITEMS.add(Color.cyan);
			COLOR_ITEMS.add(Color.green);
			COLOR_ITEMS.add(Color.lightGray);
			COLOR_ITEMS.add(Color.magenta);
			COLOR_ITEMS.add(new Color(COLOR_ORANGE));
			COLOR_ITEMS.add(Color.red);
			COLOR_ITEMS.add(Color.white);
			COLOR_ITEMS.add(Color.yellow);
			COLOR_ITEMS.add(Color.gray);
			COLOR_ITEMS.add(new Color(COLOR_GREEN));
			COLOR_ITEMS.add(new Color(COLOR_MAROON));
			COLOR_ITEMS.add(new Color(COLOR_PURPLE));
			COLOR_ITEMS.add(new Color(COLOR_OLIVE));
			COLOR_ITEMS.add(new Color(COLOR_NAVY));
			COLOR_ITEMS.add(new Color(COLOR_TEAL));
			COLOR_ITEMS.add(HtmlEditorUtils.getTranslation("Custom"));
		}
	}
}
