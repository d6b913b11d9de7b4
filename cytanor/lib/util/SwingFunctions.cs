/*
 * Static Swing helpers for building dialogs and forms: ordering dialog buttons by platform
 * convention, pairing min/max numeric fields whose constraints check each other, laying out grids,
 * making borders, centering windows and serializing text attribute sets. The private constructor
 * prevents instances, and all public methods are static. Shorter overloads fill in defaults and
 * call the full version. Several overloads pass their arguments through shared static scratch
 * arrays. A pool of SimpleAttributeSet objects moves between a free list and a used list through
 * newTemporarySet and freeTemporarySet.
 */
using cytanor.lib.core;
using cytanor.lib.log;
using cytanor.lib.swing;
using cytanor.lib.swing.api;
using cytanor.lib.swing.layout;
using cytanor.lib.swing.widgets;
using java.awt;
using javax.swing;
using javax.swing.text;

namespace cytanor.lib.util
{
	public class SwingFunctions : java.lang.Object
	{
		/// <summary>
		/// Ranks dialog buttons by their component name, which must be set to one of the
		/// solrivik.lib.* keys.
		/// </summary>
		internal class ButtonOrderComparator : java.lang.Object, java.util.Comparator
		{
			/// <summary>
			/// Sort ranks for the four known button names, fixed by the constructor; lower ranks
			/// sort first.
			/// </summary>
			private int okOrder;

			private int cancelOrder;

			private int applyOrder;

			private int helpOrder;

			public ButtonOrderComparator()
			{
				// The reversed order applies on macOS, or when the look and feel sets
				// OptionPane.isYesLast, and puts help first and OK last; elsewhere OK comes first
				// and help last.
				int num = (!OS.isMac() && !javax.swing.UIManager.getBoolean("OptionPane.isYesLast")) ? 0 : 1;
				if (num != 0)
				{
					this.okOrder = 4;
					this.cancelOrder = 3;
					this.applyOrder = 2;
					this.helpOrder = 1;
				}
				else
				{
					this.okOrder = 1;
					this.cancelOrder = 2;
					this.applyOrder = 3;
					this.helpOrder = 4;
				}
			}

			/// <summary>
			/// Maps a component name to its rank; null or any other name gives -1, which
			/// compareButtons treats as having no rank.
			/// </summary>
			private int getOrder(string str)
			{
				if ("solrivik.lib.ok".Equals(str))
				{
					return this.okOrder;
				}
				if ("solrivik.lib.cancel".Equals(str))
				{
					return this.cancelOrder;
				}
				if ("solrivik.lib.apply".Equals(str))
				{
					return this.applyOrder;
				}
				if ("solrivik.lib.help".Equals(str))
				{
					return this.helpOrder;
				}
				return -1;
			}

			public virtual int compareButtons(javax.swing.JButton jb1, javax.swing.JButton jb2)
			{
				string name = jb1.getName();
				string name2 = jb2.getName();
				int num = this.getOrder(name);
				int num2 = this.getOrder(name2);
				// A pair where either name is unknown counts as equal. Example on Windows: OK(1)
				// against Cancel(2) gives -1, so OK sorts first; on a Mac, 4 - 3 = 1 puts OK after
				// Cancel.
				if (num == -1 || num2 == -1)
				{
					return 0;
				}
				return num - num2;
			}

			public virtual int compare(object obj1, object obj2)
			{
				return this.compareButtons((javax.swing.JButton)obj1, (javax.swing.JButton)obj2);
			}

			/// <summary>
			/// Comparator equality falls back to the base object's identity comparison.
			/// </summary>
			bool java.util.Comparator.equals(object h)
			{
				return base.equals(h);
			}
		}

		/// <summary>
		/// Input constraint on one field that compares its number against a second, linked field
		/// using one of the ICOP_* operations (0 lower, 1 lower-or-equal, 2 equal, 3 greater, 4
		/// greater-or-equal).
		/// </summary>
		internal class RangeConstraint : java.lang.Object, InputConstraint
		{
			private ValidatingInputField otherField;

			private int operation;

			public RangeConstraint(ValidatingInputField vif, int i)
			{
				this.otherField = vif;
				this.operation = i;
			}

			/// <summary>
			/// Reads either field type as a double; any field that is not an IntegerInputField is
			/// cast to DoubleInputField.
			/// </summary>
			private double getNumber(ValidatingInputField vif)
			{
				if (vif is IntegerInputField)
				{
					return ((IntegerInputField)vif).getValue();
				}
				return ((DoubleInputField)vif).getValue();
			}

