using System;
using cytanor.report;
using ikvm.runtime;
using java.awt;
using java.io;
using java.lang;
using java.text;
using java.util;

namespace cytanor.problemfinder.i18n
{
	/// <summary>Translation method to give localized texts out of resource bundle files for the ProblemFinder. This class accesses
	/// ResourceBundles, makes <code>getMessage()</code> calls with replacing msgParameters and handles errors on its own.
	/// </summary>
	public class Msg : java.lang.Object
	{
		/// <summary>
		/// Its instance is passed to ResourceBundle.getBundle so the bundle is looked up in this
		/// assembly's context.
		/// </summary>
		private sealed class CallerIdImpl : ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}

		private static ResourceBundle resources;
		private static ikvm.@internal.CallerID callerId;

		/// <summary>Get the display name for the area with its type and additional information. This method implicitly checks the type
		/// of the area and receives the appropriate string over getMsg().
		/// </summary>
		/// <param name="area">the area to get the display name for
		/// </param>
		/// <returns> the display name
		/// </returns>
		public static string getAreaName(Area area) {
			// Types 5 and 6 take the group index from the parent, which must be a Group or the
			// cast throws.
			switch (area.getType())
			{
			case 0:
				return getMsg("Report_Header");
			case 3:
				return getMsg("Report_Footer");
			case 1:
				return getMsg("Page_Header");
			case 4:
				return getMsg("Page_Footer");
			case 2:
				return getMsg("Detail");
			case 5:
				var group = (Group) area.getParent();
				// The group index is passed as the message parameter, e.g. "groupHeader" with 2
				// for the third group header.
				return getMsg("groupHeader", new Integer(group.indexOf()));
			case 6:
				group = (Group) area.getParent();
				return getMsg("groupFooter", new Integer(group.indexOf()));
			}
			// Any type outside 0 to 6 gets the unknown-area text.
			return getMsg("Utils.Unknown_Area");
		}
		
		/// <summary>Get the name of the type of an report element. This method implicitly checks the type of the element and receives
		/// the appropriate string over getMsg()
		/// </summary>
		/// <param name="elementtype">the type of the element as in element.getType()
		/// </param>
		/// <returns> the display name
		/// </returns>
		public static string getElementTypeName(int elementtype) {
			switch (elementtype)
			{
			case 38:
				return getMsg("Box");
			case 42:
				return getMsg("Chart");
			case 49:
				return getMsg("CrossTab");
			case 68:
				return getMsg("JavaBean");
			case 37:
				return getMsg("Line");
			case 46:
				return getMsg("Picture");
			case 39:
				return getMsg("Subreport");
			case 35:
				return getMsg("TextObject");
			case 70:
				return getMsg("Signature");
			case 48:
				return getMsg("Database_Picture");
			}
			return getMsg("Unknown");
		}

        /// <summary>Get the localized string for the type of the given report field. This method implicitly checks the type of 
        /// the field and receives the appropriate string over getMsg().
        /// </summary>
        /// <param name="f">report field to get the name of its type</param> 
		/// <returns> name of the type</returns>
		public static string getFieldDisplayName(Field f) {
			// The result ends with a trailing space after the closing quote, e.g. Formula_Field
			// text then "name" then a space.
			StringBuilder stringBuilder = new StringBuilder(getLocalizedFieldTypeName(f.getType()));
			stringBuilder.append(" \"");
			stringBuilder.append(f.getName());
			stringBuilder.append("\" ");
			return stringBuilder.toString();
		}
		
		/// <summary>Get the message name for a report field type. This method implicitly checks the type of the field and receives
		/// the appropriate string over getMsg().
		/// </summary>
		/// <param name="fieldType">the integer of the field type as in field.getType()
		/// </param>
		/// <returns> the name of the field type
		/// </returns>
		public static string getLocalizedFieldTypeName(int fieldType) {
			switch (fieldType)
			{
			case 10:
				return getMsg("Special_Field");
			case 11:
				return getMsg("Summary_Field");
			case 12:
				return getMsg("Group_Name_Field");
			case 13:
				return getMsg("Formula_Field");
			case 14:
				return getMsg("Database_Field");
			case 15:
				return getMsg("Sort_Field");
			case 16:
				return getMsg("prompt.field");
			case 17:
				return getMsg("SQL_Expression_Field");
			}
			return getMsg("Unknown");
		}

