/*
 * Looks up localized message strings in the LanguageResources bundle. When lookup or formatting
 * fails, it builds a visible placeholder wrapped in dollar signs instead of throwing. Every getMsg
 * overload goes through GetBundle, which resolves the bundle with a caller identity created on
 * first use.
 */
using ikvm.@internal;
using IKVM.Runtime;
using java.lang;
using java.text;
using java.util;
using Object = java.lang.Object;

namespace cytanor.viewer.i18n
{
    public class Messages : Object
    {
        /// <summary>
        /// Any failure, including a null bundle from GetBundle, yields "$" + msgID + "$"; msgID
        /// "title" gives "$title$".
        /// </summary>
        public static string getMsg(string msgID)
        {
            string result;
            try
            {
                result = GetBundle().getString(msgID);
            }
            catch (System.Exception)
            {
                result = "$" + msgID + "$";
            }
            return result;
        }

        public static string getMsg(string msgID, object param0)
        {
            return getMsg(msgID, new object[] { param0 });
        }

        /// <summary>
        /// Parameters are substituted with MessageFormat. If the key lookup fails, a pattern such
        /// as "greet({0},{1})" is built and formatted with the parameters, so msgID greet with a
        /// and b gives "$greet(a,b)$". That placeholder then still passes through the second
        /// formatting step below.
        /// </summary>
        public static string getMsg(string msgID, object[] msgParameter)
        {
            string str;
            try
            {
                str = GetBundle().getString(msgID);
            }
            catch (System.Exception)
            {
                StringBuffer stringBuffer = new StringBuffer();
                stringBuffer.append(msgID);
                stringBuffer.append('(');
                for (int i = 0; i < msgParameter.Length; i++)
                {
                    if (i > 0)
                    {
                        stringBuffer.append(',');
                    }
                    stringBuffer.append('{');
                    stringBuffer.append(i);
                    stringBuffer.append('}');
                }
                stringBuffer.append(')');
                str = "$" + MessageFormat.format(stringBuffer.ToString(), msgParameter) + "$";
            }
            string text;
            try
            {
                text = MessageFormat.format(str, msgParameter);
            }
            catch (System.Exception ex)
            {
                // When formatting fails, the result names the exception text, the key and the raw
                // parameters, as in "$<exception text>_greet(a,b)$".
                System.Exception mapped = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
                StringBuffer stringBuffer2 = new StringBuffer();
                stringBuffer2.append('$').append(Throwable.instancehelper_toString(mapped)).append('_').append(msgID).append('(');
                for (int j = 0; j < msgParameter.Length; j++)
                {
                    if (j > 0)
                    {
                        stringBuffer2.append(',');
                    }
                    stringBuffer2.append(msgParameter[j]);
                }
                stringBuffer2.append(')').append('$');
                text = stringBuffer2.ToString();
            }
            return text;
        }

        private static ResourceBundle GetBundle()
        {
            ResourceBundle result;
            try
            {
                result = ResourceBundle.getBundle("cytanor.viewer.i18n.LanguageResources", GetCallerId());
            }
            catch (MissingResourceException)
            {
                // A missing bundle becomes null, which makes each getMsg lookup throw and fall
                // into its placeholder path.
                result = null;
            }
            return result;
        }

        internal static CallerID GetCallerId()
        {
            // The provider is created on the first call and reused for every later bundle lookup.
            if (Messages.callerId == null)
            {
                Messages.callerId = new Messages.CallerIdProvider();
            }
            return Messages.callerId;
        }

        internal Messages()
        {
        }

        private static CallerID callerId;

        private sealed class CallerIdProvider : CallerID
        {
            internal CallerIdProvider()
            {
            }
        }
    }
}
