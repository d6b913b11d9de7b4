/*
 * Holds the fixed keys and flag values of an HTML document extension, and reads the connection
 * timeout from the document's properties. It also supplies a synthetic block element. A static
 * constructor fills the backing fields once with key strings, Swing's model attribute and a table
 * of dotted name prefixes, and read-only static properties hand those values out.
 * getConnectionTimeout looks up the property stored under the connection-timeout key and turns it
 * into an int, falling back to a default. ImpliedElement gives its base class no attributes. It
 * answers every AttributeSet call from a private set of neutral box defaults built in its
 * constructor, and reports offsets and children from its own list.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using java.net;
using java.util;
using javax.swing.text;
using javax.swing.text.html;
using cytanor.html.css;
using cytanor.html.parser.converter;

namespace cytanor.html
{

    /// <summary>
    /// This extension of <see cref="javax.swing.text.html.HTMLDocument">HTMLDocument</see> allows supporting
    /// additional content in HTML tags and is able to to create attribute sets using cascading style sheets (CSS).
    /// </summary>
    /// <remarks>
    /// This class creates box models for every tag, each has a position, size, margins, padding, border line style and borders itself.
    /// </remarks>
    public partial class SolrivikHtmlDocument : HTMLDocument, CssDocument
    {
        /// <summary>
        /// Backing values for the read-only static properties below, assigned only in the static
        /// constructor. pl is also read directly by ImpliedElement, and qe by getConnectionTimeout.
        /// </summary>
        internal static object pl, pm, pn, po, pp, pq, pr, ps, pu, pv, pw, py, pz, qa, qb, qc, qd, qe;

        /// <summary>Marks an element whose CSS attributes have been resolved.</summary>
        public static readonly object ATTRIBUTES_RESOLVED = "AttributesResolved";

        /// <summary>Document property: the level up to which parser errors are logged.</summary>
        public static readonly object P_ERROR_LOGGER_LEVEL = "ErrorLoggerLevel";

        /// <summary>Document property: the version of the parser rules a document was read with.</summary>
        public static readonly object PARSER_VERSION = "ParserVersion";

        /// <summary>Document property: the descriptor handed to the text-to-HTML conversion of plain source text.</summary>
        public static readonly object PREFORMATTED_DESCRIPTOR = "PreformattedDescriptor";

        /// <summary>
        /// Each property from here down to PROPERTY_CONNECTION_TIMEOUT returns one backing field
        /// unchanged. The IKVM attributes present them to Java callers as public static final
        /// members and hide the getters from the Java view.
        /// </summary>
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object FLAG_INIT { [HideFromJavaAttribute] get { return pl; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object PROPERTY_INDENT_SPACE { [HideFromJavaAttribute] get { return pm; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object PROPERTY_WRITE_HIERARCHY { [HideFromJavaAttribute] get { return pn; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object PROPERTY_CONFIGURATION { [HideFromJavaAttribute] get { return po; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object PROPERTY_DEFAULT_FONT { [HideFromJavaAttribute] get { return pp; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object PROPERTY_DROP_UNKNOWN_STYLES { [HideFromJavaAttribute] get { return pq; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object PROPERTY_MEDIA { [HideFromJavaAttribute] get { return pr; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object PROPERTY_PERSISTENT_STYLES { [HideFromJavaAttribute] get { return ps; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object PROPERTY_DEFAULT_STYLE_CLASS { [HideFromJavaAttribute] get { return pu; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object PROPERTY_IGNORE_NAMESPACES { [HideFromJavaAttribute] get { return pv; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object PROPERTY_TIMEOUT { [HideFromJavaAttribute] get { return pw; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object PROPERTY_TAB_WIDTH { [HideFromJavaAttribute] get { return py; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object PROPERTY_BREAK_MODE { [HideFromJavaAttribute] get { return pz; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object BREAK_MODE_OVERFLOW { [HideFromJavaAttribute] get { return qa; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object BREAK_MODE_WORDBREAK { [HideFromJavaAttribute] get { return qb; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object BREAK_MODE_WORDBREAKINLINE { [HideFromJavaAttribute] get { return qc; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object PROPERTY_USE_FONT_FALLBACK { [HideFromJavaAttribute] get { return qd; } }
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static object PROPERTY_CONNECTION_TIMEOUT { [HideFromJavaAttribute] get { return qe; } }

        /// <summary>
        /// Serialization constructor: it only forwards the stream data to the base. The static keys
        /// are not part of that data because the static constructor sets them.
        /// </summary>
        [HideFromJavaAttribute]
        protected SolrivikHtmlDocument(SerializationInfo a, StreamingContext b) : base(a, b)
        {
        }

        [LineNumberTableAttribute(new byte[] { 159, 115, 71, 235, 96, 235, 70, 171, 171, 171, 235, 71, 235, 80, 235, 72, 235, 69, 235, 72, 235, 70, 171, 139, 139, 171, 235, 69, 235, 80, 235, 107, 231, 69 })]
        static SolrivikHtmlDocument()
        {
            // FLAG_INIT is not a string but Swing's StyleConstants.ModelAttribute object, the same
            // key that ImpliedElement sets to true.
            pl = StyleConstants.ModelAttribute;
            // The remaining keys are plain strings. Document properties are looked up by equality,
            // so a caller using an equal string literal reaches the same entry as one using the
            // property.
            pm = "IndentSpace";
            pn = "WriteHierarchy";
            po = "Configuration";
            pp = "DefaultFont";
            pq = "DropUnknownStyles";
            pr = "RenderMedia";
            ps = "PersistentStyles";
            pu = "DefaultStyleClass";
            pv = "IgnoreNameSpaces";
            pw = "ParserTimeout";
            py = "TabWidth";
            pz = "BreakMode";
            qa = "BreakModeOverflow";
            qb = "BreakModeWordbreak";
            qc = "BreakModeWordbreakInline";
            qd = "UseFontFallback";
            qe = "ConnectionTimeout";
            dhInit = false;
            // Rows hold two to four dotted prefixes of package, class or method names. The rows
            // differ in length, so code walking them has to use each row's own length.
            PATH = new string[][]
            {
                new string[] { "cytanor.report.layout.richhtml.", "cytanor.report.layout.richhtml.", "cytanor.thread." },
                new string[] { "cytanor.report.layout.richhtml.", "cytanor.report.layout.richhtml.", "cytanor.report.renderer.thread." },
                new string[] { "cytanor.designer.welcome", "cytanor.designer.welcome", "cytanor.designer.", "cytanor.designer." },
                new string[] { "cytanor.designer.welcome", "cytanor.designer.Startup", "cytanor.designer.Main" },
                new string[] { "cytanor.designer.Startup", "cytanor.designer.Startup.main", "cytanor.designer.Main.main" },
                new string[] { "cytanor.designer.dialog.formulaeditor", "cytanor.designer.AbstractDesignerDataModel", "cytanor.designer.fieldbrowser.FieldsBrowserActions" },
                new string[] { "cytanor.designer.", "cytanor.designer.Startup.startEmbedded" },
                new string[] { "cytanor.helpdesk.components.editor", "cytanor.helpdesk.dialogs", "solrivik" },
                new string[] { "srv.ListeningServerSocket.init", "srv.ListeningServerSocket" },
                new string[] { "javax.help.JHelpContentViewer", "javax.help.DefaultHelpBroker", "cytanor.designer.MessageAdapter" },
                new string[] { "javax.help.JHelpContentViewer", "javax.help.DefaultHelpBroker", "cytanor.designer.actions.menu" },
                new string[] { "cytanor.ccquality.SolrivikHtmlIndexerKit.parse", "com.sun.java.help.search.Indexer.compile", "cytanor.ccquality.SolrivikIndexer.main" },
                new string[] { "com.izforge.izpack.installer.HelpTab", "com.izforge.izpack.installer.HelpBrowser", "com.izforge.izpack.installer.InstallerFrame" },
                new string[] { "cytanor.setup.panels.AbstractPanel", "cytanor.setup.panels.CCLicensePanel", "com.izforge.izpack.installer.InstallerFrame" },
                new string[] { "com.izforge.izpack.panels.CCLicensePanel", "com.izforge.izpack.installer.InstallerFrame", "com.izforge.izpack.installer.GUIInstaller" },
                new string[] { "com.izforge.izpack.panels.CCSummaryPanel", "com.izforge.izpack.installer.InstallerFrame", "com.izforge.izpack.installer.GUIInstaller" },
                new string[] { "at javax.swing.JEditorPane.setContentType", "com.izforge.izpack.uninstaller.UninstallerFrame.buildUninstallerScreen", "com.izforge.izpack.uninstaller.UninstallerFrame.buildGUI" },
                new string[] { "at cytanor.designer.Startup.preInit", "at cytanor.designer.Startup", "at java.lang.Thread.run" },
                new string[] { "cytanor.helpdesk.help.HelpBrowser.showHelpPage", "solrivik.HelpDeskClient.showHelp(HelpDeskClient.java", "cytanor.helpdesk.auth.LoginBox" },
                new string[] { "javax.help.JHelpContentViewer.setUI", "javax.help.WindowPresentation.createJHelp", "cytanor.report.configuration.util.HelpUtils.showHelp", "cytanor.report.configuration.view.MainViewImpl" },
                new string[] { "cytanor.report.encode.html.", "cytanor.report.renderer.doc.controller.", "cytanor.report.renderer.doc.controller.", ".run" },
                new string[] { "cytanor.pdfc.gui.GUIUtils.preInit", "cytanor.pdfc.ui.UIUtils.initUI(", "cytanor.pdfc.Startup$1" },
                new string[] { "cytanor.helpdesk.components.HelpDeskAboutBox.buildDialog", "cytanor.helpdesk.components.HelpDeskAboutBox", "solrivik.HelpDeskClient.detectAndOpenOptionsDialog" },
                new string[] { "cytanor.helpdesk.util.UtilFunctions.convertHtml2OptionPaneText", "solrivik.HelpDeskClient.loadStartInfo" }
            };
        }

        /// <summary>
        /// The checks run in a fixed order: null URL, missing property, TimeoutProvider, Number,
        /// then string. Example: a stored string "4000" yields 4000, and a stored Boolean yields
        /// the default.
        /// </summary>
        [System.Obsolete]
        [LineNumberTableAttribute(new byte[] { 153, 107, 162, 100, 135, 109, 100, 135, 105, 142, 105, 141, 137, 127, 3, 194 })]
        public virtual int getConnectionTimeout(URL url)
        {
            // Returning before the property is read means a TimeoutProvider is never called with a
            // null URL.
            if (url == null)
            {
                return VALUE_CONNECTION_TIMEOUT_DEFAULT;
            }
            // qe is the key exposed as PROPERTY_CONNECTION_TIMEOUT. A document that never set it
            // gets the default.
            object property = getProperty(qe);
            if (property == null)
            {
                return VALUE_CONNECTION_TIMEOUT_DEFAULT;
            }
            // A TimeoutProvider is tried before the number and string forms so it can give a
            // per-URL value. Its result is returned as given, with no range check.
            if (property is TimeoutProvider)
            {
                return ((TimeoutProvider)property).getTimeout(url);
            }
            if (property is Number)
            {
                // Any Number is narrowed by intValue. For example, a Double of 2500.9 gives 2500,
                // and a Long above the int range wraps around.
                return ((Number)property).intValue();
            }
            // Stored values of any other type give the default instead of throwing.
            if (!(property is string))
            {
                return VALUE_CONNECTION_TIMEOUT_DEFAULT;
            }
            int result;
            try
            {
                // Parsing is strict. "3000" gives 3000 and "-1" gives -1, but " 3000" or "3s"
                // throws and falls back to the default.
                result = Integer.parseInt(property.ToString());
            }
            catch (NumberFormatException)
            {
                return VALUE_CONNECTION_TIMEOUT_DEFAULT;
            }
            return result;
        }

        [System.Serializable]
        [ImplementsAttribute(new string[] { "cytanor.html.SolrivikHtmlDocument$ElementClonable", "javax.swing.text.AttributeSet" })]
        public partial class ImpliedElement : BranchElement, ElementClonable, AttributeSet
        {
            // Child elements, expected in document order, because getStartOffset, getEndOffset and
            // getElementIndex all rely on that order.
            [SignatureAttribute("Ljava/util/ArrayList<Ljavax/swing/text/Element;>;")]
            private ArrayList children;
            // The element's real attributes. The base constructor received null, so every
            // AttributeSet query has to go through the overrides below.
            private MutableAttributeSet attributes;
            // Kept here so getParentElement returns exactly the constructor argument, independent
            // of what the base stores.
            private Element parent;
            // The document returned by getDocument. The same object is also handed to the base
            // constructor.
            [ModifiersAttribute(Modifiers.Final)]
            internal SolrivikHtmlDocument ownerDocument;

            // A synthetic block element with neutral box defaults: zero lengths, auto lengths, no
            // borders, a default position, float, display and transform, and a "none" value for
            // background-image. Its attribute set is private to the element and is built here once; nothing in
            // this class changes it afterwards.
            [LineNumberTableAttribute(new byte[] { 155, 103, 66, 104, 236, 55, 236, 74, 108, 108, 114, 114, 114, 114, 114, 114, 114, 146, 108, 114, 114, 114, 114, 114, 146, 109, 114, 114, 114, 114, 118, 118, 119, 150, 119, 159, 2, 182, 119, 104 })]
            public ImpliedElement(SolrivikHtmlDocument a, Element parent)
                : base(a, parent, null)
            {
                ownerDocument = a;
                children = new ArrayList();
                attributes = new SimpleAttributeSet();

                // A single LengthUnit object backs all eight padding and margin entries. In the
                // same way, one auto value and one border value are shared below.
                LengthUnit zeroLength = new LengthUnit("0px");
                attributes.addAttribute(TemporaryStyle.Attribute.PADDING_BOTTOM, zeroLength);
                attributes.addAttribute(TemporaryStyle.Attribute.PADDING_TOP, zeroLength);
                attributes.addAttribute(TemporaryStyle.Attribute.PADDING_LEFT, zeroLength);
                attributes.addAttribute(TemporaryStyle.Attribute.PADDING_RIGHT, zeroLength);
                attributes.addAttribute(TemporaryStyle.Attribute.MARGIN_BOTTOM, zeroLength);
                attributes.addAttribute(TemporaryStyle.Attribute.MARGIN_TOP, zeroLength);
                attributes.addAttribute(TemporaryStyle.Attribute.MARGIN_LEFT, zeroLength);
                attributes.addAttribute(TemporaryStyle.Attribute.MARGIN_RIGHT, zeroLength);

                LengthUnit autoLength = new LengthUnit("auto");
                attributes.addAttribute(TemporaryStyle.Attribute.WIDTH, autoLength);
                attributes.addAttribute(TemporaryStyle.Attribute.HEIGHT, autoLength);
                attributes.addAttribute(TemporaryStyle.Attribute.MIN_WIDTH, autoLength);
                attributes.addAttribute(TemporaryStyle.Attribute.MIN_HEIGHT, autoLength);
                attributes.addAttribute(TemporaryStyle.Attribute.MAX_WIDTH, autoLength);
                attributes.addAttribute(TemporaryStyle.Attribute.MAX_HEIGHT, autoLength);

                BorderStyleValue noBorder = new BorderStyleValue("none", 0);
                attributes.addAttribute(TemporaryStyle.Attribute.BORDER_LEFT_STYLE, noBorder);
                attributes.addAttribute(TemporaryStyle.Attribute.BORDER_RIGHT_STYLE, noBorder);
                attributes.addAttribute(TemporaryStyle.Attribute.BORDER_BOTTOM_STYLE, noBorder);
                attributes.addAttribute(TemporaryStyle.Attribute.BORDER_TOP_STYLE, noBorder);

                // The converter's Position and the css package's HTML and CSS are named in full
                // because javax.swing.text and javax.swing.text.html, which declare the same
                // names, are also imported.
                attributes.addAttribute(TemporaryStyle.Attribute.POSITION, new cytanor.html.parser.converter.Position());
                attributes.addAttribute(TemporaryStyle.Attribute.FLOAT, new FloatValue());
                attributes.addAttribute(TemporaryStyle.Attribute.DISPLAY, new DisplayValue((byte)3));
                attributes.addAttribute(StyleConstants.NameAttribute, cytanor.html.css.HTML.Tag.IMPLIED);

                // Whatever value this leaves under the CSS background-image key is then copied to
                // the TemporaryStyle key, so both lookups return the same object.
                AttributeValue.addCssAtrributes(attributes, cytanor.html.css.CSS.Attribute.BACKGROUND_IMAGE, "none", false);
                attributes.addAttribute(TemporaryStyle.Attribute.BACKGROUND_IMAGE, attributes.getAttribute(cytanor.html.css.CSS.Attribute.BACKGROUND_IMAGE));
                attributes.addAttribute(TemporaryStyle.Attribute.TRANSFORM, new TransformValue());
                // Sets the key exposed as FLAG_INIT, Swing's model attribute, to true on every
                // implied element.
                attributes.addAttribute(pl, java.lang.Boolean.valueOf(true));

                // Assigned last, though the base constructor was already given the same parent.
                this.parent = parent;
            }

            // Returns the element itself, so callers read attributes through the delegating
            // methods and never receive the mutable private set.
            [LineNumberTableAttribute(4299)]
            public override AttributeSet getAttributes()
            {
                return this;
            }

            // From here through copyAttributes, each query is answered by the private set alone.
            // The element therefore compares and copies as its defaults, with no resolve parent
            // set in this class.
            [LineNumberTableAttribute(4307)]
            public override bool isDefined(object attrName)
            {
                return attributes.isDefined(attrName);
            }

            [LineNumberTableAttribute(4315)]
            public override object getAttribute(object attrName)
            {
                return attributes.getAttribute(attrName);
            }

            [LineNumberTableAttribute(4323)]
            public override int getAttributeCount()
            {
                return attributes.getAttributeCount();
            }

            [LineNumberTableAttribute(4331)]
            [SignatureAttribute("()Ljava/util/Enumeration<*>;")]
            public override Enumeration getAttributeNames()
            {
                return attributes.getAttributeNames();
            }

            [LineNumberTableAttribute(4339)]
            public override bool isEqual(AttributeSet attr)
            {
                return attributes.isEqual(attr);
            }

            [LineNumberTableAttribute(4347)]
            public override bool containsAttribute(object name, object value)
            {
                return attributes.containsAttribute(name, value);
            }

            [LineNumberTableAttribute(4355)]
            public override AttributeSet copyAttributes()
            {
                // Returns a copy of the private set, not of this element, so the copy has none of
                // the element's child or offset behaviour.
                return attributes.copyAttributes();
            }

            [LineNumberTableAttribute(4363)]
            public override Document getDocument()
            {
                // Gives the document passed to the constructor.
                return ownerDocument;
            }

            [LineNumberTableAttribute(new byte[] { 155, 74, 162, 115, 147 })]
            public override Element getElement(int index)
            {
                // Out-of-range indexes, negative ones included, return null instead of throwing
                // the way ArrayList.get would.
                if (index >= 0 && index < children.size())
                {
                    return (Element)children.get(index);
                }
                return null;
            }

            [LineNumberTableAttribute(4382)]
            public override int getElementCount()
            {
                // Reports only the entries in the private list, zero when it is empty; isLeaf
                // still answers false in that case.
                return children.size();
            }

            [LineNumberTableAttribute(new byte[] { 155, 69, 130, 113, 127, 20, 3, 231, 69 })]
            public override int getElementIndex(int offset)
            {
                // Linear scan for the first child whose half-open range, start inclusive and end
                // exclusive, holds the offset. With children spanning 0 to 5 and 5 to 12, offset 5
                // gives 1 and offset 12 gives -1. An offset in a gap between children also gives
                // -1, not the nearest index.
                int num = 0;
                while (true)
                {
                    if (num < children.size())
                    {
                        if (((Element)children.get(num)).getStartOffset() <= offset)
                        {
                            if (((Element)children.get(num)).getEndOffset() > offset)
                            {
                                break;
                            }
                        }
                        num++;
                        continue;
                    }
                    return -1;
                }
                return num;
            }

            [LineNumberTableAttribute(new byte[] { 155, 66, 162, 111, 159, 7 })]
            public override int getEndOffset()
            {
                // Taken from the last child, for example 12 for children spanning 0 to 5 and 5 to
                // 12. With no children it is -1.
                if (children.size() > 0)
                {
                    return ((Element)children.get(children.size() - 1)).getEndOffset();
                }
                return -1;
            }

            [LineNumberTableAttribute(new byte[] { 155, 63, 130, 114, 100, 138 })]
            public override string getName()
            {
                // The constructor stores the implied tag under NameAttribute, so that tag's text
                // is normally returned. The literal applies only when the entry is null.
                object attribute = getAttribute(StyleConstants.NameAttribute);
                if (attribute != null)
                {
                    return attribute.ToString();
                }
                return "IMPLIED";
            }

            [LineNumberTableAttribute(4426)]
            public override Element getParentElement()
            {
                // The parent stored by this class, not one looked up through the document.
                return parent;
            }

            [LineNumberTableAttribute(new byte[] { 155, 58, 130, 111, 154 })]
            public override int getStartOffset()
            {
                // Taken from the first child, 0 in the example above. An empty element reports -1
                // for both start and end.
                if (children.size() > 0)
                {
                    return ((Element)children.get(0)).getStartOffset();
                }
                return -1;
            }

            [LineNumberTableAttribute(4445)]
            public override bool isLeaf()
            {
                // Always reported as a branch, even before any child exists.
                return false;
            }
        }
    }
}
