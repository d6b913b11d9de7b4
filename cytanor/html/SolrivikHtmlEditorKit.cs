using cytanor.html.actions;
using cytanor.html.actions.search;
using cytanor.html.css;
using cytanor.html.edit;
using cytanor.html.finder;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using cytanor.html.views;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.beans;
using java.io;
using java.lang;
using java.net;
using java.util;
using javax.swing;
using javax.swing.border;
using javax.swing.text;
using javax.swing.@event;
using Object = java.lang.Object;
using Border = javax.swing.border.Border;

namespace cytanor.html
{
	/// <summary>
	/// Editor kit designed for handling HTML in Swing components. The model of the kit is based on
	/// an <see cref="T:cytanor.html.SolrivikHtmlDocument" />. Similar to the default editor kit for styled text, the input attributes
	/// are separated out and shared. The attributes of the currently selected element in the document model
	/// are reflected in the input attributes so that typing new text into the document will use the same attributes.
	/// 
	/// Since the <see cref="T:javax.swing.text.StyledEditorKit" /> has action support, some actions have been implemented in this kit.
	/// </summary>
	[System.Serializable]
	public class SolrivikHtmlEditorKit : StyledEditorKit
	{
		/// <summary>
		/// Because the MouseController is in an antonym closure before Java 6 this inner class must by serializable. In Java 6 it was moved to
		/// an inner class and these is no compile warning.
		/// </summary>
		[System.Serializable]
		public class MouseController : MouseAdapter, java.io.Serializable.__Interface
		{
			private const long serialVersionUID = 1L;

			private Point start;

			private const int LINK_TOLERANCE = 10;

			/// <summary>
			/// Map between the HTML tag and the ElementEditor
			/// </summary>
			private Map handlerMap;

			/// <summary>
			/// The state for all editor handler.
			/// </summary>
			private Map handlerState;

			private long startTime;

			private View lastRoot;

			/// <summary>
			/// Create an instance with all active MouseAdapter
			/// </summary>
			public MouseController()
			{
				handlerMap = new HashMap();
				handlerState = new HashMap();
				lastRoot = null;
				addHandler(new LinkEditor());
			}

			internal static Map getHandlerState(MouseController mouseController)
			{
				return mouseController.handlerState;
			}

			/// <summary>
			/// Add a new ElementEditor handler
			/// </summary>
			/// <param name="handler">
			/// the handler
			/// </param>
			public virtual void addHandler(ElementEditor handler)
			{
				// Adding the same handler instance again is ignored. If two handlers claim the
				// same tag, the one added later owns that tag in handlerMap.
				if (!handlerMap.containsValue(handler))
				{
					HTML.Tag[] handledTags = handler.getHandledTags();
					int num = handledTags.Length;
					for (int i = 0; i < num; i++)
					{
						HTML.Tag tag = handledTags[i];
						handlerMap.put(tag, handler);
					}
					// Every handler starts inactive. The key set of handlerState is the list of
					// all registered handlers.
					handlerState.put(handler, State.inactive);
				}
			}

			/// <summary>
			/// Handling the mouse over for elements of the HtmlDocument. Note: This method was public in the previous version but is now protected.
			/// </summary>
			/// <param name="e">
			/// the mouse event
			/// </param>
			public override void mouseMoved(MouseEvent e)
			{
				JEditorPane editor = (JEditorPane)((EventObject)e).getSource();
				// Hovers are handled only while this kit and its document type are installed.
				// Panes that have switched to another kit are ignored.
				if (!(editor.getEditorKit() is SolrivikHtmlEditorKit) || !(((JTextComponent)editor).getDocument() is SolrivikHtmlDocument))
				{
					return;
				}
				Point mousePoint = new Point(e.getX(), e.getY());
				View rootView = ((JTextComponent)editor).getUI().getRootView((JTextComponent)editor)
					.getView(0);
				if (!(((JTextComponent)editor).getDocument() is SolrivikHtmlDocument) || !(rootView is HtmlRootView))
				{
					return;
				}
				// Overlay painters are attached to a root view only once. A new root view appears
				// when the document or UI is replaced, so the painters are added again for the new
				// root.
				if (rootView != lastRoot)
				{
					lastRoot = rootView;
					Iterator enumerator2 = handlerState.keySet().iterator();
					while (enumerator2.hasNext())
					{
						ElementEditor eeditor = (ElementEditor)enumerator2.next();
						((HtmlRootView)rootView).addOverlayPainter(eeditor.getPainter());
					}
				}
				cytanor.html.views.BoxView mouseView = (cytanor.html.views.BoxView)rootView;
				Rectangle calc = mouseView.getSpan();
				Border border = ((JComponent)editor).getBorder();
				// Remove the border insets from the mouse point so that it is measured in the root
				// view's coordinates rather than the component's.
				if (border != null)
				{
					Insets insets = border.getBorderInsets(editor);
					if (insets != null)
					{
						mousePoint.x -= insets.left;
						mousePoint.y -= insets.top;
					}
				}
				ViewPositionInfo detailView = ((cytanor.html.views.BoxView)rootView).getViewForPosition(mousePoint, new Rectangle(0, 0, mouseView.getOuterWidth(), mouseView.getOuterHeight()));
				Element element = mouseView.getElement();
				// If no child view is found at the point, the root box view and its element are
				// used as the starting point.
				if (detailView != null)
				{
					mouseView = detailView.getView();
					calc = new Rectangle(detailView);
					element = mouseView.getElement();
				}
				// Editors that were active on the previous move are marked check_wasActive first.
				// Those not re-activated by the ancestor walk below are asked to release their
				// selection, or are kept active if they refuse.
				int activeCount = 0;
				Iterator enumerator21 = handlerState.keySet().iterator();
				while (enumerator21.hasNext())
				{
					ElementEditor current2 = (ElementEditor)enumerator21.next();
					current2.setEditor(editor);
					if (handlerState.get(current2) == State.active)
					{
						handlerState.put(current2, State.check_wasActive);
					}
				}
				// Walk from the hovered element up through its ancestors; the first element whose
				// tag has a registered editor that accepts the view activates that editor. An
				// editor already active is not asked again.
				while (element != null)
				{
					AttributeSet attrSet = element.getAttributes();
					object tagObj = attrSet.getAttribute(StyleConstants.NameAttribute);
					ElementEditor eeNew = (ElementEditor)handlerMap.get(tagObj);
					if (eeNew != null)
					{
						State val = (State)handlerState.get(eeNew);
						if (val != State.active && eeNew.setSelectedView(mouseView, calc, element))
						{
							handlerState.put(eeNew, State.active);
							activeCount++;
							// Stop climbing once every registered editor is active; no further
							// ancestor can change any state.
							if (activeCount == handlerState.size())
							{
								break;
							}
						}
					}
					element = element.getParentElement();
				}
				// Resolve the states: active editors get the move event. A check_wasActive editor
				// becomes inactive only if setSelectedView(null, null, null) returns true;
				// otherwise it stays active and still gets the event.
				Iterator enumerator = handlerState.entrySet().iterator();
				while (enumerator.hasNext())
				{
					Map.Entry current = (Map.Entry)enumerator.next();
					ElementEditor eeOld = (ElementEditor)current.getKey();
					State state = (State)current.getValue();
					if (state == State.active)
					{
						eeOld.getMouseHandler().mouseMoved(e);
					}
					else if (state == State.check_wasActive)
					{
						if (eeOld.setSelectedView(null, null, null))
						{
							handlerState.put(eeOld, State.inactive);
						}
						else
						{
							handlerState.put(eeOld, State.active);
							eeOld.getMouseHandler().mouseMoved(e);
						}
					}
				}
			}

