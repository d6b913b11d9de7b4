namespace cytanor.report.parser {

/**
 * Thrown if a fatal error occured, normally caused by a invalid
 * report file.
 */
[System.Serializable]
public class FatalParserException : ReportException {
	
	/// <summary>
	/// These fields hold the offending tag name and its attributes, so the failing element can be
	/// reported alongside the message.
	/// </summary>
	private readonly string tag;
	private readonly org.xml.sax.Attributes atts;

	/**
	 * 
	 * @param tag the tag of the error
	 * @param atts the attributes of the error
	 * @param msg the message
	 * @param messageId the message id
	 */
	public FatalParserException(string tag, org.xml.sax.Attributes atts, string msg, int messageId) : base(msg, messageId) {
		this.tag = tag;
		this.atts = atts;
	}
	
	/**
	 * 
	 * @return tag of error
	 */
	public virtual string getTag() {
		return tag;
	}
	
	/**
	 * 
	 * @return attributes of error
	 */
	public virtual org.xml.sax.Attributes getAtts() {
		return atts;
	}
}
}
