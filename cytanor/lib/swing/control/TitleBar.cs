/*
 * Title panel that follows the selected control: on each SELECTED event it shows that control's
 * description, name and icon. setBarProperties is empty, so properties passed to it have no
 * effect.
 */
using System;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using cytanor.lib.swing.control;

namespace cytanor.lib.swing.control {
    
    [Implements(new String[] {"cytanor.lib.swing.control.ControlBar"})]
    [Serializable]
    [SourceFile("SourceFile")]
    public class TitleBar : SolrivikTitlePanel, ControlBar {

        [LineNumberTable(new byte[] {
            159, 132, 130, 105
        })]
        public TitleBar() {
        }

        [LineNumberTable(73)]
        public virtual void setBarProperties(java.util.Properties properties) {
        }

        [LineNumberTable(new byte[] {
            159, 128, 162, 115, 109, 109, 109, 143
        })]
        public virtual void propertyChange(java.beans.PropertyChangeEvent evt) {
            if (evt.getPropertyName().Equals("SELECTED")) {
                // ControlManager resolves a string value to the named Control before it fires
                // SELECTED, so this cast expects a Control.
                Control control = (Control) evt.getNewValue();
                setDescription(control.getDescription());
                setTitle(control.getName());
                setIcon(control.getIcon());
            }
        }

        [HideFromJava]
        protected TitleBar(System.Runtime.Serialization.SerializationInfo serInfo, System.Runtime.Serialization.StreamingContext context) : base(serInfo, context) {
        }
    }
}