			public override void mousePressed(MouseEvent e)
			{
				Iterator enumerator21 = handlerState.entrySet().iterator();
				while (enumerator21.hasNext())
				{
					Map.Entry next = (Map.Entry)enumerator21.next();
					if (next.getValue() == State.active)
					{
						MouseAdapter mouseHandler = ((ElementEditor)next.getKey()).getMouseHandler();
						mouseHandler.mousePressed(e);
					}
				}
				start = e.getPoint();
				startTime = java.lang.System.currentTimeMillis();
			}

			public override void mouseDragged(MouseEvent e)
			{
				Iterator enumerator21 = handlerState.entrySet().iterator();
				while (enumerator21.hasNext())
				{
					Map.Entry next = (Map.Entry)enumerator21.next();
					if (next.getValue() == State.active)
					{
						MouseAdapter mouseHandler = ((ElementEditor)next.getKey()).getMouseHandler();
						mouseHandler.mouseDragged(e);
					}
				}
			}

			/// <summary>
			/// Invoked when the mouse button has been clicked (pressed and released) on a component.
			/// </summary>
			public override void mouseClicked(MouseEvent e)
			{
			}

			/// <summary>
			/// Invoked when a mouse button has been released on a component.
			/// </summary>
			public override void mouseReleased(MouseEvent e)
			{
				Point point;
				int deltaX;
				int deltaY;
				int distance;
				Iterator enumerator21;
				Map.Entry current;
				// A release counts as a click only if it comes less than 500 ms after the press
				// and less than LINK_TOLERANCE pixels away. For example, moving 6 and 8 pixels
				// gives a distance of 10, which is not a click. Only button 1 counts. mouseClicked
				// itself is empty, so link clicks are handled only here.
				if (start != null && java.lang.System.currentTimeMillis() - startTime < 500L)
				{
					point = e.getPoint();
					deltaX = point.x - start.x;
					deltaY = point.y - start.y;
					distance = ByteCodeHelper.d2i(Math.sqrt((double)(deltaX * deltaX + deltaY * deltaY)));
					if (distance < LINK_TOLERANCE && e.getButton() == 1)
					{
						enumerator21 = handlerState.entrySet().iterator();
						while (enumerator21.hasNext())
						{
							current = (Map.Entry)enumerator21.next();
							if (current.getValue() == State.active)
							{
								MouseAdapter mouseHandler = ((ElementEditor)current.getKey()).getMouseHandler();
								mouseHandler.mouseClicked(e);
							}
						}
					}
				}
				Iterator enumerator22 = handlerState.entrySet().iterator();
				while (enumerator22.hasNext())
				{
					Map.Entry current2 = (Map.Entry)enumerator22.next();
					if (current2.getValue() == State.active)
					{
						MouseAdapter mouseHandler2 = ((ElementEditor)current2.getKey()).getMouseHandler();
						mouseHandler2.mouseReleased(e);
					}
				}
				// Clearing start means a release with no recorded press can never be taken as a
				// click.
				start = null;
			}
		}

		/// <summary>
		/// A missing optional class (NoClassDefFoundError) while building the shared actions is
		/// tolerated, so the kit can still load. Any other failure is rethrown.
		/// </summary>
		static SolrivikHtmlEditorKit()
		{
			renderingMode = RENDER_MODE.java_custom;
			try
			{
				presetGlobalActions();
			}
			catch (System.Exception val0)
			{
				if (ByteCodeHelper.MapException<NoClassDefFoundError>(val0, ByteCodeHelper.MapFlags.None) == null)
				{
					throw;
				}
			}
			string str;
			try
			{
				// Append the custom protocol package to java.protocol.handler.pkgs with a '|'
				// separator, unless it is already there. This lets URL construction find its
				// handlers. Without permission, only an error is logged.
				str = java.lang.System.getProperty("java.protocol.handler.pkgs", "");
				if (String.instancehelper_indexOf(str, "cytanor.protocol") < 0)
				{
					if (String.instancehelper_length(str) > 0)
					{
						str = new StringBuilder().append(str).append("|").toString();
					}
					str = new StringBuilder().append(str).append("cytanor.protocol").toString();
					((Hashtable)java.lang.System.getProperties()).put((object)"java.protocol.handler.pkgs", (object)str);
				}
			}
			catch (System.Exception val10)
			{
				if (ByteCodeHelper.MapException<System.Exception>(val10, ByteCodeHelper.MapFlags.None) is java.lang.SecurityException)
				{
					Logger.error("The application does not have the permission to register the 'data' protocol, date URL are therefore disabled");
				}
			}
			// In a headless environment the toolkit cannot be queried, so the mask defaults to 2,
			// which is the Ctrl mask in AWT.
			if (GraphicsEnvironment.isHeadless())
			{
				shortcutKeyMask = 2;
			}
			else
			{
				shortcutKeyMask = Toolkit.getDefaultToolkit()
					.getMenuShortcutKeyMask();
			}
		}

		private const long serialVersionUID = 1L;

		public const string PARAGRAPH_INDENT_LEFT = "paraIndentLeft";

		public const string PARAGRAPH_INDENT_RIGHT = "paraIndentRight";

		public const string TAB_KEY_ACTION = "tabKeyAction";

		public const string TAB_KEY_SHIFT_ACTION = "tabKeyShiftAction";

		public const string BULLET_LIST_ACTION = "bulletListAction";

		public const string NUMBERED_LIST_ACTION = "numberedListAction";

		public const string PASTE_PLAIN_ACTION = "paste-from-clipboard-plain";

		public const string COPY_PLAIN_ACTION = "copy-to-clipboard-plain";

		public const string SEARCH_INIT_ACTION = "search-init";

		public const string SEARCH_NEXT_ACTION = "search-next";

		public const string SEARCH_PREVIOUS_ACTION = "search-previous";

		public const string SEARCH_CLEAR_ACTION = "search-clear";

		private static Action boldAction;

		private static Action italicAction;

		private static Action underlineAction;

		private static Action searchInit;

		private static Action searchNext;

		private static Action searchPrev;

		private static Action searchClear;

		private static Action[] DEFAULT_ACTIONS;

		private static RENDER_MODE renderingMode;

		private static int shortcutKeyMask;

		private MutableAttributeSet inputAttributes;

		private SolrivikHtmlAttributeTracker tracker;

		private MouseController linkController;

		private java.awt.Cursor defaultCursor;

