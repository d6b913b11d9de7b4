/*
 * Wraps tabular data as JDBC-style result sets and builds such result sets by pulling events from
 * XML or JSON readers. TableData holds either a live ResultSet or an in-memory ListResultSet, and
 * closes the statement and the result set together. XmlStreamReaderAdapter exposes a StAX reader
 * through IXmlReader using the StAX event codes. XmlTreeBuilder.ParseDocument turns those codes
 * into a ColumnNode tree and calls subclass hooks on element start, element end and document end.
 * XmlTableBuilder uses those hooks to copy each completed row element's column values into a
 * RowSource, parsing more input lazily as rows are read. JsonDataFactory opens a URL connection
 * and returns a JsonReader, decoded with the charset from the content type, as an IXmlReader.
 */
using java.io;
using java.lang;
using java.net;
using java.nio.charset;
using java.sql;
using java.util;
using javax.xml.stream;
using System.Runtime.Serialization;
using IKVM.Attributes;
using cytanor.report.i18n;
using cytanor.report.database.csvdata;

namespace cytanor.report.database
{

public class TableData : Object
{
    private readonly ResultSet resultSet;
    /// <summary>
    /// Cached from the wrapped result set when that succeeds; it stays null for the list-based
    /// constructors, so close asks the result set for its statement instead.
    /// </summary>
    private Statement statement;

    public TableData(ResultSet rs)
    {
        resultSet = rs;
        // Fetching the statement may fail; the wrapper stays usable, and close falls back to
        // resultSet.getStatement().
        try
        {
            statement = rs.getStatement();
        }
        catch (System.Exception)
        {
        }
    }

    public virtual ResultSet getData()
    {
        return resultSet;
    }

    public TableData(string[] columns, object[][] rows)
    {
        ListResultSet rowSet = new ListResultSet(columns);
        int k = 0;
        // Rows are appended in array order, so row k of the input becomes row k of the result set;
        // an empty array yields a result set with columns but no rows.
        while (true)
        {
            if (k >= rows.Length)
            {
                break;
            }
            rowSet.addRow(rows[k]);
            k++;
        }
        resultSet = rowSet;
    }

    public TableData(string[] columnNames, List rows)
    {
        resultSet = new ListResultSet(columnNames, rows);
    }

    public TableData(List columns, List rows)
    {
        resultSet = new ListResultSet(columns, rows);
    }

    /// <summary>
    /// Closes the statement first and then the result set, swallowing errors from each so a failure
    /// in the first step does not skip the second.
    /// </summary>
    public virtual void close()
    {
        try
        {
            Statement current = statement;
            if (current == null)
            {
                current = resultSet.getStatement();
            }
            if (current != null)
            {
                current.close();
            }
        }
        catch (System.Exception)
        {
        }
        try
        {
            resultSet.close();
        }
        catch (SQLException)
        {
        }
    }
}

}

namespace cytanor.report.database.xml
{

public class XmlStreamReaderAdapter : Object, IXmlReader
{
    private InputStream input;
    private XMLStreamReader reader;
    /// <summary>
    /// Event already read ahead by getText, which the next ReadInt returns instead of advancing; 0
    /// means none is pending.
    /// </summary>
    private int pendingEvent;
    /// <summary>
    /// Set when a CDATA event has been seen, so getText returns the CDATA text untrimmed.
    /// </summary>
    private bool isCData;

    internal XmlStreamReaderAdapter(InputStream @is)
    {
        XMLInputFactory xMLInputFactory = XMLInputFactory.newInstance();
        // External entities are disabled; the second property asks the StAX implementation to
        // report CDATA sections as separate events (code 12) rather than merging them into
        // character events.
        xMLInputFactory.setProperty(XMLInputFactory.IS_SUPPORTING_EXTERNAL_ENTITIES, Boolean.FALSE);
        xMLInputFactory.setProperty("http://java.sun.com/xml/stream/properties/report-cdata-event", Boolean.TRUE);
        reader = xMLInputFactory.createXMLStreamReader(@is);
        input = @is;
    }

