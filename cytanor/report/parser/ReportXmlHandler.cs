using java.io;
using java.util;
using javax.xml.parsers;
using cytanor.classloader;
using org.xml.sax;
using org.xml.sax.helpers;

namespace cytanor.report.parser{


/**
 * 
 * ReportXmlHandler provides a simple wrapper around a SAX parser that hands the
 * elements of a report file to the matching node parsers.
 */
public class ReportXmlHandler : DefaultHandler
{
	/// <summary>
	/// One factory is shared by every handler instance; each parse asks it for a fresh SAXParser.
	/// </summary>
	private static SAXParserFactory parserFactory = LoaderUtils.newSaxParserFactory();

	/**
	 * Builds the DOM document for node parsers that use isDOMParser = true.
	 */
	private DomTreeBuilder domBuilder = new DomTreeBuilder();

	/**
	 * Stack of the active node parsers
	 */
	private Stack parserStack = new Stack();

	/**
	 * List of open groups.
	 */
	private Stack openGroups = new Stack();

	/**
	 * flag for eqm element
	 */
	private bool etvFlag = false;

	/**
	 * is data Base64 encoded?
	 */
	private bool etvBase64Flag = false;

    /**
     * buffer for eqm data
     */
    private java.lang.StringBuilder etvData = new java.lang.StringBuilder(1024);
	
	/**
	 * parsing parameters
	 */
	private readonly Map properties;

	/**
	 * A node parser together with the tag that started it.
	 */
	internal class ParserFrame
	{
        private NodeParser parser;
        private XMLTag tag;

        internal ParserFrame(NodeParser np, XMLTag xmlt)
        {
            parser = np;
            tag = xmlt;
        }

        internal static NodeParser GetParser(ParserFrame e) { return e.parser; }

        internal static XMLTag GetTag(ParserFrame e) { return e.tag; }
    }

	/**
	 * Reports the problems of the SAX parser.
	 */
	internal class ReportErrorHandler : ErrorHandler
	{
		internal readonly ReportXmlHandler owner;

		internal ReportErrorHandler(ReportXmlHandler owner)
		{
			this.owner = owner;
		}

		public virtual void warning(SAXParseException exception) {BaseUtils.warning(exception);}
		public virtual void fatalError(SAXParseException exception) {BaseUtils.error("fatal");BaseUtils.error(exception);}
		public virtual void error(SAXParseException exception) {BaseUtils.error(exception);}
	}

    /**
	 * Creates a new ReportXmlHandler
	 * 
	 * @param properties
	 *            Parse properties.
	 */
	public ReportXmlHandler(Map properties)
    {
        this.properties = properties != null ? properties : new HashMap();
    }

    /**
	 * Creates a new ReportXmlHandler
	 */
	public ReportXmlHandler() : this(null) { }

	/**
	 * @return a new ReportXmlHandler.
	 */
	public static ReportXmlHandler Create() {
		return new ReportXmlHandler();
	}

	/**
	 * @return the parsing parameters.
	 */
	public virtual Map GetSharedData() {
		return properties;
	}

	/**
	 * Parses the given bytes with the given node parser as root.
	 * 
	 * @param np
	 *            the root node parser.
	 * @param xmlt
	 *            the tag of the root node parser.
	 * @param barr
	 *            the byte array to parse.
	 * @throws FatalParserException
	 *             if one of the parameters is missing.
	 */
	public virtual void Parse(NodeParser np, XMLTag xmlt, byte[] barr) {
		if(np == null || xmlt == null || barr == null || barr.Length == 0){
			// An empty byte array counts as missing input. When the tag itself is null, the
			// message carries the literal "null".
			throw new FatalParserException(xmlt != null ? xmlt.name() : "null", null, "Initializing parser failed", 187);
		}
		// The root frame must be pushed before parsing, because startElement peeks the parser
		// stack for every element that is not part of a DOM subtree or an eqm block.
		parserStack.push(new ParserFrame(np, xmlt));
		parse(barr);
	}

