/*
 * Writes the output intent dictionary: fixed registry, type, subtype, condition identifier and
 * info entries, then DestOutputProfile with an embedded ICC profile. The profile comes from
 * ICC_Profile.getInstance(1000), wrapped in an IccColorSpace when the object is built.
 */
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model {
    public class OutputIntent : PdfDictionary {
        private IccColorSpace iccProfile;

        public static void InitializeClass() {
        }

        public OutputIntent(PdfContext context) : base(context, PdfObject.ObjectKind.Indirect) {
            IccColorSpace.InitStatics();
            this.iccProfile = new IccColorSpace(GetContext(), global::java.awt.color.ICC_Profile.getInstance(1000));
        }

        protected internal override void WriteBody(MemoryStream ms) {
            ms.writeASCII("/RegistryName (http://www.color.org)\n");
            ms.writeASCII("/Type /OutputIntent\n");
            ms.writeASCII("/S /GTS_PDFA1\n");
            ms.writeASCII("/OutputConditionIdentifier (sRGB IEC61966-2.1)\n");
            ms.writeASCII("/Info (sRGB IEC61966-2.1)\n");
            ms.writeASCII("/DestOutputProfile ");
            // Serialize supplies the DestOutputProfile value, so it must stay right after that
            // key.
            iccProfile.Serialize(ms);
        }

        static OutputIntent() {
            global::java.awt.color.ICC_Profile.getInstance(1000).getData();
        }
    }
}
