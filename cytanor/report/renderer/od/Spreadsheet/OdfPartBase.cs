/*
 * Builds parts of an OpenDocument spreadsheet package through a shared OdsWriter. OdfPartBase
 * drives one package entry: WritePart opens the entry and its XML root, lets a subclass's
 * WriteBody fill it, then closes and flushes the entry. MetaDataPart uses this to write meta.xml
 * from values gathered through setters and from queued root attributes. The element classes (text
 * spans, date and time fields, paragraph styles) are written through WriteOpen and
 * WriteAttributes, and StyledElement's WriteAttributes ends the current element. Date and time
 * fields turn a format type into a list of pattern elements at construction, and they hash and
 * compare by that list.
 */
using cytanor.report;
using cytanor.report.renderer.doc;
using java.lang;
using java.text;
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
    /// <summary>
    /// Base for one XML entry of the package. The writer, entry name and root element name are
    /// fixed at construction, so subclasses supply only the body.
    /// </summary>
    internal abstract class OdfPartBase : Object
    {
        private OdsWriter writer;

        /// <summary>
        /// Name-to-value pairs queued for the root element. Being a HashMap, it does not iterate in
        /// insertion order, and a repeated name keeps only the last value. WritePart does not write
        /// these itself; a subclass's WriteBody must.
        /// </summary>
        private readonly Map attributes;

        private readonly string entryName;

        private readonly string rootElement;

        internal abstract void WriteBody();

        internal OdfPartBase(OdsWriter writer, string entryName, string rootElement)
        {
            Map map;
            map = new HashMap();
            attributes = map;
            this.writer = writer;
            this.entryName = entryName;
            this.rootElement = rootElement;
        }

        /// <summary>
        /// A later call with the same name overwrites the earlier value.
        /// </summary>
        internal virtual void AddAttribute(string name, string value)
        {
            global::java.util.Map map = attributes;
            object obj = name;
            object obj2 = value;
            map.put(obj, obj2);
        }

        internal virtual Map GetAttributes() { return attributes; }

        /// <summary>
        /// The steps must run in this order. WriteBody runs while the root element is open and has
        /// no children yet, which is what lets it add root attributes before starting any child.
        /// The EndElement that follows closes only the root, so WriteBody must close every element
        /// it opens.
        /// </summary>
        internal virtual void WritePart()
        {
            writer.StartEmptyEntry(entryName);
            writer.StartXmlDocument("UTF-8", "1.0");
            writer.StartElement(rootElement);
            WriteBody();
            writer.EndElement();
            writer.CloseXmlDocument();
            writer.FlushEntry();
        }

        internal virtual OdsWriter GetWriter() { return writer; }
    }

    /// <summary>
    /// Writes a text:span, optionally wrapping its text in a text:a hyperlink. The whole element,
    /// opening and closing, is written in WriteAttributes, while WriteOpen writes nothing.
    /// </summary>
    internal class TextSpan : StyledElement
    {
        private readonly string value;

        private readonly string url;

        internal TextSpan(OdsWriter writer, string value, TextStyle style, string url) : base(writer, style)
        {
            this.value = value;
            this.url = url;
        }

        internal override void WriteOpen()
        {
        }

        internal override void WriteAttributes()
        {
            OdsWriter boVar = GetWriter();
            IStyleOwner lVar = GetStyle();
            boVar.StartElement("text:span");
            // With no style, the span is written without a style-name attribute.
            if (lVar != null)
            {
                boVar.WriteAttribute("text:style-name", lVar.getName());
            }
            // The link is nested inside the span. The two EndElement calls below therefore close
            // text:a first and then text:span.
            if ((object)url != null)
            {
                boVar.StartElement("text:a");
                boVar.WriteAttribute("xlink:href", url);
            }
            boVar.WriteWrappedText(value);
            if ((object)url != null)
            {
                boVar.EndElement();
            }
            boVar.EndElement();
        }

        /// <summary>
        /// Hash and equality look only at the text value, so spans with the same text but different
        /// styles or links compare equal. With a null value this returns 31 * 1 + 0 = 31.
        /// </summary>
        public override int hashCode()
        {
            int num2 = 1;
            return 31 * num2 + ((value != null) ? global::java.lang.String.instancehelper_hashCode(value) : 0);
        }

        public override bool equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj == null)
            {
                return false;
            }
            if (GetType() != obj.GetType())
            {
                return false;
            }
            TextSpan other = (TextSpan)obj;
            if (value == null)
            {
                if (other.value != null)
                {
                    return false;
                }
            }
            else if (!value.Equals(other.value))
            {
                return false;
            }
            return true;
        }
    }

    internal class TimeField : DateFormatBase
    {
        private global::java.util.List elements;

        /// <summary>
        /// Fills elements from the format type. Type 2 builds them from the format through
        /// CreateTimeElements. Types 0, 3 and 1 parse the locale's DateFormat pattern at LONG,
        /// MEDIUM and SHORT style. A null format or any other type leaves elements null.
        /// </summary>
        internal TimeField(OdsWriter writer, Locale locale, cytanor.report.renderer.doc.TimeFormatInfo format) : base(writer, "time", locale)
        {
            if (format != null)
            {
                int num = format.getTimeFormatType();
                if (num == 2)
                {
                    global::java.util.List list = CreateTimeElements(format);
                    elements = list;
                }
                else if (num == 0)
                {
                    DateFormat dateFormat = DateFormat.getTimeInstance(1, locale);
                    // The cast assumes the locale's DateFormat is a SimpleDateFormat; if it is
                    // not, the cast throws and construction fails.
                    global::java.text.SimpleDateFormat item = (global::java.text.SimpleDateFormat)(object)dateFormat;
                    global::java.util.List list2;
                    list2 = DatePatternParser.ParsePattern(item);
                    elements = list2;
                }
                else if (num == 3)
                {
                    DateFormat dateFormat2 = DateFormat.getTimeInstance(2, locale);
                    global::java.text.SimpleDateFormat item2 = (global::java.text.SimpleDateFormat)(object)dateFormat2;
                    global::java.util.List list3;
                    list3 = DatePatternParser.ParsePattern(item2);
                    elements = list3;
                }
                else if (num == 1)
                {
                    DateFormat dateFormat3 = DateFormat.getTimeInstance(3, locale);
                    global::java.text.SimpleDateFormat item3 = (global::java.text.SimpleDateFormat)(object)dateFormat3;
                    global::java.util.List list4;
                    list4 = DatePatternParser.ParsePattern(item3);
                    elements = list4;
                }
            }
        }

        internal override void WriteOpen()
        {
            base.WriteOpen();
        }

        /// <summary>
        /// elements is null when the constructor matched no format type or got a null format.
        /// </summary>
        internal override void WriteAttributes()
        {
            OdsWriter writer = GetWriter();
            WriteElements(writer, elements);
            base.WriteAttributes();
        }

        /// <summary>
        /// Extends the base hash with the element list. For example, a base hash of 7 and a null
        /// list give 31 * 7 + 0 = 217.
        /// </summary>
        public override int hashCode()
        {
            int num2 = base.hashCode();
            return 31 * num2 + ((elements != null) ? elements.hashCode() : 0);
        }

        /// <summary>
        /// base.equals is checked before the type test and the list comparison. List.equals
        /// compares element by element, so two fields match only if their patterns produced equal
        /// elements in the same order.
        /// </summary>
        public override bool equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (!base.equals(obj))
            {
                return false;
            }
            if (GetType() != obj.GetType())
            {
                return false;
            }
            TimeField other = (TimeField)obj;
            if (elements == null)
            {
                if (other.elements != null)
                {
                    return false;
                }
            }
            else if (!elements.equals(other.elements))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Gathers document metadata through setters and writes it as meta.xml, with
    /// office:document-meta as the root. The constructor queues the namespace declarations as root
    /// attributes.
    /// </summary>
    internal class MetaDataPart : OdfPartBase
    {
        /// <summary>
        /// The counts are written as attributes of meta:document-statistic and stay 0 unless a
        /// setter is called.
        /// </summary>
        private int tableCount;

        private int cellCount;

        private int objectCount;

        /// <summary>
        /// When this is null at write time, the current time is used instead.
        /// </summary>
        private global::java.util.Date creationDate;

        private string author;

        private string keywords;

        private string comments;

        private string subject;

        internal MetaDataPart(OdsWriter writer)
            : base(writer, "meta.xml", "office:document-meta")
        {
            tableCount = 0;
            cellCount = 0;
            objectCount = 0;
            AddAttribute("xmlns:office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
            AddAttribute("xmlns:xlink", "http://www.w3.org/1999/xlink");
            AddAttribute("xmlns:dc", "http://purl.org/dc/elements/1.1/");
            AddAttribute("xmlns:meta", "urn:oasis:names:tc:opendocument:xmlns:meta:1.0");
            AddAttribute("xmlns:ooo", "http://openoffice.org/2004/office");
            AddAttribute("xmlns:grddl", "http://www.w3.org/2003/g/data-view#");
        }

        internal virtual void SetCreationDate(global::java.util.Date d)
        {
            creationDate = d;
        }

        internal virtual void SetTableCount(int i)
        {
            tableCount = i;
        }

        internal virtual void SetObjectCount(int i)
        {
            objectCount = i;
        }

        internal virtual void SetCellCount(int i)
        {
            cellCount = i;
        }

        internal virtual void setAuthor(string author)
        {
            this.author = author;
        }

        internal virtual void setComments(string comments)
        {
            this.comments = comments;
        }

        internal virtual void setKeywords(string keyWords)
        {
            keywords = keyWords;
        }

        internal virtual void setSubject(string subject)
        {
            this.subject = subject;
        }

        /// <summary>
        /// Runs inside WritePart with the root element open. The queued attributes, plus
        /// office:version and grddl:transformation, go onto the root before office:meta is started,
        /// because attributes can only be added before a child element begins. Each optional field
        /// becomes a child only when it is non-null, and the title comes from the writer rather
        /// than from this part.
        /// </summary>
        internal override void WriteBody()
        {
            OdsWriter writer = GetWriter();
            global::java.util.Map map = GetAttributes();
            global::java.util.Iterator iterator = map.entrySet().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
                writer.WriteAttribute((string)entry.getKey(), (string)entry.getValue());
            }
            writer.WriteAttribute("office:version", "1.2");
            writer.WriteAttribute("grddl:transformation", "http://docs.oasis-open.org/office/1.2/xslt/odf2rdf.xsl");
            writer.StartElement("office:meta");
            if ((object)keywords != null)
            {
                writer.StartElement("meta:keyword");
                writer.WriteText(keywords);
                writer.EndElement();
            }
            if ((object)comments != null)
            {
                writer.StartElement("dc:description");
                writer.WriteText(comments);
                writer.EndElement();
            }
            if ((object)writer.getTitle() != null)
            {
                writer.StartElement("dc:title");
                writer.WriteText(writer.getTitle());
                writer.EndElement();
            }
            if ((object)subject != null)
            {
                writer.StartElement("dc:subject");
                writer.WriteText(subject);
                writer.EndElement();
            }
            if ((object)author != null)
            {
                writer.StartElement("meta:initial-creator");
                writer.WriteText(author);
                writer.EndElement();
            }
            // With no date set, each call stamps the moment of writing, so two writes of the same
            // part can carry different dates.
            global::java.util.Date date = creationDate;
            if (date == null)
            {
                date = new global::java.util.Date();
            }
            Date item = (Date)(object)date;
            string item2 = FormatHelper.FormatIsoDateTime(item);
            writer.StartElement("meta:creation-date");
            writer.WriteText(item2);
            writer.EndElement();
            writer.StartElement("meta:document-statistic");
            // The counts are written in decimal; for example, a tableCount of 3 gives
            // meta:table-count="3".
            writer.WriteAttribute("meta:table-count", new Integer(tableCount).ToString());
            writer.WriteAttribute("meta:cell-count", new Integer(cellCount).ToString());
            writer.WriteAttribute("meta:object-count", new Integer(objectCount).ToString());
            writer.EndElement();
            // The generator text is a fixed product string with BaseUtils.getVersion() appended
            // directly, with no separator between them.
            string item3 = new StringBuilder().append("Contoso Clear Report").append(BaseUtils.getVersion()).ToString();
            writer.StartElement("meta:generator");
            writer.WriteText(item3);
            writer.EndElement();
            // Closes office:meta; WritePart then closes the root itself.
            writer.EndElement();
        }
    }

    /// <summary>
    /// Follows the same scheme as TimeField but for dates. Types 0, 3 and 1 parse the locale's date
    /// pattern at LONG, MEDIUM and SHORT style. Type 2 builds elements through CreateDateElements,
    /// and any other type or a null format leaves the list null.
    /// </summary>
    internal class DateField2 : DateFormatBase
    {
        internal DateField2(OdsWriter writer, Locale locale, cytanor.report.renderer.doc.DateFormatSettings format) : base(writer, "date", locale)
        {
            if (format != null)
            {
                int num = format.getDateFormatType();
                if (num == 2)
                {
                    global::java.util.List list = CreateDateElements(format);
                    elements = list;
                }
                else if (num == 0)
                {
                    DateFormat dateFormat = DateFormat.getDateInstance(1, locale);
                    global::java.text.SimpleDateFormat item = (global::java.text.SimpleDateFormat)(object)dateFormat;
                    global::java.util.List list2;
                    list2 = DatePatternParser.ParsePattern(item);
                    elements = list2;
                }
                else if (num == 3)
                {
                    DateFormat dateFormat2 = DateFormat.getDateInstance(2, locale);
                    global::java.text.SimpleDateFormat item2 = (global::java.text.SimpleDateFormat)(object)dateFormat2;
                    global::java.util.List list3;
                    list3 = DatePatternParser.ParsePattern(item2);
                    elements = list3;
                }
                else if (num == 1)
                {
                    DateFormat dateFormat3 = DateFormat.getDateInstance(3, locale);
                    global::java.text.SimpleDateFormat item3 = (global::java.text.SimpleDateFormat)(object)dateFormat3;
                    global::java.util.List list4;
                    list4 = DatePatternParser.ParsePattern(item3);
                    elements = list4;
                }
            }
        }

        internal override void WriteOpen()
        {
            base.WriteOpen();
        }

        internal override void WriteAttributes()
        {
            OdsWriter writer = GetWriter();
            WriteElements(writer, elements);
            base.WriteAttributes();
        }

        public override int hashCode()
        {
            int num2 = base.hashCode();
            return 31 * num2 + ((elements != null) ? elements.hashCode() : 0);
        }

        public override bool equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (!base.equals(obj))
            {
                return false;
            }
            if (GetType() != obj.GetType())
            {
                return false;
            }
            DateField2 item = (DateField2)obj;
            if (elements == null)
            {
                if (item.elements != null)
                {
                    return false;
                }
            }
            else if (!elements.equals(item.elements))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Declared at the end of the class but assigned in the constructor, then read by
        /// WriteAttributes, hashCode and equals.
        /// </summary>
        private global::java.util.List elements;
    }

    /// <summary>
    /// Base for elements that carry an optional style. Its WriteAttributes only ends the current
    /// element, so a subclass that calls it must do so after writing its own content.
    /// </summary>
    internal abstract class StyledElement : OdsElement
    {
        private IStyleOwner style;

        internal virtual void SetStyle(IStyleOwner style)
        {
            this.style = style;
        }

        /// <summary>
        /// SetStyle is virtual and is called from this constructor, so an override runs before the
        /// subclass's own constructor body.
        /// </summary>
        internal StyledElement(OdsWriter writer, IStyleOwner style) : base(writer)
        {
            SetStyle(style);
        }

        internal override void WriteAttributes()
        {
            OdsWriter writer = GetWriter();
            writer.EndElement();
        }

        internal virtual IStyleOwner GetStyle() { return style; }
    }

    /// <summary>
    /// A paragraph style whose properties always set text alignment to start.
    /// </summary>
    internal class ParagraphStyle : IStyleOwner
    {
        internal ParagraphStyle(OdsWriter writer) : base(writer, "paragraph")
        {
        }

        /// <summary>
        /// Names the style from a running number; for example, 4 gives "P4".
        /// </summary>
        internal override void SetNumberedName(int i)
        {
            setName(new StringBuilder().append('P').append(i).ToString());
        }

        /// <summary>
        /// The paragraph-properties child is written after base.WriteOpen, so it follows whatever
        /// that writes. It is closed at once as an empty element carrying one attribute.
        /// </summary>
        internal override void WriteOpen()
        {
            base.WriteOpen();
            OdsWriter boVar = GetWriter();
            boVar.StartElement("style:paragraph-properties");
            boVar.WriteAttribute("fo:text-align", "start");
            boVar.EndElement();
        }
    }
}
