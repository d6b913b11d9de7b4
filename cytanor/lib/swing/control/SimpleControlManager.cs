/*
 * Runs verify, commit, rollback, apply and help across the controls held by the ControlManager
 * base, in index order. verify stops at the first control that reports a message. commit refuses
 * to proceed when that message has type 1; otherwise each control is committed and then cleaned
 * up.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.lib.core;
using IKVM.Attributes;

namespace cytanor.lib.swing.control
{
    [SourceFile("SourceFile")]
    public class SimpleControlManager : ControlManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Message verify(bool onCommit)
        {
            int i = onCommit ? 1 : 0;
            for (int j = 0; j < getControlCount(); j++)
            {
                Control c = getControl(j);
                Message message = c.verify(i != 0);
                if (message != null)
                {
                    message.setControl(c);
                    setSelected(c);
                    return message;
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal SimpleControlManager()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SimpleControlManager(Control[] controls)
            : base(controls)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool rollback()
        {
            try
            {
                for (int i = 0; i < getControlCount(); i++)
                {
                    Control c = getControl(i);
                    c.rollback();
                    c.cleanUp();
                }
            }
            catch (Exception exception)
            {
                LibBase.getInstance().getLogHandler().error(java.lang.Object.instancehelper_getClass(exception).getSimpleName() + " on rollback :" + java.lang.Throwable.instancehelper_getMessage(exception));
                java.lang.StackTraceElement[] astacktraceelement = java.lang.Throwable.instancehelper_getStackTrace(exception);
                for (int j = 0; j < astacktraceelement.Length; j++)
                {
                    java.lang.StackTraceElement stacktraceelement = astacktraceelement[j];
                    LibBase.getInstance().getLogHandler().error(stacktraceelement.ToString());
                }
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string help()
        {
            Control c = getSelected();
            if (c != null)
            {
                return c.help();
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool commit()
        {
            Message message = verify(true);
            if (message != null && message.getType() == 1)
            {
                firePropertyChange(cytanor.lib.swing.control.ControlManager.PROPERTY_STATUS, message);
                return false;
            }

            // Clears the status with Message.NONE before any control is committed.
            firePropertyChange(cytanor.lib.swing.control.ControlManager.PROPERTY_STATUS, cytanor.lib.swing.control.Message.NONE);
            for (int i = 0; i < getControlCount(); i++)
            {
                Control c = getControl(i);
                c.commit();
                c.cleanUp();
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool apply()
        {
            for (int i = 0; i < getControlCount(); i++)
            {
                Control c = getControl(i);
                c.apply();
            }

            return true;
        }
    }
}
