using cytanor.html;
using cytanor.html.css;
using cytanor.html.parser.converter;
using IKVM.Attributes;
using java.awt;
using java.awt.@event;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;
using Attribute = cytanor.html.css.CSS.Attribute;

namespace cytanor.editor
{
	/// <summary>
	/// HTML-Editor-Toolbar
	/// </summary>
	/// <seealso cref="cytanor.editor.BaseEditor" />
	[Implements(new string[] { "java.awt.event.ContainerListener" })]
	public class BaseEditorToolBar : java.lang.Object, ContainerListener, EventListener
	{
		// This is an ordered list of toolbar components with a visibility flag and separator
		// rules. The toolbar lays out a group only when it is non-empty and enabled.
		internal class ComponentGroup : java.util.ArrayList
		{
			private const long serialVersionUID = -8231009536777119100L;
			private bool leftSepRequired;
			private bool rightSepRequired;
			private bool enabled;
			internal BaseEditorToolBar owner;

			public ComponentGroup(BaseEditorToolBar owner, bool requiresLeftSep, bool requiresRightSep)
			{
				this.owner = owner;
				enabled = true;
				leftSepRequired = requiresLeftSep;
				rightSepRequired = requiresRightSep;
			}

			public virtual void setRequiresLeftSep(bool requiresLeftSep)
			{
				leftSepRequired = requiresLeftSep;
			}

			public virtual void setRequiresRightSep(bool requiresRightSep)
			{
				rightSepRequired = requiresRightSep;
			}

			public virtual void setEnabled(bool enabled)
			{
				this.enabled = enabled;
			}

			public virtual bool isEnabled()
			{
				return enabled;
			}

			public virtual bool requiresLeftSep()
			{
				return leftSepRequired;
			}

			public virtual bool requiresRightSep()
			{
				return rightSepRequired;
			}

			public override object remove(int index)
			{
				return base.remove(index);
			}

			public override void add(int index, object element)
			{
				base.add(index, element);
			}

			public override bool add(object o)
			{
				return base.add(o);
			}

			public override bool addAll(java.util.Collection c)
			{
				return base.addAll(c);
			}

			public override bool addAll(int index, java.util.Collection c)
			{
				return base.addAll(index, c);
			}

			public override void clear()
			{
				base.clear();
			}

			public override bool remove(object o)
			{
				return base.remove(o);
			}

			public override bool removeAll(java.util.Collection c)
			{
				return base.removeAll(c);
			}

			public override bool retainAll(java.util.Collection c)
			{
				return base.retainAll(c);
			}

			public override string toString()
			{
				java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
				stringBuilder.append("ComponentGroup( enabled=").append(enabled).append(" )\n");
				stringBuilder.append(base.toString());
				return stringBuilder.toString();
			}
		}

		internal class MyFilter : javax.swing.text.DocumentFilter
		{
			internal MyFilter()
			{
			}

			/// <summary>
			/// Only digits and the character tested below are kept. For example, "12a.5" becomes
			/// "12.5". Signs, letters and spaces are dropped, so the field cannot hold a negative
			/// value. An empty result simply inserts nothing.
			/// </summary>
			private string filterPositiveNumber(string @string)
			{
				java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
				char[] array = java.lang.String.instancehelper_toCharArray(@string);
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					int c = (int)array[i];
					if (java.lang.Character.isDigit((char)c) || c == 46)
					{
						stringBuilder.append((char)c);
					}
				}
				return stringBuilder.toString();
			}

			/// <summary>
			/// Typed and pasted text both pass through the filter. Removals are let through
			/// unchanged.
			/// </summary>
			public override void insertString(javax.swing.text.DocumentFilter.FilterBypass bypass, int off, string @string, javax.swing.text.AttributeSet attr)
			{
				bypass.insertString(off, this.filterPositiveNumber(@string), attr);
			}

			public override void remove(javax.swing.text.DocumentFilter.FilterBypass bypass, int offset, int length)
			{
				bypass.remove(offset, length);
			}

			public override void replace(javax.swing.text.DocumentFilter.FilterBypass bypass, int off, int len, string str, javax.swing.text.AttributeSet attr)
			{
				bypass.replace(off, len, this.filterPositiveNumber(str), attr);
			}
		}

		/// <summary>
		/// Identifier for the components
		/// </summary>
		public sealed class DEFAULT_COMPONENTS : java.lang.Enum
		{
			/// <summary>
			/// The ordinals follow the declaration order, and each name is set on its component
			/// with setName.
			/// </summary>
			public enum __Enum
			{
				btnAutoSpellCheck,
				btnCheckSpelling,
				cmbFontFamily,
				cmbFontSize,
				ddbFontColor,
				btnBold,
				btnItalic,
				btnUnderline,
				btnAlignLeft,
				btnAlignCenter,
				btnAlignRight,
				btnAlignJustify,
				btnUnorderedList,
				btnOrderedList,
				btnIndentIncrease,
				btnIndentDecrease,
				btnHorizontalRule,
				btnAddImage,
				btnHyperlink,
				btnUndo,
				btnRedo,
				btnFind,
				btnChangeFormat
			}

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS AUTO_SPELL_CHECK;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS CHECK_SPELLING;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS FONT_FAMILY;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS FONT_SIZE;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS FONT_COLOR;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS BOLD;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS ITALIC;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS UNDERLINE;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS ALIGN_LEFT;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS ALIGN_CENTER;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS ALIGN_RIGHT;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS ALIGN_JUSTIFY;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS UNORDERED_LIST;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS ORDERED_LIST;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS INDENT_INCREASE;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS INDENT_DECREASE;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS HORIZONTAL_RULE;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS ADD_IMAGE;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS HYPERLINK;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS UNDO;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS REDO;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS FIND;

			internal static readonly BaseEditorToolBar.DEFAULT_COMPONENTS CHANGE_FORMAT;

			private static readonly BaseEditorToolBar.DEFAULT_COMPONENTS[] VALUES;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnAutoSpellCheck => BaseEditorToolBar.DEFAULT_COMPONENTS.AUTO_SPELL_CHECK;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnCheckSpelling => BaseEditorToolBar.DEFAULT_COMPONENTS.CHECK_SPELLING;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS cmbFontFamily => BaseEditorToolBar.DEFAULT_COMPONENTS.FONT_FAMILY;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS cmbFontSize => BaseEditorToolBar.DEFAULT_COMPONENTS.FONT_SIZE;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS ddbFontColor => BaseEditorToolBar.DEFAULT_COMPONENTS.FONT_COLOR;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnBold => BaseEditorToolBar.DEFAULT_COMPONENTS.BOLD;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnItalic => BaseEditorToolBar.DEFAULT_COMPONENTS.ITALIC;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnUnderline => BaseEditorToolBar.DEFAULT_COMPONENTS.UNDERLINE;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnAlignLeft => BaseEditorToolBar.DEFAULT_COMPONENTS.ALIGN_LEFT;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnAlignCenter => BaseEditorToolBar.DEFAULT_COMPONENTS.ALIGN_CENTER;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnAlignRight => BaseEditorToolBar.DEFAULT_COMPONENTS.ALIGN_RIGHT;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnAlignJustify => BaseEditorToolBar.DEFAULT_COMPONENTS.ALIGN_JUSTIFY;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnUnorderedList => BaseEditorToolBar.DEFAULT_COMPONENTS.UNORDERED_LIST;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnOrderedList => BaseEditorToolBar.DEFAULT_COMPONENTS.ORDERED_LIST;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnIndentIncrease => BaseEditorToolBar.DEFAULT_COMPONENTS.INDENT_INCREASE;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnIndentDecrease => BaseEditorToolBar.DEFAULT_COMPONENTS.INDENT_DECREASE;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnHorizontalRule => BaseEditorToolBar.DEFAULT_COMPONENTS.HORIZONTAL_RULE;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnAddImage => BaseEditorToolBar.DEFAULT_COMPONENTS.ADD_IMAGE;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnHyperlink => BaseEditorToolBar.DEFAULT_COMPONENTS.HYPERLINK;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnUndo => BaseEditorToolBar.DEFAULT_COMPONENTS.UNDO;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnRedo => BaseEditorToolBar.DEFAULT_COMPONENTS.REDO;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnFind => BaseEditorToolBar.DEFAULT_COMPONENTS.FIND;

			public static BaseEditorToolBar.DEFAULT_COMPONENTS btnChangeFormat => BaseEditorToolBar.DEFAULT_COMPONENTS.CHANGE_FORMAT;

			private DEFAULT_COMPONENTS(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static BaseEditorToolBar.DEFAULT_COMPONENTS[] values()
			{
				// A copy is returned, so callers cannot reorder the shared array.
				return (BaseEditorToolBar.DEFAULT_COMPONENTS[])VALUES.Clone();
			}

			public static BaseEditorToolBar.DEFAULT_COMPONENTS valueOf(string name)
			{
				return (BaseEditorToolBar.DEFAULT_COMPONENTS)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<BaseEditorToolBar.DEFAULT_COMPONENTS>.Value, name);
			}

