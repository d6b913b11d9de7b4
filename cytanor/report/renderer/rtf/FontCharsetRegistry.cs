/*
 * Looks up the RTF charset for a font name by scanning a static list of RtfNameMatch entries,
 * built once by the static constructor. The first entry whose name matches wins. The list holds a
 * single entry, DFKai-SB mapped to Big5.
 */
using System;
using java.util;

namespace cytanor.report.renderer.rtf
{
	internal class FontCharsetRegistry : global::java.lang.Object
	{
		private static global::java.util.List fonts;

		public static int FindCharset(string name)
		{
			global::java.util.Iterator iterator = global::cytanor.report.renderer.rtf.FontCharsetRegistry.fonts.iterator();
			while (iterator.hasNext())
			{
				RtfNameMatch match = (RtfNameMatch) iterator.next();
				if (match.MatchesName(name))
				{
					return match.GetSourceId();
				}
			}
			// Returned when no entry matches the name, so callers must treat -1 as "no charset
			// known".
			return -1;
		}

		static FontCharsetRegistry()
		{
			global::cytanor.report.renderer.rtf.FontCharsetRegistry.fonts = new global::java.util.ArrayList();
			RtfNameMatch match = new RtfNameMatch("DFKai-SB", RtfCharset.Big5);
			global::cytanor.report.renderer.rtf.FontCharsetRegistry.fonts.add(match);
		}
	}
}
