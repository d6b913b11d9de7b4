/*
 * Declares message lookups that take a Locale and arguments; one overload also accepts a
 * ResourceBundle.Control.
 */
using java.util;

namespace cytanor.report.config.structure.model
{

    public interface MessageProvider
    {
        string getMessage(string str, Locale locale, params object[] objArr);

        string getMessage(string str, Locale locale, ResourceBundle.Control control, params object[] objArr);
    }
}