			static DEFAULT_COMPONENTS()
			{
				AUTO_SPELL_CHECK = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnAutoSpellCheck", 0);
				CHECK_SPELLING = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnCheckSpelling", 1);
				FONT_FAMILY = new BaseEditorToolBar.DEFAULT_COMPONENTS("cmbFontFamily", 2);
				FONT_SIZE = new BaseEditorToolBar.DEFAULT_COMPONENTS("cmbFontSize", 3);
				FONT_COLOR = new BaseEditorToolBar.DEFAULT_COMPONENTS("ddbFontColor", 4);
				BOLD = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnBold", 5);
				ITALIC = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnItalic", 6);
				UNDERLINE = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnUnderline", 7);
				ALIGN_LEFT = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnAlignLeft", 8);
				ALIGN_CENTER = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnAlignCenter", 9);
				ALIGN_RIGHT = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnAlignRight", 10);
				ALIGN_JUSTIFY = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnAlignJustify", 11);
				UNORDERED_LIST = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnUnorderedList", 12);
				ORDERED_LIST = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnOrderedList", 13);
				INDENT_INCREASE = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnIndentIncrease", 14);
				INDENT_DECREASE = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnIndentDecrease", 15);
				HORIZONTAL_RULE = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnHorizontalRule", 16);
				ADD_IMAGE = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnAddImage", 17);
				HYPERLINK = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnHyperlink", 18);
				UNDO = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnUndo", 19);
				REDO = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnRedo", 20);
				FIND = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnFind", 21);
				CHANGE_FORMAT = new BaseEditorToolBar.DEFAULT_COMPONENTS("btnChangeFormat", 22);
				VALUES = new BaseEditorToolBar.DEFAULT_COMPONENTS[]
				{
					AUTO_SPELL_CHECK,
					CHECK_SPELLING,
					FONT_FAMILY,
					FONT_SIZE,
					FONT_COLOR,
					BOLD,
					ITALIC,
					UNDERLINE,
					ALIGN_LEFT,
					ALIGN_CENTER,
					ALIGN_RIGHT,
					ALIGN_JUSTIFY,
					UNORDERED_LIST,
					ORDERED_LIST,
					INDENT_INCREASE,
					INDENT_DECREASE,
					HORIZONTAL_RULE,
					ADD_IMAGE,
					HYPERLINK,
					UNDO,
					REDO,
					FIND,
					CHANGE_FORMAT
				};
			}
		}

		internal class FontColorMouseListener : MouseAdapter
		{
			internal BaseEditorToolBar owner;

			internal FontColorMouseListener(BaseEditorToolBar owner)
			{
				this.owner = owner;
			}

			public override void mousePressed(MouseEvent e)
			{
				if (((Component)owner.text).isEnabled())
				{
					// A press to the left of the rightmost 14 pixels applies the colour currently
					// shown on the button. A press on the right part opens the colour menu
					// instead.
					if (e.getX() < ((JComponent)owner.fontColor).getWidth() - 14)
					{
						SimpleAttributeSet attributeSet = new SimpleAttributeSet();
						CSS.setTextColor(attributeSet, ((ColorButton)owner.fontColor).getColor());
						owner.text.setCharacterAttributes(attributeSet, false);
					}
					else if (((Component)owner.fontColor).isShowing())
					{
						// The menu is rebuilt from the list's items on every opening.
						owner.colorMenu.removeAll();
						JMenuItem[] array = owner.colorList.getMenuItems();
						int num = array.Length;
						for (int i = 0; i < num; i++)
						{
							JMenuItem jMenuItem = array[i];
							owner.colorMenu.add(jMenuItem);
						}
						owner.colorMenu.show(owner.fontColor, 0, ((JComponent)owner.fontColor).getHeight() - 2);
					}
					else
					{
						// If the button is not showing, the menu is placed relative to the
						// editor's parent. The parent's position serves as a fallback when the
						// component's own screen position cannot be read.
						Component component = e.getComponent();
						if (component != null && component.isShowing())
						{
							Point point = ((Component)owner.editor.getParent()).getLocationOnScreen();
							try
							{
								point = component.getLocationOnScreen();
							}
							catch (System.Exception)
							{
							}
							Point point2 = ((Component)owner.editor.getParent()).getLocationOnScreen();
							owner.colorMenu.show(owner.editor.getParent(), point.x - point2.x, point.y - point2.y);
						}
					}
				}
				// The press is consumed in every case, so no other listener acts on it.
				e.consume();
			}
		}

		internal class SpellCheckActivation : java.lang.Object, SpellCheckerProxy.ActivationCallback
		{
			internal BaseEditorToolBar owner;

			internal SpellCheckActivation(BaseEditorToolBar owner)
			{
				this.owner = owner;
			}

			public virtual void setActive(bool active)
			{
				// Hiding and showing both spell buttons follows the spell checker's activation.
				// The stored activator is cleared once the callback has fired.
				int num = (active ? 1 : 0);
				if (owner.toolbar != null)
				{
					((JComponent)owner.toolbar).putClientProperty("activator", null);
				}
				((JComponent)owner.spellchecker).setVisible(num != 0);
				((JComponent)owner.autoSpell).setVisible(num != 0);
			}
		}

		internal class ToolbarCaretListener : java.lang.Object, CaretListener, EventListener
		{
			internal BaseEditorToolBar owner;

			internal ToolbarCaretListener(BaseEditorToolBar owner)
			{
				this.owner = owner;
			}

			public virtual void caretUpdate(CaretEvent ev)
			{
				try
				{
					// While this flag is set, the action listener ignores every event. Setting the
					// combo boxes and toggle buttons below fires action events, and without the
					// flag those events would write the displayed values back into the text as new
					// attributes. It is cleared in the finally block, so an exception cannot leave
					// the toolbar deaf to user input.
					owner.isCaretUpdate = true;
					int num = owner.checkCaretRange(ev.getMark());
					int num2 = owner.checkCaretRange(ev.getDot());
					// The caret is reset only when clamping changed a value, so a valid caret is
					// never touched. The dot is set first and then moved back to the clamped mark,
					// which keeps the selection's direction.
					if (num != ev.getMark() || num2 != ev.getDot())
					{
						Caret caret = ((JTextComponent)owner.text).getCaret();
						caret.setDot(num2);
						caret.moveDot(num);
					}
					View view = owner.getCurrentView();
					cytanor.html.views.BoxView boxView = null;
					if (view is cytanor.html.views.BoxView)
					{
						boxView = (cytanor.html.views.BoxView)view;
					}
					MutableAttributeSet mutableAttributeSet = ((StyledEditorKit)((JEditorPane)owner.text).getEditorKit()).getInputAttributes();
					if (mutableAttributeSet != null)
					{
						// A value of -1 means no size was found, and it leaves the size box empty.
						// The second attribute is read after the first, so if both are present the
						// second one decides. A Float is taken as it stands, while a FontSize
						// needs a box view to resolve against.
						float num3 = -1f;
						object attribute = mutableAttributeSet.getAttribute(TemporaryStyle.Attribute.FONT_SIZE);
						if (attribute != null)
						{
							if (boxView != null && attribute is FontSize)
							{
								num3 = ((FontSize)attribute).getValue(boxView);
							}
							if (attribute is java.lang.Float)
							{
								num3 = ((java.lang.Float)attribute).floatValue();
							}
						}
						attribute = mutableAttributeSet.getAttribute(Attribute.FONT_SIZE);
						if (attribute != null)
						{
							if (boxView != null && attribute is FontSize)
							{
								num3 = ((FontSize)attribute).getValue(boxView);
							}
							if (attribute is java.lang.Float)
							{
								num3 = ((java.lang.Float)attribute).floatValue();
							}
						}
						object attribute2 = mutableAttributeSet.getAttribute(Attribute.COLOR);
						if (attribute2 != null && attribute2 is ColorValue)
						{
							owner.setSelectionColor(((ColorValue)attribute2).getValue());
						}
						else
						{
							owner.setSelectionColor(null);
						}
						string text = null;
						object attribute3 = mutableAttributeSet.getAttribute(Attribute.FONT_FAMILY);
						if (attribute3 != null && attribute3 is FontFamily)
						{
							text = ((FontFamily)attribute3).getFamily();
						}
						owner.setSelectedFontName((text == null) ? "" : text);
						// The size is held in pixels and shown in points, truncated to a whole
						// number. A value of zero or less shows an empty field rather than "0".
						owner.setSelectedFontSize((num3 > 0f) ? java.lang.Integer.valueOf((int)LengthUnit.getPTforPX(num3)) : "");
						object attribute4 = mutableAttributeSet.getAttribute(Attribute.FONT_WEIGHT);
						owner.setBoldSelected(attribute4 is FontWeight && ((FontWeight)attribute4).isBold());
						object attribute5 = mutableAttributeSet.getAttribute(Attribute.FONT_STYLE);
						owner.setItalicSelected(attribute5 is FontStyle && ((FontStyle)attribute5).isItalic());
						object attribute6 = mutableAttributeSet.getAttribute(Attribute.TEXT_DECORATION);
						owner.setUnderlineSelected(attribute6 is TextDecoration && ((TextDecoration)attribute6).getDecoration() != TextDecoration.NONE);
					}
					AttributeSet paragraphAttributes = owner.text.getParagraphAttributes();
					object obj = paragraphAttributes.getAttribute(Attribute.TEXT_ALIGN);
					if (obj == null)
					{
						obj = paragraphAttributes.getAttribute(TemporaryStyle.Attribute.TEXT_ALIGN);
					}
					// Anything that is not a TextAlign counts as left alignment. The align buttons
					// share one ButtonGroup, so selecting one of them deselects the others. A
					// justification outside 0 to 3 changes no button.
					if (!(obj is TextAlign))
					{
						owner.setLeftSelected(true);
					}
					else
					{
						switch (((TextAlign)obj).getJustification())
						{
							case 0:
								owner.setLeftSelected(true);
								break;
							case 1:
								owner.setCenterSelected(true);
								break;
							case 2:
								owner.setRightSelected(true);
								break;
							case 3:
								owner.setJustifySelected(true);
								break;
						}
					}
				}
				finally
				{
					owner.isCaretUpdate = false;
				}
			}
		}

		internal class ToolbarActionListener : java.lang.Object, ActionListener, EventListener
		{
			internal BaseEditorToolBar owner;

			internal ToolbarActionListener(BaseEditorToolBar owner)
			{
				this.owner = owner;
			}

