/*
 * ExpandableComponent is a panel with a clickable arrow icon in a title row that shows or hides
 * one content component. Its ExpandableLayout routes each add by position: "North" goes into the
 * title row, "Center" becomes the content and "West" becomes an indenting strut. When a key is
 * given, the expanded state is read from user preferences at construction and written back on each
 * toggle if the node allows it. LineBreakPanel wraps a string across lines at the panel's current
 * width, using the same line-measuring loop to paint and to compute its preferred height.
 */
using java.awt;
using java.awt.@event;
using java.awt.font;
using java.text;
using java.util;
using javax.swing;
namespace cytanor.lib.swing.widgets
{
	public class ExpandableComponent : JPanel
	{
		private static string PREFS_NODE_PATH;

		/// <summary>
		/// Null when the node is not user-readable; then state is never loaded or saved.
		/// </summary>
		private static java.util.prefs.Preferences prefs;

		private static bool CAN_WRITE_TO_USER_PREFS;

		private static Icon expandedIcon;

		private static Icon collapsedIcon;

		private JLabel expandLabel;

		private JPanel titlePanel;

		private Component content;

		private Component strut;

		private string key;

		private bool expanded;

		private MouseListener mouseHandler;

		static ExpandableComponent()
		{
			PREFS_NODE_PATH = new java.lang.StringBuilder().append(cytanor.lib.util.PreferencesUtils.getRelativePrefPath(ikvm.@internal.ClassLiteral<ExpandableComponent>.Value)).append("/expandablecomponent").toString();
			prefs = cytanor.lib.util.PreferencesUtils.isUserReadable(PREFS_NODE_PATH) ? cytanor.lib.util.PreferencesUtils.userRoot().node(PREFS_NODE_PATH) : null;
			CAN_WRITE_TO_USER_PREFS = cytanor.lib.util.PreferencesUtils.isUserWriteable(PREFS_NODE_PATH);
			expandedIcon = cytanor.lib.core.LibBase.getInstance().getIcon("navi_down.gif");
			collapsedIcon = cytanor.lib.core.LibBase.getInstance().getIcon("navi_right.gif");
		}

		private Icon getExpandIcon()
		{
			return (isExpanded() ? expandedIcon : collapsedIcon);
		}

		public virtual void addContent(Component comp)
		{
			add(comp, "Center");
		}

		public virtual MouseListener getMouseHandler()
		{
			if (mouseHandler == null)
			{
				mouseHandler = new ExpandableComponent.ExpandMouseHandler(this);
			}
			return mouseHandler;
		}

		public virtual bool isExpanded()
		{
			return expanded;
		}

		public virtual JLabel getExpandLabel()
		{
			return expandLabel;
		}

		public virtual Component getContent()
		{
			return content;
		}

		public virtual Component getTitle()
		{
			// The title is whatever sits in the title panel's Center slot, since the arrow label
			// occupies West.
			return ((BorderLayout)titlePanel.getLayout()).getLayoutComponent("Center");
		}

		public virtual void setExpanded(bool expand)
		{
			// Nothing happens when the state is unchanged, so no needless revalidate or repaint.
			if (expanded != expand)
			{
				expanded = expand;
				// The strut indents the content by the arrow's width, so it is hidden together
				// with the content.
				strut.setVisible(expand);
				if (content != null)
				{
					content.setVisible(expand);
				}
				expandLabel.setIcon(getExpandIcon());
				revalidate();
				repaint();
			}
		}

		public virtual void addTitle(Component comp)
		{
			// Only a SolrivikTitleLine's text label gets the toggle handler and hand cursor; other
			// titles are added without them.
			if (comp is SolrivikTitleLine)
			{
				JLabel textLabel = ((SolrivikTitleLine)comp).getTextLabel();
				textLabel.addMouseListener(getMouseHandler());
				textLabel.setCursor(Cursor.getPredefinedCursor(Cursor.HAND_CURSOR));
			}
			// ExpandableLayout redirects this into titlePanel's Center, because only titlePanel
			// itself goes in this panel's North.
			add(comp, "North");
		}

		public ExpandableComponent(string key)
			 : this(key, expanded: true)
		{
		}

		public ExpandableComponent()
			 : this(null, expanded: true)
		{
		}

		public ExpandableComponent(string key, bool expanded)
		{
			// base.setLayout is needed because this class's own setLayout ignores calls; it must
			// run before the add calls below so they are routed.
			base.setLayout(new ExpandableComponent.ExpandableLayout(this, 5, 10));
			this.key = key;
			// A stored preference overrides the argument only when both key and prefs are
			// non-null: key "x" stored false with expanded true starts collapsed.
			this.expanded = (key != null && prefs != null) ? prefs.getBoolean(key, expanded) : expanded;
			expandLabel = new JLabel(getExpandIcon());
			titlePanel = new JPanel(new BorderLayout(5, 10));
			// Strut width equals the arrow label's preferred width, so the content lines up with
			// the title text beside the arrow.
			strut = javax.swing.Box.createHorizontalStrut(expandLabel.getPreferredSize().width);
			add(titlePanel, "North");
			titlePanel.add(expandLabel, "West");
			add(strut, "West");
			expandLabel.addMouseListener(getMouseHandler());
			expandLabel.setCursor(Cursor.getPredefinedCursor(Cursor.HAND_CURSOR));
		}

		public override Dimension getMaximumSize()
		{
			// Unbounded width but preferred height, so box layouts stretch it horizontally only.
			return new Dimension(2147483647, this.getPreferredSize().height);
		}