		private java.awt.Cursor linkCursor;

		private SolrivikHtmlConfiguration defaultConfig;

		private TransferHandler prevTransferHandler;

		private object recentEditor;

		private SolrivikHtmlFactory factory;

		private ScalingFontFactory fontFactory;

		private long parserTimeout;

		public virtual java.util.List getCurrentCustomActions()
		{
			ArrayList list = new ArrayList();
			// This reads linkController, which is only created by install(). Calling it before
			// install, or after deinstall (which sets the field to null), fails.
			Iterator enumerator = MouseController.getHandlerState(linkController).keySet().iterator();
			while (enumerator.hasNext())
			{
				ElementEditor eeditor = (ElementEditor)enumerator.next();
				java.util.List li = eeditor.getMenuEntries();
				if (li != null)
				{
					((Collection)list).addAll(li);
				}
			}
			return list;
		}

		/// <summary>
		/// Construct an HtmlEditorKit, creates a document model, and set up a factory for the views.
		/// </summary>
		/// <param name="useTextAntiAlias">
		/// if true then the text holds always the anti alias mode. The default value (false) renders text anti aliased
		/// only in an JEditorPane with the attribute javax.swing.text.JTextComponent.TextAntialiasingHint. With all
		/// other Components the text will not be anti aliased, because normaly all children get the Graphics from the
		/// ancestor Component.
		/// @since 5.4.2
		/// </param>
		public SolrivikHtmlEditorKit(bool useTextAntiAlias)
			: base()
		{
			defaultCursor = new java.awt.Cursor(java.awt.Cursor.DEFAULT_CURSOR);
			linkCursor = new java.awt.Cursor(java.awt.Cursor.HAND_CURSOR);
			defaultConfig = SolrivikHtmlConfiguration.getMailEditorConfig();
			prevTransferHandler = null;
			recentEditor = null;
			init();
			factory.setUseTextAntiAlias(useTextAntiAlias);
		}

		public virtual void setDefaultConfig(SolrivikHtmlConfiguration defaultConfig)
		{
			if (defaultConfig == null)
			{
				return;
			}
			this.defaultConfig = defaultConfig;
		}

		/// <summary>
		/// Sets the default cursor on non linked text.
		/// </summary>
		/// <param name="defaultCursor">
		/// the default cursor
		/// </param>
		public virtual void setDefaultCursor(java.awt.Cursor defaultCursor)
		{
			this.defaultCursor = defaultCursor;
		}

		/// <summary>
		/// JEditorPane.setEditorKit() will call createInputAttributes(), but if you use SolrivikHtmlEditorKit from another thread then it is maybe
		/// necessary to force this function. Usually JtextComponent / JEditorPane will overwrite this method and create a new
		/// AttributeSet with the attributes of the SolrivikHtmlEditorKit.
		/// </summary>
		/// <param name="editor">
		/// The editor to take the input attributes
		/// </param>
		public virtual void forceUpdateInputAttributes(JEditorPane editor)
		{
			if (editor == null)
			{
				return;
			}
			Document doc = ((JTextComponent)editor).getDocument();
			if (!(doc is SolrivikHtmlDocument))
			{
				return;
			}
			// Use the character just before the mark, clamped to 0, so that the set matches what
			// typing at that point would inherit.
			Element e = ((SolrivikHtmlDocument)doc).getCharacterElement(Math.max(
				((JTextComponent)editor).getCaret().getMark() - 1, 0));
			createInputAttributes(e, getInputAttributes());
		}

		/// <summary>
		/// Sets the scaling of the font size from the next rendering. The already renderer text will be not updated until
		/// the next a repaint is triggered.
		/// </summary>
		/// <param name="scale">
		/// the factor usually between 0.5 and 2.0 but the valid range is between 0.1 and 10
		/// </param>
		public virtual void setFontScale(float scale)
		{
			fontFactory.setScale(scale);
		}

		private static void setPastePlainMode(TransferHandler handler)
		{
			if (handler is SolrivikHtmlTransferHandler)
			{
				SolrivikHtmlTransferHandler thhandler = (SolrivikHtmlTransferHandler)handler;
				thhandler.setModePlain();
			}
		}

		/// <summary>
		/// Initializes the EditorKit fields
		/// </summary>
		private void init()
		{
			tracker = new SolrivikHtmlAttributeTracker(this);
			createInputAttributes();
			fontFactory = new ScalingFontFactory();
			factory = new SolrivikHtmlFactory(null, fontFactory);
		}

		/// <summary>
		/// Creates a set of attributes to use as the input attributes. This implementation sets the attributes with a {link
		/// #DefaultStyledDocument()} Create the inputAttributes
		/// </summary>
		private void createInputAttributes()
		{
			inputAttributes = new NonCopyAttributeSet();
		}

		private SolrivikHtmlConfiguration getJavaHelpConfig()
		{
			return SolrivikHtmlConfiguration.getBrowserConfig();
		}

		private void addActionForKeyStroke(Keymap map, KeyStroke key, Action a)
		{
			if (key != null && a != null)
			{
				map.addActionForKeyStroke(key, a);
			}
		}

		/// <summary>
		/// Add additional key actions if not exits
		/// </summary>
		/// <param name="c">
		/// the editor pane
		/// </param>
		private void addActionsToEditor(JEditorPane c)
		{
			Keymap km = ((JTextComponent)c).getKeymap();
			// Shortcut+Shift+F is bound to bold here and then rebound to searchClear a few lines
			// below. The later binding replaces the earlier one in the keymap.
			addActionForKeyStroke(km, KeyStroke.getKeyStroke(KeyEvent.VK_TAB, 0), new TabKeyAction());
			addActionForKeyStroke(km, KeyStroke.getKeyStroke(KeyEvent.VK_F, InputEvent.SHIFT_DOWN_MASK + SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), boldAction);
			addActionForKeyStroke(km, KeyStroke.getKeyStroke(KeyEvent.VK_K, InputEvent.SHIFT_DOWN_MASK + SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), italicAction);
			addActionForKeyStroke(km, KeyStroke.getKeyStroke(KeyEvent.VK_U, InputEvent.SHIFT_DOWN_MASK + SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), underlineAction);
			((JComponent)c).putClientProperty("searchController", new SearchControl(c));
			addActionForKeyStroke(km, KeyStroke.getKeyStroke(KeyEvent.VK_F, SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), searchInit);
			addActionForKeyStroke(km, KeyStroke.getKeyStroke(KeyEvent.VK_F, InputEvent.SHIFT_DOWN_MASK + SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), searchClear);
			addActionForKeyStroke(km, KeyStroke.getKeyStroke(KeyEvent.VK_F3, 0), searchNext);
			addActionForKeyStroke(km, KeyStroke.getKeyStroke(KeyEvent.VK_F3, InputEvent.SHIFT_DOWN_MASK), searchPrev);
		}