			/// <summary>
			/// Returns null when the relation between this field's value and the other field's
			/// value holds. Otherwise it returns a LogMessage of level 2 whose text is looked up
			/// from a message key, with both numbers as arguments. Example: operation 0 with input
			/// 5 and other 3 fails 5 &lt; 3, so the notlower key is used with 5 and 3.
			/// </summary>
			public virtual LogMessage confirmInput(ValidatingInputField input)
			{
				double num = this.getNumber(input);
				double num2 = this.getNumber(this.otherField);
				string text = null;
				// NaN on either side skips the comparison and reports the invalid-format key
				// instead.
				if (double.IsNaN(num) || double.IsNaN(num2))
				{
					text = "solrivik.lib.invalidformat";
				}
				else
				{
					switch (this.operation)
					{
					case 0:
						if (num < num2)
						{
							return null;
						}
						text = "solrivik.lib.notlower";
						break;
					case 1:
						if (num <= num2)
						{
							return null;
						}
						text = "solrivik.lib.notlowerequal";
						break;
					case 2:
						if (num == num2)
						{
							return null;
						}
						text = "solrivik.lib.notequal";
						break;
					case 3:
						if (num > num2)
						{
							return null;
						}
						text = "solrivik.lib.notgreater";
						break;
					case 4:
						if (num >= num2)
						{
							return null;
						}
						text = "solrivik.lib.notgreaterequal";
						break;
					}
				}
				return new LogMessage(2, LibBase.getInstance().msg(text, new object[]
				{
					new java.lang.Double(num),
					new java.lang.Double(num2)
				}));
			}
		}

		/// <summary>
		/// Scratch arrays reused by the fixed-arity mutex and group overloads to pass their
		/// arguments to the array versions.
		/// </summary>
		private static AbstractButton[] twoButtons;

		private static AbstractButton[] threeButtons;

		private static AbstractButton[] fourButtons;

		private static JComponent[] twoComponents;

		private static JComponent[] threeComponents;

		/// <summary>
		/// Pool of reusable SimpleAttributeSet objects: freeSets holds cleared sets ready to hand
		/// out, usedSets those currently handed out.
		/// </summary>
		private static java.util.Vector freeSets;

		private static java.util.Vector usedSets;
		/// <summary>
		/// Operation codes understood by RangeConstraint.
		/// </summary>
		private const int ICOP_LOWER = 0;
		private const int ICOP_LOWEREQUAL = 1;
		private const int ICOP_EQUAL = 2;
		private const int ICOP_GREATER = 3;
		private const int ICOP_GREATEREQUAL = 4;
		/// <summary>
		/// Side selectors for createSideBorder.
		/// </summary>
		public const int BORDER_TOP = 0;
		public const int BORDER_BOTTOM = 1;
		public const int BORDER_LEFT = 2;
		public const int BORDER_RIGHT = 3;
		public const int BS_WINDOWS = 0;
		public const int BS_LINUX = 1;
		public const int BS_MACOS = 2;

		static SwingFunctions()
		{
			SwingFunctions.twoButtons = new AbstractButton[2];
			SwingFunctions.threeButtons = new AbstractButton[3];
			SwingFunctions.fourButtons = new AbstractButton[4];
			SwingFunctions.twoComponents = new JComponent[2];
			SwingFunctions.threeComponents = new JComponent[3];
			SwingFunctions.freeSets = new java.util.Vector();
			SwingFunctions.usedSets = new java.util.Vector();
		}

		/// <summary>
		/// Centers the window on the default screen using its current size. Example: a 400x300
		/// window on a 1920x1080 screen is placed at (760, 390).
		/// </summary>
		public static void centerWindow(Window window)
		{
			Dimension size = window.getSize();
			Dimension screenSize = java.awt.Toolkit.getDefaultToolkit().getScreenSize();
			window.setBounds((screenSize.width - size.width) / 2, (screenSize.height - size.height) / 2, size.width, size.height);
		}

		/// <summary>
		/// 10 pixels of padding on all four sides, matching the gaps used by createGridLayout and
		/// createBorderLayout.
		/// </summary>
		public static javax.swing.border.Border createEmptyBorder()
		{
			return BorderFactory.createEmptyBorder(10, 10, 10, 10);
		}

		public static javax.swing.border.Border createSideBorder(int side)
		{
			return SwingFunctions.createSideBorder(side, null);
		}

