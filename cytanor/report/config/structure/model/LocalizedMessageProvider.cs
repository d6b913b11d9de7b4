/*
 * Declares one lookup that builds a message string from a string and an argument list.
 */
namespace cytanor.report.config.structure.model
{

    public interface LocalizedMessageProvider
    {
        string getMessage(string str, params object[] objArr);
    }
}