		private void setTransferHandler(JEditorPane c)
		{
			// Keep the pane's previous handler so that deinstall can put it back.
			prevTransferHandler = c.getTransferHandler();
			SolrivikHtmlTransferHandler thhandler = new SolrivikHtmlTransferHandler(c);
			((JTextComponent)c).addCaretListener((CaretListener)thhandler);
			((JComponent)c).setTransferHandler((TransferHandler)thhandler);
			((JTextComponent)c).setDragEnabled(true);
		}

		private void restoreTransferHandler(JEditorPane c)
		{
			TransferHandler th = ((JComponent)c).getTransferHandler();
			if (th is SolrivikHtmlTransferHandler)
			{
				((JTextComponent)c).removeCaretListener((CaretListener)(SolrivikHtmlTransferHandler)th);
			}
			((JComponent)c).setTransferHandler(prevTransferHandler);
		}

		/// <summary>
		/// Collects the character attributes shared by every leaf from the earlier of the two
		/// elements to the later one. Bold, italic and underline are set if any leaf has them.
		/// Color, font family and size are kept only if every leaf agrees on them; otherwise they
		/// are left out of the set.
		/// </summary>
		protected internal virtual void createInputAttributes(Element dotElement, Element markElement, MutableAttributeSet set)
		{
			if (dotElement == null || markElement == null)
			{
				return;
			}
			Element start = dotElement;
			Element end = markElement;
			if (dotElement.getStartOffset() > markElement.getStartOffset())
			{
				start = markElement;
				end = dotElement;
			}
			int endOffset = end.getEndOffset();
			// Clear the set in place before filling it. The set is the shared input attribute
			// object, so it must not be replaced.
			set.removeAttributes(set);
			int fontBold = 0;
			int fontItalic = 0;
			int fontUnderline = 0;
			int fontColorBlend = 0;
			ColorValue fontColor = null;
			int fontSizeBleed = 0;
			float fontSize = -1f;
			int fontFamilyBleed = 0;
			FontFamily fontFamily = null;
			// For a document of another type this returns after the set has already been emptied,
			// so the set stays empty.
			if (!(start.getDocument() is SolrivikHtmlDocument))
			{
				return;
			}
			SolrivikHtmlDocument doc = (SolrivikHtmlDocument)start.getDocument();
			Element element2 = start;
			do
			{
				fontBold |= CSS.isBold(element2) ? 1 : 0;
				fontItalic |= CSS.isItalic(element2) ? 1 : 0;
				fontUnderline |= CSS.isUnderline(element2) ? 1 : 0;
				if (fontColorBlend == 0)
				{
					ColorValue elementColor = (ColorValue)StyleResolver.getAttributeValue(element2, AttributeFinder.COLOR);
					if (fontColor == null)
					{
						fontColor = elementColor;
					}
					else if (!fontColor.equals(elementColor))
					{
						fontColorBlend = 1;
						fontColor = null;
					}
				}
				if (fontFamilyBleed == 0)
				{
					FontFamily elementFontFamily = (FontFamily)StyleResolver.getAttributeValue(element2, AttributeFinder.FONT_FAMILY);
					if (fontFamily == null)
					{
						fontFamily = elementFontFamily;
					}
					else if (!fontFamily.equals(elementFontFamily))
					{
						fontFamilyBleed = 1;
						fontFamily = null;
					}
				}
				if (fontSizeBleed == 0)
				{
					// Leaves without a temporary font size neither set nor contradict the size. If
					// no leaf has one, fontSize stays -1 and fontSizeBleed stays 0.
					object fontSizeObj = element2.getAttributes().getAttribute(TemporaryStyle.Attribute.FONT_SIZE);
					if (fontSizeObj != null)
					{
						float elementFontSize = ((Float)fontSizeObj).floatValue();
						if (fontSize < 0f)
						{
							fontSize = elementFontSize;
						}
						else if (fontSize != elementFontSize)
						{
							fontSizeBleed = 1;
							fontSize = -1f;
						}
					}
				}
				// Stop at the end element, or once a leaf reaches past the end offset, so the walk
				// never leaves the selection.
				if (element2 == end || element2.getEndOffset() > endOffset)
				{
					element2 = null;
					continue;
				}
				Element lastLeaf = element2;
				element2 = ElementUtils.getLeafAt(((AbstractDocument)doc).getRootElements()[0], element2
					.getEndOffset());
				// getLeafAt at an element's own end offset can return the same leaf again. Probing
				// one position further is what moves the walk forward.
				if (element2 == lastLeaf)
				{
					element2 = ElementUtils.getLeafAt(((AbstractDocument)doc).getRootElements()[0], element2
						.getEndOffset() + 1);
				}
			}
			while (element2 != null);
			CSS.setFontWeight(set, fontBold != 0);
			CSS.setFontStyle(set, fontItalic != 0);
			CSS.setTextDecoration(set, fontUnderline == 0 ? 0 : 1);
			if (fontColorBlend == 0 && fontColor != null)
			{
				CSS.setTextColor(set, fontColor.getValue());
				set.addAttribute(CSS.Attribute.COLOR, fontColor);
			}
			// If no leaf produced a family, this stores a null font family value.
			if (fontFamilyBleed == 0)
			{
				set.addAttribute(CSS.Attribute.FONT_FAMILY, fontFamily);
			}
			// This branch runs only when a size was found and every leaf that has one agrees on it.
			if (fontSizeBleed == 0 && fontSize >= 0f)
			{
				set.addAttribute(CSS.Attribute.FONT_SIZE, new FontSize(ByteCodeHelper.f2i(LengthUnit.getPTforPX(fontSize))));
				set.addAttribute(TemporaryStyle.Attribute.FONT_SIZE, java.lang.Float.valueOf(fontSize));
			}
		}

		/// <summary>
		/// Returns the input attributes that are used for new typed text.
		/// </summary>
		/// <returns>
		/// the input attributes
		/// </returns>
		public override MutableAttributeSet getInputAttributes()
		{
			return inputAttributes;
		}

		/// <summary>
		/// Fills the given set with the input attributes of the given element.
		/// </summary>
		protected override void createInputAttributes(Element element, MutableAttributeSet set)
		{
			createInputAttributes(element, element, set);
		}

		/// <summary>
		/// Construct an HtmlEditorKit with the default settings.
		/// </summary>
		public SolrivikHtmlEditorKit()
			: base()
		{
			defaultCursor = new java.awt.Cursor(java.awt.Cursor.DEFAULT_CURSOR);
			linkCursor = new java.awt.Cursor(java.awt.Cursor.HAND_CURSOR);
			defaultConfig = SolrivikHtmlConfiguration.getMailEditorConfig();
			prevTransferHandler = null;
			recentEditor = null;
			init();
		}