    /**
	 * @return a new instance of SAXParser.
	 * @throws ParserConfigurationException
	 *             The serializer cannot be created with the requested
	 *             configuration options.
	 * @throws SAXException
	 *             A generic SAX error.
	 */
	protected internal virtual SAXParser CreateSaxParser() {
		return parserFactory.newSAXParser();
	}

	/**
	 * Gets the last XMLTag element from the openGroups-Stack.
	 * 
	 * @return the lastGroup from a named group call.
	 */
	private XMLTag getLastGroupFromStack() {
		XMLTag t = null;
		if(!openGroups.isEmpty()){
			t = (XMLTag) openGroups.peek();
		}
		return t;
	}

	/**
	 * Parse the inputStream.
	 * 
	 * @param barr
	 *            the byte array to parse.
	 */
	private void parse(byte[] barr) {
		bool success = false;
		try {
			InputSource inputSource = new InputSource(new ByteArrayInputStream(barr));
			SAXParser saxParser = this.CreateSaxParser();
			ParserAdapter parserAdapter = new ParserAdapter(saxParser.getParser());
			parserAdapter.setContentHandler(this);
			parserAdapter.setErrorHandler(new ReportErrorHandler(this));
			parserAdapter.parse(inputSource);
			success = true;
        }
        catch (System.Exception exception2) {
            // The exception is handled here and the method returns, so success is set to true to
            // stop the finally block from clearing a second time.
            success = true;
            System.Exception reportException = exception2;
            try {
                BaseUtils.printStackTrace(reportException);
                // The error text goes into the report through the root Engine, so a damaged file
                // yields a report message rather than an exception for the caller.
                this.internalErrorString("Report file corrupt!\n"+reportException.Message);
            }
            finally {
                this.clear();
            }
            return;
        }
        finally {
            if (!success) {
                this.clear();
			}
		}
        this.clear();
	}

	/**
	 * clear all elements from parsing.
	 */
	public virtual void clear() {
	    etvFlag = false;
		parserStack.clear();
		domBuilder.clear();
		openGroups.clear();
        etvData.setLength(0);
        // The shared properties map belongs to the caller and is kept, with what the node parsers
        // stored there.
    }

	private void internalErrorString(string str) {
		// The message is only delivered when the bottom of the parser stack is an Engine;
		// otherwise it is dropped after the stack trace has been printed.
		if (parserStack.size() > 0 && ParserFrame.GetParser((ParserFrame)parserStack.get(0)) is Engine){
			try {
				ParserFrame.GetParser((ParserFrame)parserStack.get(0)).parseElement(null, XMLTag.ets.name(), null, null).parseText(str, null);
			} catch (FatalParserException e) {
				BaseUtils.printStackTrace(e);
			}
		}
	}

	/**
	 * Receive Notification for the Start of an Element.
	 * 
	 * @param uri
	 *            The uri of an element.
	 * @param localName
	 *            The localname of an element.
	 * @param qName
	 *            The qualified name of an element.
	 * @param atts
	 *            The <code>Attributes</code> of an specific element.
	 * @throws SAXException
	 */
	public override void startElement(string uri, string localName, string qName, org.xml.sax.Attributes atts)
    {
		try{
			// While a DOM subtree is open, every nested element goes into the tree and never
			// reaches the node parsers or the group stack.
			if(domBuilder.HasOpenElements()){
				domBuilder.startElement(uri, localName, qName, atts);
				return;
			}
			
			XMLTag tag = XMLTag.getValueOf(localName);
			// An eqm element opens no frame and is not passed to parseElement; its text is
			// collected until endElement hands it to the current parser.
			etvFlag = XMLTag.eqm == tag;
            if (etvFlag)
            {
                etvData.setLength(0);
                etvBase64Flag = "true".Equals( atts.getValue("base64"));
				return;
			}

			// A null result means the current parser keeps handling the nested elements, so no
			// frame is pushed.
			NodeParser np = ParserFrame.GetParser((ParserFrame)parserStack.peek()).parseElement(getLastGroupFromStack(), localName, atts, this.properties);
			if(np != null){
				parserStack.push(new ParserFrame(np, tag));
				if(np.isDOMParser()){
					domBuilder.startElement(uri, localName, qName, atts);
				}
			}
			
			// An unknown tag (etv) is no group tag, so it can never match the group on top of
			// openGroups.
			if(tag != null && tag.isGroupTag()){ // only add Group-Tags to stack List for better performance at retrival-time
				openGroups.push(tag);
			}
		}catch(FatalParserException e){
			BaseUtils.printStackTrace(e);
			// Fatal problems are wrapped so they abort the SAX parse. Any other exception is
			// written into the report and parsing continues.
			throw new org.xml.sax.SAXException(e);
		}catch (System.Exception e) {
			BaseUtils.printStackTrace(e);
			this.internalErrorString("Problem while reading report! Error: '"+e.ToString()+"'");
		}
	}

