/*
 * Renders one HTML form element (input, select or textarea) as a Swing component and reports its
 * form state. The component is built lazily: the first call to getControlComponent runs
 * createControl, adds the result to the view's container and registers the view with the render
 * context. The layout and font created in setParent feed persistSize and createTextArea, so a
 * non-null parent must be set before anything asks for the control. Painting sizes the component
 * to the view's allocation, and getValue and isSuccessful read the live Swing state back when a
 * form is submitted. Three nested helpers cover removing the component from its Swing parent,
 * drawing CSS borders and loading the image of an image input.
 */
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.image;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using cytanor.html.views.layouts;
using ikvm.@internal;
using ikvm.runtime;
using java.awt;
using java.awt.image;
using java.lang;
using java.lang.@ref;
using java.net;
using java.util;
using javax.swing;
using javax.swing.border;
using javax.swing.plaf;
using javax.swing.plaf.basic;
using javax.swing.text;
using IKVM.Attributes;
using IKVM.Runtime;
using Array = System.Array;
using Exception = System.Exception;
using Object = System.Object;
using StackTraceElement = java.lang.StackTraceElement;
using String = System.String;
using Position = javax.swing.text.Position;
using Border = javax.swing.border.Border;

namespace cytanor.html.views
{
	/// <summary>
	/// Rendering of HTML forms.
	/// </summary>
	[Implements(new String[] { "cytanor.html.views.layouts.ILayouted" })]
	public class ControlView : BoxView, ILayouted
	{
		// createControl writes these codes into type as plain literals, for example 1 for text and
		// password inputs and 7 for hidden inputs. isSuccessful compares type against 0 and 7 in
		// the same literal way.
		public const int TYPE_BUTTON = 0;

		public const int TYPE_TEXTFIELD = 1;

		public const int TYPE_TEXTAREA = 2;

		public const int TYPE_RADIOBUTTON = 3;

		public const int TYPE_CHECKBOX = 4;

		public const int TYPE_SELECT = 5;

		public const int TYPE_MENU = 6;

		public const int TYPE_HIDDEN = 7;

		// Outermost component from createControl. Text fields and text areas arrive wrapped in a
		// JPanel and list-style selects in a JScrollPane. Hidden and unrecognised inputs leave
		// this null.
		private JComponent control;
		// Set before createControl runs, so creation happens at most once even when it yields
		// null, and re-entrant calls during creation do not recurse.
		private bool controlCreated = false;
		// Filled from the render context in setParent. While it is null the Swing component keeps
		// its own font.
		private Font font;
		// CSS color resolved in setControlAttributes and applied to the inner component as
		// foreground.
		private Color color;
		// Replaced by a new ControlLayout each time setParent receives a non-null parent.
		// persistSize and getControlComponent dereference it, so it must exist before the control
		// is created.
		private cytanor.html.views.layouts.ControlLayout layout;
		// One of the TYPE_ codes, assigned only as a side effect of createControl.
		private int type;
		// True for image, submit and reset inputs.
		private bool submit = false;
		// True only for reset inputs, which also set submit.
		private bool reset;

		private const String DEFAULT_BUTTON_TEXT = "Button";

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="elem">element</param>
		/// <param name="painter">the painter of this, its view and its parent views</param>
		[LineNumberTable(new byte[] { 159, 113, 130, 235, 40, 232, 69, 232, 84 }), MethodImpl(MethodImplOptions.NoInlining)]
		public ControlView(Element elem, ViewPainter painter)
			: base(elem, painter)
		{
			// type and reset keep their default values until createControl runs.
			this.controlCreated = false;
			this.submit = false;
		}