		/// <summary>
		/// Ignores any replacement, keeping ExpandableLayout in place.
		/// </summary>
		public sealed override void setLayout(LayoutManager mgr)
		{
		}

		internal class ExpandMouseHandler : MouseAdapter
		{
			internal ExpandableComponent owner;

			internal ExpandMouseHandler(ExpandableComponent owner)
			{
				this.owner = owner;
			}

			public override void mousePressed(MouseEvent e)
			{
				// Toggles on press, not click; the new state is saved only when key and prefs
				// exist and the node is writeable.
				owner.setExpanded(!owner.isExpanded());
				if (owner.key != null && prefs != null && CAN_WRITE_TO_USER_PREFS)
				{
					prefs.putBoolean(owner.key, owner.isExpanded());
				}
			}
		}

		internal class ExpandableLayout : BorderLayout
		{
			internal ExpandableComponent owner;

			public ExpandableLayout(ExpandableComponent owner, int hgap, int vgap)
				 : base(hgap, vgap)
			{
				this.owner = owner;
			}

			public override void addLayoutComponent(Component comp, object constraints)
			{
				// Only string constraints "North", "Center" and "West" are placed; other
				// constraints add nothing to the layout.
				if (constraints is string)
				{
					if (constraints.Equals("North"))
					{
						if (comp == owner.titlePanel)
						{
							base.addLayoutComponent(comp, constraints);
						}
						else
						{
							owner.titlePanel.add(comp, "Center");
						}
					}
					else if (constraints.Equals("Center"))
					{
						owner.content = comp;
						base.addLayoutComponent(comp, constraints);
						// Visibility follows the current state, so content added while collapsed
						// stays hidden.
						comp.setVisible(owner.isExpanded());
					}
					else if (constraints.Equals("West"))
					{
						owner.strut = comp;
						base.addLayoutComponent(comp, constraints);
						comp.setVisible(owner.isExpanded());
					}
				}
			}
		}
	}
	public class LineBreakPanel : JPanel
	{
		private LineBreakMeasurer measurer;

		private int beginIndex;

		private int endIndex;

		private AttributedString text;

		/// <summary>
		/// Family and size come from a default JLabel's font, captured once for all instances.
		/// </summary>
		private static Hashtable defaultAttributes;

		public LineBreakPanel(string text)
		{
			this.text = new AttributedString(text, defaultAttributes);
		}

		static LineBreakPanel()
		{
			defaultAttributes = new Hashtable();
			Font font = new JLabel().getFont();
			defaultAttributes.put(TextAttribute.FAMILY, font.getFamily());
			defaultAttributes.put(TextAttribute.SIZE, new java.lang.Float(font.getSize()));
		}

		protected override void paintComponent(Graphics g)
		{
			base.paintComponent(g);
			Graphics2D graphics2D = (Graphics2D)g;
			// Created lazily because the measurer needs a Graphics2D's font render context.
			if (measurer == null)
			{
				AttributedCharacterIterator iterator = text.getIterator();
				beginIndex = iterator.getBeginIndex();
				endIndex = iterator.getEndIndex();
				FontRenderContext fontRenderContext = graphics2D.getFontRenderContext();
				measurer = new LineBreakMeasurer(iterator, fontRenderContext);
			}
			// Wrap width is the current panel width; y advances by ascent then descent plus
			// leading, so ascent 10, descent 3, leading 1 put baselines at 10 and 24.
			float width = getSize().width;
			float num = 0f;
			measurer.setPosition(beginIndex);
			while (measurer.getPosition() < endIndex)
			{
				TextLayout textLayout = measurer.nextLayout(width);
				// Right-to-left lines are aligned to the right edge.
				float x = (!textLayout.isLeftToRight()) ? ((float)(width - textLayout.getAdvance())) : 0;
				float num2 = (float)((float)num + textLayout.getAscent());
				textLayout.draw(graphics2D, x, num2);
				num = (float)((float)num2 + ((float)textLayout.getDescent() + textLayout.getLeading()));
			}
		}

		public override Dimension getPreferredSize()
		{
			Graphics2D graphics2D = (Graphics2D)getGraphics();
			// getGraphics returns null when the panel is not displayable, so the base size is
			// used.
			if (graphics2D == null)
			{
				return base.getPreferredSize();
			}
			if (measurer == null)
			{
				AttributedCharacterIterator iterator = text.getIterator();
				beginIndex = iterator.getBeginIndex();
				endIndex = iterator.getEndIndex();
				FontRenderContext fontRenderContext = graphics2D.getFontRenderContext();
				measurer = new LineBreakMeasurer(iterator, fontRenderContext);
			}
			float width = getSize().width;
			float num = 0f;
			measurer.setPosition(beginIndex);
			while (measurer.getPosition() < endIndex)
			{
				TextLayout textLayout = measurer.nextLayout(width);
				float x = (!textLayout.isLeftToRight()) ? ((float)(width - textLayout.getAdvance())) : 0;
				float num2 = (float)((float)num + textLayout.getAscent());
				textLayout.draw(graphics2D, x, num2);
				num = (float)((float)num2 + ((float)textLayout.getDescent() + textLayout.getLeading()));
			}
			Dimension dimension = new Dimension();
			dimension.width = (int)width;
			// Height is the summed line heights plus 5; width is the current width, so height
			// follows the width the parent assigned.
			dimension.height = (int)num + 5;
			return dimension;
		}

		public override Dimension getMinimumSize()
		{
			// Minimum is the base preferred size, not the wrapped text size.
			return base.getPreferredSize();
		}
	}
}