		/// <summary>
		/// Sorts the array in place into the platform's dialog button order.
		/// </summary>
		public static void sortButtons(params JButton[] buttons)
		{
			java.util.Arrays.sort(buttons, new SwingFunctions.ButtonOrderComparator());
		}

		/// <summary>
		/// Pins minimum, preferred and maximum to the same size so layouts neither grow nor shrink
		/// the component.
		/// </summary>
		public static void setFixedSize(JComponent component, int width, int height)
		{
			component.setMaximumSize(new java.awt.Dimension(width, height));
			component.setMinimumSize(new java.awt.Dimension(width, height));
			component.setPreferredSize(new java.awt.Dimension(width, height));
		}

		/// <summary>
		/// Rollover button border drawn with the current look and feel's shadow and highlight
		/// colors, with one pixel of empty padding inside it.
		/// </summary>
		public static javax.swing.border.Border createRolloverBorder()
		{
			UIDefaults lookAndFeelDefaults = UIManager.getLookAndFeelDefaults();
			return new javax.swing.border.CompoundBorder(new javax.swing.plaf.basic.BasicBorders.RolloverButtonBorder(lookAndFeelDefaults.getColor("controlShadow"), lookAndFeelDefaults.getColor("controlDkShadow"), lookAndFeelDefaults.getColor("controlHighlight"), lookAndFeelDefaults.getColor("controlLtHighlight")), new javax.swing.border.EmptyBorder(1, 1, 1, 1));
		}

		/// <summary>
		/// Cells are numbered row by row, so cell (row, col) is child index row * cols + col; the
		/// parent's layout must be a SpringLayout.
		/// </summary>
		private static SpringLayout.Constraints getCellConstraints(int row, int col, Container c, int cols)
		{
			SpringLayout springLayout = (SpringLayout)c.getLayout();
			Component component = c.getComponent(row * cols + col);
			return springLayout.getConstraints(component);
		}

		/// <summary>
		/// Pins components to their minimum size where their type allows and returns {width fixed,
		/// height fixed}. Labels and buttons are fixed both ways, combo boxes and text fields only
		/// in height. A panel recurses into its children and fixes only the directions that every
		/// child fixed, so a panel with no children counts as fixed both ways. Any other component
		/// type is left alone and reports neither.
		/// </summary>
		private static bool[] limitSizes(JComponent jc)
		{
			bool[] array = new bool[]
			{
				false,
				false
			};
			if (jc is JLabel || jc is JButton)
			{
				SwingFunctions.fixSize(jc);
				array[0] = true;
				array[1] = true;
			}
			else if (jc is JComboBox || jc is JTextField)
			{
				SwingFunctions.fixHeight(jc);
				array[1] = true;
			}
			else if (jc is JPanel)
			{
				array[0] = true;
				array[1] = true;
				int componentCount = jc.getComponentCount();
				int i = 0;
				while (i < componentCount)
				{
					// Every child of a panel is cast to JComponent.
					JComponent component = (JComponent)jc.getComponent(i);
					bool[] array2 = SwingFunctions.limitSizes(component);
					array[0] = (array[0] && array2[0]);
					array[1] = (array[1] && array2[1]);
					i++;
				}
				if (array[0] && array[1])
				{
					SwingFunctions.fixSize(jc);
				}
				else if (array[1])
				{
					SwingFunctions.fixHeight(jc);
				}
				else if (array[0])
				{
					SwingFunctions.fixWidth(jc);
				}
			}
			return array;
		}

		/// <summary>
		/// Makes the preferred and maximum height equal to the minimum height, leaving widths free.
		/// </summary>
		private static void fixHeight(JComponent jc)
		{
			Dimension minimumSize = jc.getMinimumSize();
			Dimension preferredSize = jc.getPreferredSize();
			Dimension maximumSize = jc.getMaximumSize();
			preferredSize.height = minimumSize.height;
			maximumSize.height = minimumSize.height;
			jc.setPreferredSize(preferredSize);
			jc.setMaximumSize(maximumSize);
		}

		/// <summary>
		/// Width counterpart of fixHeight: preferred and maximum width become the minimum width.
		/// </summary>
		private static void fixWidth(JComponent jc)
		{
			Dimension minimumSize = jc.getMinimumSize();
			Dimension preferredSize = jc.getPreferredSize();
			Dimension maximumSize = jc.getMaximumSize();
			preferredSize.width = minimumSize.width;
			maximumSize.width = minimumSize.width;
			jc.setPreferredSize(preferredSize);
			jc.setMaximumSize(maximumSize);
		}

