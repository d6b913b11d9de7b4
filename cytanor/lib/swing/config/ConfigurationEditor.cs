/*
 * Extends ValidatingEditor with commit, a name, a description, help text and large and small
 * icons. Each editor therefore carries its validation together with text and images for display.
 */
using System.Runtime.CompilerServices;
using cytanor.lib.swing.api;
using IKVM.Attributes;
using javax.swing;

namespace cytanor.lib.swing.config
{
    [Implements(new string[] { "cytanor.lib.swing.api.ValidatingEditor" })]
    [SourceFile("SourceFile")]
    public interface ConfigurationEditor : ValidatingEditor
    {
        void commit();

        string getHelp();

        string getDescription();

        string getEditorName();

        Icon getLargeIcon();

        Icon getSmallIcon();
    }
}