    /// <summary>
    /// Returns StAX event codes but reports CDATA (12) as CHARACTERS (4), so callers handle a
    /// single text case, and records the CDATA in isCData.
    /// </summary>
    public virtual int ReadInt()
    {
        int k;
        if (pendingEvent != 0)
        {
            k = pendingEvent;
            pendingEvent = 0;
        }
        else
        {
            k = reader.next();
        }
        if (k == 12)
        {
            k = 4;
            isCData = true;
        }
        return k;
    }

    public virtual string ReadName()
    {
        return reader.getLocalName();
    }

    /// <summary>
    /// Concatenates the current event and every following consecutive CHARACTERS or CDATA event,
    /// leaving the first non-text event in pendingEvent for ReadInt. If CDATA was involved, the
    /// text of the last CDATA event is returned as is and the flag is reset; otherwise the
    /// concatenation is trimmed, so text events "  a" and "b " give "ab".
    /// </summary>
    public virtual string getText()
    {
        StringBuilder str1 = new StringBuilder();
        string text = null;
        if (isCData)
        {
            text = reader.getText();
        }
        while (true)
        {
            str1.append(reader.getText());
            pendingEvent = reader.next();
            int num = pendingEvent;
            if (num == 4)
            {
                continue;
            }
            if (num != 12)
            {
                break;
            }
            isCData = true;
            text = reader.getText();
        }
        if (isCData)
        {
            isCData = false;
            return text;
        }
        return String.instancehelper_trim(str1.toString());
    }

    /// <summary>
    /// Always false, so ColumnNode.SetValue receives false for this reader.
    /// </summary>
    public virtual bool IsEndOfElement()
    {
        return false;
    }

    public virtual void close()
    {
        reader.close();
        input.close();
    }

    public virtual string LookupAttribute(string name)
    {
        return reader.getAttributeValue(null, name);
    }

    /// <summary>
    /// Returns the namespace URI of the current element; ParseDocument compares it with the XML
    /// Schema namespace.
    /// </summary>
    public virtual string ReadLocalName()
    {
        return reader.getNamespaceURI();
    }
}

}

namespace cytanor.report.database.xml
{

public abstract class XmlTreeBuilder : Object
{
    private Locale locale;
    private IXmlReader reader;
    private ColumnNode root;
    /// <summary>
    /// Node of the most recently opened element that has not yet closed; GetCurrentNode exposes it
    /// to the subclass hooks.
    /// </summary>
    private ColumnNode current;

    internal XmlTreeBuilder()
    {
    }

    public virtual void setLocale(Locale locale)
    {
        this.locale = locale;
    }

    internal virtual void SetReader(IXmlReader staxAdapter)
    {
        reader = staxAdapter;
    }

    /// <summary>
    /// Pulls events until the end of the document or until HasMoreEvents returns false. Because
    /// reader and current persist in fields, a later call resumes where the last one stopped.
    /// Returns the root built so far.
    /// </summary>
    internal virtual ColumnNode ParseDocument()
    {
        do
        {
            switch (reader.ReadInt())
            {
                case 1:
                    string bD = reader.ReadName();
                    // An embedded xs:schema element is handed to SchemaLoader, which reads it from
                    // the same reader and replaces root; current is left unchanged.
                    if (String.instancehelper_equals("schema", bD) && String.instancehelper_equals("http://www.w3.org/2001/XMLSchema", reader.ReadLocalName()))
                    {
                        SchemaLoader.InitStatics();
                        SchemaLoader loader = new SchemaLoader(reader, root);
                        loader.Load(locale);
                        root = loader.GetSchemaNode();
                        break;
                    }
                    // The first element becomes the root; later elements are resolved by name
                    // through current.GetChild.
                    if (current == null)
                    {
                        current = new ColumnNode(bD, locale);
                        root = current;
                    }
                    else
                    {
                        current = current.GetChild(bD);
                    }
                    current.FlushIdColumn();
                    OnStartElementCompleted();
                    break;
                // The hook runs before current moves to the parent, so OnEndElement sees the
                // element being closed.
                case 2:
                    OnEndElement();
                    current = current.GetParent();
                    break;
                case 4:
                    // Text is stored only on leaf nodes; text inside an element that already has
                    // children is skipped.
                    if (current.GetChildCount() != 0)
                    {
                        break;
                    }
                    current.SetValue(reader.getText(), reader.IsEndOfElement());
                    break;
                // On end of document the reader is closed and the hook runs; returning here ends
                // parsing regardless of HasMoreEvents.
                case 8:
                    reader.close();
                    endDocument();
                    return root;
            }
        }
        while (HasMoreEvents());
        return root;
    }