		/// <summary>
		/// Creates the Java component according to the HTML specification
		/// 
		/// @return Swing component
		/// </summary>
		[LineNumberTable(new byte[]
		{ 159, 94, 130, 99, 109, 109, 108, 109, 110, 101, 143, 127, 11, 114, 105, 140, 
		110, 101, 115, byte.MaxValue, 6, 86, 127, 0, 114, 120, 120, 100, 151, 109, 
		104, 104, 102, 111, 108, 114, 100, 151, 109, 141, 114, 109, 121, 114, 100, 151, 
		109, 104, 104, 102, 114, 109, 121, 114, 100, 151, 109, 104, 104, 104, 102, 111, 
		173, 114, 103, 120, 114, 114, 123, 146, 109, 141, 114, 103, 120, 114, 114, 110, 
		146, 109, 170, 127, 0, 136, 99, 105, 104, 138, 105, 112, 113, 108, 136 }), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual JComponent createControl()
		{
			JComponent jComponent = null;
			AttributeSet attributes = this.getElement().getAttributes();
			Object attribute = attributes.getAttribute(StyleConstants.NameAttribute);
			// The branch is chosen only by the element's tag name. Any other tag returns a null
			// control and leaves type at its default 0.
			if (attribute == HTML.Tag.INPUT)
			{
				Object attribute2 = attributes.getAttribute(HTML.Attribute.VALUE);
				Object attribute3 = attributes.getAttribute(HTML.Attribute.TYPE);
				if (attribute3 != null)
				{
					// Lower-casing makes the match case-insensitive, so TYPE="Submit" takes the
					// submit branch. An input type not listed below returns null and leaves type
					// unchanged.
					attribute3 = java.lang.String.instancehelper_toLowerCase(attribute3.ToString());
				}
				// A missing type attribute is handled as a plain text field.
				if ((attribute3 == null) || (attribute3.Equals("text") || attribute3.Equals("password")))
				{
					jComponent = this.createTextField(attributes, attribute3 != null && attribute3.Equals("password"));
					this.type = 1;
				}
				else if (attribute3.Equals("image"))
				{
					// Builds a button whose icon is set later by the image observer, once the
					// image at the src URL has fully loaded.
					URL imageURL = this.getImageURL();
					jComponent = new JButton("Button");
					// The observer receives only a weak reference, so a pending image load does
					// not keep the button alive.
					WeakReference wr = new WeakReference(jComponent);
					// Without a resolvable URL no image is requested and the button keeps its
					// text.
					if (imageURL != null)
					{
						// The cast assumes the element belongs to a SolrivikHtmlDocument, whose
						// timeout provider governs the image request.
						var hTMLDocument = (SolrivikHtmlDocument)this.getElement().getDocument();
						ImageCache.getStaticInstance().getImage(imageURL.toString(), imageURL, hTMLDocument.getTimeoutProvider(), false, new ImageObserverAnonymousInnerClassHelper(this, wr));
					}
					((JComponent)jComponent).setBorder(new EmptyBorder(new Insets(0, 0, 0, 0)));
					((AbstractButton)jComponent).setContentAreaFilled(false);
					((AbstractButton)jComponent).setHorizontalAlignment(this.getSwingAlign(0));
					((AbstractButton)jComponent).setVerticalAlignment(this.getSwingAlign(1));
					// A value attribute replaces the default text. The observer clears the text
					// only while it is still the default constant, so a value label survives the
					// icon being set.
					if (attribute2 != null)
					{
						((AbstractButton)jComponent).setText(attribute2.ToString());
					}
					// persistSize applies the CSS styling first and then fixes the button's size,
					// so it has to run after the text is final.
					this.persistSize((JButton)jComponent);
					// Image inputs count as buttons for isSuccessful, meaning they are sent only
					// when they are the activator.
					this.type = 0;
					this.submit = true;
				}
				else if (attribute3.Equals("button"))
				{
					jComponent = new JButton("Button");
					((JComponent)jComponent).setOpaque(true);
					if (attribute2 != null)
					{
						((AbstractButton)jComponent).setText(attribute2.ToString());
					}
					this.persistSize((JButton)jComponent);
					this.type = 0;
				}
				else if (attribute3.Equals("submit"))
				{
					// The label comes from the look-and-feel defaults when available, otherwise
					// "OK". A value attribute overrides either one.
					var stringResolved = UIManager.getString("FormView.submitButtonText");
					jComponent = new JButton((stringResolved == null) ? "OK" : stringResolved);
					((JComponent)jComponent).setOpaque(true);
					if (attribute2 != null)
					{
						((AbstractButton)jComponent).setText(attribute2.ToString());
					}
					this.persistSize((JButton)jComponent);
					this.type = 0;
					this.submit = true;
				}
				else if (attribute3.Equals("reset"))
				{
					// Same lookup as the submit label, with "Reset" as the fallback.
					String stringResolved2 = UIManager.getString("FormView.resetButtonText");
					jComponent = new JButton((stringResolved2 == null) ? "Reset" : stringResolved2);
					((JComponent)jComponent).setOpaque(true);
					if (attribute2 != null)
					{
						((AbstractButton)jComponent).setText(attribute2.ToString());
					}
					this.persistSize((JButton)jComponent);
					this.type = 0;
					// A reset input is flagged as submit as well as reset.
					this.submit = true;
					this.reset = true;
				}
				else if (attribute3.Equals("hidden"))
				{
					// Hidden inputs get no component. Their value comes from the value attribute
					// in getValue.
					this.type = 7;
				}
				else if (attribute3.Equals("radio"))
				{
					// Radio buttons and check boxes get a very small font, no opaque background
					// and no painted border, leaving mostly the indicator visible.
					jComponent = new JRadioButton();
					((JComponent)jComponent).setFont(new Font("Arial", Font.PLAIN, 2));
					((JComponent)jComponent).setOpaque(false);
					((AbstractButton)jComponent).setBorderPainted(false);
					// The radio button starts selected whenever its checked attribute is defined, whatever
					// its value, as with the check box.
					if (attributes.isDefined(HTML.Attribute.CHECKED))
					{
						((AbstractButton)jComponent).setSelected(true);
					}
					this.persistSize((JRadioButton)jComponent);
					this.type = 3;
				}
				else if (attribute3.Equals("checkbox"))
				{
					jComponent = new JCheckBox();
					((JComponent)jComponent).setFont(new Font("Arial", Font.PLAIN, 2));
					((JComponent)jComponent).setOpaque(false);
					((AbstractButton)jComponent).setBorderPainted(false);
					// As with the radio button, a defined checked attribute selects the box
					// whatever its value.
					if (attributes.isDefined(HTML.Attribute.CHECKED))
					{
						((AbstractButton)jComponent).setSelected(true);
					}
					this.persistSize((JCheckBox)jComponent);
					this.type = 4;
				}
			}
			else if (attribute == HTML.Tag.SELECT)
			{
				// select elements become a combo box or a scrolled list, depending on their size
				// attribute.
				jComponent = this.createSelectControl();
				this.type = 5;
			}
			else if (attribute == HTML.Tag.TEXTAREA)
			{
				// Defaults of 3 rows and 15 columns apply when rows or cols is missing or not an
				// integer.
				int integerValue = this.getIntegerValue(attributes, HTML.Attribute.ROWS, 3);
				int integerValue2 = this.getIntegerValue(attributes, HTML.Attribute.COLS, 15);
				jComponent = this.createTextArea(integerValue, integerValue2);
				this.type = 2;
			}
			return jComponent;
		}

		/// <summary>
		/// Liefert die URL des Bildes für die Grafikeingabe
		/// 
		/// @return URL
		/// </summary>
		[LineNumberTable(new byte[] { 159, 61, 98, 119, 99, 100, 136, 103, 104, 109, 136, 100, 159, 11, 127, 4, 195 }), MethodImpl(MethodImplOptions.NoInlining)]
		private URL getImageURL()
		{
			// The src value is read through the style resolver rather than straight from the
			// attribute set, and the cast assumes a UrlValue result.
			var urlValue = (UrlValue)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.SRC);
			String value = null;
			if (urlValue != null)
			{
				value = urlValue.getUrl();
			}
			if (value != null)
			{
				// Whitespace around the URL is trimmed before it is resolved against the document
				// base.
				value = java.lang.String.instancehelper_trim(value);
				var hTMLDocument = (SolrivikHtmlDocument)this.getDocument();
				var @base = hTMLDocument.getBase();
				try
				{
					// With no base only a warning is logged. The URL is still built, so an
					// absolute src still works and a relative one lands in the catch block.
					if (@base == null)
					{
						Logger.warning("Missing base URL for image '" + value + "'. This image may not load.");
					}
					return new URL(@base, value);
				}
				catch (MalformedURLException)
				{
					// ignored
				}
			}
			// Returned when there is no src, or when the URL cannot be formed.
			return null;
		}

