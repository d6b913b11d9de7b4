/*
 * Pairs a log text with a type code. The type is set only in the constructor, while the text can
 * be replaced later.
 */
using java.lang;

namespace cytanor.lib.log
{
    public class LogMessage : Object
    {
        /// <summary>
        /// Type codes 0 to 3. The constructor stores any int as given, without checking it against
        /// these.
        /// </summary>
        public const int MSG_INFO = 0;
        public const int MSG_WARNING = 1;
        public const int MSG_ERROR = 2;
        public const int MSG_DEBUG = 3;
        private int messageType;
        private string message;

        public LogMessage(int msgtype, string msg)
        {
            this.messageType = msgtype;
            this.message = msg;
        }

        public virtual int getMessageType()
        {
            return this.messageType;
        }

        public virtual string getMessage()
        {
            return this.message;
        }

        public virtual void setMessage(string msg)
        {
            this.message = msg;
        }
    }
}