			public virtual void actionPerformed(ActionEvent ev)
			{
				// Events raised while the caret listener is syncing the controls are not user
				// actions, so they are dropped here.
				if (owner.isCaretUpdate)
				{
					return;
				}
				object source = ((java.util.EventObject)ev).getSource();
				// The colour button's clicks are handled by its mouse listener, so its action
				// event is ignored here to avoid applying the colour twice.
				if (source == owner.getFontColor())
				{
					return;
				}
				if (source == owner.getColorList())
				{
					JPopupMenu colorMenu = owner.getColorMenu();
					if (colorMenu != null)
					{
						colorMenu.setVisible(false);
					}
					SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet();
					java.awt.Color color = owner.getColorList().getColor();
					// The colour is applied to the text and then stored on the button, so that a
					// later click on the button's main area reuses it.
					if (color != null && owner.getFontColor() != null)
					{
						CSS.setTextColor(simpleAttributeSet, color);
						owner.text.setCharacterAttributes(simpleAttributeSet, false);
						((ColorButton)owner.getFontColor()).setColor(color);
					}
					return;
				}
				if (source == owner.getFontNameComboBox())
				{
					string text = (string)owner.getFontNameComboBox().getSelectedItem();
					if (text != null)
					{
						SimpleAttributeSet simpleAttributeSet2 = new SimpleAttributeSet();
						CSS.setFontFamily(simpleAttributeSet2, text);
						owner.text.setCharacterAttributes(simpleAttributeSet2, false);
					}
					return;
				}
				if (source == owner.getFontSizeComboBox())
				{
					try
					{
						object selectedItem = owner.getFontSizeComboBox().getSelectedItem();
						string text2 = java.lang.Object.instancehelper_toString(selectedItem);
						if (text2 != null)
						{
							try
							{
								float num = java.lang.Float.parseFloat(text2);
								// Sizes outside 1 to 999 are rejected with a message, and focus
								// goes back to the size box so the user can correct the value.
								// Text that does not parse is ignored without any message.
								if (num < 1f || num > 999f)
								{
									JOptionPane.showMessageDialog(owner.text, "Fontsize must be between 1 and 999.", "Fontsize", 0);
									((JComponent)owner.getFontSizeComboBox()).requestFocus();
									return;
								}
								if (SolrivikHtmlEditorKit.getRenderingMode() == SolrivikHtmlEditorKit.RENDER_MODE.os_native)
								{
									// In this rendering mode the size is snapped so that size
									// times 4/3 is a whole number. For example, 11 gives 14.667,
									// which rounds to 15, so the size becomes 15 × 3/4 = 11.25.
									int num2 = java.lang.Math.round((num * 4f) / 3f);
									num = (num2 * 3f) / 4f;
								}
								SimpleAttributeSet simpleAttributeSet3 = new SimpleAttributeSet();
								CSS.setFontSizePT(simpleAttributeSet3, num);
								owner.text.setCharacterAttributes(simpleAttributeSet3, false);
								return;
							}
							catch (NumberFormatException)
							{
								return;
							}
						}
						return;
					}
					catch (java.lang.Exception e)
					{
						HtmlEditorUtils.printStackTrace(e);
						return;
					}
				}
				if (source == owner.getHtmlFormat() && owner.editor != null)
				{
					int caretPosition = ((JTextComponent)owner.text).getCaretPosition();
					string text3 = ((JEditorPane)owner.text).getText();
					string text4;
					// The editor is in plain text, so the text is converted to HTML, using the
					// document property when one is set. Converting HTML to text loses formatting,
					// which is why only that direction asks for confirmation, and only when the
					// editor is not limited to plain text.
					if (!owner.isHtml())
					{
						object obj = owner.editor.getDocumentProperties().get(SolrivikHtmlDocument.PROPERTY_DEFAULT_STYLE_CLASS);
						text4 = HtmlConverter.text2html(text3, null, true, (obj != null) ? java.lang.Object.instancehelper_toString(obj) : null);
					}
					else
					{
						text4 = HtmlConverter.html2text(text3);
						if (!owner.editor.isOnlyPlainText())
						{
							Container container = owner.editor;
							// The search climbs the parents until it reaches a scroll pane, a
							// fully visible component or the root. The confirm dialog is then
							// centred on that part of the window.
							while (container != null && !(container is JScrollPane))
							{
								if (container is JComponent)
								{
									JComponent jComponent = (JComponent)container;
									if (jComponent.getVisibleRect().height == jComponent.getBounds().height)
									{
										break;
									}
								}
								if (((Component)container).getParent() == null)
								{
									break;
								}
								container = (Container)((Component)container).getParent();
							}
							if (JOptionPane.showConfirmDialog(container, HtmlEditorUtils.getTranslation("msgHtml2Text"), HtmlEditorUtils.getTranslation("titleHtml2Text"), 0, 2) != 0)
							{
								return;
							}
						}
					}
					// The caret offset from the old text may lie beyond the length of the
					// converted text, so it is clamped before being restored.
					owner.editor.setText(text4, !owner.isHtml(), false);
					((JTextComponent)owner.text).setCaretPosition(owner.checkCaretRange(caretPosition));
					return;
				}
				if (source == owner.getAutoSpell())
				{
					// By this point the toggle button has already changed its own state. The new
					// state is passed to the spell checker and then written back to the button.
					int num3 = (owner.isAutoSpellCheck() ? 1 : 0);
					SpellCheckerProxy.enableAutoSpell(owner.text, num3 != 0);
					owner.setAutoSpellSelected(num3 != 0);
				}
				else
				{
					// Any other menu item is treated as an HTML insertion, and its action command
					// carries the markup. Without an editor, the command is inserted as plain text
					// in place of the selection.
					if (!(source is JMenuItem))
					{
						return;
					}
					string actionCommand = ev.getActionCommand();
					if (owner.editor != null)
					{
						owner.editor.insertHtml(actionCommand);
					}
					else
					{
						owner.text.replaceSelection(actionCommand);
					}
				}
			}
		}

		internal class FontNameItemListener : java.lang.Object, ItemListener, EventListener
		{
			internal BaseEditorToolBar owner;

			internal FontNameItemListener(BaseEditorToolBar owner)
			{
				this.owner = owner;
			}

			public virtual void itemStateChanged(ItemEvent e)
			{
				// This acts only when an item is selected and the popup is closed. The caret reset
				// is queued with invokeLater so that it runs after the combo box has written the
				// new text. Moving the caret to 0 shows the start of a long font name.
				if (e.getStateChange() == 1 && owner.fontNameComboBox.getEditor() != null)
				{
					if (!owner.fontNameComboBox.isPopupVisible())
					{
						Component editorComponent = owner.fontNameComboBox.getEditor().getEditorComponent();
						if (editorComponent is JTextField)
						{
							SwingUtilities.invokeLater(new CaretReset(this, editorComponent));
						}
					}
				}
			}

			internal class CaretReset : java.lang.Object, java.lang.Runnable
			{
				internal Component editorComponent;

				internal BaseEditorToolBar.FontNameItemListener itemListener;

				internal CaretReset(BaseEditorToolBar.FontNameItemListener itemListener, Component editorComponent)
				{
					this.itemListener = itemListener;
					this.editorComponent = editorComponent;
				}

				public virtual void run()
				{
					((JTextField)editorComponent).setCaretPosition(0);
				}
			}
		}

		private HashMap comMap;

		private static string[] FONTS = GraphicsEnvironment.getLocalGraphicsEnvironment().getAvailableFontFamilyNames();

		private static string[] FONT_SIZES = new string[16]
		{
			"8",
			"9",
			"10",
			"11",
			"12",
			"14",
			"16",
			"18",
			"20",
			"22",
			"24",
			"26",
			"28",
			"36",
			"48",
			"72"
		};

		private JToolBar toolbar;

		private JComboBox fontNameComboBox;

		private JComboBox fontSizeComboBox;

		private JButton fontColor;

		private JPopupMenu colorMenu;

		private ColorList colorList;

		private JToggleButton bold;

		private JToggleButton italic;

		private JToggleButton underline;

		private JToggleButton left;

		private JToggleButton center;

		private JToggleButton right;

		private JToggleButton justify;

		private JButton bulletList;

		private JButton numberList;

		private JButton blockLeft;

		private JButton blockRight;

		private JButton hr;

		private JButton hyperlink;

		private JButton undoButton;

		private JButton redoButton;

		private JButton htmlFormat;

		private JButton addimage;

		private JButton spellchecker;

		private JToggleButton autoSpell;

		private JButton search;

		private int buttonoffset;

		private JTextPane text;

		private readonly bool isEditable;

		/// <summary>
		/// <code>true</code> if the editor has html editing support
		/// </summary>
		private readonly bool hasHtmlSupport;

		private bool toolBarUpdateMode;

		private java.awt.Dimension sepDimension;

		/// <summary>
		/// <code>true</code> if available edit component groups are available
		/// </summary>
		private bool editComponentsCreated;

		/// <summary>
		/// <code>true</code> if available html component groups are available
		/// </summary>
		private bool htmlButtonsCreated;

		private static readonly java.lang.Integer GROUP_DEFAULT = java.lang.Integer.valueOf(1);

		/// <summary>
		/// Group for all edit buttons.
		/// </summary>
		private static readonly java.lang.Integer GROUP_EDIT = java.lang.Integer.valueOf(100);

		/// <summary>
		/// Group for all html buttons.
		/// </summary>
		private static readonly java.lang.Integer GROUP_HTMLFORMAT = java.lang.Integer.valueOf(200);

		/// <summary>
		/// Group for the undo and redo buttons.
		/// </summary>
		private static readonly java.lang.Integer GROUP_UNDOREDO = java.lang.Integer.valueOf(300);

		private bool isCaretUpdate;

		private ActionListener listener;

		private CaretListener caretListener;

		private BaseEditor editor;