		/// <summary>
		/// persists the view of a component
		/// 
		/// @param comp component
		/// </summary>
		[LineNumberTable(new byte[]
		{ 159, 55, 162, 104, 104, 118, 159, 0, 118, 159,
		0, 120, 106 }), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void persistSize(JComponent comp)
		{
			// Styling comes first because a CSS border or extra padding changes the preferred size
			// measured on the next line.
			this.setControlAttributes(comp);
			Dimension preferredSize = comp.getPreferredSize();
			// An auto or missing CSS height keeps Swing's preferred height. Otherwise the unit
			// computes the height with the preferred value as its reference, and the width is
			// handled the same way.
			if (this.getHeightUnit() != null && !this.getHeightUnit().isAuto())
			{
				preferredSize.height = (int)this.getHeightUnit().calculateValue(preferredSize.height, this);
			}
			if (this.getWidthUnit() != null && !this.getWidthUnit().isAuto())
			{
				preferredSize.width = (int)this.getWidthUnit().calculateValue(preferredSize.width, this);
			}
			// The layout receives the final size before the component is resized, so view spans
			// and component bounds agree.
			this.layout.setPreferredSize(preferredSize.width, preferredSize.height);
			((Component)comp).setSize(preferredSize);
		}

		/// <summary>
		/// Erstellt ein Textfeld basierend auf den gegebenen Attributen
		/// 
		/// @param attributes
		/// @param isPassword
		/// @return 
		/// </summary>
		[LineNumberTable(new byte[]
		{ 159, 45, 129, 67, 144, 99, 100, 104, 113, 149, 104, 140, 109, 100, 173, 188,
		3, 163, 104, 114, 110, 110, 200, 105, 104 }), MethodImpl(MethodImplOptions.NoInlining)]
		private JComponent createTextField(AttributeSet attributes, bool isPassword)
		{
			int num = isPassword ? 1 : 0;
			// The size attribute sets the column count, defaulting to 10 when missing or not an
			// integer.
			int num2 = this.getIntegerValue(attributes, HTML.Attribute.SIZE, 10);
			JTextField jTextField = null;
			if (num != 0)
			{
				// Password inputs get a basic UI and echo every character as '*'.
				jTextField = new JPasswordField(num2);
				((JTextComponent)jTextField).setUI(new BasicPasswordFieldUI());
				((JPasswordField)jTextField).setEchoChar('*');
			}
			else
			{
				jTextField = new JTextField(num2);
				((JTextComponent)jTextField).setUI(new BasicTextFieldUI());
			}
			// A value attribute becomes the initial text.
			Object attribute = attributes.getAttribute(HTML.Attribute.VALUE);
			if (attribute != null)
			{
				((JTextComponent)jTextField).setText(attribute.ToString());
			}
			// setDragEnabled throws HeadlessException when no display is available. Drag support
			// is simply skipped in that case.
			try
			{
				((JTextComponent)jTextField).setDragEnabled(true);
			}
			catch (HeadlessException)
			{
				// ignored
			}
			((JComponent)jTextField).setOpaque(false);
			// The field is wrapped in a BorderLayout panel. getInnerControl later unwraps the
			// panel's first child to reach the field.
			JPanel jPanel = new JPanel(new BorderLayout());
			((Container)jPanel).add(jTextField, "Center");
			// When CSS borders are in use the field's own border is dropped, so only the CSSBorder
			// set on the panel shows.
			if (!this.getBox().useDefaultLookAndFeelBorder())
			{
				((JComponent)jTextField).setBorder(null);
			}
			// The panel, not the field, is measured and styled, so CSS width and height apply to
			// the whole wrapper.
			this.persistSize(jPanel);
			((Container)jPanel).doLayout();
			return jPanel;
		}

		/// <summary>
		/// Erstellt eine Combobox aus den gegebenen Optionen
		/// 
		/// @return 
		/// </summary>
		[LineNumberTable(new byte[]
		{ 159, 17, 98, 103, 104, 104, 103, 113, 107, 124, 106, 138, 112, 116, 147, 190,
		3, 227, 53, 236, 81, 105, 205, 115, 105, 111, 105, 109, 191, 16, 147, 105, 111, 106,
		110, 110, 56, 169, 138, 144, 138, 105, 104, 104 }), MethodImpl(MethodImplOptions.NoInlining)]
		private JComponent createSelectControl()
		{
			// Option texts in document order. An option's position in this vector is its index in
			// the Swing model.
			var vector = new Vector();
			Element element = this.getElement();
			Document document = this.getDocument();
			// Indices of options carrying a selected attribute.
			var list = new ArrayList();
			for (int i = 0; i < element.getElementCount(); i++)
			{
				Element element2 = element.getElement(i);
				if (element2.getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.OPTION)
				{
					int startOffset = element2.getStartOffset();
					int endOffset = element2.getEndOffset();
					try
					{
						// The option's label is the document text covered by the option element.
						String text = document.getText(startOffset, endOffset - startOffset);
						if (element2.getAttributes().isDefined(HTML.Attribute.SELECTED))
						{
							// The index is taken before the add, so it equals the position the
							// text is about to get. For options A, B selected and C selected, this
							// list becomes [1, 2].
							list.add(Integer.valueOf(vector.size()));
						}
						// An option whose text cannot be read is skipped, and later indices shift
						// down by one.
						vector.add(text);
					}
					catch (BadLocationException)
					{
						// ignored
					}
				}
			}
			// A select with no readable options still gets one empty entry, so the combo box or
			// list is never empty.
			if (vector.size() == 0)
			{
				vector.add("");
			}
			// Unlike the other integer attributes, size is read through AttributeFinder and
			// arrives as an IntegerValue or null.
			IntegerValue integerValue = (IntegerValue)AttributeFinder.SIZE.getAttributeValue(this);
			// controlCreated is already true while createControl runs, so this returns the current
			// field instead of starting another creation. Both branches below replace the value.
			JComponent jComponent = this.getControlComponent();
			// A missing size, or a size of 1, gives a drop-down combo box. Any other size gives a
			// list showing that many rows.
			if ((integerValue == null) || integerValue.getInt() == 1)
			{
				jComponent = new JComboBox(vector);
				// A combo box holds one selection, so the last selected option wins. With selected
				// indices [1, 2], index 2 is shown.
				if (list.size() > 0)
				{
					((JComboBox)jComponent).setSelectedIndex(((Integer)list.get(list.size() - 1)).intValue());
				}
			}
			else
			{
				// Only the presence of the multiple attribute matters, not its value.
				bool flag = element.getAttributes().isDefined(HTML.Attribute.MULTIPLE);
				var jList = new JList(vector);
				// With size 4, the list shows four rows before scrolling.
				jList.setVisibleRowCount(integerValue.getInt());
				if (list.size() > 0)
				{
					var array = new int[list.size()];
					for (int j = 0; j < list.size(); j++)
					{
						array[j] = ((Integer)list.get(j)).intValue();
					}
					// Every preselected option is applied, even when the list is single-selection.
					jList.setSelectedIndices(array);
				}
				// The mode is chosen by whether the select element defines HTML.Attribute.MULTIPLE.
				jList.setSelectionMode((!flag) ? ListSelectionModel.__Fields.SINGLE_SELECTION : ListSelectionModel.__Fields.MULTIPLE_INTERVAL_SELECTION);
				// The list is wrapped in a scroll pane. getControl and getInnerControl unwrap it
				// through the viewport.
				jComponent = new JScrollPane(jList);
			}
			// Sizing happens after the combo box or list is fully populated, so the preferred size
			// reflects its contents.
			this.persistSize(jComponent);
			((Container)jComponent).invalidate();
			((Container)jComponent).doLayout();
			return jComponent;
		}

		/// <summary>
		/// Liefert den Wert des Attributs als INT zurück. Ist das Attribut nicht vorhanden, wird defaultValue zurückgeliefert.
		/// </summary>
		[LineNumberTable(new byte[]
		{ 159, 50, 162, 105, 99, 132, 191, 0, 3, 194 }), MethodImpl(MethodImplOptions.NoInlining)]
		private int getIntegerValue(AttributeSet atts, Object key, int defaultValue)
		{
			// Missing attributes and values that Integer.parseInt rejects both give defaultValue.
			// For size "20" the result is 20, while "abc" or " 20" (parseInt does not trim) give
			// the default.
			Object attribute = atts.getAttribute(key);
			int result = defaultValue;
			if (attribute != null)
			{
				try
				{
					result = Integer.parseInt(java.lang.Object.instancehelper_toString(attribute));
				}
				catch (NumberFormatException)
				{
					// ignored
				}
			}
			return result;
		}

		/// <summary>
		/// Creates multiline text control with the given count of rows and columns.
		/// 
		/// @param rows Number rows
		/// @param cols Number characters per row
		/// @return the Swing component
		/// </summary>
		[LineNumberTable(new byte[]
		{ 159, 35, 130, 139, 135, 103, 109, 136, 186, 3, 163, 105, 173, 104, 104, 169,
		104, 136, 118, 159, 2, 118, 223, 2, 109, 105, 105, 105, 104, 136, 110, 110, 105, byte.MaxValue,
		21, 70, 227, 60, 99, 105, 168, 119, 114, 110, 105, 110, 200, 105, 104, 103, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
		private JComponent createTextArea(int rows, int cols)
		{
			// Zero insets are used for the text area's border, its margin and the viewport border,
			// so padding comes only from CSS.
			Insets insets = new Insets(0, 0, 0, 0);
			JScrollPane jScrollPane = new JScrollPane();
			var jTextArea = new JTextArea();
			((JComponent)jTextArea).setBorder(new EmptyBorder(insets));
			((JTextComponent)jTextArea).setMargin(insets);
			// Same headless guard as in createTextField.
			try
			{
				((JTextComponent)jTextArea).setDragEnabled(true);
			}
			catch (HeadlessException)
			{
				// ignored
			}
			// The CSS font must be set before the measurement below, because it determines how
			// large a row and a column are.
			if (this.font != null)
			{
				jTextArea.setFont(this.font);
			}
			// The preferred size is measured with the requested rows and columns, for example 3 by
			// 15, then the area is reset to 1 by 1. The scroll pane's fixed size then decides the
			// visible area instead of the text area's own row and column count.
			jTextArea.setRows(rows);
			jTextArea.setColumns(cols);
			Dimension preferredSize = jTextArea.getPreferredSize();
			jTextArea.setRows(1);
			jTextArea.setColumns(1);
			// CSS height and width override the measured size in the same way persistSize does.
			if (this.getHeightUnit() != null && !this.getHeightUnit().isAuto())
			{
				preferredSize.height = (int)this.getHeightUnit().calculateValue(preferredSize.height, this);
			}
			if (this.getWidthUnit() != null && !this.getWidthUnit().isAuto())
			{
				preferredSize.width = (int)this.getWidthUnit().calculateValue(preferredSize.width, this);
			}
			// The measured size is fixed as the scroll pane's minimum, preferred and maximum size,
			// so surrounding layouts cannot stretch or shrink it.
			jScrollPane.setViewportBorder(new EmptyBorder(insets));
			((JComponent)jScrollPane).setMinimumSize(preferredSize);
			((JComponent)jScrollPane).setPreferredSize(preferredSize);
			((JComponent)jScrollPane).setMaximumSize(preferredSize);
			jScrollPane.setViewportView(jTextArea);
			((JComponent)jScrollPane).setOpaque(false);
			try
			{
				// The initial text is the element's document range without its final character.
				// For offsets 10 to 15, four characters starting at 10 are loaded, and a range of
				// one character or less loads nothing.
				int startOffset = this.getElement().getStartOffset();
				int endOffset = this.getElement().getEndOffset();
				if (startOffset < endOffset - 1)
				{
					((JTextComponent)jTextArea).setText(this.getDocument().getText(startOffset, endOffset - startOffset - 1));
				}
			}
			catch (Exception exc)
			{
				// A failure to read the initial text leaves the area empty and is logged only when
				// the logger accepts that level.
				if (Logger.doesLog(1))
				{
					Logger.error(exc);
				}
			}
			((JComponent)jScrollPane).setBorder(new BevelBorder(1, ColorUtils.get3DLight(), ColorUtils.get3DDark()));
			JPanel jPanel = new JPanel(new BorderLayout());
			((Container)jPanel).add(jScrollPane, "Center");
			((JComponent)jPanel).setOpaque(false);
			// As with the text field, the bevel border gives way to the CSS border on the outer
			// panel when CSS borders are in use.
			if (!this.getBox().useDefaultLookAndFeelBorder())
			{
				((JComponent)jScrollPane).setBorder(null);
			}
			// persistSize styles and sizes the panel. The nested doLayout calls then push the new
			// size through scroll pane and viewport, so the text area is positioned before its
			// first paint.
			this.persistSize(jPanel);
			((Container)jPanel).doLayout();
			((Container)jScrollPane).doLayout();
			((Container)jScrollPane.getViewport()).doLayout();
			return jPanel;
		}

		/// <summary>
		/// Sets the background color, foreground color and font on Swing component.
		/// 
		/// @param control the component to set attributes
		/// </summary>
		[LineNumberTable(new byte[]
		{ 158, 254, 98, 137, 130, 124, 103, 105, 110, 178, 108, 110, 104, 109, 127, 22,
		127, 22, 104, 104, 104, 105, 122, 122, 137, 105, 105, 179, 105, 141, 113, 104, 104, 124,
		104, 114, 104, 148, 104, 168, 105, 141, 138 }), MethodImpl(MethodImplOptions.NoInlining)]
		private void setControlAttributes(JComponent control)
		{
			// Without a parent view no CSS values can be resolved, and the component is left
			// untouched.
			if (this.getParent() == null)
			{
				return;
			}
			// The cast assumes the color lookup always returns a ColorValue. The result may still
			// hold null, which is tested below.
			this.color = ((ColorValue)AttributeFinder.COLOR.getAttributeValue(this)).getValue();
			if (control != null)
			{
				// Colors and fonts go to the innermost component, for example the JTextArea inside
				// panel and scroll pane, while the border goes to the outer wrapper.
				JComponent innerControl = this.getInnerControl(control);
				if (!this.getBox().useDefaultLookAndFeelBorder())
				{
					// CSSBorder draws the CSS border and reports border plus padding as insets, so
					// the CSS padding also takes effect.
					control.setBorder(new CSSBorder(this));
				}
				else
				{
					// With the look-and-feel border, a button grows only by the CSS padding its
					// border does not already cover. With padding top 6 and border inset top 2 it
					// grows by 4, and padding 1 against inset 2 adds nothing.
					if (control is JButton)
					{
						Insets borderInsets = control.getBorder().getBorderInsets(control);
						Dimension preferredSize = control.getPreferredSize();
						Insets padding = this.getBox().getPadding();
						preferredSize.height += Math.max(padding.top - borderInsets.top, 0) + Math.max(padding.bottom - borderInsets.bottom, 0);
						preferredSize.width += Math.max(padding.left - borderInsets.left, 0) + Math.max(padding.right - borderInsets.right, 0);
						((JComponent)control).setMinimumSize(preferredSize);
						((JComponent)control).setPreferredSize(preferredSize);
						((Component)control).setSize(preferredSize);
						// The maximum size is raised to at least the new preferred size, so it can
						// never be smaller than the preferred size.
						Dimension maximumSize = control.getMaximumSize();
						maximumSize.width = Math.max(maximumSize.width, preferredSize.width);
						maximumSize.height = Math.max(maximumSize.height, preferredSize.height);
						control.setMaximumSize(maximumSize);
					}
					// Text components receive the CSS padding as their margin instead.
					if (innerControl is JTextComponent)
					{
						var jTextComponent = (JTextComponent)innerControl;
						((JTextComponent)jTextComponent).setMargin(this.getBox().getPadding());
					}
				}
				if (this.color != null)
				{
					innerControl.setForeground(this.color);
				}
				// Both components start transparent. Only a background with non-zero alpha makes
				// the inner component opaque and filled, while the outer wrapper stays transparent
				// but carries the same color.
				if (this.getBox().isBackgroundOpaque())
				{
					((JComponent)innerControl).setOpaque(false);
					((JComponent)control).setOpaque(false);
					if (this.getBackgroundValue() != null && this.getBackgroundValue().getValue().getAlpha() > 0)
					{
						((JComponent)innerControl).setOpaque(true);
						innerControl.setBackground(this.getBackgroundValue().getValue());
						((JComponent)control).setOpaque(false);
						((JComponent)control).setBackground(this.getBackgroundValue().getValue());
					}
					else
					{
						// Clearing the background lets the components fall back to whatever
						// background their look and feel supplies.
						innerControl.setBackground(null);
						((JComponent)control).setBackground(null);
					}
				}
				// The component is hidden at the end of styling. paint makes it visible again once
				// it has bounds.
				if (this.font != null)
				{
					innerControl.setFont(this.font);
				}
				((Component)control).setVisible(false);
			}
		}

		/// <summary>
		/// Returns the Swing component. If the component has not been created yet, it will be created in this step.
		/// 
		/// @return Swing component
		/// </summary>
		[LineNumberTable(new byte[]
		{ 159, 101, 130, 105, 104, 109, 105, 104, 100, 174, 114, 140 }), MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		private JComponent getControlComponent()
		{
			// The method is synchronized, and the flag is set before createControl, so a
			// re-entrant call from createSelectControl returns the current field instead of
			// recursing.
			if (!this.controlCreated)
			{
				this.controlCreated = true;
				this.control = this.createControl();
				if (this.control != null)
				{
					// A component is added only when the view has a container. Without one, paint
					// draws it by printing.
					var container = this.getContainer();
					if (container != null)
					{
						container.add(this.control);
					}
				}
				// Registration happens even when the control is null. setParent(null) later
				// deregisters it.
				this.getHTMLRoot().getRenderContext().registerControl(this);
				// preLayout runs after creation, so the layout sees the size fixed by persistSize.
				this.layout.preLayout();
			}
			return this.control;
		}

		/// <summary>
		/// Swing wraps some components into others to add functionality. This method gets the inner most component.
		/// 
		/// @param control
		/// @return 
		/// </summary>
		[LineNumberTable(new byte[]
		{ 159, 2, 162, 105, 143, 105, 153 }), MethodImpl(MethodImplOptions.NoInlining)]
		private JComponent getInnerControl(JComponent control)
		{
			// Unwraps the wrappers createControl builds: a JPanel yields its first child, then a
			// JScrollPane yields its viewport's first child. A text area passes through both
			// steps, a text field only the first, and a null control is returned as null.
			if (control is JPanel)
			{
				control = (JComponent)((Container)control).getComponent(0);
			}
			if (control is JScrollPane)
			{
				control = (JComponent)((Container)((JScrollPane)control).getViewport()).getComponent(0);
			}
			return control;
		}

		/// <inheritdoc />
		[LineNumberTable(new byte[]
        {
            158, 192, 98, 104, 103, 119, 147, 105, 247, 69,
            127, 13, 100, 127, 17, 122, byte.MaxValue, 14, 69, 3,
            195
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int getFirstLineBaseLine()
		{
			// The baseline is looked for on the innermost component: a single-child panel and then
			// a scroll pane's view are unwrapped first.
			JComponent controlComponent = this.getControlComponent();
			if (controlComponent != null)
			{
				if (controlComponent is JPanel && ((Container)((JPanel)controlComponent)).getComponentCount() == 1)
				{
					controlComponent = (JComponent)((Container)((JPanel)controlComponent)).getComponent(0);
				}
				if (controlComponent is JScrollPane)
				{
					controlComponent = (JComponent)((JScrollPane)controlComponent).getViewport().getView();
				}
				try
				{
					// getBaseline(int, int) is found and called by reflection with the view's
					// outer width and height. Any failure, or a negative result, falls through to
					// the fallback below.
					var method = ClassLiteral<JComponent>.Value.getMethod("getBaseline", new Class[]
					{
						Integer.TYPE,
						Integer.TYPE
					});
					if (method != null)
					{
						object obj = method.invoke(controlComponent, new Object[]
						{
							Integer.valueOf(getOuterWidth()),
							Integer.valueOf(getOuterHeight())
						});
						if (obj != null && obj is Integer && ((Integer)obj).intValue() >= 0)
						{
							return ((Integer)obj).intValue();
						}
					}
				}
				catch (Exception)
				{
					// ignored
				}
			}
			// The fallback is the layout's span for axis value 2. getPreferredSpan sends that same
			// axis value to this method, so the layout must not call back into getPreferredSpan
			// for it.
			return (int)this.layout.getPreferredSpan(2);
		}

		public virtual JComponent getControl()
		{
			// Only a scroll-pane wrapper is removed here. A JPanel wrapper is returned as it is,
			// and getInnerControl finishes the unwrapping where callers need it.
			JComponent controlComponent = this.getControlComponent();
			if (controlComponent != null && controlComponent is JScrollPane)
			{
				return (JComponent)((Container)((JScrollPane)controlComponent).getViewport()).getComponent(0);
			}
			return controlComponent;
		}

		// Returns null when the attribute is absent, which makes toggle buttons fall back to "on"
		// or "off" in getValue.
		private String getValueAttribute()
		{
			AttributeSet attributes = this.getElement().getAttributes();
			if (attributes.isDefined(HTML.Attribute.VALUE))
			{
				return java.lang.Object.instancehelper_toString(attributes.getAttribute(HTML.Attribute.VALUE));
			}
			return null;
		}

		// A null or blank result makes isSuccessful return false, so the control is never
		// submitted.
		public virtual String getName()
		{
			AttributeSet attributes = this.getElement().getAttributes();
			if (attributes.isDefined(HTML.Attribute.NAME))
			{
				return java.lang.Object.instancehelper_toString(attributes.getAttribute(HTML.Attribute.NAME));
			}
			return null;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="elem">element</param>
		[LineNumberTable(new byte[]
		{ 159, 115, 98, 234, 49, 232, 69, 232, 75 }), MethodImpl(MethodImplOptions.NoInlining)]
        public ControlView(Element elem)
            : base(elem)
        {
            // Same state as the other constructor, without a painter.
            this.controlCreated = false;
            this.submit = false;
        }

        /// <inheritdoc />
        [LineNumberTable(new byte[]
        {
            159, 111, 130, 117, 130, 105, 109, 132, 104, 143,
            237, 73, 100, 111, 130, 168, 147, 141, 106
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setParent(View parent)
		{
			// Setting the same non-null parent again changes nothing, so the layout and font
			// already computed are kept.
			if (this.getParent() != null && Object.ReferenceEquals(this.getParent(), parent) && parent != null)
			{
				return;
			}
            // Any existing component is taken out of its Swing parent before re-parenting or
            // removal.
            if (this.control != null)
            {
                Container parent2 = ((Component)this.control).getParent();
                if (parent2 != null)
                {
                    // Container changes happen on the Swing event thread: directly when already
                    // there, otherwise queued.
                    if (SwingUtilities.isEventDispatchThread())
                    {
                        parent2.remove(this.control);
                    }
                    else
                    {
                        SwingUtilities.invokeLater(new RunnableAnonymousInnerClassHelper(this, parent2));
                    }
                }
            }
			// On removal only the render-context registration is dropped. base.setParent is not
			// called with null, and the layout and font stay as they were.
			if (parent == null)
            {
                this.getRenderContext().deregisterControl(this);
            }
            else
            {
                base.setParent(parent);
                // The font and a new layout are needed before the control is created, because
                // createTextArea and persistSize use them.
                this.font = this.getRenderContext().getFont(this);
                this.layout = new ControlLayout(this);
                this.setStatus(2);
            }
		}

        /// <returns>the View for the rendering</returns>
        [LineNumberTable(186), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override IBoxPainter createBoxPainter()
		{
			return BoxPainter.createRootPainter(this);
		}

		/// <summary>
		/// Determines the preferred span for this view along the given axis.
		/// 
		/// @param axis may be either X_AXIS or Y_AXIS
		/// @return the span the view would like to be rendered into
		/// </summary>
		[LineNumberTable(new byte[] { 158, 240, 162, 104, 108, 101, 137, 144 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override float getPreferredSpan(int axis)
		{
			// Asking for a span creates the control if it does not exist yet. Without a component
			// or layout the view takes no space.
			JComponent controlComponent = this.getControlComponent();
			if (controlComponent != null && this.layout != null)
			{
				// Axis value 2 is answered with the baseline of the first line, and all other axes
				// go to the layout.
				if (axis == 2)
				{
					return (float)this.getFirstLineBaseLine();
				}
				return this.layout.getPreferredSpan(axis);
			}
			return 0f;
		}

		/// <summary>
		/// The coordinates where the offset will be placed are calculated. If however the model position is placed before or after this view, null is returned.
		/// 
		/// @param pos    the position &gt;= 0
		/// @param biasReturn How strongly to bias the position.
		/// @return the coordinates on the screen where the offset will be placed.
		/// @exception BadLocationException
		/// </summary>
		[Throws(new String[] { "javax.swing.text.BadLocationException" })]
		[LineNumberTable(new byte[] { 158, 236, 130, 115, 131 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override Shape modelToView(int pos, Shape a, Position.Bias b)
		{
			// Any position from the start to the end offset, both included, maps to the whole
			// allocation, because the control is one opaque unit. Positions outside the range give
			// null.
			if (pos >= ((BoxView)this).getStartOffset() && pos <= ((BoxView)this).getEndOffset())
			{
				return a;
			}
			return null;
		}

		/// <summary>
		/// renders the component
		/// 
		/// @param g Graphics2D instance
		/// @param allocation available space for this
		/// </summary>
		[LineNumberTable(new byte[]
		{ 158, 233, 98, 105, 130, 107, 130, 104, 110, 115,
		130, 109, 109, 109, 110, 115, 105, 168, 107, 137, 110, 105, 106, 110, 109, 172 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override void paint(Graphics g, Shape allocation)
		{
			// Hidden views, painting refused by the painter, and allocations outside the clip all
			// paint nothing.
			if (this.getVisibility() != VisibilityValue.VISIBLE)
			{
				return;
			}
			if (this.isCanceledByPainter(g, allocation))
			{
				return;
			}
			var rectangle = g.getClipBounds();
			rectangle = rectangle.intersection(allocation.getBounds());
			if (rectangle.width <= 0 || rectangle.height <= 0)
			{
				return;
			}
			int @int = allocation.getBounds().x;
			int int2 = allocation.getBounds().y;
			int width = allocation.getBounds().width;
			int height = allocation.getBounds().height;
			// The CSS background is painted by the box before the component goes on top.
			this.getBox().paintBackground(g, @int, int2, width, height, this);
			// The first paint can be the moment the control gets created.
			JComponent controlComponent = this.getControlComponent();
			if (controlComponent != null)
			{
				((Component)controlComponent).setSize(width, height);
				controlComponent.setVisible(true);
				((Component)controlComponent).setBounds(allocation.getBounds());
				controlComponent.setVisible(true);
				// A component without a Swing parent is not painted by Swing. It is printed into a
				// graphics context moved to the allocation's corner and clipped to its size.
				if (((Component)controlComponent).getParent() == null)
				{
					Graphics graphics = g.create(@int, int2, width, height);
					graphics.setClip(0, 0, width, height);
					controlComponent.print(graphics);
				}
			}
		}

		/// <summary>
		/// Determines the portion of the document that is represented by the coordinates given relatively to this view.
		/// 
		/// @param x   X coordinate.
		/// @param y   Y coordinate.
		/// @param a   the allocated region to render into.
		/// @param biasReturn either forward or backward bias.
		/// @return    the location within the model that best represents the given coordinates.
		/// @exception IllegalArgumentException for an invalid bias argument.
		/// </summary>
		[LineNumberTable(new byte[] { 158, 191, 130, 117, 105 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override int viewToModel(float x, float y, Shape a, Position.Bias[] biasReturn)
		{
			// Any point inside the control maps to the element's start offset.
			return ((BoxView)this).getStartOffset();
		}

		/// <summary>
		/// Lays out the control.
		/// </summary>
		[LineNumberTable(new byte[] { 158, 222, 161, 67, 108, 144 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override Rectangle performLayout(bool hard)
		{
			bool flag = hard;
			// A soft layout is skipped while the status is 0. A hard layout always runs, and null
			// means nothing was laid out.
			if (flag || this.getStatus() != 0)
			{
				return this.layout.layout(flag);
			}
			return null;
		}

		// Reports the component's minimum width, or 0 when there is no component. The call creates
		// the control if needed.
		[LineNumberTable(new byte[] { 158, 219, 130, 104, 100, 141 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getControlWidth()
		{
			JComponent controlComponent = this.getControlComponent();
			if (controlComponent != null)
			{
				return ((Component)controlComponent).getMinimumSize().width;
			}
			return 0;
		}

		// Same as getControlWidth, for the minimum height.
		[LineNumberTable(new byte[] { 158, 216, 162, 104, 100, 141 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getControlHeight()
		{
			JComponent controlComponent = this.getControlComponent();
			if (controlComponent != null)
			{
				return ((Component)controlComponent).getMinimumSize().height;
			}
			return 0;
		}

		// The layout is null until setParent receives a non-null parent, and the call does nothing
		// before that.
		[LineNumberTable(new byte[] { 158, 212, 66, 105, 142 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override void performLayoutWidth()
		{
			if (this.layout != null)
			{
				this.layout.layoutWidth();
			}
		}

		// Returns null before the first non-null setParent.
		[LineNumberTable((ushort)755)]
		public virtual cytanor.html.views.layouts.Layout getLayout()
		{
			return this.layout;
		}

		/// <summary>
		/// The control will be laid out.
		/// </summary>
		[LineNumberTable(new byte[] { 158, 208, 162, 105, 142 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override void performPreLayout()
		{
			// Guarded for the same reason as performLayoutWidth.
			if (this.layout != null)
			{
				this.layout.preLayout();
			}
		}

		/// <summary>
		/// Predicts the dimension of the control in relation to a line width if the control is at the beginning of a line, i.e. will consume all available width if possible.
		/// 
		/// @param width available width
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158, 205, 130, 104, 100, 159, 11, 127, 4, 118,
			127, 6, 182, 127, 6, 111, 103, 109, 135, 144
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void predictWidth(int width)
		{
			// The whole available width becomes the content width. The content height is the
			// component height minus the top and bottom border and padding, so a 30-pixel
			// component with 4 on each side gives 22.
			JComponent controlComponent = this.getControlComponent();
			if (controlComponent != null)
			{
				this.setSizeContent(width, ((Component)controlComponent).getHeight() - ((BoxView)this).getBox().getTopBorderPadding() - ((BoxView)this).getBox().getBottomBorderPadding());
			}
		}

		/// <returns>string representation</returns>
		[LineNumberTable(new byte[] { 158, 202, 198, 107 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override String toString()
		{
			// Building the string creates the control if it does not exist yet.
			JComponent controlComponent = this.getControlComponent();
			return "ControlView: " + this.getElement() + " -> " + ((controlComponent == null) ? "NULL" : java.lang.Object.instancehelper_getClass(controlComponent).getSimpleName());
		}

		/// <summary>
		/// Returns the control component without any further wrapping.
		/// </summary>
		[LineNumberTable(809), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual JComponent getControlPanel()
		{
			// Unlike getControl, nothing is unwrapped, so a text field is returned inside its
			// JPanel.
			return this.getControlComponent();
		}

		/// <summary>
		/// Aligns the view vertically.
		/// </summary>
		[LineNumberTable(new byte[] { 158, 194, 130, 123 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override void performLayoutVAlign(int baseline)
		{
			// The view's alignment along axis 1 is passed to the layout together with the line
			// baseline.
			this.layout.layoutVerticalAlign((int)((BoxView)this).getAlignment(1), baseline);
		}

		/// <returns>the type</returns>
		[LineNumberTable((ushort)856)]
		public virtual int getType()
		{
			// Stays at its default until createControl runs.
			return this.type;
		}

		/// <returns>are all inputs of this control contained in the submit</returns>
		[LineNumberTable((ushort)864)]
		public virtual bool isSubmit()
		{
			return this.submit;
		}

		/// <returns>are all inputs of this control resetted with the reset button</returns>
		[LineNumberTable((ushort)872)]
		public virtual bool isReset()
		{
			return this.reset;
		}

		/// <returns>value of the control</returns>
		[LineNumberTable(new byte[]
		{ 158, 178, 130, 110, 108, 192, 155, 131, 108, 143,
		108, 143, 108, 130, 155, 131, 108, 143 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Object getValue()
		{
			// Reading the value creates the control if needed, then works on the innermost Swing
			// component.
			JComponent innerControl = this.getInnerControl(this.getControl());
			// Radio buttons and check boxes send their value attribute, or "on" or "off" from the
			// selection state when it is missing.
			if (innerControl != null && innerControl is JToggleButton)
			{
				String text = this.getValueAttribute();
				if (text == null)
				{
					text = ((!((AbstractButton)innerControl).isSelected()) ? "off" : "on");
				}
				return text;
			}
			if (innerControl != null && innerControl is JTextField)
			{
				return ((JTextComponent)innerControl).getText();
			}
			if (innerControl != null && innerControl is JTextArea)
			{
				return ((JTextComponent)innerControl).getText();
			}
			// A combo box sends the text of its selected option, or null when nothing is selected.
			if (innerControl != null && innerControl is JComboBox)
			{
				Object selectedItem = ((JComboBox)innerControl).getSelectedItem();
				return (selectedItem == null) ? null : java.lang.Object.instancehelper_toString(selectedItem);
			}
			// A list sends a java.util.List of the selected option texts rather than a single
			// string.
			if (innerControl != null && innerControl is JList)
			{
				return ((JList)innerControl).getSelectedValuesList();
			}
			// Buttons, hidden inputs and anything else send the raw value attribute, possibly
			// null.
			return this.getValueAttribute();
		}

		/// <summary>
		/// Checks, whether this control is successful. A non-empty name is a must.
		/// 
		/// @return is successful
		/// </summary>
		[LineNumberTable(new byte[]
		{ 158, 164, 130, 115, 131, 51, 134, 150, 131, 108,
		131, 105, 134, 110, 179, 153, 155, 152, 152, 131, 108, 131, 108, 131, 108, 168,
		184, 183, 171, 167 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSuccessful(ControlView activator)
		{
			// A blank name excludes the control before its type is checked.
			String name = this.getName();
			if (name == null || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(name)) == 0)
			{
				return false;
			}
			// Hidden inputs always count once they are named.
			if (this.type == 7)
			{
				return true;
			}
			// Button-type controls count only when they are the view that triggered the
			// submission.
			if (this.type == 0)
			{
				return Object.ReferenceEquals(this, activator);
			}
			JComponent innerControl = this.getInnerControl(this.getControl());
			if (innerControl != null && innerControl is JToggleButton)
			{
				return ((AbstractButton)innerControl).isSelected();
			}
			if (innerControl != null && innerControl is JTextField)
			{
				return true;
			}
			if (innerControl != null && innerControl is JTextArea)
			{
				return true;
			}
			// A list counts when at least one option is selected, and a combo box when it has a
			// selected item.
			if (innerControl != null && innerControl is JList)
			{
				return ((JList)innerControl).getSelectedIndices().Length > 0;
			}
			if (innerControl != null && innerControl is JComboBox)
			{
				return ((JComboBox)innerControl).getSelectedItem() != null;
			}
            // Named controls with no component, other than hidden inputs, never count.
            return false;
		}

        // Queued by setParent when it is not on the event thread.
        [SpecialName]
        [EnclosingMethod(null, "setParent", "(Ljavax.swing.text.View;)V")]
        internal class RunnableAnonymousInnerClassHelper : java.lang.Object, Runnable
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal Container container;

            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal ControlView owner;

            [LineNumberTable(136), MethodImpl(MethodImplOptions.NoInlining)]
            internal RunnableAnonymousInnerClassHelper(ControlView owner, Container container)
            {
                this.owner = owner;
                this.container = container;
            }

            [LineNumberTable(new byte[]
            {
            159, 108, 162, 121
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void run()
            {
                // The component is read from the owner when the task runs, not when it was queued.
                this.container.remove(this.owner.control);
            }
        }

        // Border that delegates drawing and insets to the view's CSS box, used when the
        // look-and-feel border is disabled.
        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class CSSBorder : java.lang.Object, Border
        {
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private BoxView view;

            [LineNumberTable(new byte[]
            {
            158, 154, 130, 105, 104
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public CSSBorder(BoxView view)
            {
                this.view = view;
            }

            [LineNumberTable(1019)]
            private bool isOpaqueStyle(int style)
            {
                // Styles 5, 6 and 8 count as not opaque, and every other style code counts as
                // opaque.
                switch (style)
                {
                    case 5:
                    case 6:
                    case 8:
                        return false;
                    default:
                        return true;
                }
            }

            [LineNumberTable(new byte[]
            {
            158, 152, 162, 110, 124
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void paintBorder(Component c, Graphics g, int x, int y, int width, int height)
            {
                // The whole border rectangle is handed to the box painter with mode 4.
                var rect = new Rectangle(x, y, width, height);
                view.getBox().paint(g, rect, 4, view);
            }

            [LineNumberTable(new byte[]
            {
            158, 149, 66, 114, 114
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual Insets getBorderInsets(Component c)
            {
                // Insets combine border width and padding per side, so a 1-pixel border with 3
                // pixels of padding gives 4.
                Insets borderInsets = view.getBox().getBorderInsets();
                Insets padding = view.getBox().getPadding();
                return new Insets(borderInsets.top + padding.top, borderInsets.left + padding.left, borderInsets.bottom + padding.bottom, borderInsets.right + padding.right);
            }

            [LineNumberTable(new byte[]
            {
            158, 147, 130, 114, 118, 111, 111, 236, 61
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual bool isBorderOpaque()
            {
                // The border is opaque only when all four sides use an opaque style.
                Insets borderStyles = view.getBox().getBorderStyles();
                return isOpaqueStyle(borderStyles.top) && isOpaqueStyle(borderStyles.left) && isOpaqueStyle(borderStyles.right) && isOpaqueStyle(borderStyles.bottom);
            }
        }

        // Receives load updates for the image of an image input and puts the loaded picture on the
        // button.
        [EnclosingMethod(null, "createControl", "()Ljavax.swing.JComponent;")]
        [SpecialName]
        [Implements(new String[] { "cytanor.html.image.AnimationObserver" })]
        internal class ImageObserverAnonymousInnerClassHelper : java.lang.Object, AnimationObserver, ImageObserver
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal WeakReference buttonReference;

            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal ControlView owner;

            [LineNumberTable(211), MethodImpl(MethodImplOptions.NoInlining)]
            internal ImageObserverAnonymousInnerClassHelper(ControlView owner, WeakReference buttonReference)
            {
                this.owner = owner;
                this.buttonReference = buttonReference;
            }

            [LineNumberTable(new byte[]
            {
            159, 89, 130, 114, 105, 104, 103, 110, 140, 173
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual bool imageUpdate(Image img, int infoflags, int x, int y, int width, int height)
            {
                // The button may already have been collected, in which case the is-test fails and
                // nothing is changed.
                var comp = (JComponent)buttonReference.get();
                if (comp is JButton)
                {
                    var jButton = (JButton)comp;
                    // The icon is set only once bit 32 of infoflags is reported, not on partial
                    // updates.
                    if ((infoflags & 32) != 0)
                    {
                        // The default text is cleared so that only the image shows. The reference
                        // comparison leaves text taken from a value attribute in place.
                        if (Object.ReferenceEquals(((AbstractButton)jButton).getText(), ControlView.DEFAULT_BUTTON_TEXT))
                        {
                            ((AbstractButton)jButton).setText("");
                        }
                        ((AbstractButton)jButton).setIcon(new ImageIcon(img));
                    }
                }
                // Following the ImageObserver contract, returning false stops further updates,
                // which happens as soon as any bit of 224 is set in infoflags.
                return (infoflags & 224) == 0;
            }

            [LineNumberTable((ushort)229)]
            public virtual bool doAnimate()
            {
                // Animation is switched off, so the button shows a single static image.
                return false;
            }
        }
    }
}
