using cytanor.report.parser;

namespace cytanor.report.translation;

/// <summary>
/// Factory for translation handling
/// </summary>
public class TranslationFactory {
    /// <summary>
    /// creates a new Translations without a reader.
    /// </summary>
    /// <returns> the new Translations </returns>
    public static Translations CreateEmpty() => new(null);

    /// <summary>
    /// creates a new Translations that reads its translations from the given reader.
    /// </summary>
    /// <param name="rfr">   The reader that provides the translations </param>
    /// <returns> the new Translations </returns>
    public static Translations Create(RFReader rfr) => new(rfr);

    /// <summary>
    /// applies the Translations to the report
    /// </summary>
    /// <param name="e"> the report </param>
    /// <param name="t"> the Translations </param>
    public static void Apply(Engine e, Translations? t) {
        // A null Translations leaves the report unchanged.
        if (t == null) {
            return;
        }
        t.ApplyToEngine(e);
    }
}
