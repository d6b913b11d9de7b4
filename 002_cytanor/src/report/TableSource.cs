namespace cytanor.report
{
	public class TableSource : java.lang.Object, cytanor.report.parser.NodeParser
	{
		public TableSource(Engine engine, Datasource datasource) { }
		public TableSource(string databaseIdentifier, string alias, Engine engine, Datasource datasource) { }
		public virtual cytanor.report.parser.NodeParser parseElement(cytanor.report.parser.XMLTag group, string tag, org.xml.sax.Attributes atts, java.util.Map parserMap) => null;
		public virtual void parseText(string text, java.util.Map parserMap) { }
		public virtual void parseEndElement(cytanor.report.parser.XMLTag group, string tag, java.util.Map parserMap) { }
		public virtual bool isDOMParser() => false;
		public virtual void parseDOM(org.w3c.dom.Node node, java.util.Map parserMap) { }
	}
}