		/// <summary>
		/// Create a default document for the <see cref="T:javax.swing.JEditorPane" />.
		/// </summary>
		/// <returns>
		/// a document
		/// </returns>
		public override Document createDefaultDocument()
		{
			SolrivikHtmlDocument doc = new SolrivikHtmlDocument();
			((AbstractDocument)doc).setAsynchronousLoadPriority(4);
			try
			{
				// Editors whose class name ends in "JHEditorPane" get the browser configuration.
				// All other editors get their own clone of defaultConfig, so changes made to a
				// document's configuration do not affect the kit's shared default.
				if (recentEditor != null && String.instancehelper_endsWith(Object.instancehelper_getClass(recentEditor).getName(),
					"JHEditorPane"))
				{
					((AbstractDocument)doc).putProperty(SolrivikHtmlDocument.PROPERTY_CONFIGURATION, (object)getJavaHelpConfig());
				}
				else
				{
					((AbstractDocument)doc).putProperty(SolrivikHtmlDocument.PROPERTY_CONFIGURATION, (object)defaultConfig.clone());
				}
			}
			catch (CloneNotSupportedException cnse)
			{
				Logger.error(cnse);
			}
			return doc;
		}

		// The kit's own actions are named in full: StyledEditorKit's nested actions of the same
		// names would be taken otherwise.
		private static void presetGlobalActions()
		{
			boldAction = new cytanor.html.actions.BoldAction();
			italicAction = new cytanor.html.actions.ItalicAction();
			underlineAction = new cytanor.html.actions.UnderlineAction();
			searchInit = new SearchAction(true, true);
			searchNext = new SearchAction(false, true);
			searchPrev = new SearchAction(false, false);
			searchClear = new SearchClearAction();
		}

		/// <summary>
		/// overwrite the default timeout in milliseconds. If the time is exeeded then a <see cref="T:cytanor.html.ParserTimeOutException" /> will be thrown.
		/// e.g. to disable the timeout.
		/// </summary>
		/// <param name="timeout">
		/// in milliseconds. If the value is 0 or below then the parser have no timeout and run as long as it need.
		/// </param>
		public virtual void setParserTimeout(long timeout)
		{
			parserTimeout = timeout;
		}

		/// <summary>
		/// fetch the ViewFactory implementation that is used to produce the views
		/// used by this EditorKit for its model. This is useful for
		/// purposes such as finding out how to View an Element found in the
		/// Document the kit is bound to.
		/// </summary>
		/// <returns>
		/// the factory
		/// </returns>
		public override ViewFactory getViewFactory()
		{
			return factory;
		}

		/// <summary>
		/// Inserts content from the given stream which is expected to be in a format appropriate for this kit.
		/// </summary>
		/// <param name="in">
		/// The stream to read from
		/// </param>
		/// <param name="doc">
		/// The destination for the insertion
		/// </param>
		/// <param name="pos">
		/// The location in the document to place the content
		/// </param>
		public override void read(Reader @in, Document doc, int pos)
		{
			// The cast means read() accepts only a SolrivikHtmlDocument. Any other document throws
			// an invalid cast exception.
			SolrivikHtmlDocument hdoc = (SolrivikHtmlDocument)doc;
			try
			{
				// A timeout of zero or less is stored as a null property, which means the parser
				// runs without a limit.
				if (parserTimeout <= 0)
				{
					doc.putProperty(SolrivikHtmlDocument.PROPERTY_TIMEOUT, null);
				}
				else
				{
					doc.putProperty(SolrivikHtmlDocument.PROPERTY_TIMEOUT, java.lang.Long.valueOf(parserTimeout));
				}
				hdoc.parse(@in, pos);
			}
			catch (BadLocationException e)
			{
				Logger.error(e);
				throw;
			}
		}

		/// <summary>
		/// Given a model and a location to place the content, write the appropriate serialized representation of the location to
		/// the given destination.
		/// </summary>
		/// <param name="out">
		/// The destination to write to
		/// </param>
		/// <param name="doc">
		/// The source for the write
		/// </param>
		/// <param name="pos">
		/// The location in the document to fetch the content
		/// </param>
		/// <param name="len">
		/// The amount to write out
		/// </param>
		public override void write(Writer @out, Document doc, int pos, int len)
		{
			SolrivikHtmlWriter hwriter = new SolrivikHtmlWriter(@out, doc, pos, len);
			hwriter.write();
		}

		/// <summary>
		/// Fetches the set of commands that can be used on a
		/// text component that is using a model and view produced by
		/// this kit.
		/// </summary>
		/// <returns>
		/// the command list
		/// </returns>
		public override Action[] getActions()
		{
			// DEFAULT_ACTIONS is a static array shared by all instances. Locking on the runtime
			// class builds it only once. If a class is missing, it falls back to an empty array,
			// leaving only the base actions.
			lock (Object.instancehelper_getClass(this))
			{
				if (DEFAULT_ACTIONS == null)
				{
					try
					{
						DEFAULT_ACTIONS = new Action[24]
						{
							new HRuleAction(),
							new SoftBreakAction(),
							new BeginEndLineAction("caret-end-line", false, false),
							new BeginEndLineAction("selection-end-line", false, true),
							new BeginEndLineAction("caret-begin-line", true, false),
							new BeginEndLineAction("selection-begin-line", true, true),
							new cytanor.html.actions.AlignmentAction("left-justify", 0),
							new cytanor.html.actions.AlignmentAction("right-justify", 2),
							new cytanor.html.actions.AlignmentAction("center-justify", 1),
							new cytanor.html.actions.AlignmentAction("justified-justify", 3),
							new DeletePrevCharAction(),
							new DeleteNextCharAction(),
							new EnterAction(new DefaultEditorKit.InsertBreakAction()),
							boldAction,
							italicAction,
							underlineAction,
							new ParagraphIndentAction(true, 40),
							new ParagraphIndentAction(false, 40),
							new ListAction(false),
							new ListAction(true),
							searchInit,
							searchNext,
							searchPrev,
							searchClear
						};
					}
					catch (System.Exception ex)
					{
						if (ByteCodeHelper.MapException<NoClassDefFoundError>(ex, ByteCodeHelper.MapFlags.None) == null)
						{
							throw;
						}
						DEFAULT_ACTIONS = new Action[0];
					}
				}
			}
			// augmentList lets these actions replace base actions that have the same name.
			return TextAction.augmentList(base.getActions(), DEFAULT_ACTIONS);
		}

		/// <summary>
		/// get the supported content type
		/// </summary>
		/// <returns>
		/// the content type
		/// </returns>
		public override string getContentType()
		{
			return "text/html";
		}

