/*
 * A check box with three states, selected (0), deselected (1) and tristate (2), held in a
 * TristateModel whose selected and armed flags encode the state. Instances are built through
 * create, which installs a ToggleAction as the kept mouse listener and as the "pressed" action,
 * then attaches a model that starts deselected. A mouse press, or that action while the box is
 * enabled, moves the model one step; setState, setSelected and setTristate set a state directly.
 * The tristate value is refused until setTristateSelectionAllowed(true) is called, and the first
 * state set after that call decides whether clicking cycles through tristate.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.awt.@event;
using java.lang;
using javax.swing;

namespace cytanor.lib.swing.widgets
{
    [Implements(new string[] { "cytanor.lib.swing.widgets.TristateComponent" })]
    [Serializable]
    [SourceFile("SourceFile")]
    public class TristateCheckBox : JCheckBox, TristateComponent
    {
        // These codes are the ones getState returns and setState accepts; STATE_UNKNOWN matches
        // the -1 the model uses for a not yet recorded initial state.
        public const int STATE_SELECTED = 0;
        public const int STATE_DESELECTED = 1;
        public const int STATE_TRISTATE = 2;
        private const int STATE_UNKNOWN = -1;
        private const string CMD_PRESSED = "pressed";
        private const string CMD_RELEASED = "released";

        // create stores the same object here and installs it as the button model, so the base
        // button and the tristate methods work on one model.
        private TristateCheckBox.TristateModel tristateModel;

        [ModifiersAttribute(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(42)]
        internal static TristateCheckBox.TristateModel accessModel(TristateCheckBox tristateCheckBox)
        {
            return tristateCheckBox.tristateModel;
        }

        [LineNumberTable(new byte[] { 159, 117, 162, 137, 136, 104, 109, 143 })]
        [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void installToggleAction()
        {
            // The AccessTag argument is only a marker and is passed as null.
            TristateCheckBox.ToggleAction toggleAction = new TristateCheckBox.ToggleAction(this, null);
            // base.addMouseListener is needed because this class's own override discards
            // listeners, so this toggle action is the mouse listener that is kept.
            base.addMouseListener(toggleAction);
            global::javax.swing.ActionMap actionMap = this.getActionMap();
            // Binding the "pressed" action name to the toggle makes any key binding that looks up
            // that name advance the state like a mouse press. Clearing "released" means nothing
            // runs when the key is let go, so one key stroke moves one step.
            actionMap.put("pressed", toggleAction);
            actionMap.put("released", null);
        }

        [LineNumberTable(127)]
        [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual int getState()
        {
            return this.tristateModel.getState();
        }

        [LineNumberTable(new byte[] { 159, 109, 162, 111 })]
        [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual void setState(int state)
        {
            this.tristateModel.setState(state);
        }

        [LineNumberTable(new byte[] { 159, 123, 162, 106, 105 })]
        [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
        private TristateCheckBox(string text)
            : base(text)
        {
            // Only this constructor installs the toggle action; create assigns the model
            // afterwards.
            this.installToggleAction();
        }

        [LineNumberTable(new byte[] { 159, 125, 162, 105 })]
        [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
        private TristateCheckBox()
            : base()
        {
        }

        [LineNumberTable(new byte[] { 159, 120, 98, 104, 104, 104, 104, 104, 104 })]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static global::cytanor.lib.swing.widgets.TristateCheckBox create(string text)
        {
            // The model is set to deselected before it is stored and attached. Its recorded
            // initial state is therefore 1, and the "deselected" action event it fires reaches no
            // listeners yet.
            TristateCheckBox tristateCheckBox = new TristateCheckBox(text);
            TristateCheckBox.TristateModel tristateModel =
                new TristateCheckBox.TristateModel(tristateCheckBox);
            tristateModel.setState(1);
            tristateCheckBox.tristateModel = tristateModel;
            tristateCheckBox.setModel(tristateModel);
            tristateCheckBox.setFocusable(true);
            return tristateCheckBox;
        }

        // Every listener passed in is dropped, so mouse presses reach the box only through the
        // ToggleAction added with base.addMouseListener.
        [LineNumberTable(119)]
        [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
        public override void addMouseListener(global::java.awt.@event.MouseListener listener)
        {
        }

        // This replaces only the field that getState, setState and the toggle action use. It does
        // not call setModel, so the button keeps the model it already had.
        [LineNumberTable(new byte[] { 159, 107, 162, 104 })]
        public virtual void setTristateModel(TristateCheckBox.TristateModel model)
        {
            this.tristateModel = model;
        }

        [LineNumberTable(new byte[] { 159, 105, 161, 67, 100, 138, 136, 106 })]
        [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override void setSelected(bool select)
        {
            // true maps to state 0 and false to state 1. Both paths clear the armed flag, so
            // setSelected(true) on a tristate box yields selected; the base class then gets the
            // same value.
            int num = select ? 1 : 0;
            if (num != 0)
                this.setState(0);
            else
                this.setState(1);
            base.setSelected(num != 0);
        }

        [LineNumberTable(new byte[] { 159, 101, 65, 67, 110, 111 })]
        [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual void setTristateSelectionAllowed(bool allow)
        {
            int num = allow ? 1 : 0;
            // Resetting the recorded initial state to -1 lets the next setState record it again.
            // For example, allow tristate, then call setTristate(true): state 2 is recorded, so
            // clicks cycle 2 → 0 → 1 → 2. If the next state set is 0 or 1 instead, clicks only
            // alternate between 0 and 1.
            TristateCheckBox.TristateModel.setInitialState(this.tristateModel, -1);
            this.tristateModel.setAllowTristate(num != 0);
        }

        [LineNumberTable(174)]
        [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual bool isTristate()
        {
            return this.getState() == 2;
        }

        [LineNumberTable(new byte[] { 159, 97, 129, 67, 100, 138 })]
        [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual void setTristate(bool tristate)
        {
            int num = tristate ? 1 : 0;
            // false is ignored and leaves the state as it is; setSelected or setState leaves
            // tristate.
            if (num == 0)
                return;
            // The model throws IllegalArgumentException here unless tristate selection has been
            // allowed.
            this.setState(2);
        }

        [HideFromJava]
        protected TristateCheckBox(SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }

        // One object serves both as the MouseListener for presses and as the Action bound to
        // "pressed".
        [Serializable]
        [Implements(new string[] { "java.awt.event.MouseListener" })]
        [InnerClass(null, Modifiers.Private)]
        internal class ToggleAction : AbstractAction, MouseListener
        {
            [ModifiersAttribute(Modifiers.Final | Modifiers.Synthetic)]
            internal TristateCheckBox checkBox;

            [LineNumberTable(new byte[] { 159, 93, 98, 110, 108, 179 })]
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
            public virtual void mousePressed(MouseEvent evt)
            {
                // A disabled box ignores the press. Focus is taken before the model advances one
                // step, and because this runs on press rather than on click, the state changes as
                // the button goes down.
                if (checkBox.isEnabled())
                {
                    this.checkBox.grabFocus();
                    TristateCheckBox.accessModel(this.checkBox).nextState();
                }
            }

            [LineNumberTable(new byte[] { 159, 90, 98, 110, 108, 147 })]
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
            public override void actionPerformed(ActionEvent evt)
            {
                // Same steps as mousePressed, reached through the action map when "pressed" is
                // triggered.
                if (checkBox.isEnabled())
                {
                    this.checkBox.grabFocus();
                    TristateCheckBox.accessModel(this.checkBox).nextState();
                }
            }

            // The other mouse events are ignored; since mouseReleased does nothing, a press and
            // release counts once.
            [LineNumberTable(220)]
            public virtual void mouseClicked(MouseEvent evt)
            {
            }

            [LineNumberTable(227)]
            public virtual void mouseEntered(MouseEvent evt)
            {
            }

            [LineNumberTable(234)]
            public virtual void mouseExited(MouseEvent evt)
            {
            }

            [LineNumberTable(241)]
            public virtual void mouseReleased(MouseEvent evt)
            {
            }

            [ModifiersAttribute(Modifiers.Synthetic)]
            [LineNumberTable(190)]
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
            internal ToggleAction(TristateCheckBox tristateCheckBox, TristateCheckBox.AccessTag tag)
                : this(tristateCheckBox)
            {
            }

            [LineNumberTable(190)]
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
            private ToggleAction(TristateCheckBox tristateCheckBox)
                : base()
            {
                this.checkBox = tristateCheckBox;
            }

            [HideFromJava]
            protected ToggleAction(SerializationInfo info,
                StreamingContext context) : base(info, context)
            {
            }
        }

        // Besides the state flags, the model remembers the first state set after a reset, which
        // nextState uses to decide whether tristate is part of the click cycle.
        [Serializable]
        public class TristateModel : DefaultButtonModel
        {
            /// <summary>
            /// Used only to switch the box's focusability in setEnabled; it may be null.
            /// </summary>
            [ModifiersAttribute(Modifiers.Private | Modifiers.Final)]
            private TristateCheckBox checkBox;

            /// <summary>
            /// This is -1 until the first setState after construction or after
            /// setTristateSelectionAllowed, and then stays fixed until the next reset.
            /// </summary>
            private int initialState;

            /// <summary>
            /// false by default, which makes setState(2) throw.
            /// </summary>
            private bool allowTristate;

            [ModifiersAttribute(Modifiers.Static | Modifiers.Synthetic)]
            [LineNumberTable(248)]
            internal static int setInitialState(TristateModel tristateModel, int i)
            {
                return tristateModel.initialState = i;
            }

            [LineNumberTable(new byte[] { 159, 59, 66, 154, 104, 131, 242, 70, 170, 136, 131, 170 })]
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
            public virtual void nextState()
            {
                // Selected goes to deselected. Deselected goes to tristate only when tristate is
                // allowed and the recorded initial state is 2, and otherwise to selected. Tristate
                // goes to selected.
                switch (this.getState())
                {
                    case 0:
                        this.setState(1);
                        break;
                    case 1:
                        if (this.allowTristate && this.initialState == 2)
                        {
                            this.setState(2);
                            return;
                        }
                        this.setState(0);
                        break;
                    case 2:
                        this.setState(0);
                        break;
                }
            }

            [LineNumberTable(new byte[] { 159, 78, 162, 105, 104, 104 })]
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
            public TristateModel(TristateCheckBox checkBox)
                : base()
            {
                this.checkBox = checkBox;
                this.initialState = -1;
            }

            [LineNumberTable(new byte[] { 159, 75, 130, 105, 105, 131, 163 })]
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
            public virtual int getState()
            {
                // Tristate needs both flags. For example, selected=true and armed=true gives 2,
                // selected=true and armed=false gives 0, and selected=false gives 1 whatever armed
                // is.
                if (this.isSelected())
                {
                    if (this.isArmed())
                    {
                        return 2;
                    }
                    return 0;
                }
                return 1;
            }

            [LineNumberTable(new byte[] { 159, 48, 161, 67, 104 })]
            public virtual void setAllowTristate(bool allow)
            {
                int num = allow ? 1 : 0;
                this.allowTristate = num != 0;
            }

            [LineNumberTable(new byte[] {
                        159, 71, 130, 152, 104, 104, 104, 115, 131, 104, 104, 104,
                        115, 131, 105, 145, 104, 104, 168, 106, 136
                    })]
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
            public virtual void setState(int state)
            {
                // Each branch writes all three flags, so the result does not depend on the
                // previous state. base.setArmed is used because this class's setArmed override
                // does nothing.
                switch (state)
                {
                    case 0:
                        base.setArmed(false);
                        setPressed(false);
                        setSelected(true);
                        // The event carries id -1 and the command "selected" or "deselected" and
                        // goes to the model's action listeners. The tristate branch fires none.
                        base.fireActionPerformed(new ActionEvent(this, -1, "selected"));
                        break;
                    case 1:
                        base.setArmed(false);
                        setPressed(false);
                        setSelected(false);
                        base.fireActionPerformed(new ActionEvent(this, -1, "deselected"));
                        break;
                    case 2:
                        // The check comes before any flag changes, so a refused request leaves
                        // both the state and the recorded initial state as they were.
                        if (!this.allowTristate)
                        {
                            global::System.String message =
                                "Tristate selection not allowed. Please set TristateCheckBox.setAllowTrisate(true); if you want to use tristate selection";
                            throw new global::java.lang.IllegalArgumentException(message);
                        }

                        base.setArmed(true);
                        setPressed(true);
                        setSelected(true);
                        break;
                }

                // Only the first state after a reset is recorded. Codes other than 0, 1 and 2
                // change no flags but can still be recorded here.
                if (this.initialState != -1)
                    return;
                this.initialState = state;
            }

            [HideFromJava]
            protected TristateModel(SerializationInfo info,
                StreamingContext context) : base(info, context)
            {
            }

            [LineNumberTable(new byte[] { 159, 62, 98, 106, 131 })]
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
            public override bool isPressed()
            {
                // State 2 reports pressed whatever the pressed flag holds.
                if (this.getState() == 2)
                    return true;
                return base.isPressed();
            }

            /// <summary>
            /// Calls to setArmed on the model cannot change the armed flag that marks tristate;
            /// setState changes it through base.setArmed.
            /// </summary>
            [LineNumberTable(360)]
            public override void setArmed(bool enable)
            {
            }

            [LineNumberTable(new byte[] { 159, 51, 161, 67, 137, 141, 106 })]
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.NoInlining)]
            public override void setEnabled(bool enable)
            {
                // Focusability follows enablement, so a disabled box cannot take focus. The null
                // check covers a model created without a box.
                int num = enable ? 1 : 0;
                if (this.checkBox != null)
                    this.checkBox.setFocusable(num != 0);
                base.setEnabled(num != 0);
            }
        }

        [InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
        [ModifiersAttribute(Modifiers.Super | Modifiers.Synthetic)]
        internal class AccessTag : java.lang.Object
        {
            private AccessTag()
            {
            }
        }
    }
}