		/// <summary>
		/// Grid with 10-pixel horizontal and vertical gaps; GridLayout gives every cell the same
		/// size.
		/// </summary>
		public static GridLayout createGridLayout(int rows, int columns)
		{
			return new GridLayout(rows, columns, 10, 10);
		}

		/// <summary>
		/// One row with one equal-width cell per element, in array order.
		/// </summary>
		public static JComponent createHorizontalEquallyGroup(JComponent[] elements)
		{
			JPanel jPanel = new JPanel(SwingFunctions.createGridLayout(1, elements.Length));
			int num = 0;
			while (num < elements.Length)
			{
				jPanel.add(elements[num]);
				num++;
			}
			return jPanel;
		}

		/// <summary>
		/// Builds a linked pair of fields, both bounded to [min, max]. The first must stay below
		/// the second and the second above the first, or equality is allowed when equal is true.
		/// Each field's constraint reads the other field's current value when it confirms input.
		/// </summary>
		public static DoubleInputField[] createMinMaxInput(double min, double max, double currentmin, double currentmax, bool equal)
		{
			int num = equal ? 1 : 0;
			DoubleInputField[] array = new DoubleInputField[]
			{
				new DoubleInputField(currentmin, true, min, max),
				new DoubleInputField(currentmax, true, min, max)
			};
			// Operation 1 (lower or equal) or 0 (lower) for the minimum field, checked against the
			// maximum field.
			array[0].setConstraint(new SwingFunctions.RangeConstraint(array[1], ((num != 0) ? 1 : 0)));
			// Operation 4 (greater or equal) or 3 (greater) for the maximum field, checked against
			// the minimum field.
			array[1].setConstraint(new SwingFunctions.RangeConstraint(array[0], ((num != 0) ? 4 : 3)));
			return array;
		}

		/// <summary>
		/// Integer version of the min/max pair with the same linked constraints.
		/// </summary>
		public static IntegerInputField[] createMinMaxInput(int min, int max, int currentmin, int currentmax, bool equal)
		{
			int num = equal ? 1 : 0;
			IntegerInputField[] array = new IntegerInputField[]
			{
				new IntegerInputField(currentmin, true, min, max),
				new IntegerInputField(currentmax, true, min, max)
			};
			array[0].setConstraint(new SwingFunctions.RangeConstraint(array[1], ((num != 0) ? 1 : 0)));
			array[1].setConstraint(new SwingFunctions.RangeConstraint(array[0], ((num != 0) ? 4 : 3)));
			return array;
		}

		/// <summary>
		/// Lays components into rows whose column count is the alignment array's length. Each
		/// component gets the horizontal alignment of its column, taken as its index modulo the
		/// column count.
		/// </summary>
		public static JComponent createNonStretchableGrid(JComponent[] components, float[] alignment)
		{
			bool flag = alignment == null;
			if (flag)
			{
				// Default of two columns: first column aligned left (0), second right (1).
				alignment = new float[]
				{
					0f,
					1f
				};
			}
			// Row count uses integer division, e.g. 6 components in 2 columns give 3 rows.
			int row = components.Length / alignment.Length;
			JPanel jPanel = new JPanel(new NonStretchingGridLayout(row, alignment.Length, 10, 10));
			for (int i = 0; i < components.Length; i++)
			{
				components[i].setAlignmentX(alignment[i % alignment.Length]);
				jPanel.add(components[i]);
			}
			return jPanel;
		}

		/// <summary>
		/// Double one-pixel line on a single side, made from a dark and a bright line.
		/// CompoundBorder draws its first border outermost, so the dark line sits outside on top
		/// and left borders and inside on bottom and right borders. A side value outside 0..3 gives
		/// zero widths everywhere.
		/// </summary>
		public static javax.swing.border.Border createSideBorder(int side, Insets insets)
		{
			int topSize = (side == 0) ? 1 : 0;
			int bottomSize = (side == 1) ? 1 : 0;
			int leftSize = (side == 2) ? 1 : 0;
			int rightSize = (side == 3) ? 1 : 0;
			Color color = SolrivikLookAndFeel.ILNF_GRADIENTCOLOR.darker();
			Color color2 = SolrivikLookAndFeel.ILNF_GRADIENTCOLOR.brighter();
			javax.swing.border.CompoundBorder compoundBorder;
			if (side == 0 || side == 2)
			{
				compoundBorder = BorderFactory.createCompoundBorder(BorderFactory.createMatteBorder(topSize, leftSize, bottomSize, rightSize, color), BorderFactory.createMatteBorder(topSize, leftSize, bottomSize, rightSize, color2));
			}
			else
			{
				compoundBorder = BorderFactory.createCompoundBorder(BorderFactory.createMatteBorder(topSize, leftSize, bottomSize, rightSize, color2), BorderFactory.createMatteBorder(topSize, leftSize, bottomSize, rightSize, color));
			}
			// When insets are given, an empty border with those widths is added inside the lines
			// as padding.
			if (insets != null)
			{
				compoundBorder = BorderFactory.createCompoundBorder(compoundBorder, BorderFactory.createEmptyBorder(insets.top, insets.left, insets.bottom, insets.right));
			}
			return compoundBorder;
		}

