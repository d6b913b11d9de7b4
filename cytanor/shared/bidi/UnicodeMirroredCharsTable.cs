namespace cytanor.shared.bidi
{
	/// <summary>
	/// The mirror image of a character for right-to-left display (the pairs of the Unicode
	/// BidiMirroring data for brackets, quotation marks and the common relational and set
	/// operators); a character without a mirror is returned unchanged.
	/// </summary>
	[System.Obsolete]
	public class UnicodeMirroredCharsTable : global::java.lang.Object
	{
		private static readonly global::System.Collections.Generic.Dictionary<char, char> mirrors = new global::System.Collections.Generic.Dictionary<char, char>();

		static UnicodeMirroredCharsTable()
		{
			string pairs =
				"()<>[]{}\u00AB\u00BB\u2039\u203A\u2045\u2046\u207D\u207E\u208D\u208E" +
				"\u2208\u220B\u2209\u220C\u220A\u220D\u2264\u2265\u2266\u2267\u2268\u2269\u226A\u226B" +
				"\u226E\u226F\u2270\u2271\u2272\u2273\u2276\u2277\u227A\u227B\u227C\u227D\u2282\u2283" +
				"\u2284\u2285\u2286\u2287\u2288\u2289\u228A\u228B\u228F\u2290\u2291\u2292\u22A2\u22A3" +
				"\u22B0\u22B1\u22B2\u22B3\u22B4\u22B5\u22D0\u22D1\u22D6\u22D7\u22D8\u22D9\u22DA\u22DB" +
				"\u2308\u2309\u230A\u230B\u2329\u232A\u2768\u2769\u276A\u276B\u276C\u276D\u276E\u276F" +
				"\u2770\u2771\u2772\u2773\u2774\u2775\u27E6\u27E7\u27E8\u27E9\u27EA\u27EB\u2983\u2984" +
				"\u2985\u2986\u2987\u2988\u2989\u298A\u298B\u298C\u3008\u3009\u300A\u300B\u300C\u300D" +
				"\u300E\u300F\u3010\u3011\u3014\u3015\u3016\u3017\u3018\u3019\u301A\u301B\uFE59\uFE5A" +
				"\uFE5B\uFE5C\uFE5D\uFE5E\uFE64\uFE65\uFF08\uFF09\uFF1C\uFF1E\uFF3B\uFF3D\uFF5B\uFF5D" +
				"\uFF5F\uFF60\uFF62\uFF63";
			for (int i = 0; i + 1 < pairs.Length; i += 2)
			{
				mirrors[pairs[i]] = pairs[i + 1];
				mirrors[pairs[i + 1]] = pairs[i];
			}
		}

		public static char getMirroredChar(char ch)
		{
			char mirrored;
			return mirrors.TryGetValue(ch, out mirrored) ? mirrored : ch;
		}
	}
}
