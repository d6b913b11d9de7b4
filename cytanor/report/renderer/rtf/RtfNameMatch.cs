/*
 * Pairs a name with an RTF charset so that callers can test a string for an exact match and read
 * that charset's code page as the source id.
 */
#pragma warning disable 1591

namespace cytanor.report.renderer.rtf
{
	using global::cytanor.report.output;
	using global::cytanor.report.renderer.doc;
	using global::java.lang;
	using global::java.util;

	internal class RtfNameMatch : Object
	{
		internal RtfNameMatch(string name, RtfCharset charset)
		{
			this.name = name;
			this.charset = charset;
		}

		public virtual int GetSourceId()
		{
			return RtfCharset.GetCodePage(this.charset);
		}

		/// <summary>
		/// A null value never matches; any other value must equal the name exactly, including case.
		/// </summary>
		public virtual bool MatchesName(string value)
		{
			if (value == null)
			{
				return false;
			}
			return value.Equals(this.name);
		}

		private string name;

		private RtfCharset charset;
	}
}

#pragma warning restore 1591