		/// <summary>
		/// Creates a toolbar, that is connected to the given editor
		/// </summary>
		/// <param name="editor">
		/// the editor pane
		///
		/// </param>
		/// <param name="hasToolbar">
		/// <code>true</code> if the toolbar is visible
		///
		/// </param>
		/// <param name="isEditable">
		/// <code>true</code> if editing is enable
		///
		/// </param>
		/// <param name="isHtml">
		/// <code>true</code> if the editor support html
		/// </param>
		internal BaseEditorToolBar(BaseEditor editor, bool hasToolbar, bool isEditable, bool isHtml)
		{
			// When hasToolbar is false, only the default group is created, and no buttons are
			// built.
			int isEditable2 = (isEditable ? 1 : 0);
			int isHtml2 = (isHtml ? 1 : 0);
			comMap = new java.util.HashMap();
			listener = new ToolbarActionListener(this);
			caretListener = new ToolbarCaretListener(this);
			this.editor = editor;
			text = editor.getEditor();
			this.isEditable = (isEditable2 != 0);
			hasHtmlSupport = (isHtml2 != 0);
			addCaretListener();
			if (hasToolbar)
			{
				createToolbar();
			}
			addButtons();
		}

		/// <summary>
		/// Checks if auto spell checking is activated
		/// </summary>
		protected internal virtual bool isAutoSpellCheck()
		{
			return autoSpell != null && ((AbstractButton)autoSpell).isSelected();
		}

		/// <summary>
		/// Sets the auto spell selected button state.
		/// </summary>
		/// <param name="enabled">
		/// <code>true</code> if the selected button is displayed pressed,
		/// otherwise <code>false</code>
		/// </param>
		public virtual void setAutoSpellSelected(bool enabled)
		{
			int enabled2 = (enabled ? 1 : 0);
			if (autoSpell != null)
			{
				((AbstractButton)autoSpell).setSelected(enabled2 != 0);
			}
		}

		/// <summary>
		/// Shows the toolbar or hide it.
		/// </summary>
		/// <param name="visible">
		/// <code>true</code> if the toolbar should be displayed,
		/// otherwise <code>false</code>
		/// </param>
		public virtual void setToolbarVisible(bool visible)
		{
			int visible2 = (visible ? 1 : 0);
			if (toolbar != null)
			{
				((JComponent)toolbar).setVisible(visible2 != 0);
			}
		}

		/// <summary>
		/// Set if the text of the connected editor is editable or doesn't.
		/// </summary>
		/// <param name="editable">
		/// <code>true</code> if the text should have the possibility to edit,
		/// otherwise <code>false</code>
		/// </param>
		public virtual void setEditable(bool editable)
		{
			int editable2 = (editable ? 1 : 0);
			// The TreeSet gives the groups in key order and is a copy, so removing the default key
			// does not touch the map.
			TreeSet treeSet = new java.util.TreeSet(comMap.keySet());
			int num = 0;
			if (editable2 != 0)
			{
				// When editing is turned on, any missing buttons are created first. The default
				// group is then included in the status change along with the others.
				num |= (checkGroups(editable2 != 0, isHtml()) ? 1 : 0);
			}
			else
			{
				// When editing is turned off, the toolbar is always relaid out. The default group
				// is left out so that its components stay visible and enabled.
				num = 1;
				treeSet.remove(GROUP_DEFAULT);
			}
			num |= (changeGroupStatus(editable2 != 0, editable2 != 0, true, (java.lang.Integer[])treeSet.toArray(new java.lang.Integer[0])) ? 1 : 0);
			if (num != 0)
			{
				updateToolbar();
			}
		}

		/// <summary>
		/// Activate or deactivate all components of the toolbar
		/// </summary>
		/// <param name="enabled">
		/// <code>true</code> if the component are able to react for user actions,
		/// otherwise <code>false</code>
		/// </param>
		public virtual void setEnabled(bool enabled)
		{
			int enabled2 = (enabled ? 1 : 0);
			if (enabled2 != 0)
			{
				// Enabling can be the first point at which an editable HTML pane needs its
				// buttons, so they are created here if missing. Only groups that are currently
				// enabled have their components switched.
				checkGroups(((JTextComponent)text).isEditable(), isHtml());
			}
			java.util.Iterator iterator = comMap.values().iterator();
			while (iterator.hasNext())
			{
				ComponentGroup componentGroup = (ComponentGroup)iterator.next();
				if (componentGroup.isEnabled())
				{
					java.util.Iterator iterator2 = componentGroup.iterator();
					while (iterator2.hasNext())
					{
						Component component = (Component)iterator2.next();
						component.setEnabled(enabled2 != 0);
					}
				}
			}
		}

		/// <summary>
		/// Returns the wrapped toolbar
		/// </summary>
		/// <returns>
		/// {@link JToolBar}
		/// </returns>
		public virtual JToolBar getToolbar()
		{
			return toolbar;
		}

		/// <summary>
		/// Returns the action for the 'add image' button.
		/// </summary>
		public virtual javax.swing.Action getAddImageAction()
		{
			return (addimage != null) ? ((AbstractButton)addimage).getAction() : null;
		}

		/// <summary>
		/// Set if the image button is enabled
		/// </summary>
		/// <param name="enabled">
		/// <code>true</code> if the button should have the possibility to react,
		/// otherwise <code>false</code>
		/// </param>
		public virtual void setAddImageEnabled(bool enabled)
		{
			int enabled2 = (enabled ? 1 : 0);
			if (addimage != null)
			{
				((AbstractButton)addimage).setEnabled(enabled2 != 0);
			}
		}

		/// <summary>
		/// Shows the find dialog or hide it.
		/// </summary>
		/// <param name="visible">
		/// <code>true</code> if the find dialog should be displayed,
		/// otherwise <code>false</code>
		/// </param>
		public virtual void setSearchVisible(bool visible)
		{
			int visible2 = (visible ? 1 : 0);
			if (search != null)
			{
				((JComponent)search).setVisible(visible2 != 0);
			}
		}

		/// <summary>
		/// Notification if the text of the editor is html.
		/// The button for the HTML format will be change.
		/// </summary>
		/// <param name="isHtml">
		/// <code>true</code> if the text of the editor is html.
		/// </param>
		public virtual void notifyFormat(bool isHtml)
		{
			int isHtml2 = (isHtml ? 1 : 0);
			if (htmlFormat != null)
			{
				htmlFormat.setText(HtmlEditorUtils.getTranslation((isHtml2 == 0) ? "HtmlText" : "PlainText"));
				htmlFormat.setIcon(HtmlEditorUtils.getResourceImage((isHtml2 == 0) ? "format_html.png" : "format_plain.png"));
			}
		}

		/// <summary>
		/// Enable or disable all components of the toolbar, that are needed for edit html
		/// </summary>
		/// <param name="isHtml">
		/// <code>true</code> if the html buttons should be enabled,
		/// otherwise <code>false</code>
		/// </param>
		protected internal virtual void setEnableFormatButtons(bool isHtml)
		{
			int isHtml2 = (isHtml ? 1 : 0);
			int num = 0;
			num |= (checkGroups(((JTextComponent)text).isEditable(), this.isHtml()) ? 1 : 0);
			// Format buttons are shown only for HTML in an editable pane. They are enabled only
			// when the pane is also enabled.
			num |= (changeGroupStatus(isHtml2 != 0 && ((JTextComponent)text).isEditable(), isHtml2 != 0 && ((Component)text).isEnabled() && ((JTextComponent)text).isEditable(), true, GROUP_HTMLFORMAT) ? 1 : 0);
			if (num != 0)
			{
				updateToolbar();
			}
		}

		/// <summary>
		/// Fetch the current view from the current caret position.
		/// </summary>
		/// <returns>
		/// the view from the current caret position.
		///
		/// </returns>
		private View getCurrentView()
		{
			int num = ((JTextComponent)text).getCaretPosition();
			javax.swing.text.Element paragraphElement = text.getStyledDocument().getParagraphElement(num);
			// Unless the caret sits at the very start of a paragraph, the element just before it
			// is used. That way, typing continues in the style of the preceding character rather
			// than the one that follows.
			if (paragraphElement.getStartOffset() != num)
			{
				num += -1;
			}
			javax.swing.text.Element characterElement = text.getStyledDocument().getCharacterElement(num);
			View rootView = ((JTextComponent)text).getUI().getRootView((JTextComponent)text);
			return this.findViewForElement(rootView, characterElement);
		}

		/// <summary>
		/// Checks if the caret position is in the range of the document
		/// </summary>
		/// <param name="caretPos">
		/// the value to control
		///
		/// </param>
		/// <returns>
		/// the caret position
		/// </returns>
		private int checkCaretRange(int caretPos)
		{
			Document document = ((JTextComponent)text).getDocument();
			// The caret listener clamps both mark and dot through this method. After a text swap
			// or a format switch, a stored caret position can lie past the new document's end.
			// Example: with a document length of 5, a position of 9 becomes 5 and a position of -1
			// becomes 0.
			if (caretPos > document.getLength())
			{
				return document.getLength();
			}
			if (caretPos < 0)
			{
				return 0;
			}
			return caretPos;
		}

		/// <summary>
		/// Checks if the editor has html text
		/// </summary>
		/// <returns>
		/// <code>true</code> if the editor has html
		/// </returns>
		private bool isHtml()
		{
			// The comparison ignores case, and a null content type counts as not HTML.
			return java.lang.String.instancehelper_equalsIgnoreCase("text/html", ((JEditorPane)text).getContentType());
		}

		/// <summary>
		/// Adds the caret listener to the editor.
		/// </summary>
		private void addCaretListener()
		{
			CaretListener[] caretListeners = ((JTextComponent)text).getCaretListeners();
			if (caretListeners != null && caretListeners.Length > 0)
			{
				// All existing caret listeners are removed and then added back after the toolbar's
				// own listener. This controls the toolbar listener's position in the list relative
				// to the others, so they are called in a fixed order on every caret update.
				for (int i = 0; i < caretListeners.Length; i++)
				{
					((JTextComponent)text).removeCaretListener(caretListeners[i]);
				}
				((JTextComponent)text).addCaretListener(this.caretListener);
				for (int i = 0; i < caretListeners.Length; i++)
				{
					((JTextComponent)text).addCaretListener(caretListeners[i]);
				}
			}
			else
			{
				((JTextComponent)text).addCaretListener(this.caretListener);
			}
		}