		/// <summary>
		/// Call-back fired when the kit is installed into the JTextPane. If the kit provides additional actions it it, the kit should
		/// install the keymap into the JTextComponent associated with a given EditorKit at the time this method gets called.
		/// </summary>
		/// <param name="c">
		/// the Component
		/// </param>
		public override void install(JEditorPane c)
		{
			if (c == null)
			{
				return;
			}
			// recentEditor is set before the headless check. This keeps createDefaultDocument's
			// configuration choice working even when no listeners are installed.
			recentEditor = c;
			if (GraphicsEnvironment.isHeadless())
			{
				return;
			}
			// Create a fresh input set for each install, because deinstall sets it to null.
			createInputAttributes();
			((JTextComponent)c).addCaretListener((CaretListener)tracker);
			((java.awt.Container)c).addPropertyChangeListener((PropertyChangeListener)tracker);
			Caret caret = ((JTextComponent)c).getCaret();
			if (caret != null)
			{
				// Sync the input attributes with the current caret right away instead of waiting
				// for the first caret event.
				tracker.updateAttributes(caret.getDot(), caret.getMark(), c);
			}
			Keymap km = ((JTextComponent)c).getKeymap();
			PastePlainAction paste_plain = new PastePlainAction();
			addActionForKeyStroke(km, KeyStroke.getKeyStroke(KeyEvent.VK_V, InputEvent.SHIFT_DOWN_MASK + SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), paste_plain);
			addActionForKeyStroke(km, KeyStroke.getKeyStroke(KeyEvent.VK_INSERT, InputEvent.SHIFT_DOWN_MASK + SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), paste_plain);
			((JComponent)c).getActionMap().put(SolrivikHtmlEditorKit.PASTE_PLAIN_ACTION, paste_plain);
			CopyPlainAction copy_plain = new CopyPlainAction();
			((JTextComponent)c).addCaretListener((CaretListener)copy_plain);
			((JComponent)c).getActionMap().put(SolrivikHtmlEditorKit.COPY_PLAIN_ACTION, copy_plain);
			addActionForKeyStroke(km, KeyStroke.getKeyStroke(KeyEvent.VK_C, InputEvent.SHIFT_DOWN_MASK + SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), copy_plain);
			try
			{
				addActionsToEditor(c);
			}
			catch (System.Exception val13)
			{
				if (ByteCodeHelper.MapException<NoClassDefFoundError>(val13, ByteCodeHelper.MapFlags.None) == null)
				{
					throw;
				}
			}
			try
			{
				setTransferHandler(c);
			}
			catch (System.Exception val16)
			{
				if (ByteCodeHelper.MapException<NoClassDefFoundError>(val16, ByteCodeHelper.MapFlags.None) == null)
				{
					throw;
				}
			}
			// Each install creates a new controller, so handler states and overlay painters are
			// not carried over between installs.
			linkController = new MouseController();
			((java.awt.Component)c).addMouseListener((MouseListener)linkController);
			((java.awt.Component)c).addMouseMotionListener((MouseMotionListener)linkController);
		}

		public override void deinstall(JEditorPane c)
		{
			recentEditor = null;
			Keymap km = ((JTextComponent)c).getKeymap();
			if (km != null)
			{
				// Shift+Tab is unbound here, but install never binds it. The search and copy keys
				// bound in install are not removed here.
				km.removeKeyStrokeBinding(KeyStroke.getKeyStroke(KeyEvent.VK_TAB, 0));
				km.removeKeyStrokeBinding(KeyStroke.getKeyStroke(KeyEvent.VK_TAB, InputEvent.SHIFT_DOWN_MASK));
				km.removeKeyStrokeBinding(KeyStroke.getKeyStroke(KeyEvent.VK_V, InputEvent.SHIFT_DOWN_MASK + SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK));
				km.removeKeyStrokeBinding(KeyStroke.getKeyStroke(KeyEvent.VK_INSERT, InputEvent.SHIFT_DOWN_MASK + SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK));
				km.removeKeyStrokeBinding(KeyStroke.getKeyStroke(KeyEvent.VK_F, InputEvent.SHIFT_DOWN_MASK + SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK));
				km.removeKeyStrokeBinding(KeyStroke.getKeyStroke(KeyEvent.VK_K, InputEvent.SHIFT_DOWN_MASK + SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK));
				km.removeKeyStrokeBinding(KeyStroke.getKeyStroke(KeyEvent.VK_U, InputEvent.SHIFT_DOWN_MASK + SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK));
			}
			MouseListener[] mouseListeners = ((java.awt.Component)c).getMouseListeners();
			int listenerCount = mouseListeners.Length;
			int i = 0;
			MouseListener l;
			while (i < listenerCount)
			{
				l = mouseListeners[i];
				// Remove every MouseController on the pane, not only the current linkController.
				// This also clears controllers left by earlier installs.
				if (l is MouseController)
				{
					((java.awt.Component)c).removeMouseListener(l);
				}
				i++;
			}
			MouseMotionListener[] mouseMotionListeners = ((java.awt.Component)c).getMouseMotionListeners();
			int motionListenerCount = mouseMotionListeners.Length;
			int j = 0;
			MouseMotionListener lm;
			while (j < motionListenerCount)
			{
				lm = mouseMotionListeners[j];
				if (lm is MouseController)
				{
					((java.awt.Component)c).removeMouseMotionListener(lm);
				}
				j++;
			}
			CaretListener[] caretListeners = ((JTextComponent)c).getCaretListeners();
			int cListenerCount = caretListeners.Length;
			int k = 0;
			CaretListener list;
			while (k < cListenerCount)
			{
				list = caretListeners[k];
				if (list is CopyPlainAction)
				{
					((JTextComponent)c).removeCaretListener(list);
				}
				k++;
			}
			((JTextComponent)c).removeCaretListener((CaretListener)tracker);
			((java.awt.Component)c).removePropertyChangeListener((PropertyChangeListener)tracker);
			try
			{
				restoreTransferHandler(c);
			}
			catch (System.Exception val21)
			{
				if (ByteCodeHelper.MapException<NoClassDefFoundError>(val21, ByteCodeHelper.MapFlags.None) == null)
				{
					throw;
				}
			}
			((JComponent)c).getActionMap().remove(SolrivikHtmlEditorKit.PASTE_PLAIN_ACTION);
			((JComponent)c).getActionMap().remove(SolrivikHtmlEditorKit.COPY_PLAIN_ACTION);
			// After deinstall the kit has no input set or controller until install is called
			// again.
			inputAttributes = null;
			linkController = null;
			((JComponent)c).setToolTipText((string)null);
		}

		/// <summary>
		/// Returns the cursor that is used on non linked text.
		/// </summary>
		/// <returns>
		/// the default cursor
		/// </returns>
		public virtual java.awt.Cursor getDefaultCursor()
		{
			return defaultCursor;
		}

		/// <summary>
		/// Returns the Link Cursor.
		/// </summary>
		/// <returns>
		/// the Link Cursor
		/// </returns>
		public virtual java.awt.Cursor getLinkCursor()
		{
			return linkCursor;
		}

		/// <summary>
		/// Sets the Link Cursor.
		/// </summary>
		/// <param name="linkCursor">
		/// the Link Cursor
		/// </param>
		public virtual void setLinkCursor(java.awt.Cursor linkCursor)
		{
			this.linkCursor = linkCursor;
		}

		/// <summary>
		/// Returns a copy. Need to override so that if a subclass overrides clone, it can return the correct type and avoid the cast in the caller.
		/// </summary>
		public override object clone()
		{
			// Returns a new kit with default settings. Cursors, config, scale and timeout are not
			// carried over.
			return new SolrivikHtmlEditorKit();
		}

