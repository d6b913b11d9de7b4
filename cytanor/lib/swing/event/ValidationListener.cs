/*
 * Declares a listener, typed as java.util.EventListener, that is passed a ValidationEvent through
 * validationChanged.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;

namespace cytanor.lib.swing.@event
{
    [Implements(new string[] { "java.util.EventListener" })]
    [SourceFile("SourceFile")]
    public interface ValidationListener : java.util.EventListener
    {
        void validationChanged(ValidationEvent ve);
    }
}
