/*
 * Parses text by trying an ordered list of formats in turn, and formats values with one separate
 * fallback format. The constructor fills the list once and parseObject walks it from the start, so
 * list order decides which format wins when several could parse the same text.
 */
using System;
using java.lang;
using java.text;
using java.util;

namespace cytanor.viewer
{
    [Serializable]
    public class FormatChooser : Format
    {
		public virtual void SetFallback(Format fallback)
		{
			this.fallback = fallback;
		}

		/// <summary>
		/// Rejects a null or empty array or a null fallback. Formats already in the list by equals
		/// are skipped. A SimpleDateFormat whose pattern contains ", " also gets a clone, placed
		/// right after it, with ", " replaced by " "; for example, "MMM d, yyyy" also yields "MMM d
		/// yyyy".
		/// </summary>
		public FormatChooser(Format[] farr, Format fallback)
		{
			this.formats = new ArrayList();
			if (farr == null || farr.Length == 0 || fallback == null)
			{
				string text = "formats may not be null or empty!";
				throw new IllegalArgumentException(text);
			}
			Format[] array = farr;
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				Format format = array[i];
				if (!this.formats.contains(format))
				{
					this.formats.add(format);
					if (format is SimpleDateFormat)
					{
						string pattern = ((SimpleDateFormat)format).toPattern();
						if (pattern.Contains(", "))
						{
							SimpleDateFormat simpleDateFormat = (SimpleDateFormat)format.clone();
							simpleDateFormat.applyPattern(pattern.Replace(", ", " "));
							this.formats.add(simpleDateFormat);
						}
					}
				}
			}
			this.fallback = fallback;
		}

		public virtual Format GetPrimary()
		{
			return (Format)this.formats.get(0);
		}

		public override object parseObject(string source)
		{
			int num = -1;
			Iterator iterator = this.formats.iterator();
			while (iterator.hasNext())
			{
				Format format = (Format)iterator.next();
				try
				{
					return format.parseObject(source);
				}
				catch (ParseException ex)
				{
					// Only the error offset of the first format that failed is kept, and it goes
					// into the ParseException thrown when every format fails.
					if (num < 0)
					{
						num = ex.getErrorOffset();
					}
				}
			}
			throw new ParseException(source, num);
		}

		public override StringBuffer format(object obj, StringBuffer toAppendTo, FieldPosition pos)
		{
			return this.fallback.format(obj, toAppendTo, pos);
		}

		public override object parseObject(string source, ParsePosition pos)
		{
			object result;
			try
			{
				result = this.parseObject(source);
			}
			catch (ParseException)
			{
				result = null;
			}
			return result;
		}

		private readonly List formats;

		private Format fallback;
	}
}
