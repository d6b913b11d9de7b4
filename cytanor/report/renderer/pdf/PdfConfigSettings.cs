/*
 * Exposes PDF rendering settings by reading configuration entries through static ConfigValue
 * handles, each bound to one configuration key in the static constructor. Every override turns its
 * handle's value into a primitive or a list for callers of the PdfFontOptions contract. The
 * boolean getters unwrap the value directly. GetCodePage falls back to 932 and logs when the
 * stored value cannot be read. The three font-list getters return null unless the
 * replace-not-embedded-fonts setting is on. The handles are shared by all instances, so every
 * instance reports the same settings.
 */
using System;
using System.Runtime;
using System.Collections;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.renderer.pdf
{
    /// <summary>
    /// Holds no per-instance state; all values come from the shared static handles.
    /// </summary>
    [SourceFile("SourceFile")]
    public class PdfConfigSettings : PdfFontOptions
    {
        /// <summary>
        /// The three font-list getters call this first and return null when it is false. Like the
        /// other boolean getters, it casts and calls booleanValue directly, so a null value raises
        /// an exception instead of falling back to a default.
        /// </summary>
        public override bool GetReplaceNotEmbeddedFonts()
        {
            return ((global::java.lang.Boolean)replaceNotEmbeddedFonts.get()).booleanValue();
        }

        /// <summary>
        /// Returns the signPdfEnabled setting under the name IsFlagFourSet.
        /// </summary>
        public override bool IsFlagFourSet()
        {
            return ((global::java.lang.Boolean)signPdfEnabled.get()).booleanValue();
        }

        /// <summary>
        /// Returns the replaceMissingChar setting under the name IsFlagFiveSet.
        /// </summary>
        public override bool IsFlagFiveSet()
        {
            return ((global::java.lang.Boolean)replaceMissingChar.get()).booleanValue();
        }

        /// <summary>
        /// Returns the compressedPdf setting under the name IsFlagSixSet.
        /// </summary>
        public override bool IsFlagSixSet()
        {
            return ((global::java.lang.Boolean)compressedPdf.get()).booleanValue();
        }

        /// <summary>
        /// Returns the value read through the mapToAdobeFonts handle under the name IsFlagSevenSet.
        /// </summary>
        public override bool IsFlagSevenSet()
        {
            return ((global::java.lang.Boolean)mapToAdobeFonts.get()).booleanValue();
        }

        public override int GetCodePage()
        {
            // Starting from 932 makes this value both the fallback result and the number quoted in
            // either log message.
            int num = 932;
            try
            {
                // If this line throws, num keeps 932. For example, a stored 950 returns 950, while
                // a value that cannot be parsed returns 932.
                num = ((global::java.lang.Integer)asianFontEncoding.get()).intValue();
            }
            catch (global::java.lang.NumberFormatException)
            {
                global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();

                string obj = stringBuilder.append("Cannot parse PdfAsianFontEncoding property as integer.")
                    .append(num)
                    .append(" will be used as a default")
                    .toString();

                // Logged at error level because a value exists but is unusable.
                cytanor.report.BaseUtils.error(obj);
            }
            catch (global::System.Exception ex) when (ex is global::System.NullReferenceException || ex is global::java.lang.NullPointerException)
            {
                // A null read makes intValue throw, which is taken to mean the setting is absent.
                // This is logged only at info level, and 932 is returned.
                global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();

                string message = stringBuilder.append("PdfAsianFontEncoding has not been set in the Examplesoft Clear Reports configuration; ")
                    .append(num)
                    .append(" will be used as a default")
                    .toString();

                cytanor.report.BaseUtils.info(message);
            }

            return num;
        }

        public override bool GetFlagThree()
        {
            // Returns the taggedPdf setting under the name GetFlagThree.
            return ((global::java.lang.Boolean)taggedPdf.get()).booleanValue();
        }

        public override global::java.util.List GetSansSerifFontList()
        {
            // Null tells callers that no substitution list applies while replacement is disabled;
            // otherwise the handle's list is returned. The serif and monospaced getters below
            // follow the same rule.
            return !GetReplaceNotEmbeddedFonts() ? null : (global::java.util.List)sansSerifFontList.get();
        }

        public override global::java.util.List GetSerifFontList()
        {
            return !GetReplaceNotEmbeddedFonts() ? null : (global::java.util.List)serifFontList.get();
        }

        public override global::java.util.List GetMonospacedFontList()
        {
            return !GetReplaceNotEmbeddedFonts() ? null : (global::java.util.List)monospacedFontList.get();
        }

        /// <summary>
        /// Each handle is static and final: it is created once in the static constructor and shared
        /// by every instance.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
        private static cytanor.config.ConfigValue signPdfEnabled;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
        private static cytanor.config.ConfigValue replaceMissingChar;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
        private static cytanor.config.ConfigValue compressedPdf;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
        private static cytanor.config.ConfigValue mapToAdobeFonts;

        /// <summary>
        /// The only integer-typed handle, read by GetCodePage with its fallback.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Integer;>;")]
        private static cytanor.config.ConfigValue asianFontEncoding;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
        private static cytanor.config.ConfigValue taggedPdf;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
        private static cytanor.config.ConfigValue replaceNotEmbeddedFonts;

        /// <summary>
        /// The list handles only reach callers while replaceNotEmbeddedFonts is true.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/util/ArrayList<Ljava/lang/String;>;>;")]
        private static cytanor.config.ConfigValue sansSerifFontList;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/util/ArrayList<Ljava/lang/String;>;>;")]
        private static cytanor.config.ConfigValue serifFontList;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/util/ArrayList<Ljava/lang/String;>;>;")]
        private static cytanor.config.ConfigValue monospacedFontList;

        /// <summary>
        /// Runs once before the type is first used, so every getter sees initialized handles. Each
        /// field is paired with exactly one ConfigKey, and no handle depends on another, so the
        /// assignment order does not matter.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 138, 66, 117, 117, 117, 117, 117, 149,
            117, 117, 117 })]
        static PdfConfigSettings()
        {
            signPdfEnabled = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.SIGN_PDF_ENABLED);

            replaceMissingChar = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.PDF_REPLACE_MISSING_CHAR);

            compressedPdf = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.COMPRESSED_PDF);

            mapToAdobeFonts = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.MAP_TO_ADOBE_FONTS);

            asianFontEncoding = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.PDF_ASIAN_FONT_ENCODING);

            taggedPdf = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.TAGGED_PDF);

            replaceNotEmbeddedFonts = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.PDF_REPLACE_NOT_EMBEDDED_FONTS);

            sansSerifFontList = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.PDF_SANSSERIF_FONT_LIST);

            serifFontList = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.PDF_SERIF_FONT_LIST);

            monospacedFontList = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.PDF_MONOSPACED_FONT_LIST);
        }
    }
}
