/*
 * Holds a URI-valued attribute. It is either a CSS url(...) or none parsed into a relative string,
 * or a raw HTML value tied to the document's base URL, and it is later resolved against that base.
 */
using System;

namespace cytanor.html.parser.converter
{
	public class UriValue : HtmlAttribute
	{
		private string url;

		private java.net.URL baseURL;

		private bool none;

		internal static UriValue PARSER;

		static UriValue()
		{
			PARSER = new UriValue();
		}

		public override java.net.URL getBaseURL()
		{
			return baseURL;
		}

		public virtual string getUrl()
		{
			return url;
		}

		public UriValue()
		{
			none = false;
		}

		public override void setBase(java.net.URL baseURL)
		{
			this.baseURL = baseURL;
		}

		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			string text = valueStr.ToLower();
			if ("none" == text)
			{
				UriValue val = new UriValue();
				val.url = null;
				val.none = true;
				val.setString("none");
				return val;
			}
			// The prefix test uses the lowercased text but slicing uses the original, so URL(
			// Pic.png ) keeps Pic.png; the last closing parenthesis ends the address.
			if (text.StartsWith("url("))
			{
				int num = valueStr.LastIndexOf(')');
				if (num > 0)
				{
					string text2 = valueStr.Substring(4, num - 4).Trim();
					if (text2.Length >= 2)
					{
						int num2 = text2[0];
						int num3 = text2[text2.Length - 1];
						if (num2 == num3)
						{
							// A matching pair of single or double quotes is stripped, so 'a.png'
							// becomes a.png; a mismatched pair is left in place.
							if (num2 == 39 || num2 == 34)
							{
								text2 = text2.Substring(1, text2.Length - 2);
							}
						}
					}
					// CSS values are created without a base URL; setBase attaches one.
					UriValue val2 = new UriValue();
					val2.url = text2;
					val2.setString(valueStr);
					return val2;
				}
			}
			return null;
		}

		public virtual bool isNone()
		{
			return none;
		}

		public override bool equals(object obj)
		{
			if (obj != null && obj is UriValue)
			{
				UriValue val = (UriValue)obj;
				if (val.none != none || isImportant() != val.isImportant())
				{
					return false;
				}
				// url and baseURL must each be null on both sides or set on both; urls then
				// compare without case and base URLs with equals.
				if ((url != null && val.url == null) || (url == null && val.url != null))
				{
					return false;
				}
				if ((baseURL != null && val.baseURL == null) || (baseURL == null && val.baseURL != null))
				{
					return false;
				}
				if (url != null && url.ToLower() != val.url.ToLower())
				{
					return false;
				}
				if (baseURL != null && !baseURL.equals(val.baseURL))
				{
					return false;
				}
				return true;
			}
			return false;
		}

		internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, string value)
		{
			// The string is set on the returned value only.
			UriValue val = new UriValue();
			val.setString(value);
			val.url = value;
			if (doc != null)
			{
				val.setBase(doc.getBase());
			}
			return val;
		}

		public virtual string getResolvedValue()
		{
			if (none)
			{
				return "none";
			}
			try
			{
				// The url is resolved against baseURL; if the URL constructor rejects it, this
				// value's ToString() is returned instead.
				return new java.net.URL(baseURL, url).ToString();
			}
			catch (java.net.MalformedURLException)
			{
				return ToString();
			}
		}
	}
}
