/*
 * Status message with a severity type, a text and an optional source control. It extends
 * Hashtable, so extra keyed data can travel along with it. ControlManager reads the type: 1
 * disables commit, and -1 means there is nothing to report.
 */
using System;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using cytanor.lib.swing.control;

namespace cytanor.lib.swing.control {
    
    [Serializable]
    [SourceFile("SourceFile")]
    [Signature("Ljava/util/Hashtable<Ljava/lang/String;Ljava/lang/Object;>;")]
    public class Message : java.util.Hashtable {
        
        /// <summary>
        /// Severity codes held in type; TYPE_NONE is used only by the shared NONE instance created
        /// here.
        /// </summary>
        public const int TYPE_NONE = -1;
        
        public const int TYPE_INFO = 0;
        
        public const int TYPE_ERROR = 1;
        
        public const int TYPE_WARNING = 2;
        
        private int type;
        
        private String message;
        
        private Control control;
        
        /// <summary>
        /// Shared empty message: type -1 with a single-space text, created once in the static
        /// constructor.
        /// </summary>
        internal static Message none;

        public static Message NONE {
            [HideFromJava]
            get {
                return none;
            }
        }

        [LineNumberTable(77)]
        public virtual int getType() {
            return this.type;
        }

        [LineNumberTable(new byte[] {
            159, 119, 98, 104
        })]
        public virtual void setControl(Control cntrl) {
            // The control is optional and stays null unless this setter is called.
            this.control = cntrl;
        }

        [LineNumberTable(101)]
        public virtual Control getControl() {
            return this.control;
        }

        [LineNumberTable(85)]
        public virtual String getMessage() {
            return this.message;
        }

        [LineNumberTable(new byte[] {
            159, 127, 162, 105, 104, 104
        })]
        public Message(int type, String message) {
            this.type = type;
            this.message = message;
        }

        [LineNumberTable(56)]
        static Message() {
            none = new Message(-1, " ");
        }

        [HideFromJava]
        protected Message(System.Runtime.Serialization.SerializationInfo serInfo, System.Runtime.Serialization.StreamingContext context) : base(serInfo, context) {
        }
    }
}