		/// <summary>
		/// Creates the tool bar.
		/// </summary>
		private void createToolbar()
		{
			if (toolbar == null)
			{
				toolbar = new JToolBar();
				toolbar.setRollover(true);
				((Container)toolbar).addContainerListener(this);
			}
		}

		protected internal virtual void addButtons()
		{
			// The height of 16 for the inner separators is chosen separately from the width that a
			// default separator would have.
			sepDimension = new java.awt.Dimension(new javax.swing.JToolBar.Separator().getPreferredSize().width, 16);
			// The default group always exists, even without a toolbar, because componentAdded and
			// componentRemoved rely on it.
			comMap.put(GROUP_DEFAULT, new ComponentGroup(this, false, false));
			if (toolbar != null)
			{
				comMap.put(GROUP_EDIT, new ComponentGroup(this, false, true));
				comMap.put(GROUP_UNDOREDO, new ComponentGroup(this, false, false));
				comMap.put(GROUP_HTMLFORMAT, new ComponentGroup(this, true, true));
				if (isEditable)
				{
					createEditButtons();
				}
				if (hasHtmlSupport)
				{
					createHtmlButtons();
				}
				if (editor != null)
				{
					// The editor can add its own components to the three lists before they are
					// laid out. Items it puts into the default group are registered again here, so
					// that they receive the shared listener and focus settings.
					editor.addButtons((java.util.List)comMap.get(GROUP_DEFAULT), (java.util.List)comMap.get(GROUP_EDIT), (java.util.List)comMap.get(GROUP_HTMLFORMAT));
					java.util.Iterator iterator = ((ComponentGroup)comMap.get(GROUP_DEFAULT)).iterator();
					while (true)
					{
						if (!iterator.hasNext())
						{
							break;
						}
						Component component = (Component)iterator.next();
						addComponent(component, null, listener);
					}
					editor.add(new SolrivikToolBar(toolbar), "North");
				}
				// This is called only when a toolbar exists. It applies the initial enabled state
				// to the groups created above.
				setEditable(isEditable);
			}
			updateToolbar();
		}

		/// <summary>
		/// Creates a button with the given name and icon. Set the given id for the component.
		/// </summary>
		/// <param name="name">
		/// the name of the button
		/// </param>
		/// <param name="id">
		/// the id of the component
		///
		/// </param>
		/// <returns>
		/// the created button
		/// </returns>
		private JToggleButton createToogleButton(string name, DEFAULT_COMPONENTS id)
		{
			// A .gif icon is used if one exists, and otherwise a .png. If neither exists, the icon
			// is null.
			ImageIcon imageIcon = HtmlEditorUtils.getResourceImage(new java.lang.StringBuilder().append(name).append(".gif").toString());
			if (imageIcon == null)
			{
				imageIcon = HtmlEditorUtils.getResourceImage(new java.lang.StringBuilder().append(name).append(".png").toString());
			}
			JToggleButton jToggleButton = new JToggleButton(imageIcon);
			((JComponent)jToggleButton).setToolTipText(HtmlEditorUtils.getTranslation(name));
			((Component)jToggleButton).setName(id.name());
			return jToggleButton;
		}

		/// <summary>
		/// Creates a button with the given name and icon. Set the given id for the component.
		/// </summary>
		/// <param name="name">
		/// the name of the button
		/// </param>
		/// <param name="id">
		/// the id of the component
		///
		/// </param>
		/// <returns>
		/// the created button
		/// </returns>
		private JButton createButton(string name, DEFAULT_COMPONENTS id)
		{
			ImageIcon imageIcon = HtmlEditorUtils.getResourceImage(new java.lang.StringBuilder().append(name).append(".gif").toString());
			if (imageIcon == null)
			{
				imageIcon = HtmlEditorUtils.getResourceImage(new java.lang.StringBuilder().append(name).append(".png").toString());
			}
			JButton jButton = new JButton(imageIcon);
			((Component)jButton).setName(id.name());
			((JComponent)jButton).setToolTipText(HtmlEditorUtils.getTranslation(name));
			return jButton;
		}

		/// <summary>
		/// Add a component to the toolbar.
		/// </summary>
		/// <param name="comp">
		/// the component
		/// </param>
		/// <param name="group">
		/// the id of the component group which should contains the component
		/// </param>
		/// <param name="listener">
		/// the listener for a button
		/// </param>
		public virtual void addComponent(Component comp, java.lang.Integer group, ActionListener listener)
		{
			if (comp == null)
			{
				return;
			}
			// The shared listener is added at most once per button. Buttons are made non-focusable
			// so that clicking one leaves the caret in the text, while other components such as
			// combo boxes keep focus so they can be typed into.
			if (comp is AbstractButton)
			{
				AbstractButton abstractButton = (AbstractButton)comp;
				int num = 0;
				ActionListener[] actionListeners = abstractButton.getActionListeners();
				int num2 = actionListeners.Length;
				for (int i = 0; i < num2; i++)
				{
					ActionListener actionListener = actionListeners[i];
					if (actionListener == listener)
					{
						num = 1;
						break;
					}
				}
				if (num == 0)
				{
					abstractButton.addActionListener(listener);
				}
				comp.setFocusable(false);
			}
			else
			{
				comp.setFocusable(true);
			}
			// With a null group the component is only wired up, not placed on the toolbar. An
			// unknown group key creates a new group with no separators.
			if (group == null)
			{
				return;
			}
			ComponentGroup componentGroup = (ComponentGroup)comMap.get(group);
			if (componentGroup == null)
			{
				componentGroup = new ComponentGroup(this, false, false);
				comMap.put(group, componentGroup);
			}
			componentGroup.add(comp);
		}

		/// <summary>
		/// Searches a registered action of the given name. If the action was found it will
		/// be created as a button and added as a component.
		/// </summary>
		/// <param name="actionName">
		/// the name of the action
		/// </param>
		/// <param name="button">
		/// the button, that get a new action
		/// </param>
		/// <param name="group">
		/// the group key of the component group, that contains the button
		///
		/// </param>
		/// <returns>
		/// the created action
		/// </returns>
		private javax.swing.Action addAction(string actionName, AbstractButton button, java.lang.Integer group)
		{
			// A missing action leaves the button unwired and outside every group, and the caller
			// receives null. setAction replaces the button's text and icon with the action's, so
			// both are saved first and then restored.
			javax.swing.Action action = ((JComponent)text).getActionMap().get(actionName);
			if (action != null)
			{
				action.putValue("ShortDescription", HtmlEditorUtils.getTranslation(actionName));
				string buttonText = button.getText();
				Icon icon = button.getIcon();
				button.setAction(action);
				button.setText(buttonText);
				button.setIcon(icon);
				addComponent(button, group, this.listener);
			}
			else if (cytanor.html.utils.Logger.doesLog(2))
			{
				cytanor.html.utils.Logger.warning(new java.lang.StringBuilder().append("Editor action not found: '").append(actionName).append("'").toString());
			}
			return action;
		}

		private void createEditButtons()
		{
			if (editComponentsCreated)
			{
				return;
			}
			editComponentsCreated = true;
			undoButton = createButton("backward", DEFAULT_COMPONENTS.UNDO);
			redoButton = createButton("forward", DEFAULT_COMPONENTS.REDO);
			search = createButton("search_init", DEFAULT_COMPONENTS.FIND);
			htmlFormat = createButton("format", DEFAULT_COMPONENTS.CHANGE_FORMAT);
			htmlFormat.setText(HtmlEditorUtils.getTranslation("PlainText"));
			htmlFormat.setIcon(HtmlEditorUtils.getResourceImage("format_plain.png"));
			htmlFormat.setIconTextGap(2);
			if (SpellCheckerProxy.isSpellCheckerAvailable())
			{
				spellchecker = createButton("spellchecker", DEFAULT_COMPONENTS.CHECK_SPELLING);
				// The selection state of this button is read before its action listener is
				// attached, and it seeds the starting auto spell state from the editor.
				autoSpell = null;
				int num = ((editor != null && editor.isAutoSpellCheck()) ? 1 : 0);
				autoSpell = createToogleButton("autospell", DEFAULT_COMPONENTS.AUTO_SPELL_CHECK);
				autoSpell.setSelected(num != 0);
				SpellCheckerProxy.enableShortKey(text, true);
				javax.swing.Action action = addAction("spell-checking", spellchecker, GROUP_EDIT);
				if (action != null)
				{
					action.putValue("ShortDescription", HtmlEditorUtils.getTranslation("spellchecker"));
				}
				addComponent(autoSpell, GROUP_EDIT, listener);
				SpellCheckActivation activationCallback = new SpellCheckActivation(this);
				SpellCheckerProxy.activate(activationCallback);
				// The callback is also stored on the toolbar as a client property until activation
				// clears it.
				if (toolbar != null)
				{
					((JComponent)toolbar).putClientProperty("activator", activationCallback);
				}
			}
			javax.swing.Action action2 = addAction("undo", undoButton, GROUP_UNDOREDO);
			if (action2 != null)
			{
				action2.putValue("AcceleratorKey", KeyStroke.getKeyStroke(KeyEvent.VK_Z, SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK));
			}
			action2 = addAction("redo", redoButton, GROUP_UNDOREDO);
			if (action2 != null)
			{
				action2.putValue("AcceleratorKey", KeyStroke.getKeyStroke(KeyEvent.VK_Y, SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK));
			}
			action2 = addAction("search-init", search, GROUP_UNDOREDO);
			// This enables the undo button even when no undo action was found.
			undoButton.setEnabled(true);
			// The format switch button is added only when the editor asks for one, and it is given
			// the current format's label and icon straight away.
			if (editor != null && editor.hasFormatButton())
			{
				addComponent(htmlFormat, GROUP_UNDOREDO, listener);
				notifyFormat(this.isHtml());
			}
		}

