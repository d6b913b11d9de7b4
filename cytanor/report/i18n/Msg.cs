using java.lang;
using java.text;
using java.util;

namespace cytanor.report.i18n
{
    /// <summary>
    /// The report engine's message texts: <c>getMsg(id, params)</c> reads <c>id</c> from the bundle
    /// <c>cytanor.report.i18n.messages</c> and fills in the parameters; a missing text gives
    /// <c>$id(p0,p1)$</c> so the message still says what happened.
    /// </summary>
    public class Msg : java.lang.Object
    {
        private sealed class CallerIdImpl : ikvm.@internal.CallerID
        {
        }

        private static ResourceBundle resources;

        static Msg()
        {
            try
            {
                resources = ResourceBundle.getBundle("cytanor.report.i18n.messages", Locale.getDefault(), new CallerIdImpl());
            }
            catch (System.Exception)
            {
                resources = null;
            }
        }

        /// <summary>
        /// The message in the given locale's language (the bundle for that locale); the default
        /// locale's text when locale is null, and like getMsg(id, params) when the text is missing.
        /// </summary>
        public static string getMsg(Locale locale, string msgID, params object[] msgParameter)
        {
            if (locale == null)
            {
                return getMsg(msgID, msgParameter);
            }
            if (msgParameter == null)
            {
                msgParameter = new object[0];
            }
            string str;
            try
            {
                str = ResourceBundle.getBundle("cytanor.report.i18n.messages", locale, new CallerIdImpl()).getString(msgID);
            }
            catch (System.Exception)
            {
                return getMsg(msgID, msgParameter);
            }
            if (msgParameter.Length == 0)
            {
                return str;
            }
            MessageFormat format = new MessageFormat(str, locale);
            return format.format(msgParameter);
        }

        public static string getMsg(string msgID, params object[] msgParameter)
        {
            if (msgParameter == null)
            {
                msgParameter = new object[0];
            }
            string str;
            try
            {
                str = resources.getString(msgID);
            }
            catch (System.Exception)
            {
                StringBuilder sb = new StringBuilder();
                sb.append(msgID);
                if (msgParameter.Length > 0)
                {
                    sb.append('(');
                    for (int i = 0; i < msgParameter.Length; i++)
                    {
                        if (i > 0)
                        {
                            sb.append(',');
                        }
                        sb.append(msgParameter[i]);
                    }
                    sb.append(')');
                }
                return "$" + sb.toString() + "$";
            }
            return msgParameter.Length == 0 ? str : MessageFormat.format(str, msgParameter);
        }
    }
}