		/// <summary>
		/// One column with one equal-height cell per element.
		/// </summary>
		public static JComponent createVerticalEquallyGroup(JComponent[] elements)
		{
			JPanel jPanel = new JPanel(SwingFunctions.createGridLayout(elements.Length, 1));
			int num = 0;
			while (num < elements.Length)
			{
				jPanel.add(elements[num]);
				num++;
			}
			return jPanel;
		}

		/// <summary>
		/// Makes preferred and maximum size equal to the minimum size in both directions.
		/// </summary>
		private static void fixSize(JComponent jc)
		{
			Dimension minimumSize = jc.getMinimumSize();
			Dimension preferredSize = jc.getPreferredSize();
			Dimension maximumSize = jc.getMaximumSize();
			preferredSize.width = minimumSize.width;
			preferredSize.height = minimumSize.height;
			maximumSize.width = minimumSize.width;
			maximumSize.height = minimumSize.height;
			jc.setPreferredSize(preferredSize);
			jc.setMaximumSize(maximumSize);
		}

		/// <summary>
		/// Reads an attribute set written by encodeAttributeSet back into receiver, or into a new
		/// SimpleAttributeSet when receiver is null, and returns the set that was filled. A
		/// ClassNotFoundException raised while reading is rethrown as an IOException with the same
		/// message.
		/// </summary>
		public static AttributeSet decodeAttributeSet(byte[] set, MutableAttributeSet receiver)
		{
			MutableAttributeSet mutableAttributeSet = receiver;
			java.io.ByteArrayInputStream stream = new java.io.ByteArrayInputStream(set);
			java.io.ObjectInputStream objectInputStream = new java.io.ObjectInputStream(stream);
			if (mutableAttributeSet == null)
			{
				mutableAttributeSet = new SimpleAttributeSet();
			}
			try
			{
				StyleContext.readAttributeSet(objectInputStream, mutableAttributeSet);
			}
			catch (java.lang.ClassNotFoundException ex)
			{
				throw new java.io.IOException(ex.getMessage());
			}
			return mutableAttributeSet;
		}

		/// <summary>
		/// Aligns the first rows * cols children of parent into a grid. Each column is as wide as
		/// its widest cell and each row as tall as its tallest cell, with xpad and ypad between
		/// them. A layout that is not a SpringLayout is replaced by a new one. With limit set,
		/// every child is first pinned to its minimum size by limitSizes.
		/// </summary>
		public static void makeCompactGrid(Container parent, int rows, int cols, int xpad, int ypad, bool limit)
		{
			javax.swing.Spring xPad = Spring.constant(xpad);
			javax.swing.Spring yPad = Spring.constant(ypad);
			SpringLayout springLayout = parent.getLayout() as SpringLayout;
			if (springLayout == null)
			{
				springLayout = new SpringLayout();
				parent.setLayout(springLayout);
			}
			if (limit)
			{
				int i = 0;
				while (i < parent.getComponentCount())
				{
					Component component = parent.getComponent(i);
					SwingFunctions.limitSizes((JComponent)component);
					i++;
				}
			}
			// Columns: x is the running left edge. Example with widths 50 and 80 and xpad 10:
			// column 0 starts at 0, column 1 at 60, and x ends at 150.
			javax.swing.Spring x = Spring.constant(0);
			int col = 0;
			while (col < cols)
			{
				javax.swing.Spring spring = Spring.constant(0);
				for (int k = 0; k < rows; k++)
				{
					spring = Spring.max(spring, SwingFunctions.getCellConstraints(k, col, parent, cols).getWidth());
				}
				for (int k = 0; k < rows; k++)
				{
					SpringLayout.Constraints cellConstraints = SwingFunctions.getCellConstraints(k, col, parent, cols);
					cellConstraints.setX(x);
					cellConstraints.setWidth(spring);
				}
				x = Spring.sum(x, Spring.sum(spring, xPad));
				col++;
			}
			// Rows work the same way downward, with spring2 as the running top edge.
			javax.swing.Spring spring2 = Spring.constant(0);
			int row = 0;
			while (row < rows)
			{
				javax.swing.Spring spring3 = Spring.constant(0);
				for (int l = 0; l < cols; l++)
				{
					spring3 = Spring.max(spring3, SwingFunctions.getCellConstraints(row, l, parent, cols).getHeight());
				}
				for (int l = 0; l < cols; l++)
				{
					SpringLayout.Constraints cellConstraints = SwingFunctions.getCellConstraints(row, l, parent, cols);
					cellConstraints.setY(spring2);
					cellConstraints.setHeight(spring3);
				}
				spring2 = Spring.sum(spring2, Spring.sum(spring3, yPad));
				row++;
			}
			// The last pad was added after the final column and row, so it is taken off again; in
			// the example above the parent's East edge ends at 140.
			javax.swing.Spring height = Spring.sum(spring2, Spring.minus(yPad));
			javax.swing.Spring width = Spring.sum(x, Spring.minus(xPad));
			SpringLayout.Constraints constraints = springLayout.getConstraints(parent);
			constraints.setConstraint("South", height);
			constraints.setConstraint("East", width);
		}

