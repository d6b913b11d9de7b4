using IKVM.Attributes;
using java.util;
using org.w3c.dom;
using org.xml.sax;

namespace cytanor.report.parser
{
	/// <summary>
	/// A part of the report model that reads its own XML elements. The handler passes each element
	/// to the parser on top of its stack: parseElement returns the parser for the element's
	/// children (null when the current parser keeps them), parseText receives the text of a text
	/// element, parseEndElement the closing tag. A DOM parser receives its whole subtree as a node
	/// through parseDOM instead.
	/// </summary>
	public interface NodeParser
	{
		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap);

		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		void parseText(string text, Map parserMap);

		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		void parseEndElement(XMLTag group, string tag, Map parserMap);

		bool isDOMParser();

		void parseDOM(Node node, Map parserMap);
	}
}
