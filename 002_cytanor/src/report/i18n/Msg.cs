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