	/**
	 * The endElement event essentially notifies the client that the parser that
	 * this document has come to the end of the given element.
	 * 
	 * @param uri
	 *            The uri of an element.
	 * @param localName
	 *            The localname of an element.
	 * @param qName
	 *            The qualified name of an element.
	 * @throws SAXException
	 */
	public override void endElement(string uri, string localName, string qName)
    {
		try {
			if(domBuilder.HasOpenElements()){
				domBuilder.endElement(uri, localName, qName);
				if(!domBuilder.HasOpenElements()){
					// When the last DOM element closes, the frame pushed for it is popped and its
					// parser receives the finished tree.
					ParserFrame frame = (ParserFrame)parserStack.pop();
					ParserFrame.GetParser(frame).parseDOM(domBuilder.GetRoot(), this.properties);
				}
				return;
			}
			if(XMLTag.eqm.name().Equals(localName)){
				etvFlag = false;
				NodeParser np = ParserFrame.GetParser((ParserFrame)parserStack.peek());
				string data = etvData.toString();
				// The MIME decoder skips line breaks and other characters outside the Base64
				// alphabet. The decoded bytes are read as UTF-8.
				if (etvBase64Flag)
				{
				    data =
				        System.Text.Encoding.UTF8.GetString(java.util.Base64.getMimeDecoder().decode(data));
				}
				np.parseText(data, this.properties);
				return;
			}
			XMLTag tag = XMLTag.getValueOf(localName);
			ParserFrame pair = (ParserFrame)parserStack.peek();
			
			// Groups are only popped when the closing tag matches the top entry, so a stray end
			// tag leaves openGroups untouched.
			if(!openGroups.isEmpty() && tag == openGroups.peek()){ // only remove from stack list if group-tag is on top
				openGroups.pop();
			}
			
			// For an etv end tag, parseEndElement is not called and no frame is popped.
			if(tag != XMLTag.etv){
				ParserFrame.GetParser(pair).parseEndElement(getLastGroupFromStack(), localName, this.properties);
			    // A frame is popped only when the closing tag equals the tag that opened it.
			    // Frames pushed with a null tag therefore stay on the stack.
			    if (tag == ParserFrame.GetTag(pair)) {
					parserStack.pop();
				}
			}
		} catch (FatalParserException e) {
			BaseUtils.printStackTrace(e);
			throw new org.xml.sax.SAXException(e);
		} catch (System.Exception e) {
			BaseUtils.printStackTrace(e);
			this.internalErrorString("Problem while reading report! Error: '"+e.ToString()+"'");
		}
    }

	/**
	 * Receive notification of a series of character.
	 * 
	 * @param ch
	 *            The given characters.
	 * @param start
	 *            The start index.
	 * @param length
	 *            The length of the given array of characters.
	 * @throws SAXException
	 */
	public override void characters(char[] ch, int start, int length) {
			if(domBuilder.HasOpenElements()){
				domBuilder.characters(ch,start,length);
				return;
			}
			
			// Text outside a DOM subtree or an eqm element is ignored.
			if(etvFlag){
				etvData.append(ch, start, length);
				return;
			}
	}
}
}