		private void createHtmlButtons()
		{
			if (htmlButtonsCreated)
			{
				return;
			}
			htmlButtonsCreated = true;
			// Font names are read once, when the class loads, from the local graphics environment.
			fontNameComboBox = new FocusLostComboBox(FONTS);
			fontNameComboBox.addItemListener(new FontNameItemListener(this));
			fontSizeComboBox = new FocusLostComboBox(FONT_SIZES);
			fontColor = new ColorButton();
			((Component)fontColor).setName("font_color");
			((JComponent)fontColor).setToolTipText(HtmlEditorUtils.getTranslation("font_color"));
			colorMenu = new ScrollPopup();
			colorList = new ColorList();
			bold = createToogleButton(HtmlEditorUtils.getTranslation("font_bold"), DEFAULT_COMPONENTS.BOLD);
			italic = createToogleButton(HtmlEditorUtils.getTranslation("font_italic"), DEFAULT_COMPONENTS.ITALIC);
			underline = createToogleButton(HtmlEditorUtils.getTranslation("font_underlined"), DEFAULT_COMPONENTS.UNDERLINE);
			left = createToogleButton("font_align_left", DEFAULT_COMPONENTS.ALIGN_LEFT);
			center = createToogleButton("font_align_center", DEFAULT_COMPONENTS.ALIGN_CENTER);
			right = createToogleButton("font_align_right", DEFAULT_COMPONENTS.ALIGN_RIGHT);
			justify = createToogleButton("font_align_justify", DEFAULT_COMPONENTS.ALIGN_JUSTIFY);
			bulletList = createButton("bulled_list", DEFAULT_COMPONENTS.UNORDERED_LIST);
			numberList = createButton("numbered_list", DEFAULT_COMPONENTS.ORDERED_LIST);
			blockLeft = createButton("block_left", DEFAULT_COMPONENTS.INDENT_DECREASE);
			blockRight = createButton("block_right", DEFAULT_COMPONENTS.INDENT_INCREASE);
			hr = createButton("hr", DEFAULT_COMPONENTS.HORIZONTAL_RULE);
			hyperlink = createButton("hyperlink", DEFAULT_COMPONENTS.HYPERLINK);
			addimage = createButton("addimage", DEFAULT_COMPONENTS.ADD_IMAGE);
			fontNameComboBox.addActionListener(listener);
			java.awt.Dimension preferredSize = ((JComponent)fontNameComboBox).getPreferredSize();
			// The font name box is held to a fixed width of at most 130 pixels, so long font names
			// cannot stretch the toolbar.
			if (preferredSize.width > 130)
			{
				preferredSize.width = 130;
			}
			((JTextField)fontNameComboBox.getEditor().getEditorComponent()).addKeyListener(new AutoCompletionKeyListener(fontNameComboBox));
			((JComponent)fontNameComboBox).setPreferredSize(preferredSize);
			((JComponent)fontNameComboBox).setMaximumSize(preferredSize);
			((JComponent)fontNameComboBox).setMinimumSize(preferredSize);
			fontNameComboBox.setEditable(true);
			((JComponent)fontNameComboBox).setToolTipText(HtmlEditorUtils.getTranslation("font_name"));
			((Component)fontNameComboBox).setName(DEFAULT_COMPONENTS.FONT_FAMILY.name());
			addComponent(fontNameComboBox, GROUP_HTMLFORMAT, listener);
			fontSizeComboBox.addActionListener(listener);
			java.awt.Dimension preferredSize2 = ((JComponent)fontSizeComboBox).getPreferredSize();
			// The extra 10 pixels of width leave room for the editable size field.
			preferredSize2.width += 10;
			((JComponent)fontSizeComboBox).setPreferredSize(preferredSize2);
			((JComponent)fontSizeComboBox).setMaximumSize(preferredSize2);
			fontSizeComboBox.setEditable(true);
			((JComponent)fontSizeComboBox).setToolTipText(HtmlEditorUtils.getTranslation("font_size"));
			((Component)fontSizeComboBox).setName(DEFAULT_COMPONENTS.FONT_SIZE.name());
			addComponent(fontSizeComboBox, GROUP_HTMLFORMAT, listener);
			Component editorComponent = fontSizeComboBox.getEditor().getEditorComponent();
			if (editorComponent is JTextField)
			{
				AbstractDocument abstractDocument = (AbstractDocument)((JTextField)editorComponent).getDocument();
				// The size field accepts only numeric characters, so the parse in the action
				// listener seldom fails.
				abstractDocument.setDocumentFilter(new MyFilter());
			}
			colorList.addActionListener(listener);
			((Component)fontColor).setName(DEFAULT_COMPONENTS.FONT_COLOR.name());
			((Component)fontColor).addMouseListener(new FontColorMouseListener(this));
			addComponent(fontColor, GROUP_HTMLFORMAT, listener);
			addComponent(new javax.swing.JToolBar.Separator(sepDimension), GROUP_HTMLFORMAT, listener);
			addAction("font-bold", bold, GROUP_HTMLFORMAT);
			addAction("font-italic", italic, GROUP_HTMLFORMAT);
			addAction("font-underline", underline, GROUP_HTMLFORMAT);
			addComponent(new javax.swing.JToolBar.Separator(sepDimension), GROUP_HTMLFORMAT, listener);
			addAction("left-justify", left, GROUP_HTMLFORMAT);
			addAction("center-justify", center, GROUP_HTMLFORMAT);
			addAction("right-justify", right, GROUP_HTMLFORMAT);
			addAction("justified-justify", justify, GROUP_HTMLFORMAT);
			// Only one alignment can be selected at a time.
			ButtonGroup buttonGroup = new ButtonGroup();
			buttonGroup.add(left);
			buttonGroup.add(center);
			buttonGroup.add(right);
			buttonGroup.add(justify);
			ActionMap actionMap = ((JComponent)text).getActionMap();
			addComponent(new javax.swing.JToolBar.Separator(sepDimension), GROUP_HTMLFORMAT, listener);
			addAction("bulletListAction", bulletList, GROUP_HTMLFORMAT);
			addAction("numberedListAction", numberList, GROUP_HTMLFORMAT);
			// The indent shortcuts are placed on the pane's own actions. They have to be set again
			// for each new pane, as switchEditor does.
			javax.swing.Action action = actionMap.get("paraIndentRight");
			if (action != null)
			{
				action.putValue("AcceleratorKey", KeyStroke.getKeyStroke(KeyEvent.VK_TAB, 0));
			}
			// The button named for the left block is bound to the indent-right action, and the
			// right one to indent-left. This matches the DEFAULT_COMPONENTS ids given to these
			// buttons, INDENT_DECREASE and INDENT_INCREASE.
			addAction("paraIndentRight", blockLeft, GROUP_HTMLFORMAT);
			action = actionMap.get("paraIndentLeft");
			if (action != null)
			{
				action.putValue("AcceleratorKey", KeyStroke.getKeyStroke(KeyEvent.VK_TAB, InputEvent.SHIFT_MASK));
			}
			addAction("paraIndentLeft", blockRight, GROUP_HTMLFORMAT);
			addAction("InsertHR", hr, GROUP_HTMLFORMAT);
			addAction("addimage", addimage, GROUP_HTMLFORMAT);
			addAction("hyperlink", hyperlink, GROUP_HTMLFORMAT);
		}

		/// <summary>
		/// Update the toolbar. The order of the toolbar buttons contains of the
		/// key sorting order of the <seealso cref="comMap"/>. The buttons for the user will not
		/// displayed, if the group is disabled or the buttons are disabled. If the current group
		/// require a left separator and the toolbar doesn't have buttons, then no left separator
		/// will be displayed. Also after at any button from right separator to left separator, then
		/// the right separator will not be visible.
		/// </summary>
		public virtual void updateToolbar()
		{
			// Without a toolbar there is nothing to lay out, but the groups are still tracked.
			if (toolbar == null)
			{
				return;
			}
			// Removing and re-adding components fires container events. This flag makes
			// componentAdded and componentRemoved ignore them, which stops them from adding every
			// button to the default group and recursing back into this method.
			toolBarUpdateMode = true;
			try
			{
				((Container)toolbar).removeAll();
				// Group keys are laid out in ascending order: default 1, edit 100, HTML format
				// 200, undo/redo 300. A key registered by a caller is slotted in by its number.
				java.util.ArrayList arrayList = new java.util.ArrayList(comMap.keySet());
				java.util.Collections.sort(arrayList);
				int num = 0;
				int num2 = 0;
				while (num2 < arrayList.size())
				{
					java.lang.Integer key = (java.lang.Integer)arrayList.get(num2);
					ComponentGroup componentGroup = (ComponentGroup)comMap.get(key);
					// Empty or disabled groups add nothing, and they leave the separator flag as
					// it stands.
					if (componentGroup.size() != 0 && componentGroup.isEnabled())
					{
						// A left separator is added only when something is already on the toolbar
						// and the previous group did not just end with a separator. This prevents
						// two separators in a row.
						if (componentGroup.requiresLeftSep() && toolbar.getComponentCount() > 0 && num == 0)
						{
							((Container)toolbar).add(new javax.swing.JToolBar.Separator());
						}
						num = 0;
						java.util.Iterator iterator = componentGroup.iterator();
						while (true)
						{
							if (!iterator.hasNext())
							{
								break;
							}
							Component c = (Component)iterator.next();
							((Container)toolbar).add(c);
						}
						// A right separator is never added after the last key in the list.
						// However, a later group that is empty or disabled can still leave this
						// separator at the end of the toolbar.
						if (componentGroup.requiresRightSep() && num2 < arrayList.size() - 1)
						{
							((Container)toolbar).add(new javax.swing.JToolBar.Separator());
							num = 1;
						}
					}
					num2++;
				}
			}
			finally
			{
				toolBarUpdateMode = false;
			}
		}

