/*
 * Lets an object produce its own text through a supplied message provider.
 */
namespace cytanor.report.config.structure.model
{

    public interface Localizable
    {
        string toLocalizedString(LocalizedMessageProvider localizedMessageProvider);
    }
}