		/// <summary>
		/// Sets the rendering mode
		/// </summary>
		/// <param name="mode">
		/// the mode or NULL for the default mode
		/// </param>
		public static void setRenderingMode(RENDER_MODE mode)
		{
			// Null maps back to the default mode. The mode is static, so it applies to every kit.
			renderingMode = mode == null ? RENDER_MODE.java_custom : mode;
		}

		/// <summary>
		/// Returns the rendering mode
		/// </summary>
		/// <returns>
		/// the rendering mode
		/// </returns>
		public static RENDER_MODE getRenderingMode()
		{
			return renderingMode;
		}

		/// <summary>
		/// The shortcut key mask, normally Control.
		/// </summary>
		/// <returns>
		/// the mask
		/// </returns>
		public static int SHORTCUT_KEY_MASK
		{
			get
			{
				return shortcutKeyMask;
			}
		}

		/// <summary>
		/// This font factory allows to scale the font size of all text.
		/// </summary>
		internal class ScalingFontFactory : Object, SolrivikHtmlFontFactory
		{
			private float scale = 1f;

			/// <summary>
			/// Sets the font scale. The changes will be applied for all new loaded documents. All other documents will be updated if they need to
			/// repaint.
			/// </summary>
			/// <param name="scale">
			/// the new scale, limited to the range between 0.1 and 10
			/// </param>
			public virtual void setScale(float scale)
			{
				// Clamp the scale to the range 0.1 to 10. For example, 0 becomes 0.1 and 25
				// becomes 10.
				if (scale < 0.1f)
				{
					scale = 0.1f;
				}
				if (scale > 10f)
				{
					scale = 10f;
				}
				this.scale = scale;
			}

			internal ScalingFontFactory()
			{
				scale = 1f;
			}

			public virtual Font getFont(string name, int style, float size, string text)
			{
				float customSize = size * getScale();
				// In rounded mode the scaled size is rounded to a whole point size. For example,
				// 12 × 1.3 = 15.6 becomes 16.
				if (renderingMode == RENDER_MODE.os_native_rounded)
				{
					return new Font(name, style, Math.round(customSize));
				}
				Font font = new Font(name, style, ByteCodeHelper.f2i(customSize));
				// Otherwise the font is built at the truncated integer size, then derived at the
				// exact float size if there is a fraction. For example, 15.6 gives a 15-point
				// font, which is then derived to 15.6.
				if (customSize != (float)ByteCodeHelper.f2i(customSize))
				{
					font = font.deriveFont(customSize);
				}
				return font;
			}

			/// <summary>
			/// Get the scale
			/// </summary>
			protected internal virtual float getScale()
			{
				return scale;
			}

			public virtual Font getFont(string name, int style, int size, string text)
			{
				return getFont(name, style, (float)size, text);
			}

			public virtual bool requiresText()
			{
				return false;
			}
		}

		/// <summary>
		/// A tracker used to get the insert point in the document.
		/// </summary>
		/// <seealso cref="M:javax.swing.text.JTextComponent.addCaretListener(javax.swing.event.CaretListener)" />
		internal class SolrivikHtmlAttributeTracker : Object, CaretListener, EventListener, PropertyChangeListener
		{
			private Element dotLeaf;

			private Element markLeaf;

			private SolrivikHtmlEditorKit editorKit;

			/// <summary>
			/// Updates the view
			/// </summary>
			/// <param name="dot">
			/// the docoment position
			/// </param>
			/// <param name="mark">
			/// mark position
			/// </param>
			/// <param name="c">
			/// the text component
			/// </param>
			internal void updateAttributes(int dot, int mark, JTextComponent c)
			{
				Document doc = c.getDocument();
				if (!(doc is SolrivikHtmlDocument))
				{
					return;
				}
				// With a selection, the end that lies ahead is moved one position inward. After
				// the -1 lookup below, both leaves then lie inside the selection rather than on
				// either side of it.
				if (dot != mark)
				{
					if (dot > mark)
					{
						mark++;
					}
					else
					{
						dot++;
					}
				}
				SolrivikHtmlDocument htmlDoc = (SolrivikHtmlDocument)doc;
				Element markLeaf = null;
				Element dotPara = htmlDoc.getParagraphElement(dot);
				// Use the character before the position, so new text inherits from the text it
				// follows. At a paragraph start there is no previous character in that paragraph,
				// so the position itself is used.
				Element dotLeaf = ElementUtils.getLeafAt(dotPara, (dot != dotPara.getStartOffset()) ? Math
					.max(dot - 1, 0) : dot);
				if (dot != mark)
				{
					Element markPara = htmlDoc.getParagraphElement(mark);
					markLeaf = ElementUtils.getLeafAt(markPara, (mark != markPara.getStartOffset()) ? Math.max(mark - 1, 0) : mark);
				}
				else
				{
					markLeaf = dotLeaf;
				}
				// Recompute only when a leaf actually changes. This avoids rebuilding the shared
				// input set on every caret move inside the same run.
				if (dotLeaf != this.dotLeaf || markLeaf != this.markLeaf)
				{
					this.dotLeaf = dotLeaf;
					this.markLeaf = markLeaf;
					editorKit.createInputAttributes(this.dotLeaf, this.markLeaf, editorKit.getInputAttributes());
				}
			}

			internal SolrivikHtmlAttributeTracker(SolrivikHtmlEditorKit editorKit)
			{
				this.editorKit = editorKit;
			}

			/// <summary>
			/// This method gets called when a bound property is changed.
			/// </summary>
			/// <param name="evt">
			/// A PropertyChangeEvent object describing the event source and the property that has changed.
			/// <seealso cref="M:javax.swing.text.JTextComponent.setDocument(javax.swing.text.Document)" />
			/// </param>
			public virtual void propertyChange(PropertyChangeEvent evt)
			{
				object nv = evt.getNewValue();
				object src = ((EventObject)evt).getSource();
				if (src is JTextComponent && nv is SolrivikHtmlDocument)
				{
					// A newly set HTML document resets tracking to the start of the document.
					updateAttributes(0, 0, (JTextComponent)src);
				}
			}

			/// <summary>
			/// Called when the caret position is updated.
			/// </summary>
			/// <param name="e">
			/// the caret event
			/// </param>
			public virtual void caretUpdate(CaretEvent e)
			{
				updateAttributes(e.getDot(), e.getMark(), (JTextComponent)((EventObject)e).getSource());
			}
		}

		/// <summary>
		/// All possible states for a ElementEditor
		/// </summary>
		[System.Serializable]
		internal sealed class State : Enum
		{
			public static readonly State active;

			public static readonly State check_wasActive;

			public static readonly State inactive;

			private static State[] enumValues;

			public static State[] values()
			{
				return (State[])enumValues.Clone();
			}

			private State(string name, int ordinal)
				: base(name, ordinal)
			{
			}