		/// <summary>
		/// Puts the buttons in a new ButtonGroup so selecting one deselects the others.
		/// </summary>
		public static void mutex(AbstractButton[] buttons)
		{
			ButtonGroup buttonGroup = new ButtonGroup();
			int num = 0;
			while (num < buttons.Length)
			{
				buttonGroup.add(buttons[num]);
				num++;
			}
		}

		/// <summary>
		/// Sets minimum and preferred size; the maximum size is left as it was.
		/// </summary>
		public static void setMinimumSize(JComponent component, int width, int height)
		{
			component.setMinimumSize(new java.awt.Dimension(width, height));
			component.setPreferredSize(new java.awt.Dimension(width, height));
		}

		private SwingFunctions()
		{
		}

		/// <summary>
		/// Bounding rectangle of all children in the container's coordinates. The left and top
		/// edges start at the container's width and height and shrink to the smallest child x and
		/// y. The right and bottom edges start at 0 and grow.
		/// </summary>
		public static java.awt.Rectangle calculateSpan(Container container)
		{
			int width = container.getWidth();
			int height = container.getHeight();
			int num = 0;
			int num2 = 0;
			int componentCount = container.getComponentCount();
			for (int i = 0; i < componentCount; i++)
			{
				Component component = container.getComponent(i);
				java.awt.Rectangle bounds = component.getBounds();
				width = java.lang.Math.min(width, bounds.x);
				height = java.lang.Math.min(height, bounds.y);
				num = java.lang.Math.max(num, bounds.x + bounds.width);
				num2 = java.lang.Math.max(num2, bounds.y + bounds.height);
			}
			return new java.awt.Rectangle(width, height, num - width, num2 - height);
		}

		public static BorderLayout createBorderLayout()
		{
			return new BorderLayout(10, 10);
		}

		/// <summary>
		/// The scratch slots are cleared after use so the shared array holds no reference to the
		/// buttons.
		/// </summary>
		public static void mutex(AbstractButton button1, AbstractButton button2)
		{
			SwingFunctions.twoButtons[0] = button1;
			SwingFunctions.twoButtons[1] = button2;
			SwingFunctions.mutex(SwingFunctions.twoButtons);
			SwingFunctions.twoButtons[0] = null;
			SwingFunctions.twoButtons[1] = null;
		}

		public static void mutex(AbstractButton button1, AbstractButton button2, AbstractButton button3)
		{
			SwingFunctions.threeButtons[0] = button1;
			SwingFunctions.threeButtons[1] = button2;
			SwingFunctions.threeButtons[2] = button3;
			SwingFunctions.mutex(SwingFunctions.threeButtons);
			SwingFunctions.threeButtons[0] = null;
			SwingFunctions.threeButtons[1] = null;
			SwingFunctions.threeButtons[2] = null;
		}

