/*
 * Declares a check on a ValidatingInputField whose result comes back as a LogMessage.
 */
using System.Runtime.CompilerServices;
using cytanor.lib.log;
using cytanor.lib.swing.widgets;
using IKVM.Attributes;

namespace cytanor.lib.swing.api
{
    [SourceFile("SourceFile")]
    public interface InputConstraint
    {
        LogMessage confirmInput(ValidatingInputField vif);
    }
}