        /// <summary>returns the i18n message for the given msgID from the language file If given msgID doesn't exist in
        /// language file, the method returns the msgID between $ chars.</summary>
        /// <param name="msgID">key of the message</param>
        /// <returns> Message of the given msgID. If msgID not found in language file, the msgID get returned.</returns>
		public static string getMsg(string msgID) {
			string result;
			try {
				// A missing key or an unloaded bundle both end in the $msgID$ fallback rather than
				// an exception.
				result = resources.getString(msgID);
			} catch( System.Exception ) {
				result = "$" + msgID + "$";
			}
			return result;
		}

        /// <summary>returns the i18n message for the given msgID from the language file If given msgID doesn't exist in
        /// language file, the method returns the msgID between $ chars. Furthermore this method allows you to add 1 object
        /// as parameter to the message.</summary>
        /// <param name="msgID">Key of the message</param>
        /// <param name="param0">Parameter for the message from the language resources</param>
        /// <returns>Message of the given msgID. if msgID not found in language file, the msgID get returned.</returns>
		public static string getMsg(string msgID, object param0) {
			return getMsg(msgID, new object[]{param0});
		}

        /// <summary>returns the i18n message for the given msgID from the language file If given msgID doesn't exist in
        /// language file, the method returns the msgID between $ chars. Furthermore this method allows you to put an object
        /// array to the message as parameter.</summary>
        /// <param name="msgID">Key of the message</param>
        /// <param name="msgParameter">Parameter array for the message from the language resources</param>
        /// <returns>Message of the given msgID. if msgID not found in language file, the msgID get returned.</returns>
		public static string getMsg(string msgID, object[] msgParameter) {
			string str;
			try {
				str = resources.getString(msgID);
			} catch (System.Exception) {
                // For a missing key builds a pattern like msgID({0},{1}) so the parameters still
                // show, e.g. $groupHeader(2)$.
                StringBuffer stringBuffer = new StringBuffer();
                stringBuffer.append(msgID);
                stringBuffer.append('(');
                // A null parameter array throws here, in the catch block, and is not caught.
                for (int length = 0; length < msgParameter.Length; length++)
                {
                    if (length > 0)
                    {
                        stringBuffer.append(',');
                    }
                    stringBuffer.append('{');
                    stringBuffer.append(length);
                    stringBuffer.append('}');
                }
                stringBuffer.append(')');
                str = "$" + MessageFormat.format(stringBuffer.ToString(), msgParameter) + "$";
            }
            try
            {
                // The resource text is always run through MessageFormat, so apostrophes and braces
                // in translations must be escaped.
                return MessageFormat.format(str, msgParameter);
            }
            catch (System.Exception e)
            {
                StringBuffer buffer = new StringBuffer();
                // Formatting failure yields $exception_msgID(p0,p1)$ instead of throwing.
                buffer.append('$').append(e.ToString()).append('_').append(msgID).append('(');
                for (int i = 0; i < msgParameter.Length; i++)
                {
                    if (i > 0)
                    {
                        buffer.append(',');
                    }

                    buffer.append(msgParameter[i]);
                }
                buffer.append(')').append('$');
                return buffer.ToString();
            }
        }
		
		/// <summary>Returns the somewhat preformatted text of a text element. A text element could contain fields.
		/// </summary>
		/// <param name="text">the text to handle
		/// </param>
		/// <returns> the text of the text element and the field names
		/// 
		/// </returns>
		public static string getTotalText(Text text) {
			var stringBuilder = new StringBuilder();
			for (int i = 0; i < text.getParagraphCount(); i++) {
				Paragraph paragraph = text.getParagraph(i);
				for (int j = 0; j < paragraph.getPartCount(); j++) {
					// Every paragraph part is assumed to be an AbstractFontElement; other part
					// types make the cast throw.
					AbstractFontElement abstractFontElement = (AbstractFontElement) paragraph.getPart(j);
					if ((abstractFontElement is FieldPart)) {
						stringBuilder.append(abstractFontElement.getField().getPlaceholderName());
					}
					if ((abstractFontElement is TextPart)) {
						stringBuilder.append(((TextPart) abstractFontElement).getText());
					}
				}
			}
			return stringBuilder.toString();
		}
		
		/// <summary>Returns an formatted name of an report element. Depending on the element type the localized type will be set as a
		/// prefix of the actual name or the name of this element.
		/// </summary>
		/// <param name="e">the element to build the name for
		/// </param>
		/// <returns> the name of the element
		/// 
		/// </returns>
		public static string getElementDisplayName(Element e) {
			string elementTypeName = getElementTypeName(e.getType());
			switch (e.getType()) {
			case 35:
				var text = (Text) e;
				string totalText = getTotalText(text);
				// Texts over 13 characters are cut to 10 plus "...", so the result is never longer
				// than 13; e.g. 20 characters become 10 plus three dots.
				if (totalText.Length > 13)
				{
					totalText = totalText.Substring(0, 10) + "...";
				}
				return elementTypeName + " \"" + totalText + "\"";
			case 36:
				// Type 36 is named by its field, not by the element type name computed above.
				return getFieldDisplayName(e.getField());
			case 39:
				var subreport = (Subreport) e;
				try {
					// When the subreport title cannot be read, the plain type name is returned
					// after the break.
					return elementTypeName + " \"" + subreport.getEngine().getReportTitle() + "\"";
				} catch (ReportException throwable) {
					if (BaseUtils.isDebug()) {
						BaseUtils.debug(throwable);
					}
				}
				break;
			}
			return elementTypeName;
		}
		