			/// <summary>
			/// Returns the enum constant of this type with the specified name.
			/// The string must match <i>exactly</i> an identifier used to declare an
			/// enum constant in this type. (Extraneous whitespace characters are
			/// not permitted.)
			/// </summary>
			/// <param name="name">
			/// the name of the constant
			/// </param>
			/// <returns>
			/// the enum constant with the specified name
			/// </returns>
			/// <exception cref="T:java.lang.IllegalArgumentException">
			/// if <tt>this enum type</tt> has no constant with the specified name
			/// </exception>
			/// <exception cref="T:java.lang.NullPointerException">
			/// if the argument is null
			/// </exception>
			public static State valueOf(string name)
			{
				return (State)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<State>.Value, name);
			}

			static State()
			{
				active = new State("active", 0);
				check_wasActive = new State("check_wasActive", 1);
				inactive = new State("inactive", 2);
				enumValues = new State[] { active, check_wasActive, inactive };
			}
		}

		/// <summary>
		/// Rendering modes for text
		/// </summary>
		[System.Serializable]
		public sealed class RENDER_MODE : Enum
		{
			public static readonly RENDER_MODE java_custom;

			public static readonly RENDER_MODE os_native;

			public static readonly RENDER_MODE os_native_rounded;

			private static RENDER_MODE[] enumValues;

			private RENDER_MODE(string name, int ordinal)
				: base(name, ordinal)
			{
			}

			public static RENDER_MODE[] values()
			{
				return (RENDER_MODE[])enumValues.Clone();
			}

			/// <summary>
			/// Returns the enum constant of this type with the specified name.
			/// The string must match <i>exactly</i> an identifier used to declare an
			/// enum constant in this type. (Extraneous whitespace characters are
			/// not permitted.)
			/// </summary>
			/// <param name="name">
			/// the name of the constant
			/// </param>
			/// <returns>
			/// the enum constant with the specified name
			/// </returns>
			/// <exception cref="T:java.lang.IllegalArgumentException">
			/// if <tt>this enum type</tt> has no constant with the specified name
			/// </exception>
			/// <exception cref="T:java.lang.NullPointerException">
			/// if the argument is null
			/// </exception>
			public static RENDER_MODE valueOf(string name)
			{
				return (RENDER_MODE)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<RENDER_MODE>.Value, name);
			}

			static RENDER_MODE()
			{
				java_custom = new RENDER_MODE("java_custom", 0);
				os_native = new RENDER_MODE("os_native", 1);
				os_native_rounded = new RENDER_MODE("os_native_rounded", 2);
				enumValues = new RENDER_MODE[] { java_custom, os_native, os_native_rounded };
			}
		}

		[System.Serializable]
		internal class PastePlainAction : AbstractAction
		{
			private const long serialVersionUID = -6328692980720768453L;

			internal PastePlainAction()
				: base()
			{
			}

			public override void actionPerformed(ActionEvent e)
			{
				object comp = ((EventObject)e).getSource();
				if (comp == null)
				{
					return;
				}
				// Walk up from the source to the text component. Popup menus are followed through
				// their invoker, because they are not children of the editor.
				while (comp is Container && !(comp is JTextComponent))
				{
					if (comp is JPopupMenu)
					{
						comp = ((JPopupMenu)comp).getInvoker();
					}
					else
					{
						comp = ((Container)comp).getParent();
					}
				}
				if (comp is JTextComponent)
				{
					JTextComponent tcomp = (JTextComponent)comp;
					try
					{
						setPastePlainMode(((JComponent)tcomp).getTransferHandler());
					}
					catch (System.Exception val2)
					{
						if (ByteCodeHelper.MapException<NoClassDefFoundError>(val2, ByteCodeHelper.MapFlags.None) == null)
						{
							throw;
						}
					}
					// Switch the transfer handler to plain mode, then send a synthetic shortcut+V
					// key press so that the pane's normal paste binding does the transfer.
					tcomp.dispatchEvent(new KeyEvent(tcomp, 401, java.lang.System.currentTimeMillis(),
						SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK, KeyEvent.VK_V, 'v'));
				}
			}
		}

		/// <summary>
		/// An HyperlinkEvent with an additional parameter target. This allows to set an target in an IntelliJ's like LinkEditor #link #editor
		/// </summary>
		[System.Serializable]
		public class ExtendedHyperlinkEvent : HyperlinkEvent
		{
			private const long serialVersionUID = 1737694883377397946L;

			/// <summary>
			/// open the another URL in the same window
			/// </summary>
			public const string TARGET_TOP = "_top";

			/// <summary>
			/// shall a URL open in a new browser window
			/// </summary>
			public const string TARGET_BLANK = "_blank";

			/// <summary>
			/// shall a URL open in a new tab
			/// </summary>
			public const string TARGET_NEW_TAB = "_newtab";

			/// <summary>
			/// target where to open a linked document.
			/// </summary>
			private string target;

			public ExtendedHyperlinkEvent(object source, HyperlinkEvent.EventType type, URL u, string desc, Element sourceElement)
				: base(source, type, u, desc, sourceElement)
			{
				target = TARGET_TOP;
			}

			/// <summary>
			/// target for HTML document linking.
			/// </summary>
			/// <param name="target">
			/// where to open the document
			/// </param>
			public virtual void setTarget(string target)
			{
				this.target = target;
			}

			/// <summary>
			/// get target for HTML document linking.
			/// </summary>
			public virtual string getTarget()
			{
				return target;
			}
		}

		[System.Serializable]
		internal class NonCopyAttributeSet : SimpleAttributeSet
		{
			internal NonCopyAttributeSet()
				: base()
			{
			}

			/// <summary>
			/// copy nothing return itself
			/// </summary>
			public override AttributeSet copyAttributes()
			{
				// Returns itself rather than a copy, so anything that copies the input attributes
				// keeps a live reference to this kit's shared set.
				return this;
			}
		}

		/// <summary>
		/// Copy action for plain text
		/// </summary>
		[System.Serializable]
		internal class CopyPlainAction : SolrivikHtmlAction, CaretListener, EventListener
		{
			private bool actionEnabled;

			public CopyPlainAction()
				: base("copy plain")
			{
			}

			public override bool isEnabled()
			{
				return actionEnabled;
			}

			/// <summary>
			/// The operation to perform when this action is triggered.
			/// </summary>
			/// <param name="e">
			/// the event
			/// </param>
			public override void actionPerformed(ActionEvent e)
			{
				JEditorPane target = getEditor(e);
				if (target == null)
				{
					return;
				}
				try
				{
					setPastePlainMode(((JComponent)target).getTransferHandler());
				}
				catch (System.Exception val1)
				{
					if (ByteCodeHelper.MapException<NoClassDefFoundError>(val1, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				// Like paste plain: set plain mode, then send a synthetic shortcut+C key press so
				// that the normal copy binding runs.
				target.dispatchEvent(new KeyEvent(target, 401, java.lang.System.currentTimeMillis(),
					SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK, KeyEvent.VK_C, 'c'));
			}

			/// <summary>
			/// Called when the caret position is updated.
			/// </summary>
			public virtual void caretUpdate(CaretEvent e)
			{
				// Copy is enabled only while there is a selection, meaning dot and mark differ.
				actionEnabled = !(e.getMark() == e.getDot());
			}
		}
	}
}
