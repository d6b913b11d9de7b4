/*
 * Binds window-close key strokes in an input map to one command name.
 */
using cytanor.lib.core;
using java.awt;
using java.lang;
using javax.swing;

namespace cytanor.lib.util {

    public class KeyStrokes
    {

        public static void registerWindowCloseCommand( InputMap iMap, string command ){
            // On Mac, key code 87 combined with the menu shortcut mask is bound as well; key code
            // 27 with no modifiers is bound on every platform.
            if ( OS.isMac() )
            {
                var keyMask = Toolkit.getDefaultToolkit().getMenuShortcutKeyMask();
                iMap.put( KeyStroke.getKeyStroke( 87, keyMask ), command);
            }
            iMap.put( KeyStroke.getKeyStroke( 27, 0 ), command);
        }
    }
}
