/*
 * Turns an XML stream into a tree of ConfigNode objects using a SAX parser. Parse clears rootNode
 * and currentNode, then the ElementHandler receives the parser's callbacks. Each start tag makes a
 * node, hangs it under currentNode and makes it current; each end tag steps back to the parent;
 * character data goes to the current node. The first element seen becomes the root, which Parse
 * returns once the document has been read. Because Parse and the handler share these two fields,
 * one instance can run only one Parse at a time.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report.config.datasource;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using javax.xml.parsers;
using org.xml.sax;
using org.xml.sax.helpers;

namespace cytanor.report.config.datasource
{
	[SourceFile("SourceFile")]
	public class ConfigParser : global::java.lang.Object
	{
		[InnerClass(null, Modifiers.Private)]
		internal class ElementHandler : global::org.xml.sax.helpers.DefaultHandler
		{
			/// <summary>
			/// The parser whose currentNode and rootNode this handler reads and writes through the
			/// static accessors.
			/// </summary>
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal global::cytanor.report.config.datasource.ConfigParser owner;

			/// <summary>
			/// The ParserAccessor argument is unused, and the only caller passes null.
			/// </summary>
			[Modifiers(Modifiers.Synthetic)]
			[LineNumberTable(61)]
			internal ElementHandler(global::cytanor.report.config.datasource.ConfigParser parser, global::cytanor.report.config.datasource.ConfigParser.ParserAccessor accessor)
				: this(parser)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(61)]
			private ElementHandler(global::cytanor.report.config.datasource.ConfigParser parser)
				: base()
			{
				owner = parser;
			}

			[Throws(new string[] { "org.xml.sax.SAXException" })]
			[LineNumberTable(new byte[]
			{
				159, 125, 66, 104, 109, 55, 167, 110, 146, 110,
				110, 142
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void startElement(string uri, string localName, string qName, global::org.xml.sax.Attributes attributes)
			{
				// Attributes are stored under their local names; e.g. <Datasource name="a"> gives
				// a node "Datasource" with the property name=a.
				global::cytanor.report.config.datasource.ConfigNode node = new global::cytanor.report.config.datasource.ConfigNode(localName);
				for (int i = 0; i < attributes.getLength(); i++)
				{
					node.SetAttribute(attributes.getLocalName(i), attributes.getValue(i));
				}
				// Null only for the first element of a document, which has nothing to attach to.
				if (global::cytanor.report.config.datasource.ConfigParser.GetCurrentNode(owner) != null)
				{
					global::cytanor.report.config.datasource.ConfigParser.GetCurrentNode(owner).AddChild(node);
				}
				global::cytanor.report.config.datasource.ConfigParser.SetCurrentNode(owner, node);
				// Only the first node started after a reset becomes the root; later elements leave
				// it unchanged.
				if (global::cytanor.report.config.datasource.ConfigParser.GetRootNode(owner) == null)
				{
					global::cytanor.report.config.datasource.ConfigParser.SetRootNode(owner, node);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 121, 130, 125 })]
			[Throws(new string[] { "org.xml.sax.SAXException" })]
			public override void endElement(string uri, string localName, string qName)
			{
				// After the root's end tag this sets currentNode to null, because the root has no
				// parent.
				global::cytanor.report.config.datasource.ConfigParser.SetCurrentNode(owner, global::cytanor.report.config.datasource.ConfigParser.GetCurrentNode(owner).GetParentNode());
			}

			[Throws(new string[] { "org.xml.sax.SAXException" })]
			[LineNumberTable(new byte[] { 159, 119, 130, 118 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void characters(char[] ch, int start, int length)
			{
				// Text between an element's child tags is appended to that element too, so
				// getValue returns all of its direct text joined in document order.
				global::cytanor.report.config.datasource.ConfigParser.GetCurrentNode(owner).AppendText(ch, start, length);
			}
		}

		[InnerClass(null, Modifiers.Private)]
		internal class ParserAccessor : global::java.lang.Object
		{
			[Modifiers(Modifiers.Synthetic)]
			internal ParserAccessor()
				: base()
			{
			}
		}

		[Modifiers(Modifiers.Private)]
		private global::org.xml.sax.helpers.ParserAdapter parserAdapter;

		private global::cytanor.report.config.datasource.ConfigNode rootNode;

		private global::cytanor.report.config.datasource.ConfigNode currentNode;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 134, 66, 233, 56, 136, 232, 71, 108, 119,
			117
		})]
		[Throws(new string[] { "java.lang.Exception" })]
		public ConfigParser()
			: base()
		{
			rootNode = null;
			currentNode = null;
			// ParserAdapter wraps the factory's SAX1 parser so that it can drive a SAX2 content
			// handler.
			parserAdapter = new global::org.xml.sax.helpers.ParserAdapter(global::cytanor.classloader.LoaderUtils.newSaxParserFactory().newSAXParser().getParser());
			parserAdapter.setContentHandler(new global::cytanor.report.config.datasource.ConfigParser.ElementHandler(this, null));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[] { 159, 130, 66, 104, 104, 146, 140, 103, 36, 3 })]
		public virtual global::cytanor.report.config.datasource.ConfigNode Parse(global::java.io.InputStream @is)
		{
			try
			{
				// Clearing both fields lets one instance parse several streams in turn without
				// carrying nodes over from the previous document.
				rootNode = null;
				currentNode = null;
				parserAdapter.parse(new InputSource(@is));
				return rootNode;
			}
			finally
			{
				// The stream is closed even when parsing throws, so the caller cannot reuse it.
				@is.close();
			}
		}

		/// <summary>
		/// These static accessors let the nested handler read and write this parser's private
		/// fields; each setter returns the value it stored.
		/// </summary>
		[LineNumberTable(21)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static global::cytanor.report.config.datasource.ConfigNode GetCurrentNode(global::cytanor.report.config.datasource.ConfigParser parser)
		{
			return parser.currentNode;
		}

		[LineNumberTable(21)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static global::cytanor.report.config.datasource.ConfigNode SetCurrentNode(global::cytanor.report.config.datasource.ConfigParser parser, global::cytanor.report.config.datasource.ConfigNode node)
		{
			return parser.currentNode = node;
		}

		[LineNumberTable(21)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		internal static global::cytanor.report.config.datasource.ConfigNode GetRootNode(global::cytanor.report.config.datasource.ConfigParser parser)
		{
			return parser.rootNode;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(21)]
		internal static global::cytanor.report.config.datasource.ConfigNode SetRootNode(global::cytanor.report.config.datasource.ConfigParser parser, global::cytanor.report.config.datasource.ConfigNode node)
		{
			return parser.rootNode = node;
		}
	}
}