    internal virtual void OnStartElementCompleted()
    {
    }

    internal virtual void OnEndElement()
    {
    }

    internal virtual void endDocument()
    {
    }

    internal abstract bool HasMoreEvents();

    internal virtual ColumnNode GetCurrentNode()
    {
        return current;
    }
}

}

namespace cytanor.report.database.xml
{

/// <summary>
/// Turns an XML document into rows: the first closing element named name that has children becomes
/// the row element, and each later closing of it emits one row built from its children named by
/// columnTags.
/// </summary>
internal class XmlTableBuilder : XmlTreeBuilder
{
    private string rootTag;
    private readonly string name;
    private ColumnNode rowNode;
    private readonly RowSource rows;
    private readonly string[] columnTags;
    private readonly ColumnNode[] columns;
    private bool finished;

    /// <summary>
    /// xmlTag[1] is the expected root element name, compared ignoring case, and xmlTag[2] is the
    /// row element name; the constructor reads no other entries.
    /// </summary>
    internal XmlTableBuilder(string[] xmlTag, string[] columnTag)
    {
        rootTag = xmlTag[1];
        name = xmlTag[2];
        rows = new RowSource(this, columnTag);
        columnTags = columnTag;
        columns = new ColumnNode[columnTag.Length];
    }

    /// <summary>
    /// Parses ahead until the document ends or 100 rows are buffered, and throws if no row element
    /// was found. It then converts the buffered string values with each column's converter,
    /// skipping columns of type 11 and null values.
    /// </summary>
    internal virtual ResultSet getResultSet()
    {
        List list = rows.GetRows();
        while (true)
        {
            if (finished || list.size() >= 100)
            {
                break;
            }
            ParseDocument();
        }
        if (rowNode == null)
        {
            throw ExceptionFactory.CreateStateException(ReportErrorCode.fqw, new object[] { name });
        }
        int size = list.size();
        if (size > 0)
        {
            for (int index = 0; index < columns.Length; ++index)
            {
                ColumnNode column = columns[index];
                if (column.getType() != 11)
                {
                    ValueConverter converter = column.GetValueConverter();
                    if (converter != null)
                    {
                        for (int i = 0; i < size; ++i)
                        {
                            object[] row = (object[])list.get(i);
                            string value = (string)row[index];
                            if (value != null)
                            {
                                row[index] = converter.convert(value);
                            }
                        }
                    }
                }
            }
        }
        return rows;
    }

    internal override void OnStartElementCompleted()
    {
        ColumnNode obj = GetCurrentNode();
        // The root check runs only once, because rootTag is set to null after the first start
        // element matches.
        if (rootTag != null)
        {
            if (!String.instancehelper_equalsIgnoreCase(rootTag, obj.getName()))
            {
                throw ExceptionFactory.CreateStateException(ReportErrorCode.fqw, new object[] { rootTag + "." + name });
            }
            rootTag = null;
        }
        // Each time the row element opens again, the column values are cleared so that a column
        // missing from this row does not keep the previous row's value.
        if (rowNode != obj)
        {
            return;
        }
        int num = 0;
        while (true)
        {
            if (num >= columns.Length)
            {
                break;
            }
            columns[num].ClearValue();
            num++;
        }
    }