		/// <summary>Get a string constant description of a report value type.
		/// </summary>
		/// <param name="valueType">the value type
		/// 
		/// </param>
		/// <returns> the string-representation of the given value type
		/// 
		/// </returns>
		public static string getValueTypeString(int valueType) {
			switch (valueType)
			{
				case   6 : return "NUMBER";
				case   7 : return "CURRENCY";
				case   8 : return "BOOLEAN";
				case   9 : return "DATE";
				case  10 : return "TIME";
				case  11 : return "STRING";
				case  14 : return "BINARY";
				case  15 : return "DATETIME";
				case -10 : return "CURSOR";
			}
			return "UNKNOWN";
		}
		
		/// <summary>Returns the name of a section. This string combines the name of the section with the name of the area the section
		/// belongs to separated by a dash.
		/// </summary>
		/// <param name="section">the section
		/// </param>
		/// <returns> the name of the area and the name of the section separated by a dash
		/// 
		/// </returns>
		/// <throws>  IllegalStateException </throws>
		/// <throws>  ReportException </throws>
		public static string getSectionName(Section section) {
			// The section's parent must be an Area or the cast throws.
			return getAreaName((Area) section.getParent()) + " - " + section.getSectionNameByNumber(section.indexOf());
		}
		
		/// <summary>Not string type version of getMsg. Adds 4 objects as parameters to the message. ;)</summary>
		/// <seealso cref="Msg.getMsg(String)"/>
		public static string getMsg(string msgID, object param0, object param1, object param2, object param3) {
			return getMsg(msgID, new object[]{param0, param1, param2, param3});
		}
		
		/// <summary>Not string type version of getMsg. Adds 3 objects as parameters to the message. ;)</summary>
		/// <seealso cref="Msg.getMsg(String)"/>
		public static string getMsg(string msgID, object param0, object param1, object param2) {
			return getMsg(msgID, new object[]{param0, param1, param2});
		}
		
		/// <summary>Not string type version of getMsg. Adds 2 objects as parameters to the message. ;)</summary>
		/// <seealso cref="Msg.getMsg(String)"/>
		public static string getMsg(string msgID, object param0, object param1) {
			return getMsg(msgID, new object[]{param0, param1});
		}
		
		/// <summary>returns if the message ID exists.</summary>
		/// <param name="msgID">Key of the message</param>
		/// <returns>true, if msgID exists. false, if msgID doesn't exist.</returns>
		public static bool existsMsg(string msgID) {
			try {
				resources.getString(msgID);
				return true;
			} catch (System.Exception) {
				return false;
			}
		}
		
		/// <summary>returns the i18n message for the given msgID with a colon at the end. If given msgID doesn't exist in
		/// language file, the method returns the msgID between $ chars.</summary>
		/// <param name="msgID">Key of the message</param>
		/// <returns>
		/// Message of the given msgID + ":" . If msgID not found in language file, the msgID get returned.
		/// </returns>
		public static string getMsgColon(string msgID) {
			string result;
			try {
				result = resources.getString(msgID);
			} catch (System.Exception) {
				result = "$" + msgID + "$";
				// A missing key returns without the colon.
				return result;
			}
			result = result + ":";
			return result;
		}
		
		/// <summary>Returns the language resources used by the i18n bundle.</summary>
		/// <returns> the language resources.</returns>
		public static ResourceBundle getLanguageResources() {
			return resources;
		}
		
		static Msg() {
			// Loaded once when the class initializes; a missing bundle makes the type initializer
			// fail, so every later use of Msg fails.
			resources = ResourceBundle.getBundle("cytanor.problemfinder.i18n.LanguageResources", getCallerId());
		}
		
		internal static ikvm.@internal.CallerID getCallerId() {
			// Lazily created and unsynchronized; concurrent first calls may create two instances,
			// which is harmless as they carry no state.
			if (callerId == null) callerId = new CallerIdImpl();
			return callerId;
		}

        [System.Runtime.CompilerServices.SpecialName]
        public static void touchCallerId()
        {
        }
    }
}
