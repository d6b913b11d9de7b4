/*
 * Abstract control panel that implements Initializable and keeps a flag recording whether setup
 * has run. The flag starts false, setInit sets it, isInit reads it, and nothing here clears it
 * again. ControlManager.getControl(String) calls init() on every lookup by name, so this flag is
 * where an implementation can record that its setup is already done.
 */
using System;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using cytanor.lib.swing.control;

namespace cytanor.lib.swing.control {
    
    [Implements(new String[] {"cytanor.lib.swing.control.Initializable"})]
    [Serializable]
    [SourceFile("SourceFile")]
    public abstract class InitializableControlPanel : ControlPanel, Initializable {
        
        private bool initialized;

        public abstract void init();

        [LineNumberTable(new byte[] {
            159, 137, 130, 234, 57, 232, 72
        })]
        protected internal InitializableControlPanel(String name) : base(name) {
            this.initialized = false;
        }

        [LineNumberTable(new byte[] {
            159, 131, 129, 67, 106
        })]
        public override void setVisible(bool b) {
            base.setVisible(b);
        }

        [LineNumberTable(new byte[] {
            159, 129, 130, 104
        })]
        public virtual void setInit() {
            this.initialized = true;
        }

        [LineNumberTable(62)]
        public virtual bool isInit() {
            return this.initialized;
        }

        [HideFromJava]
        protected InitializableControlPanel(System.Runtime.Serialization.SerializationInfo serInfo, System.Runtime.Serialization.StreamingContext context) : base(serInfo, context) {
        }
    }
}