		/// <summary>
		/// Change the visibility and the enable status for a list of component groups. If the parameter
		/// <code>modifyComponents</code> is <code>true</code> then the the enable status from each group member
		/// will be set with the parameter <code>enabled</code>.
		/// </summary>
		/// <param name="visible">
		/// the visibility of the component groups
		/// </param>
		/// <param name="enabled">
		/// the enable status of the component groups
		/// </param>
		/// <param name="modifyComponents">
		/// <code>true</code> the set the enable status from all members of the component groups
		/// with the parameter <code>enabled</code>, otherwise <code>false</code>
		/// </param>
		/// <param name="groups">
		/// the component group keys
		///
		/// </param>
		/// <returns>
		/// <code>true</code> if the visibility or the enable status was changed, otherwise <code>false</code>
		/// </returns>
		private bool changeGroupStatus(bool visible, bool enabled, bool modifyComponents, params java.lang.Integer[] groups)
		{
			int visible2 = (visible ? 1 : 0);
			int num = (modifyComponents ? 1 : 0);
			int enabled2 = (enabled ? 1 : 0);
			int num2 = 0;
			// A null list of groups changes nothing and reports no change.
			if (groups == null)
			{
				return num2 != 0;
			}
			java.lang.Integer[] array = groups;
			int num3 = array.Length;
			for (int i = 0; i < num3; i++)
			{
				java.lang.Integer key = array[i];
				ComponentGroup componentGroup = (ComponentGroup)comMap.get(key);
				// Keys that have no group are skipped without error.
				if (componentGroup == null)
				{
					continue;
				}
				// The return value reports whether any group visibility or component enabled state
				// actually changed. Callers use it to skip a needless relayout.
				num2 |= (visible2 != (componentGroup.isEnabled() ? 1 : 0)) ? 1 : 0;
				componentGroup.setEnabled(visible2 != 0);
				if (num == 0)
				{
					continue;
				}
				java.util.Iterator iterator = componentGroup.iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					Component component = (Component)iterator.next();
					num2 |= (enabled2 != (component.isEnabled() ? 1 : 0)) ? 1 : 0;
					component.setEnabled(enabled2 != 0);
				}
			}
			return num2 != 0;
		}

		/// <summary>
		/// Check component groups for creations
		/// </summary>
		/// <param name="isEditable">
		/// <code>true</code> if the edit components have to created
		/// </param>
		/// <param name="isHtml">
		/// if the html components have to created
		///
		/// </param>
		/// <returns>
		/// <code>true</code> if new components was created or <code>false</code>
		/// if everything is prepared
		/// </returns>
		private bool checkGroups(bool isEditable, bool isHtml)
		{
			int isEditable2 = (isEditable ? 1 : 0);
			int isHtml2 = (isHtml ? 1 : 0);
			int num = 0;
			if (isEditable2 != 0)
			{
				// Buttons are created lazily and only once. HTML buttons are created only when the
				// pane is both editable and in HTML mode. A true result means that new components
				// exist and the toolbar needs a relayout.
				if (!editComponentsCreated)
				{
					createEditButtons();
					num = 1;
				}
				if (!htmlButtonsCreated && isHtml2 != 0)
				{
					createHtmlButtons();
					num = 1;
				}
			}
			return num != 0;
		}

		/// <summary>
		/// Fetch the view for element.
		/// </summary>
		/// <param name="baseView">
		/// the view, which should contains the element
		/// </param>
		/// <param name="el">
		/// the element which should contained into the view
		///
		/// </param>
		/// <returns>
		/// the view, which contains the element, otherwise <code>null</code>
		/// </returns>
		private View findViewForElement(View baseView, javax.swing.text.Element el)
		{
			// This is a depth-first search that returns the first view whose element matches, or
			// null if none does.
			if (baseView.getElement() == el)
			{
				return baseView;
			}
			for (int i = 0; i < baseView.getViewCount(); i++)
			{
				View view = baseView.getView(i);
				if (view != null)
				{
					View view2 = this.findViewForElement(view, el);
					if (view2 != null)
					{
						return view2;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// set the editor
		/// </summary>
		/// <param name="editor">
		/// the pane
		/// </param>
		public BaseEditorToolBar(JTextPane editor)
		{
			comMap = new java.util.HashMap();
			listener = new ToolbarActionListener(this);
			caretListener = new ToolbarCaretListener(this);
			this.editor = null;
			text = editor;
			isEditable = ((JTextComponent)editor).isEditable();
			hasHtmlSupport = isHtml();
			addCaretListener();
			createToolbar();
			addButtons();
			// A synthetic caret event at offset 0 sets the button states before the user moves the
			// caret.
			caretListener.caretUpdate(new BaseEditor.SimpleCaretEvent(editor, 0, 0));
		}

		/// <summary>
		/// Creates a new ComponentGroup objects
		/// </summary>
		/// <param name="groupKey">
		/// the key of the component group
		/// </param>
		/// <param name="requiresLeftSep">
		/// <code>true</code> if the group requires a left separator,
		/// otherwise <code>false</code>
		/// </param>
		/// <param name="requiresRightSep">
		/// <code>true</code> if the group requires a right separator,
		/// otherwise <code>false</code>
		/// </param>
		/// <param name="visible">
		/// <code>true</code> if the component group should be visible, otherwise <code>false</code>
		/// </param>
		public virtual void createComponentGroup(java.lang.Integer groupKey, bool requiresLeftSep, bool requiresRightSep, bool visible)
		{
			int requiresLeftSep2 = (requiresLeftSep ? 1 : 0);
			int requiresRightSep2 = (requiresRightSep ? 1 : 0);
			int visible2 = (visible ? 1 : 0);
			ComponentGroup componentGroup = (ComponentGroup)comMap.get(groupKey);
			// For an existing key, the group's flags and visibility are updated in place, and its
			// members are kept.
			if (componentGroup != null)
			{
				componentGroup.setRequiresLeftSep(requiresLeftSep2 != 0);
				componentGroup.setRequiresRightSep(requiresRightSep2 != 0);
				componentGroup.setEnabled(visible2 != 0);
				return;
			}
			componentGroup = new ComponentGroup(this, requiresLeftSep2 != 0, requiresRightSep2 != 0);
			componentGroup.setEnabled(visible2 != 0);
			comMap.put(groupKey, componentGroup);
		}

		/// <summary>
		/// Enables for the given group keys the components
		/// </summary>
		/// <param name="groups">
		/// the group keys
		/// </param>
		public virtual void enableGroups(params java.lang.Integer[] groups)
		{
			// Only the group's visibility flag changes here, not its components' enabled state.
			// The toolbar is not relaid out, so updateToolbar must be called to show the change.
			changeGroupStatus(true, true, false, groups);
		}

		/// <summary>
		/// Disable for the given group keys the components
		/// </summary>
		/// <param name="groups">
		/// the group keys
		/// </param>
		public virtual void disableGroups(params java.lang.Integer[] groups)
		{
			changeGroupStatus(false, false, false, groups);
		}

		/// <summary>
		/// Update the toolbar.
		/// </summary>
		/// <param name="e">
		/// the container event
		/// </param>
		public virtual void componentAdded(ContainerEvent e)
		{
			if (toolBarUpdateMode)
			{
				return;
			}
			// A component added to the toolbar from outside is moved into the default group, so it
			// survives the next relayout.
			addComponent(e.getChild(), GROUP_DEFAULT, listener);
			updateToolbar();
		}

		/// <summary>
		/// Update the toolbar.
		/// </summary>
		/// <param name="e">
		/// the container event
		/// </param>
		public virtual void componentRemoved(ContainerEvent e)
		{
			if (toolBarUpdateMode)
			{
				return;
			}
			ComponentGroup componentGroup = (ComponentGroup)comMap.get(GROUP_DEFAULT);
			if (componentGroup != null && e.getChild() != null)
			{
				// Only components that belong to the default group are dropped. Components from
				// other groups come back on the next relayout.
				int num = componentGroup.indexOf(e.getChild());
				if (num >= 0)
				{
					componentGroup.remove(num);
				}
			}
			updateToolbar();
		}

		/// <summary>
		/// Transfers the selection color to the panel,
		/// shows which color is being selected.
		/// </summary>
		/// <param name="value">
		/// the value of the new color
		/// </param>
		public virtual void setSelectionColor(java.awt.Color value)
		{
			if (colorList != null)
			{
				colorList.setSelectionColor(value);
			}
		}

		/// <summary>
		/// Sets the bold button pressed or not.
		/// </summary>
		/// <param name="b">
		/// <code>true</code> if the bold button should be pressed, otherwise <code>false</code>
		/// </param>
		public virtual void setBoldSelected(bool b)
		{
			int b2 = (b ? 1 : 0);
			if (bold != null)
			{
				((AbstractButton)bold).setSelected(b2 != 0);
			}
		}

		/// <summary>
		/// Sets the italic button pressed or not.
		/// </summary>
		/// <param name="b">
		/// <code>true</code> if the italic button should be pressed, otherwise <code>false</code>
		/// </param>
		public virtual void setItalicSelected(bool b)
		{
			int b2 = (b ? 1 : 0);
			if (italic != null)
			{
				((AbstractButton)italic).setSelected(b2 != 0);
			}
		}

		/// <summary>
		/// Sets the underline button pressed or not.
		/// </summary>
		/// <param name="b">
		/// <code>true</code> if the underline button should be pressed, otherwise <code>false</code>
		/// </param>
		public virtual void setUnderlineSelected(bool b)
		{
			int b2 = (b ? 1 : 0);
			if (underline != null)
			{
				((AbstractButton)underline).setSelected(b2 != 0);
			}
		}

		/// <summary>
		/// Change the selection of the combo box die to the given string
		/// </summary>
		/// <param name="fontName">
		/// the name of the font
		/// </param>
		public virtual void setSelectedFontName(string fontName)
		{
			if (fontNameComboBox != null)
			{
				fontNameComboBox.setSelectedItem(fontName);
			}
		}

		/// <summary>
		/// Change the selection of the combo box die to the given string
		/// </summary>
		/// <param name="fontSize">
		/// the size of the font
		/// </param>
		public virtual void setSelectedFontSize(object fontSize)
		{
			if (fontSizeComboBox != null)
			{
				fontSizeComboBox.setSelectedItem(fontSize);
			}
		}

		/// <summary>
		/// Sets the left button pressed or not.
		/// </summary>
		/// <param name="b">
		/// <code>true</code> if the left button should be pressed, otherwise <code>false</code>
		/// </param>
		public virtual void setLeftSelected(bool b)
		{
			int b2 = (b ? 1 : 0);
			if (left != null)
			{
				((AbstractButton)left).setSelected(b2 != 0);
			}
		}

		/// <summary>
		/// Sets the center button pressed or not.
		/// </summary>
		/// <param name="b">
		/// <code>true</code> if the center button should be pressed, otherwise <code>false</code>
		/// </param>
		public virtual void setCenterSelected(bool b)
		{
			int b2 = (b ? 1 : 0);
			if (center != null)
			{
				((AbstractButton)center).setSelected(b2 != 0);
			}
		}

		/// <summary>
		/// Sets the right button pressed or not.
		/// </summary>
		/// <param name="b">
		/// <code>true</code> if the right button should be pressed, otherwise <code>false</code>
		/// </param>
		public virtual void setRightSelected(bool b)
		{
			int b2 = (b ? 1 : 0);
			if (right != null)
			{
				((AbstractButton)right).setSelected(b2 != 0);
			}
		}

		/// <summary>
		/// Sets the justify button pressed or not.
		/// </summary>
		/// <param name="b">
		/// <code>true</code> if the justify button should be pressed, otherwise <code>false</code>
		/// </param>
		public virtual void setJustifySelected(bool b)
		{
			int b2 = (b ? 1 : 0);
			if (justify != null)
			{
				((AbstractButton)justify).setSelected(b2 != 0);
			}
		}

		/// <summary>
		/// Gets the font name combo box.
		/// @return font name combo box
		/// </summary>
		public virtual JComboBox getFontNameComboBox()
		{
			return fontNameComboBox;
		}

		/// <summary>
		/// Gets the font size combo box.
		/// </summary>
		/// <returns>
		/// font size combo box
		/// </returns>
		public virtual JComboBox getFontSizeComboBox()
		{
			return fontSizeComboBox;
		}

		/// <summary>
		/// Gets the font color.
		/// </summary>
		/// <returns>
		/// font color
		/// </returns>
		public virtual JButton getFontColor()
		{
			return fontColor;
		}

		/// <summary>
		/// Gets the color menu.
		/// </summary>
		/// <returns>
		/// color menu
		/// </returns>
		public virtual JPopupMenu getColorMenu()
		{
			return colorMenu;
		}

		/// <summary>
		/// Gets the color list.
		/// @return color list
		/// </summary>
		public virtual ColorList getColorList()
		{
			return colorList;
		}

		/// <summary>
		/// Gets the bold.
		/// </summary>
		/// <returns>
		/// bold
		/// </returns>
		public virtual JToggleButton getBold()
		{
			return bold;
		}

		/// <summary>
		/// Gets the italic.
		/// </summary>
		/// <returns>
		/// italic
		/// </returns>
		public virtual JToggleButton getItalic()
		{
			return italic;
		}

		/// <summary>
		/// Gets the underline.
		/// </summary>
		/// <returns>
		/// underline
		/// </returns>
		public virtual JToggleButton getUnderline()
		{
			return underline;
		}

		/// <summary>
		/// Gets the left.
		/// </summary>
		/// <returns>
		/// left
		/// </returns>
		public virtual JToggleButton getLeft()
		{
			return left;
		}

		/// <summary>
		/// Gets the center.
		/// </summary>
		/// <returns>
		/// center
		/// </returns>
		public virtual JToggleButton getCenter()
		{
			return center;
		}

		/// <summary>
		/// Gets the right.
		/// </summary>
		/// <returns>
		/// right
		/// </returns>
		public virtual JToggleButton getRight()
		{
			return right;
		}

		/// <summary>
		/// Gets the justify.
		/// </summary>
		/// <returns>
		/// justify
		/// </returns>
		public virtual JToggleButton getJustify()
		{
			return justify;
		}

		/// <summary>
		/// Gets the bullet list button.
		/// </summary>
		/// <returns>
		/// bullet list button
		/// </returns>
		public virtual JButton getBulletList()
		{
			return bulletList;
		}

		/// <summary>
		/// Gets the number list button.
		/// </summary>
		/// <returns>
		/// number list button
		/// </returns>
		public virtual JButton getNumberList()
		{
			return numberList;
		}

		/// <summary>
		/// Gets the block left button.
		/// </summary>
		/// <returns>
		/// block left button
		/// </returns>
		public virtual JButton getBlockLeft()
		{
			return blockLeft;
		}

		/// <summary>
		/// Gets the block right button.
		/// </summary>
		/// <returns>
		/// block right button
		/// </returns>
		public virtual JButton getBlockRight()
		{
			return blockRight;
		}

		/// <summary>
		/// Gets the hr.
		/// </summary>
		/// <returns>
		/// hr
		/// </returns>
		public virtual JButton getHr()
		{
			return hr;
		}

		/// <summary>
		/// Gets the hyperlink.
		/// </summary>
		/// <returns>
		/// hyperlink
		/// </returns>
		public virtual JButton getHyperlink()
		{
			return hyperlink;
		}

		/// <summary>
		/// Gets the undo button.
		/// </summary>
		/// <returns>
		/// undo button
		/// </returns>
		public virtual JButton getUndoButton()
		{
			return undoButton;
		}

		/// <summary>
		/// Gets the redo button.
		/// </summary>
		/// <returns>
		/// redo button
		/// </returns>
		public virtual JButton getRedoButton()
		{
			return redoButton;
		}

		/// <summary>
		/// Gets the html format.
		/// </summary>
		/// <returns>
		/// html format
		/// </returns>
		public virtual JButton getHtmlFormat()
		{
			return htmlFormat;
		}

		/// <summary>
		/// Gets the addimage.
		/// </summary>
		/// <returns>
		/// addimage
		/// </returns>
		public virtual JButton getAddimage()
		{
			return addimage;
		}

		/// <summary>
		/// Gets the spellchecker.
		/// </summary>
		/// <returns>
		/// spellchecker
		/// </returns>
		public virtual JButton getSpellchecker()
		{
			return spellchecker;
		}

		/// <summary>
		/// Gets the auto spell.
		/// </summary>
		/// <returns>
		/// auto spell
		/// </returns>
		public virtual JToggleButton getAutoSpell()
		{
			return autoSpell;
		}

		/// <summary>
		/// Gets the buttonoffset.
		/// </summary>
		/// <returns>
		/// buttonoffset
		/// </returns>
		public virtual int getButtonoffset()
		{
			return buttonoffset;
		}

		/// <summary>
		/// Set for the undo button the enable status with the value of the given parameter.
		/// </summary>
		/// <param name="canUndo">
		/// <code>true</code> if undo is currently possible, otherwise <code>false</code>
		/// </param>
		public virtual void setUndoButtonEnabled(bool canUndo)
		{
			int canUndo2 = (canUndo ? 1 : 0);
			if (undoButton != null)
			{
				((AbstractButton)undoButton).setEnabled(canUndo2 != 0);
			}
		}

		/// <summary>
		/// Set for the redo button the enable status with the value of the given parameter.
		/// </summary>
		/// <param name="canRedo">
		/// <code>true</code> if redo is currently possible, otherwise <code>false</code>
		/// </param>
		public virtual void setRedoButtonEnabled(bool canRedo)
		{
			int canRedo2 = (canRedo ? 1 : 0);
			if (redoButton != null)
			{
				((AbstractButton)redoButton).setEnabled(canRedo2 != 0);
			}
		}

		/// <summary>
		/// Change the editor of the tool bar.
		/// </summary>
		/// <param name="text">
		/// the new editor
		/// </param>
		public virtual void switchEditor(JTextPane text)
		{
			((JTextComponent)this.text).removeCaretListener(caretListener);
			this.text = text;
			addCaretListener();
			SpellCheckerProxy.enableAutoSpell(text, isAutoSpellCheck());
			// The new pane takes on the auto spell state and the enabled state the toolbar already
			// holds.
			setEnabled(((Component)text).isEnabled());
			ActionMap actionMap = ((JComponent)text).getActionMap();
			javax.swing.Action action = actionMap.get("paraIndentRight");
			if (action != null)
			{
				action.putValue("AcceleratorKey", KeyStroke.getKeyStroke(KeyEvent.VK_TAB, 0));
			}
			action = actionMap.get("paraIndentLeft");
			if (action != null)
			{
				action.putValue("AcceleratorKey", KeyStroke.getKeyStroke(KeyEvent.VK_TAB, InputEvent.SHIFT_MASK));
			}
			CaretListener[] caretListeners = ((JTextComponent)text).getCaretListeners();
			if (caretListeners != null)
			{
				BaseEditor.SimpleCaretEvent ev = new BaseEditor.SimpleCaretEvent(text, ((JTextComponent)text).getSelectionStart(), ((JTextComponent)text).getSelectionEnd());
				// The listeners are called from the last one to the first, which reflects the
				// order that addCaretListener set up. A synthetic event carrying the current
				// selection refreshes the button states for the new pane straight away.
				for (int num = caretListeners.Length - 1; num >= 0; num += -1)
				{
					caretListeners[num].caretUpdate(ev);
				}
			}
		}
	}
}