    internal override void OnEndElement()
    {
        ColumnNode obj = GetCurrentNode();
        // Until a row element is known, the first closing element with the row name and at least
        // one child becomes it, and its column children are resolved in columnTags order.
        if (rowNode == null)
        {
            if (!String.instancehelper_equals(obj.getName(), name) || obj.GetChildCount() == 0)
            {
                return;
            }
            rowNode = obj;
            int num = 0;
            while (true)
            {
                if (num >= columns.Length)
                {
                    break;
                }
                columns[num] = obj.GetChild(columnTags[num]);
                num++;
            }
        }
        if (rowNode != obj)
        {
            return;
        }
        // Row values are taken in columnTags order from ColumnNode.getValue and are not converted
        // here.
        object[] row = new object[columns.Length];
        int m = 0;
        while (true)
        {
            if (m >= columns.Length)
            {
                break;
            }
            row[m] = columns[m].getValue();
            m++;
        }
        rows.addRow(row);
    }

    internal override void endDocument()
    {
        finished = true;
    }

    /// <summary>
    /// Makes ParseDocument's loop stop once a row is buffered, which lets rows be produced
    /// incrementally.
    /// </summary>
    internal override bool HasMoreEvents()
    {
        return rows.getRowCount() == 0 && !finished;
    }

    internal class RowSource : ListResultSet
    {
        private readonly XmlTableBuilder owner;

        internal RowSource(XmlTableBuilder from, string[] columnNames) : base(columnNames)
        {
            owner = from;
        }

        /// <summary>
        /// Each cursor move first parses more input, if the document is not finished, so further
        /// rows are appended before advancing; parsing failures surface as SQLException.
        /// </summary>
        public override bool next()
        {
            try
            {
                if (!owner.finished)
                {
                    owner.ParseDocument();
                }
            }
            catch (System.Exception e)
            {
                throw new SQLException(e);
            }
            return base.next();
        }
    }
}

}

namespace cytanor.report.database.xml
{

[System.Serializable]
public class JsonDataFactory : TreeDataFactory
{
    public JsonDataFactory()
    {
    }

    /// <summary>
    /// Decodes the stream with the charset named in the Content-Type header and falls back to UTF-8
    /// when the header or parameter is absent or the name is unknown. For example,
    /// application/json; charset="ISO-8859-1" yields ISO-8859-1 once the quotes are stripped.
    /// </summary>
    internal override IXmlReader CreateReader(URLConnection urlc)
    {
        InputStream obj = urlc.getInputStream();
        string contentType = urlc.getContentType();
        Charset charset;
        if (contentType != null)
        {
            int index = String.instancehelper_indexOf(contentType, "charset=");
            // Requiring index > 0 ignores a header that begins with charset=.
            if (index > 0)
            {
                string charsetName = String.instancehelper_substring(contentType, index + String.instancehelper_length("charset="));
                int len = String.instancehelper_length(charsetName);
                // Quotes are stripped only when the same quote character opens and closes a value
                // longer than two characters.
                if (len > 2)
                {
                    char first = String.instancehelper_charAt(charsetName, 0);
                    char last = String.instancehelper_charAt(charsetName, len - 1);
                    if (first == last && (first == '\'' || first == '"'))
                    {
                        charsetName = String.instancehelper_substring(charsetName, 1, len - 1);
                    }
                }
                try
                {
                    charset = Charset.forName(charsetName);
                }
                catch (Exception)
                {
                    charset = StandardCharsets.UTF_8;
                }
            }
            else
            {
                charset = StandardCharsets.UTF_8;
            }
        }
        else
        {
            charset = StandardCharsets.UTF_8;
        }
        InputStreamReader streamReader = new InputStreamReader(obj, charset);
        return new JsonReader(streamReader);
    }

    /// <summary>
    /// Deserialization constructor, hidden from Java, that passes the serialized state to the base
    /// type.
    /// </summary>
    [HideFromJava]
    protected JsonDataFactory(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}

}