		public static void mutex(AbstractButton button1, AbstractButton button2, AbstractButton button3, AbstractButton button4)
		{
			SwingFunctions.fourButtons[0] = button1;
			SwingFunctions.fourButtons[1] = button2;
			SwingFunctions.fourButtons[2] = button3;
			SwingFunctions.fourButtons[3] = button4;
			SwingFunctions.mutex(SwingFunctions.fourButtons);
			SwingFunctions.fourButtons[0] = null;
			SwingFunctions.fourButtons[1] = null;
			SwingFunctions.fourButtons[2] = null;
			SwingFunctions.fourButtons[3] = null;
		}

		/// <summary>
		/// Same grid with no size limiting.
		/// </summary>
		public static void makeCompactGrid(Container parent, int rows, int cols, int xpad, int ypad)
		{
			SwingFunctions.makeCompactGrid(parent, rows, cols, xpad, ypad, false);
		}

		/// <summary>
		/// Grid with 10-pixel gaps.
		/// </summary>
		public static void makeCompactGrid(Container parent, int rows, int cols)
		{
			SwingFunctions.makeCompactGrid(parent, rows, cols, 10, 10, false);
		}

		public static void makeCompactGrid(Container parent, int rows, int cols, bool limit)
		{
			int num = limit ? 1 : 0;
			SwingFunctions.makeCompactGrid(parent, rows, cols, 10, 10, num != 0);
		}

		/// <summary>
		/// Forces preferred and maximum height to the given value, keeping the current widths.
		/// </summary>
		public static void setMaximumHeight(JComponent component, int height)
		{
			Dimension preferredSize = component.getPreferredSize();
			Dimension maximumSize = component.getMaximumSize();
			preferredSize.height = height;
			maximumSize.height = height;
			component.setPreferredSize(preferredSize);
			component.setMaximumSize(maximumSize);
		}

		/// <summary>
		/// Centers win over owner using the owner's top-left corner and both sizes; with no owner
		/// it centers on screen. Example: an owner at (100, 100) sized 800x600 and a 400x300 window
		/// give (300, 250). A window larger than its owner gets a negative offset and extends past
		/// it.
		/// </summary>
		public static void centerWindow(Window win, Window owner)
		{
			bool flag = owner == null;
			if (flag)
			{
				SwingFunctions.centerWindow(win);
			}
			else
			{
				Dimension size = win.getSize();
				Dimension size2 = owner.getSize();
				int num = size2.width - size.width;
				int num2 = size2.height - size.height;
				Point location = owner.getLocation();
				win.setBounds(location.x + num / 2, location.y + num2 / 2, size.width, size.height);
			}
		}

		/// <summary>
		/// Euclidean distance over red, green, blue and alpha, truncated to int. Example: opaque
		/// black and opaque white differ by 255 in three channels, giving sqrt(195075) ≈ 441.7,
		/// returned as 441.
		/// </summary>
		public static int distance(java.awt.Color c1, java.awt.Color c2)
		{
			int num = c1.getRed() - c2.getRed();
			int num2 = c1.getBlue() - c2.getBlue();
			int num3 = c1.getGreen() - c2.getGreen();
			int num4 = c1.getAlpha() - c2.getAlpha();
			return (int)java.lang.Math.sqrt(num * num + num2 * num2 + num3 * num3 + num4 * num4);
		}

		/// <summary>
		/// Writes the set through StyleContext.writeAttributeSet into Java object serialization and
		/// returns the bytes; decodeAttributeSet reverses it. The stream is flushed before the
		/// bytes are taken so buffered data is included.
		/// </summary>
		public static byte[] encodeAttributeSet(AttributeSet set)
		{
			java.io.ByteArrayOutputStream byteArrayOutputStream = new java.io.ByteArrayOutputStream();
			java.io.ObjectOutputStream objectOutputStream = new java.io.ObjectOutputStream(byteArrayOutputStream);
			StyleContext.writeAttributeSet(objectOutputStream, set);
			objectOutputStream.flush();
			return byteArrayOutputStream.toByteArray();
		}

		public static AttributeSet decodeAttributeSet(byte[] set)
		{
			return SwingFunctions.decodeAttributeSet(set, null);
		}

		/// <summary>
		/// Hands out a pooled set, or creates a new one when none is free, and records it as in
		/// use. A reused set comes back empty because freeTemporarySet clears each set before
		/// returning it to the pool.
		/// </summary>
		public static SimpleAttributeSet newTemporarySet()
		{
			SimpleAttributeSet simpleAttributeSet;
			if (SwingFunctions.freeSets.isEmpty())
			{
				simpleAttributeSet = new SimpleAttributeSet();
			}
			else
			{
				simpleAttributeSet = (SimpleAttributeSet)SwingFunctions.freeSets.remove(0);
			}
			SwingFunctions.usedSets.add(simpleAttributeSet);
			return simpleAttributeSet;
		}

