/*
 * Hands out names for alpha graphics states, creating one shared AlphaState per integer level, and
 * throws whenever the renderer's GetFlagOne is set.
 */
namespace cytanor.report.renderer.pdf.model {
	public class ExtGStateDictionary : ResourceMap {
		public virtual string GetAlphaStateName(int i) {
			if (this.GetContext().GetRenderer().GetFlagOne()) {
				throw new global::java.lang.IllegalStateException("Transparency is not allowed in PDFA mode");
			}
			string text2 = new global::java.lang.StringBuilder().append("a").append(i).toString();
			if (this.GetEntry(text2) == null) {
				// The name "a128" holds 128 / 255f, about 0.502.
				this.SetEntry(text2, new AlphaState(this.GetContext(), i / 255f));
			}
			return text2;
		}

		public ExtGStateDictionary(PdfContext context) : base(context, PdfObject.ObjectKind.Direct) {
		}
	}
}
