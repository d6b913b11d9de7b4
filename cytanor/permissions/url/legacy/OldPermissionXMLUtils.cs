/*
 * Converts a URL permission object to and from an XML document: a reportpermissions root, a
 * reports element per pattern, and entry elements carrying type, name and permission attributes.
 * Reading creates a fresh instance, registers it as the SAX content handler, and fills a new
 * object through the handler. startElement copies attributes into instance fields, and endElement
 * then commits them to that object, so each parse needs its own instance. Writing prints the
 * document into a PrintWriter, escaping attribute values as numeric character references and
 * emitting permissions as decimal numbers. The reader accepts those numbers and also the words
 * execute, read and write.
 */
#pragma warning disable 1591

namespace cytanor.permissions.url.legacy
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class OldPermissionXMLUtils : global::java.lang.Object, global::org.xml.sax.ContentHandler
	{
		public const string REPORT_PERMISSIONS_NAME = "reportPermissions.xml";
		
		internal const string XML_TAG_PERMISSIONS_SYMBOL = "reportpermissions";
		
		internal const string XML_TAG_REPORTS_SYMBOL = "reports";
		
		internal const string XML_TAG_ENTRY_SYMBOL = "entry";
		
		internal const string XML_REPORTS_ATTRIBUTE_PATTERN = "pattern";
		
		internal const string XML_ENTRY_ATTRIBUTE_TYPE = "type";
		
		internal const string XML_ENTRY_TYPE_ROLE = "role";
		
		internal const string XML_ENTRY_TYPE_USER = "user";
		
		internal const string XML_ENTRY_ATTRIBUTE_NAME = "name";
		
		internal const string XML_ENTRY_ATTRIBUTE_PERMISSION = "permission";
		
		internal const string XML_ENTRY_PERMISSION_EXECUTE = "execute";
		
		internal const string XML_ENTRY_PERMISSION_READ = "read";
		
		internal const string XML_ENTRY_PERMISSION_WRITE = "write";
		
		public const string XML_OPEN = "<";
		
		public const string XML_CLOSE = ">\n";
		
		public const string XML_QUESTIONMARK = "?";
		
		public const string XML_PARAMETER_XML_VERSION = "version";
		
		public const string XML_WS = " ";
		
		public const string XML_PARAMETER_XML_ENCODING = "encoding";
		
		public const string XML_ENCODING = "UTF-8";
		
		public const string XML_VERSION = "1.0";
		
		public const string XML_END = "/";
		
		public const string XML_QUOTE = "\"";
		
		public const string XML_EQ = "=";
		
		/// <summary>
		/// Object being filled during a parse; read and readPermission create it before parsing
		/// starts, and it stays null on the instance writePermission uses.
		/// </summary>
		private global::cytanor.permissions.url.legacy.OldPermissionUrlObject cachedobj;
		
		/// <summary>
		/// Pattern of the reports element currently open while reading. Entries use it when they
		/// are committed, so an entry seen before any reports element gets the constructor default
		/// "*".
		/// </summary>
		private string perPattern;
		
		/// <summary>
		/// 1 for a role entry and 2 for a user entry, matching the values writeReports assigns next
		/// to the "role" and "user" type attributes.
		/// </summary>
		private int perType;
		
		private string perName;
		
		/// <summary>
		/// Numeric permission parsed from the current entry; it is held until the entry's end tag
		/// passes it to addEntry.
		/// </summary>
		private int perPermission;
		
		/// <summary>
		/// Shared, read-only lookup from permission words to numbers, filled once by the static
		/// constructor and used only when a permission attribute is not an integer.
		/// </summary>
		private static global::cytanor.lib.list.StringIntMap permissionMap;
		
		// <summary>
		// This method parses the xml file, that contain the object.
		// </summary>
		// <param name="stream"> - this stream should contains the object xml file.</param>
		// <returns>the object that was loaded from xml file.</returns>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 113, 98, 100, 131, 103, 140, 191, 0, 3, 98, 140 })]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		public static global::cytanor.permissions.url.legacy.OldPermissionUrlObject readPermission(global::java.io.InputStream stream)
		{
			// A null stream yields null, whereas read(string) returns an empty object for null or
			// blank input.
			if (stream == null)
			{
				return null;
			}
			global::cytanor.permissions.url.legacy.OldPermissionXMLUtils pxmlUtils = new global::cytanor.permissions.url.legacy.OldPermissionXMLUtils();
			// The target object must exist before parsing, because endElement calls into it for
			// every reports and entry end tag.
			pxmlUtils.cachedobj = new global::cytanor.permissions.url.legacy.OldPermissionUrlObject();
			try
			{
				global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.parse(pxmlUtils, stream);
			}
			catch (global::System.Exception exception)
			{
				// Only exceptions that map to a Java exception are logged and swallowed; anything
				// else is rethrown unchanged.
				global::java.lang.Exception ex = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(exception, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				global::cytanor.logging.LogManager.getApplicationLogger().error(ex);
			}
			// After a logged failure this is still returned, holding whatever patterns and entries
			// were committed before the parser stopped.
			return pxmlUtils.cachedobj;
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 66, 233, 95, 136, 108, 104, 108 })]
		public OldPermissionXMLUtils() : base()
		{
			// These defaults apply only to input that lacks the corresponding element or
			// attribute, for example an entry outside any reports element is filed under pattern
			// "*".
			cachedobj = null;
			perPattern = "*";
			perType = 1;
			perName = "administrator";
			perPermission = 1;
		}
		
		[global::IKVM.Attributes.Throws(new string[] { "java.lang.Exception" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 108, 130, 104, 103, 104, 114, 104, 104, 105 })]
		private static void parse(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils utils, global::java.io.InputStream stream)
		{
			global::org.xml.sax.InputSource inputSource = new global::org.xml.sax.InputSource(stream);
			javax.xml.parsers.SAXParserFactory sAXParserFactory = cytanor.classloader.LoaderUtils.newSaxParserFactory();
			// Turning off both external entity features stops the parser from fetching or
			// expanding entities that refer to outside resources.
			sAXParserFactory.setFeature("http://xml.org/sax/features/external-general-entities", false);
			sAXParserFactory.setFeature("http://xml.org/sax/features/external-parameter-entities", false);
			javax.xml.parsers.SAXParser sAXParser = sAXParserFactory.newSAXParser();
			// The adapter wraps the older parser interface so that this class receives SAX2
			// ContentHandler callbacks with local names.
			global::org.xml.sax.helpers.ParserAdapter parserAdapter = new global::org.xml.sax.helpers.ParserAdapter(sAXParser.getParser());
            parserAdapter.setContentHandler(utils);
			parserAdapter.parse(inputSource);
            // The stream is closed here only once parse returns normally.
            stream.close();
		}
		
		// <summary>
		// Writes the given object to the given Writer.
		// </summary>
		// <param name="pw"> Writer, where object should be written.</param>
		// <param name="object"> object to write</param>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 94, 130, 123, 117, 31, 5, 230, 70, 137, 105 })]
		private void write(global::java.io.PrintWriter pw, global::cytanor.permissions.url.legacy.OldPermissionUrlObject @object)
		{
            // Emits the declaration line; for example the pieces join to <?xml version="1.0"
            // encoding="UTF-8"?> followed by a newline.
            pw.print(new global::java.lang.StringBuilder().append("<?xml").append(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.attribute(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_PARAMETER_XML_VERSION, global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_VERSION)).append(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.attribute(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_PARAMETER_XML_ENCODING, global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENCODING)).append(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_QUESTIONMARK).append(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_CLOSE).toString());
			writeReports(pw, @object);
            pw.flush();
		}
		
		[global::IKVM.Attributes.LineNumberTable(279)]
		private static string escape(string str)
		{
			return global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.encode(str);
		}
		
		[global::IKVM.Attributes.LineNumberTable(269)]
		private static string attribute(string name, string value)
		{
			// Produces a leading space, for example attribute("name", "a\"b") gives
			// name="a&#34;b".
			return new global::java.lang.StringBuilder().append(" ").append(name).append("=").append("\"").append(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.escape(value)).append("\"").toString();
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 89, 98, 140, 104, 116, 105, 159, 27, 111, 104, 221, 
			145, 133, 140, 104, 118, 115, 127, 13, 236, 50, 236, 82, 111, 104, 125, 145, 
			101, 108, 104, 118, 115, 127, 13, 236, 55, 236, 77, 236, 25, 234, 106, 110 })]
		private void writeReports(global::java.io.PrintWriter pw, global::cytanor.permissions.url.legacy.OldPermissionUrlObject permissionObject)
		{
			pw.print("<reportpermissions>\n");
			string[] patterns = permissionObject.getPatterns();

			for (int patternIndex = 0; patternIndex < patterns.Length; patternIndex++)
			{
				string pattern = patterns[patternIndex];
				perPattern = pattern;
				pw.print(new global::java.lang.StringBuilder().append("  <reports").append(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.attribute(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_REPORTS_ATTRIBUTE_PATTERN, perPattern)).append(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_CLOSE).toString());
				// Within each pattern, role entries are written before user entries, and a null
				// name array just skips that group.
				string[] roleNames = permissionObject.getRoleNames(perPattern);
				if (roleNames != null)
				{
					for (int roleIndex = 0; roleIndex < roleNames.Length; roleIndex++)
					{
						string roleName = roleNames[roleIndex];
						int rolePermission = permissionObject.getRolePermission(perPattern, roleName);
						// Names whose permission is 0 are left out, so reading the output back
						// produces no entry for them.
						if (rolePermission != 0)
						{
							pw.print("    <entry");
							perType = 1;
							pw.print(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.attribute(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_ATTRIBUTE_TYPE, global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_TYPE_ROLE));
							pw.print(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.attribute(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_ATTRIBUTE_NAME, roleName));
							// The permission is written as a decimal number, which parsePermission
							// reads back through parseInt, so numbers round-trip exactly.
							pw.print(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.attribute(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_ATTRIBUTE_PERMISSION, new global::java.lang.StringBuilder().append("").append(rolePermission).toString()));
							pw.print("/>\n");
						}
					}
				}
				string[] userNames = permissionObject.getUserNames(perPattern);
				if (userNames != null)
				{
					for (int userIndex = 0; userIndex < userNames.Length; userIndex++)
					{
						string userName = userNames[userIndex];
						int userPermission = permissionObject.getUserPermission(perPattern, userName);
						if (userPermission != 0)
						{
							pw.print("    <entry");
							perType = 2;
							pw.print(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.attribute(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_ATTRIBUTE_TYPE, global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_TYPE_USER));
							pw.print(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.attribute(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_ATTRIBUTE_NAME, userName));
							pw.print(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.attribute(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_ATTRIBUTE_PERMISSION, new global::java.lang.StringBuilder().append("").append(userPermission).toString()));
							pw.print("/>\n");
						}
					}
				}
				pw.print("  </reports>\n");
			}
			pw.print("</reportpermissions>\n");
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 70, 162, 99, 111, 105, 127, 0, 132, 159, 8, 159, 
			0, 100, 233, 54, 234, 78 })]
		private static string encode(string str)
		{
			// The builder stays null until the first character that needs escaping, so a string
			// without such characters is returned as the same instance.
			global::java.lang.StringBuilder stringBuilder = null;
			for (int i = 0; i < global::java.lang.String.instancehelper_length(str); i++)
			{
				char c = global::java.lang.String.instancehelper_charAt(str, i);
				// Control characters, the markup characters < > & and the double quote, and
				// everything above '~' become numeric character references, for example "a<b"
				// becomes "a&#60;b" and 'é' becomes "&#233;". This keeps the output pure ASCII,
				// which is also valid under the declared UTF-8 encoding.
				if (c < ' ' || c == '<' || c == '>' || c == '&' || c == '"' || c > '~')
				{
					if (stringBuilder == null)
					{
						// On the first escaped character the unescaped prefix is copied once; for
						// "ab<c" at index 2 the builder starts as "ab", gets "&#60;", then "c",
						// giving "ab&#60;c".
						stringBuilder = new global::java.lang.StringBuilder().append(global::java.lang.String.instancehelper_substring(str, 0, i));
					}
					stringBuilder.append("&#").append((int)c).append(";");
				}
				else
				{
					if (stringBuilder != null)
					{
						stringBuilder.append(c);
					}
				}
			}
			return stringBuilder != null ? stringBuilder.toString() : str;
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 55, 130, 186, 3, 98, 141 })]
		private int parsePermission(string str)
		{
			int num;
			try
			{
				// A numeric attribute such as "6" is taken as it stands; only a
				// NumberFormatException, which parseInt also raises for null, falls through to the
				// word lookup.
				num = java.lang.Integer.parseInt(str);
				return num;
			}
			catch (global::java.lang.NumberFormatException)
			{
				// Words map through the shared table, for example "read" gives 4 and "write" gives
				// 2.
				num = OldPermissionXMLUtils.permissionMap.get(str);
			}
			return num;
		}
		
		// <summary>
		// This method reads the given String as xml file and creates Object of type
		// OldPermissionUrlObject.getted by parsing given file.
		// </summary>
		// <returns> object loaded from the given file.</returns>
		[global::IKVM.Attributes.Throws(new string[] { "java.lang.Exception" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 104, 162, 103, 108, 149, 104, 104, 103, 105, 116, 105, 105, 135 })]
		public static global::cytanor.permissions.url.legacy.OldPermissionUrlObject read(string s)
		{
			global::cytanor.permissions.url.legacy.OldPermissionXMLUtils pxmlUtils = new global::cytanor.permissions.url.legacy.OldPermissionXMLUtils();
			pxmlUtils.cachedobj = new global::cytanor.permissions.url.legacy.OldPermissionUrlObject();
			// Null or whitespace-only input skips parsing and returns a fresh, empty object; parse
			// errors on other input propagate to the caller.
			if (s != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(s)) > 0)
			{
				global::java.io.StringReader stringReader = new global::java.io.StringReader(s);
				global::org.xml.sax.InputSource inputSource = new global::org.xml.sax.InputSource(stringReader);
				javax.xml.parsers.SAXParserFactory xmlParserFactory = cytanor.classloader.LoaderUtils.newSaxParserFactory();
				xmlParserFactory.setFeature("http://xml.org/sax/features/external-general-entities", false);
				xmlParserFactory.setFeature("http://xml.org/sax/features/external-parameter-entities", false);

				javax.xml.parsers.SAXParser sAXParser = xmlParserFactory.newSAXParser();
				global::org.xml.sax.helpers.ParserAdapter parserAdapter = new global::org.xml.sax.helpers.ParserAdapter(sAXParser.getParser());
                parserAdapter.setContentHandler(pxmlUtils);
				parserAdapter.parse(inputSource);
				// The reader is closed only after a successful parse, because an exception leaves
				// this method before it.
				stringReader.close();
			}
			return pxmlUtils.cachedobj;
		}
		
		// <summary>
		// This method writes object to xml file.
		// </summary>
		// <param name="object">object to write to xml file</param>
		// <returns>Returns String, which represents xml file with object.</returns>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 98, 162, 103, 104, 109, 103 })]
		public static string writePermission(global::cytanor.permissions.url.legacy.OldPermissionUrlObject @object)
		{
			global::java.io.StringWriter stringWriter = new global::java.io.StringWriter();
			global::java.io.PrintWriter pw = new global::java.io.PrintWriter(stringWriter);
			// A new instance per call keeps the per* fields that writeReports overwrites from
			// being shared between calls.
			new global::cytanor.permissions.url.legacy.OldPermissionXMLUtils().write(pw, @object);
			pw.flush();
			return stringWriter.toString();
		}
		
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 63, 66, 174, 147, 206, 142, 142, 138, 200, 115, 142, 
			142 })]
		public virtual void startElement(string namespaceURI, string localName, string qName, global::org.xml.sax.Attributes atts)
		{
			// Elements are matched by local name only; the outer reportpermissions element matches
			// neither test and triggers nothing.
			if (global::java.lang.String.instancehelper_equals(localName, global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_TAG_REPORTS_SYMBOL))
			{
				perPattern = atts.getValue(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_REPORTS_ATTRIBUTE_PATTERN);
			}
			if (global::java.lang.String.instancehelper_equals(localName, global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_TAG_ENTRY_SYMBOL))
			{
				string type = atts.getValue(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_ATTRIBUTE_TYPE);
				// Any type other than exactly "role", including a missing attribute, makes the
				// entry a user entry.
				if (global::java.lang.String.instancehelper_equals(type, global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_TYPE_ROLE))
				{
					perType = 1;
				}
				else
				{
					perType = 2;
				}
				// Missing name or permission attributes come back as null from the SAX Attributes
				// lookup and are passed on as they are.
				perName = atts.getValue(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_ATTRIBUTE_NAME);
				string text = atts.getValue(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_ATTRIBUTE_PERMISSION);
				perPermission = parsePermission(text);
			}
		}
		
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 51, 130, 110, 146, 110, 159, 7 })]
		public virtual void endElement(string namespaceURI, string localName, string qName)
		{
			// The pattern is registered at the closing tag, after all entries inside it have
			// already been added with addEntry.
			if (global::java.lang.String.instancehelper_equals(localName, global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_TAG_REPORTS_SYMBOL))
			{
                cachedobj.addReportPattern(perPattern);
			}
			// Committing at the end tag depends on startElement having just filled the fields,
			// because entries carry no child elements that could change them.
			if (global::java.lang.String.instancehelper_equals(localName, global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_TAG_ENTRY_SYMBOL))
			{
                cachedobj.addEntry(perPattern, perType, perName, perPermission);
			}
		}
		
		/// <summary>
		/// Text content is ignored; all data in this format is carried in attributes.
		/// </summary>
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(383)]
		public virtual void characters(char[] ch, int start, int length)
		{
		}
		
		/// <summary>
		/// This and the remaining callbacks exist only to satisfy the ContentHandler interface and
		/// take no action.
		/// </summary>
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(391)]
		public virtual void startDocument()
		{
		}
		
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(399)]
		public virtual void endDocument()
		{
		}
		
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(406)]
		public virtual void ignorableWhitespace(char[] ch, int start, int length)
		{
		}
		
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(413)]
		public virtual void endPrefixMapping(string prefix)
		{
		}
		
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(420)]
		public virtual void skippedEntity(string name)
		{
		}
		
		[global::IKVM.Attributes.LineNumberTable(427)]
		public virtual void setDocumentLocator(global::org.xml.sax.Locator locator)
		{
		}
		
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(434)]
		public virtual void processingInstruction(string target, string data)
		{
		}
		
		[global::IKVM.Attributes.Throws(new string[] { "org.xml.sax.SAXException" })]
		[global::IKVM.Attributes.LineNumberTable(441)]
		public virtual void startPrefixMapping(string prefix, string uri)
		{
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 118, 162, 171, 114, 114, 114 })]
		static OldPermissionXMLUtils()
		{
			// Runs once before any member is used, so parsePermission always finds the table
			// filled.
			global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.permissionMap = new global::cytanor.lib.list.StringIntMap();
			global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.permissionMap.put(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_PERMISSION_EXECUTE, 1);
			global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.permissionMap.put(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_PERMISSION_READ, 4);
			global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.permissionMap.put(global::cytanor.permissions.url.legacy.OldPermissionXMLUtils.XML_ENTRY_PERMISSION_WRITE, 2);
		}
	}
}

#pragma warning restore 1591