		/// <summary>
		/// Clears all attributes and moves the set from the used list to the free list. The caller
		/// must stop using it, since the next newTemporarySet may return it.
		/// </summary>
		public static void freeTemporarySet(SimpleAttributeSet set)
		{
			set.removeAttributes(set.getAttributeNames());
			SwingFunctions.usedSets.remove(set);
			SwingFunctions.freeSets.add(set);
		}

		public static IntegerInputField[] createMinMaxInput(int min, int max, int currentmin, int currentmax)
		{
			return SwingFunctions.createMinMaxInput(min, max, currentmin, currentmax, false);
		}

		public static DoubleInputField[] createMinMaxInput(double min, double max, double currentmin, double currentmax)
		{
			return SwingFunctions.createMinMaxInput(min, max, currentmin, currentmax, false);
		}

		public static JComponent createNonStretchableGrid(JComponent[] components)
		{
			return SwingFunctions.createNonStretchableGrid(components, null);
		}

		/// <summary>
		/// Adds up the locations of component and each ancestor below parent, giving component's
		/// position in parent's coordinates. Example: a button at (5, 5) inside a panel at (20, 30)
		/// inside parent gives (25, 35). If parent is not an ancestor, the walk reaches the
		/// top-level container and includes its location too.
		/// </summary>
		public static java.awt.Point calculateOffset(Component component, Component parent)
		{
			Point point = new Point(component.getLocation());
			while (component.getParent() != null && component.getParent() != parent)
			{
				component = component.getParent();
				Point location = ((Container)component).getLocation();
				point.x += location.x;
				point.y += location.y;
			}
			return point;
		}

		/// <summary>
		/// XORs each color channel with the background's; alpha is not carried over, so the result
		/// is opaque. Example: red (255, 0, 0) on white (255, 255, 255) gives cyan (0, 255, 255).
		/// </summary>
		public static java.awt.Color createContrastedColor(java.awt.Color color, java.awt.Color background)
		{
			int num = color.getRed() ^ background.getRed();
			int num2 = color.getGreen() ^ background.getGreen();
			int num3 = color.getBlue() ^ background.getBlue();
			return new java.awt.Color(num, num2, num3);
		}

		/// <summary>
		/// Passes the pair through the shared two-element array, which the group method reads only
		/// during the call.
		/// </summary>
		public static JComponent createHorizontalEquallyGroup(JComponent first, JComponent second)
		{
			SwingFunctions.twoComponents[0] = first;
			SwingFunctions.twoComponents[1] = second;
			return SwingFunctions.createHorizontalEquallyGroup(SwingFunctions.twoComponents);
		}

		public static JComponent createHorizontalEquallyGroup(JComponent first, JComponent second, JComponent third)
		{
			SwingFunctions.threeComponents[0] = first;
			SwingFunctions.threeComponents[1] = second;
			SwingFunctions.threeComponents[2] = third;
			return SwingFunctions.createHorizontalEquallyGroup(SwingFunctions.threeComponents);
		}

		public static JComponent createVerticalEquallyGroup(JComponent first, JComponent second)
		{
			SwingFunctions.twoComponents[0] = first;
			SwingFunctions.twoComponents[1] = second;
			return SwingFunctions.createVerticalEquallyGroup(SwingFunctions.twoComponents);
		}

		public static JComponent createVerticalEquallyGroup(JComponent first, JComponent second, JComponent third)
		{
			SwingFunctions.threeComponents[0] = first;
			SwingFunctions.threeComponents[1] = second;
			SwingFunctions.threeComponents[2] = third;
			return SwingFunctions.createVerticalEquallyGroup(SwingFunctions.threeComponents);
		}

		/// <summary>
		/// Button whose minimum and preferred size is the icon plus dx pixels on the left and right
		/// and dy on top and bottom. Example: a 16x16 icon with dx = dy = 4 gives 24x24.
		/// </summary>
		public static JButton createIconButton(javax.swing.Icon icon, int dx, int dy)
		{
			JButton jButton = new JButton(icon);
			SwingFunctions.setMinimumSize(jButton, icon.getIconWidth() + 2 * dx, icon.getIconHeight() + 2 * dy);
			return jButton;
		}
	}
}
