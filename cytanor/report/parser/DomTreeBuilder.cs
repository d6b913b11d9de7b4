using java.util;
using org.w3c.dom;
using javax.xml.parsers;
using cytanor.classloader;


namespace cytanor.report.parser {

	
/**
 * Building a dom document from a given element in the SAX parsing process.
 */
public class DomTreeBuilder
{
	
	/// <summary>
	/// One document is reused for every subtree, and clear does not replace it, so nodes from
	/// earlier parses stay owned by it.
	/// </summary>
	private Document fDocument;

	private Stack fNodeStack = new Stack();
    
    private Node rootElement;
  
    /**
     * Initialize the Parser.
     */
    public DomTreeBuilder(){
       try{
		    DocumentBuilder builder = LoaderUtils.newDocumentBuilderFactory().newDocumentBuilder();
		    this.fDocument = builder.newDocument();
		} catch (ParserConfigurationException pce){
		    throw new java.lang.RuntimeException(pce);
		}
}

/**
 * Gets the construted DOM.
 * 
 * @return the root element of the DOM.
 */
public virtual Node GetRoot(){
    return rootElement;
}

/**
 * Deletes all Nodes from DOM.
 */
public virtual void clear(){
	fNodeStack.clear();
	rootElement = null;
}

/**
 * Check, is parser in DOM-mode?
 * 
 * @return true if builder is in DOM-mode
 */
public virtual bool HasOpenElements(){
	return !fNodeStack.isEmpty();
}

/**
 * Receive notification of the beginning of an element.
 */
public virtual void startElement(string uri, string localName, string qName, org.xml.sax.Attributes attributes){
	org.w3c.dom.Element element = fDocument.createElement(qName);
	
	// The first element of a subtree becomes the root; while the stack is non-empty, the builder
	// is in DOM mode.
	if(fNodeStack.isEmpty()) {
	    rootElement = element;
	} else {
		((Node)fNodeStack.peek()).appendChild(element);
	}
	
	org.w3c.dom.Element el = element;

	int length = attributes.getLength();
	for (int i = 0; i < length; i++) {
		el.setAttribute(attributes.getQName(i), attributes.getValue(i));
	}

	fNodeStack.push(element);
}

/**
 * Receive notification of the end of an element.
 */
public virtual void endElement(string uri, string localName, string pName){
	// An extra end event on an empty stack is ignored.
	if(!fNodeStack.isEmpty()) fNodeStack.pop();
}

/**
 * Receive notification of character data inside an element.
 * 
 * @param ch the character data.
 * @param start the offset in the array according to which we want to start reading the characters.
 * @param length the number of characters to read
 */
public virtual void characters(char[] ch, int start, int length) {
	if(fNodeStack.isEmpty()) return;
	string s = new string(ch, start, length);
	Node fCurrentNode = (Node) fNodeStack.peek();
	
	// Text is only kept inside eqm elements; characters anywhere else in the subtree are dropped.
	if(fCurrentNode.getNodeName().Equals(XMLTag.eqm.name())) {
		
		//check, if object already contain a CDATASection
		NodeList list = fCurrentNode.getChildNodes();
		// SAX may deliver one text in several chunks, so later chunks are appended to the existing
		// CDATA section instead of adding new nodes.
		if(list.getLength() > 0) {
			for (int i=0;i<list.getLength();i++) {
				if(list.item(i) is CDATASection) {
					((CDATASection) list.item(i)).appendData(s);
				}
			}
		} else {		
			CDATASection cs = fDocument.createCDATASection(s);
			fCurrentNode.appendChild(cs);
		}
	}
}

}
}
