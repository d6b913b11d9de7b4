/*
 * Answers a request with a properties XML document describing the caller. It holds the principal
 * name under the key username, plus one entry per request parameter name saying whether the caller
 * holds a role of that name. Parameter values are never read.
 */
using System;
using System.Text;
using cytanor.http;
using cytanor.lib.io;
using javax.servlet.http;

namespace cytanor.authentication {

    /// <summary> LoginServlet to get the user name and roles </summary>
    [Serializable]
    public class LoginServlet : HttpServlet, PluginServlet {

        /// <summary>
        /// Replaces every non-ASCII character, double quote, angle bracket and ampersand with a
        /// decimal character reference, so "é" becomes "&amp;#233;"; other ASCII passes through
        /// unchanged.
        /// </summary>
        private static String escapeXml( String str ) {
            StringBuilder builder = new StringBuilder();
            foreach (char ch in str) {
                if (ch > 127 || ch == '"' || ch == '<' || ch == '>' || ch == '&') {
                    builder.Append( "&#" ).Append( (int)ch ).Append( ';' );
                } else {
                    builder.Append( ch );
                }
            }
            return builder.ToString();
        }

        public LoginServlet() {
        }

        public virtual String getPathSpec() {
            return "/LoginServlet";
        }

        public override void service( HttpServletRequest req, HttpServletResponse res ) {
            res.setContentType( "text/xml; charset=utf-8" );
            UTF8StreamWriter writer = new UTF8StreamWriter(res.getOutputStream());
            writer.write( "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" );
            writer.write( "<!DOCTYPE properties SYSTEM \"http://java.sun.com/dtd/properties.dtd\">\n" );
            writer.write( "<properties>\n" );
            java.security.Principal principal = req.getUserPrincipal();
            if (principal != null) {
                writer.write( "<entry key=\"username\">" + escapeXml( principal.getName() ) + "</entry>\n" );
            }
            java.util.Enumeration names = req.getParameterNames();
            while (names.hasMoreElements()) {
                String name = (String)names.nextElement();
                // Re-decodes the name's Latin-1 bytes as UTF-8: a role "é" sent as bytes C3 A9 and
                // read as "Ã©" becomes "é" again before the role check.
                String utf8 = Encoding.UTF8.GetString( Encoding.GetEncoding( "ISO-8859-1" ).GetBytes( name ) );
                writer.write( "<entry key=\"" + escapeXml( utf8 ) + "\">" + (req.isUserInRole( utf8 ) ? "true" : "false") + "</entry>\n" );
            }
            writer.write( "</properties>\n" );
            // Pushes the buffered XML to the response.
            writer.flush();
        }

        protected LoginServlet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
            : base( info, context ) {
        }
    }
}
