// Stand-in for javax.swing.Action, AbstractAction, ActionMap, InputMap and KeyStroke: named commands with properties, and key bindings.
using global::System.Collections.Generic;

namespace javax.swing
{
    public partial interface Action : java.awt.@event.ActionListener
    {
        public const string DEFAULT = "Default", NAME = "Name", SHORT_DESCRIPTION = "ShortDescription", LONG_DESCRIPTION = "LongDescription",
            SMALL_ICON = "SmallIcon", ACTION_COMMAND_KEY = "ActionCommandKey", ACCELERATOR_KEY = "AcceleratorKey", MNEMONIC_KEY = "MnemonicKey",
            SELECTED_KEY = "SwingSelectedKey", DISPLAYED_MNEMONIC_INDEX_KEY = "SwingDisplayedMnemonicIndexKey", LARGE_ICON_KEY = "SwingLargeIconKey";

        object getValue(string key);
        void putValue(string key, object value);
        void setEnabled(bool b);
        bool isEnabled();
        void addPropertyChangeListener(java.beans.PropertyChangeListener listener);
        void removePropertyChangeListener(java.beans.PropertyChangeListener listener);

        public static class __Fields
        {
            public const string DEFAULT = "Default", NAME = "Name", SHORT_DESCRIPTION = "ShortDescription", LONG_DESCRIPTION = "LongDescription",
                SMALL_ICON = "SmallIcon", ACTION_COMMAND_KEY = "ActionCommandKey", ACCELERATOR_KEY = "AcceleratorKey", MNEMONIC_KEY = "MnemonicKey",
                SELECTED_KEY = "SwingSelectedKey", DISPLAYED_MNEMONIC_INDEX_KEY = "SwingDisplayedMnemonicIndexKey", LARGE_ICON_KEY = "SwingLargeIconKey";
        }
    }

    public abstract partial class AbstractAction : java.lang.Object, Action, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        public const string DEFAULT = Action.DEFAULT, NAME = Action.NAME, SHORT_DESCRIPTION = Action.SHORT_DESCRIPTION, LONG_DESCRIPTION = Action.LONG_DESCRIPTION,
            SMALL_ICON = Action.SMALL_ICON, ACTION_COMMAND_KEY = Action.ACTION_COMMAND_KEY, ACCELERATOR_KEY = Action.ACCELERATOR_KEY, MNEMONIC_KEY = Action.MNEMONIC_KEY,
            SELECTED_KEY = Action.SELECTED_KEY, DISPLAYED_MNEMONIC_INDEX_KEY = Action.DISPLAYED_MNEMONIC_INDEX_KEY, LARGE_ICON_KEY = Action.LARGE_ICON_KEY;
        protected bool enabled = true;
        private Dictionary<string, object> arrayTable;
        protected java.beans.PropertyChangeSupport changeSupport;

        public AbstractAction() { }
        public AbstractAction(string name) { putValue(Action.NAME, name); }
        public AbstractAction(string name, Icon icon) : this(name) { putValue(Action.SMALL_ICON, icon); }
        protected AbstractAction(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }

        public abstract void actionPerformed(java.awt.@event.ActionEvent e);
        public virtual object getValue(string key)
        {
            if (key == "enabled") return java.lang.Boolean.valueOf(enabled);
            return arrayTable != null && key != null && arrayTable.TryGetValue(key, out object v) ? v : null;
        }
        public virtual void putValue(string key, object newValue)
        {
            object oldValue;
            if (key == "enabled")
            {
                if (!(newValue is java.lang.Boolean b)) b = java.lang.Boolean.FALSE;
                oldValue = java.lang.Boolean.valueOf(enabled);
                enabled = b.booleanValue();
            }
            else
            {
                arrayTable ??= new Dictionary<string, object>();
                arrayTable.TryGetValue(key, out oldValue);
                if (newValue == null) arrayTable.Remove(key); else arrayTable[key] = newValue;
            }
            firePropertyChange(key, oldValue, newValue);
        }
        public virtual bool isEnabled() => enabled;
        public virtual void setEnabled(bool newValue)
        {
            bool oldValue = enabled;
            if (oldValue != newValue)
            {
                enabled = newValue;
                firePropertyChange("enabled", java.lang.Boolean.valueOf(oldValue), java.lang.Boolean.valueOf(newValue));
            }
        }
        public virtual object[] getKeys()
        {
            if (arrayTable == null) return null;
            var keys = new object[arrayTable.Count];
            int i = 0;
            foreach (string k in arrayTable.Keys) keys[i++] = k;
            return keys;
        }
        protected virtual void firePropertyChange(string propertyName, object oldValue, object newValue)
        {
            if (changeSupport == null || (oldValue != null && newValue != null && oldValue.Equals(newValue))) return;
            changeSupport.firePropertyChange(propertyName, oldValue, newValue);
        }
        public virtual void addPropertyChangeListener(java.beans.PropertyChangeListener listener)
        {
            lock (this) (changeSupport ??= new java.beans.PropertyChangeSupport(this)).addPropertyChangeListener(listener);
        }
        public virtual void removePropertyChangeListener(java.beans.PropertyChangeListener listener)
        {
            lock (this) changeSupport?.removePropertyChangeListener(listener);
        }
        public virtual java.beans.PropertyChangeListener[] getPropertyChangeListeners() =>
            changeSupport == null ? new java.beans.PropertyChangeListener[0] : changeSupport.getPropertyChangeListeners();
        public override object clone()
        {
            var a = (AbstractAction)MemberwiseClone();
            a.changeSupport = null;
            if (arrayTable != null) a.arrayTable = new Dictionary<string, object>(arrayTable);
            return a;
        }
    }

    public partial class ActionMap : java.lang.Object, java.io.Serializable.__Interface
    {
        private Dictionary<object, Action> table;
        private ActionMap parent;

        public virtual void setParent(ActionMap map) => parent = map;
        public virtual ActionMap getParent() => parent;
        public virtual void put(object key, Action action)
        {
            if (key == null) return;
            if (action == null) remove(key);
            else (table ??= new Dictionary<object, Action>(JavaEquality.Instance))[key] = action;
        }
        public virtual Action get(object key)
        {
            if (key != null && table != null && table.TryGetValue(key, out Action a)) return a;
            return parent?.get(key);
        }
        public virtual void remove(object key) { if (key != null) table?.Remove(key); }
        public virtual void clear() => table?.Clear();
        public virtual object[] keys() { if (table == null) return null; var k = new object[table.Count]; table.Keys.CopyTo(k, 0); return k; }
        public virtual int size() => table?.Count ?? 0;
        /// <summary>
        /// With no keys in this map or in any parent, this returns an empty array, where Swing
        /// returns null; InputMap.allKeys below behaves the same way.
        /// </summary>
        public virtual object[] allKeys()
        {
            var all = new List<object>();
            for (ActionMap m = this; m != null; m = m.parent) if (m.table != null) foreach (var k in m.table.Keys) if (!all.Contains(k)) all.Add(k);
            return all.ToArray();
        }
    }

    public partial class InputMap : java.lang.Object, java.io.Serializable.__Interface
    {
        private Dictionary<KeyStroke, object> table;
        private InputMap parent;

        public virtual void setParent(InputMap map) => parent = map;
        public virtual InputMap getParent() => parent;
        public virtual void put(KeyStroke keyStroke, object actionMapKey)
        {
            if (keyStroke == null) return;
            if (actionMapKey == null) remove(keyStroke);
            else (table ??= new Dictionary<KeyStroke, object>())[keyStroke] = actionMapKey;
        }
        public virtual object get(KeyStroke keyStroke)
        {
            if (keyStroke != null && table != null && table.TryGetValue(keyStroke, out object v)) return v;
            return parent?.get(keyStroke);
        }
        public virtual void remove(KeyStroke key) { if (key != null) table?.Remove(key); }
        public virtual void clear() => table?.Clear();
        public virtual KeyStroke[] keys() { if (table == null) return null; var k = new KeyStroke[table.Count]; table.Keys.CopyTo(k, 0); return k; }
        public virtual int size() => table?.Count ?? 0;
        public virtual KeyStroke[] allKeys()
        {
            var all = new List<KeyStroke>();
            for (InputMap m = this; m != null; m = m.parent) if (m.table != null) foreach (var k in m.table.Keys) if (!all.Contains(k)) all.Add(k);
            return all.ToArray();
        }
    }

    public partial class ComponentInputMap : InputMap
    {
        private readonly JComponent component;
        /// <summary>
        /// setParent is inherited from InputMap unchecked here, unlike Swing's ComponentInputMap,
        /// which throws IllegalArgumentException unless the new parent is null or a
        /// ComponentInputMap for the same component.
        /// </summary>
        public ComponentInputMap(JComponent component) { this.component = component ?? throw new java.lang.IllegalArgumentException("ComponentInputMaps must be associated with a non-null JComponent"); }
        public virtual JComponent getComponent() => component;
    }

    public partial class KeyStroke : java.lang.Object, java.io.Serializable.__Interface
    {
        private static readonly Dictionary<(char, int, int, bool), KeyStroke> cache = new Dictionary<(char, int, int, bool), KeyStroke>();
        private readonly char keyChar;
        private readonly int keyCode, modifiers;
        private readonly bool onKeyRelease;

        private KeyStroke(char keyChar, int keyCode, int modifiers, bool onKeyRelease)
        {
            this.keyChar = keyChar; this.keyCode = keyCode; this.modifiers = modifiers; this.onKeyRelease = onKeyRelease;
        }
        private static KeyStroke Get(char keyChar, int keyCode, int modifiers, bool onKeyRelease)
        {
            modifiers = MapModifiers(modifiers);
            lock (cache)
            {
                var key = (keyChar, keyCode, modifiers, onKeyRelease);
                if (!cache.TryGetValue(key, out KeyStroke ks)) cache[key] = ks = new KeyStroke(keyChar, keyCode, modifiers, onKeyRelease);
                return ks;
            }
        }
        private static int MapModifiers(int m)
        {
            // Old-style masks (SHIFT_MASK=1, CTRL_MASK=2, META_MASK=4, ALT_MASK=8, ALT_GRAPH_MASK=32) gain their extended twins.
            if ((m & 1) != 0) m |= 64;
            if ((m & 2) != 0) m |= 128;
            if ((m & 4) != 0) m |= 256;
            if ((m & 8) != 0) m |= 512;
            if ((m & 32) != 0) m |= 8192;
            if ((m & 64) != 0) m |= 1;
            if ((m & 128) != 0) m |= 2;
            if ((m & 256) != 0) m |= 4;
            if ((m & 512) != 0) m |= 8;
            if ((m & 8192) != 0) m |= 32;
            return m;
        }
        public static KeyStroke getKeyStroke(char keyChar) => Get(keyChar, 0, 0, false);
        /// <summary>
        /// A null keyChar throws NullReferenceException from charValue here, where Swing throws
        /// IllegalArgumentException.
        /// </summary>
        public static KeyStroke getKeyStroke(java.lang.Character keyChar, int modifiers) => Get(keyChar.charValue(), 0, modifiers, false);
        public static KeyStroke getKeyStroke(int keyCode, int modifiers, bool onKeyRelease) => Get('\uffff', keyCode, modifiers, onKeyRelease);
        public static KeyStroke getKeyStroke(int keyCode, int modifiers) => Get('\uffff', keyCode, modifiers, false);
        public static KeyStroke getKeyStrokeForEvent(java.awt.@event.KeyEvent anEvent) =>
            anEvent.getID() == java.awt.@event.KeyEvent.KEY_TYPED ? Get(anEvent.getKeyChar(), 0, anEvent.getModifiers(), false)
            : Get('\uffff', anEvent.getKeyCode(), anEvent.getModifiers(), anEvent.getID() == java.awt.@event.KeyEvent.KEY_RELEASED);
        public static KeyStroke getKeyStroke(string s)
        {
            if (s == null || s.Length == 0) return null;
            string[] parts = s.Trim().Split(' ', global::System.StringSplitOptions.RemoveEmptyEntries);
            int mask = 0;
            bool released = false, typed = false;
            for (int i = 0; i < parts.Length; i++)
            {
                string t = parts[i];
                switch (t)
                {
                    case "shift": mask |= 64 | 1; continue;
                    case "control": case "ctrl": mask |= 128 | 2; continue;
                    case "meta": mask |= 256 | 4; continue;
                    case "alt": mask |= 512 | 8; continue;
                    case "altGraph": mask |= 8192 | 32; continue;
                    case "button1": mask |= 1024; continue;
                    case "button2": mask |= 2048; continue;
                    case "button3": mask |= 4096; continue;
                    case "released": released = true; continue;
                    case "pressed": continue;
                    case "typed": typed = true; continue;
                }
                if (i != parts.Length - 1) return null;
                if (typed) return t.Length == 1 ? Get(t[0], 0, mask, false) : null;
                var f = global::System.Type.GetType("java.awt.event.KeyEvent")?.GetField("VK_" + t);
                if (f == null) f = typeof(java.awt.@event.KeyEvent).GetField("VK_" + t);
                if (f == null) return null;
                return Get('\uffff', global::System.Convert.ToInt32(f.GetValue(null)), mask, released);
            }
            return null;
        }
        public char getKeyChar() => keyChar;
        public int getKeyCode() => keyCode;
        public int getModifiers() => modifiers;
        public bool isOnKeyRelease() => onKeyRelease;
        public int getKeyEventType() => keyCode == 0 ? java.awt.@event.KeyEvent.KEY_TYPED : onKeyRelease ? java.awt.@event.KeyEvent.KEY_RELEASED : java.awt.@event.KeyEvent.KEY_PRESSED;
        public override int hashCode() => (keyChar + 1) * (2 * (keyCode + 1)) * (modifiers + 1) + (onKeyRelease ? 1 : 2);
        public override bool equals(object anObject) => anObject is KeyStroke ks && ks.keyChar == keyChar && ks.keyCode == keyCode && ks.onKeyRelease == onKeyRelease && ks.modifiers == modifiers;
        /// <summary>
        /// Prints the numeric key code, so a Ctrl+A stroke gives "ctrl pressed 65" where Swing
        /// prints "ctrl pressed A"; altGraph and mouse-button modifiers are left out of the text.
        /// </summary>
        public override string toString()
        {
            var sb = new global::System.Text.StringBuilder();
            if ((modifiers & 64) != 0) sb.Append("shift ");
            if ((modifiers & 128) != 0) sb.Append("ctrl ");
            if ((modifiers & 256) != 0) sb.Append("meta ");
            if ((modifiers & 512) != 0) sb.Append("alt ");
            if (keyCode == 0) return sb.Append("typed ").Append(keyChar).ToString();
            return sb.Append(onKeyRelease ? "released " : "pressed ").Append(keyCode).ToString();
        }
    }
}
