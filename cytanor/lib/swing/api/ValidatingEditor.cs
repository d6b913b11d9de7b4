/*
 * Declares an editor that reports whether its input is valid and adds or removes
 * ValidationListener registrations.
 */
using System.Runtime.CompilerServices;
using cytanor.lib.swing.@event;
using IKVM.Attributes;
using javax.swing;

namespace cytanor.lib.swing.api
{
    [SourceFile("SourceFile")]
    public interface ValidatingEditor
    {
        void addValidationListener(ValidationListener vl);

        void remValidationListener(ValidationListener vl);

        bool isValidInput();
    }
}
