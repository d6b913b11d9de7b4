/*
 * Turns date and time format settings into ordered lists of pattern tokens, then writes those
 * tokens out as ODF number-style child elements. CreateDateElements and CreateTimeElements build
 * the lists, using the private Add helpers to append one token for each date part and a literal
 * token (code 1020) for each separator or enclosure. WriteElements then walks a list and switches
 * on each token code to emit number:day, number:hours, number:text and similar elements. A setting
 * value with no matching case adds no token, and a code with no matching case writes nothing.
 */
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal abstract class DateFormatBase : NumberStyle2
	{
		internal DateFormatBase(OdsWriter writer, string name, global::java.util.Locale locale)
			: base(writer, name, locale)
		{
		}

		/// <summary>
		/// Day type 0 adds token 1008, which is a plain number:day. Type 1 adds 1009, which is
		/// number:day with long style. Any other value adds nothing, so the day is left out of the
		/// pattern.
		/// </summary>
		private void AddDay(global::java.util.List elements, DateFormatSettings settings)
		{
			switch (settings.getDayType())
			{
			case 0:
				elements.add(new DatePatternParser.PatternToken(1008));
				break;
			case 1:
				elements.add(new DatePatternParser.PatternToken(1009));
				break;
			}
		}

		/// <summary>
		/// Month types 0 to 3 map to tokens 1012 to 1015. WriteElements writes these as a short
		/// numeric, long numeric, short textual and long textual month. Other values add nothing.
		/// </summary>
		private void AddMonth(global::java.util.List elements, DateFormatSettings settings)
		{
			switch (settings.getMonthType())
			{
			case 0:
				elements.add(new DatePatternParser.PatternToken(1012));
				break;
			case 1:
				elements.add(new DatePatternParser.PatternToken(1013));
				break;
			case 2:
				elements.add(new DatePatternParser.PatternToken(1014));
				break;
			case 3:
				elements.add(new DatePatternParser.PatternToken(1015));
				break;
			}
		}

		/// <summary>
		/// Year type 0 gives a plain number:year and type 1 a long-style one; other values add
		/// nothing.
		/// </summary>
		private void AddYear(global::java.util.List elements, DateFormatSettings settings)
		{
			switch (settings.getYearType())
			{
			case 0:
				elements.add(new DatePatternParser.PatternToken(1016));
				break;
			case 1:
				elements.add(new DatePatternParser.PatternToken(1017));
				break;
			}
		}

		/// <summary>
		/// Wraps the day-of-week token in literal enclosures chosen by the enclosure value: 1 gives
		/// parentheses, 2 angle brackets and 3 square brackets. Any other value adds no enclosure.
		/// </summary>
		private void AddDayOfWeek(global::java.util.List elements, DateFormatSettings settings)
		{
			int num = settings.getDayOfWeekEnclosure();
			if (num != 1)
			{
				if (num != 2)
				{
					if (num == 3)
					{
						elements.add(new DatePatternParser.PatternToken(1020, "["));
					}
				}
				else
				{
					elements.add(new DatePatternParser.PatternToken(1020, "<"));
				}
			}
			else
			{
				elements.add(new DatePatternParser.PatternToken(1020, "("));
			}
			// Type 0 adds token 1010, which writes the short day-of-week element; type 1 adds
			// token 1011, which writes the long one.
			switch (settings.getDayOfWeekType())
			{
			case 0:
				elements.add(new DatePatternParser.PatternToken(1010));
				break;
			case 1:
				elements.add(new DatePatternParser.PatternToken(1011));
				break;
			}
			// The closing literal is chosen from the same enclosure value read at the start, so it
			// always matches the opening one.
			if (num == 1)
			{
				elements.add(new DatePatternParser.PatternToken(1020, ")"));
			}
			else if (num == 2)
			{
				elements.add(new DatePatternParser.PatternToken(1020, ">"));
			}
			else if (num == 3)
			{
				elements.add(new DatePatternParser.PatternToken(1020, "]"));
			}
		}

		/// <summary>
		/// Builds the time tokens in this order: optional leading AM/PM, hours, separator, minutes,
		/// separator, seconds, optional trailing AM/PM. For hours, minutes and seconds, type 0
		/// gives the long-style token, type 1 the plain one, and any other value leaves that part
		/// out.
		/// </summary>
		protected internal virtual global::java.util.List CreateTimeElements(TimeFormatInfo timeFormat)
		{
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			// num is 1 only when the time base is 0, and only then can an AM/PM marker be added;
			// AM/PM order 0 puts it first and order 1 puts it last.
			int num = ((timeFormat.getTimeBase() == 0) ? 1 : 0);
			if (num != 0 && timeFormat.getAmPmOrder() == 0)
			{
				arrayList.add(new DatePatternParser.PatternToken(1007));
			}
			int hourType = timeFormat.getHourType();
			DatePatternParser.PatternToken hourToken;
			switch (hourType)
			{
			case 0:
				hourToken = new DatePatternParser.PatternToken(1002);
				break;
			case 1:
				hourToken = new DatePatternParser.PatternToken(1001);
				break;
			default:
				hourToken = null;
				break;
			}
			// previousToken records whether an earlier part is present, so a separator is added
			// only between two parts that are both present.
			DatePatternParser.PatternToken previousToken = hourToken;
			if (previousToken != null)
			{
				arrayList.add(previousToken);
			}
			int minuteType = timeFormat.getMinuteType();
			DatePatternParser.PatternToken minuteToken;
			switch (minuteType)
			{
			case 0:
				minuteToken = new DatePatternParser.PatternToken(1004);
				break;
			case 1:
				minuteToken = new DatePatternParser.PatternToken(1003);
				break;
			default:
				minuteToken = null;
				break;
			}
			string hourMinuteSeparator;
			// Only a null separator is skipped here; an empty string is still added as a literal,
			// whereas CreateDateElements also skips empty strings.
			if (previousToken != null && minuteToken != null)
			{
				hourMinuteSeparator = timeFormat.getHourMinuteSeparator();
				if (hourMinuteSeparator != null)
				{
					arrayList.add(new DatePatternParser.PatternToken(1020, hourMinuteSeparator));
				}
			}
			if (minuteToken != null)
			{
				arrayList.add(minuteToken);
			}
			// If hours were left out, minutes stand in as the earlier part. For example, hour type
			// 2, minute type 1 and second type 0 give minutes, the minute-second separator, then
			// long seconds. With both hours and minutes absent, seconds get no leading separator.
			if (previousToken == null)
			{
				previousToken = minuteToken;
			}
			int secondType = timeFormat.getSecondType();
			DatePatternParser.PatternToken secondToken;
			switch (secondType)
			{
			case 0:
				secondToken = new DatePatternParser.PatternToken(1006);
				break;
			case 1:
				secondToken = new DatePatternParser.PatternToken(1005);
				break;
			default:
				secondToken = null;
				break;
			}
			string text;
			if (previousToken != null && secondToken != null)
			{
				text = timeFormat.getMinuteSecondSeparator();
				if (text != null)
				{
					arrayList.add(new DatePatternParser.PatternToken(1020, text));
				}
			}
			if (secondToken != null)
			{
				arrayList.add(secondToken);
			}
			if (num != 0 && timeFormat.getAmPmOrder() == 1)
			{
				arrayList.add(new DatePatternParser.PatternToken(1007));
			}
			return arrayList;
		}

		/// <summary>
		/// Builds the date tokens. The day of week and its separator go at the front for position 0
		/// or the end for position 1, and day-of-week type 2 leaves them out entirely. Between
		/// those come the prefix separator, the three date parts with the first and second
		/// separators between them, and the suffix separator. Null or empty separators are skipped.
		/// </summary>
		protected internal virtual global::java.util.List CreateDateElements(DateFormatSettings settings)
		{
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			int dayOfWeekType = settings.getDayOfWeekType();
			int dayOfWeekPosition = settings.getDayOfWeekPosition();
			string text = null;
			if (dayOfWeekPosition == 0 && dayOfWeekType != 2)
			{
				AddDayOfWeek(arrayList, settings);
				text = settings.getDayOfWeekSeparator();
				if (text != null && !global::java.lang.String.instancehelper_isEmpty(text))
				{
					arrayList.add(new DatePatternParser.PatternToken(1020, text));
				}
			}
			// text is reused, so the day-of-week separator read above is replaced by the prefix
			// separator here.
			text = settings.getDatePrefixSeparator();
			string text2 = settings.getDateFirstSeparator();
			string text3 = settings.getDateSecondSeparator();
			string text4 = settings.getDateSuffixSeparator();
			if (text != null && !global::java.lang.String.instancehelper_isEmpty(text))
			{
				arrayList.add(new DatePatternParser.PatternToken(1020, text));
			}
			int dateOrder = settings.getDateOrder();
			// Date order 0 is year-month-day, 1 is day-month-year and 2 is month-day-year. For
			// example, order 1 with both separators "." yields day "." month "." year. Any other
			// order writes no date parts, only the prefix and suffix separators.
			switch (dateOrder)
			{
			case 0:
				AddYear(arrayList, settings);
				if (text2 != null && !global::java.lang.String.instancehelper_isEmpty(text2))
				{
					arrayList.add(new DatePatternParser.PatternToken(1020, text2));
				}
				AddMonth(arrayList, settings);
				if (text3 != null && !global::java.lang.String.instancehelper_isEmpty(text3))
				{
					arrayList.add(new DatePatternParser.PatternToken(1020, text3));
				}
				AddDay(arrayList, settings);
				break;
			case 1:
				AddDay(arrayList, settings);
				if (text2 != null && !global::java.lang.String.instancehelper_isEmpty(text2))
				{
					arrayList.add(new DatePatternParser.PatternToken(1020, text2));
				}
				AddMonth(arrayList, settings);
				if (text3 != null && !global::java.lang.String.instancehelper_isEmpty(text3))
				{
					arrayList.add(new DatePatternParser.PatternToken(1020, text3));
				}
				AddYear(arrayList, settings);
				break;
			case 2:
				AddMonth(arrayList, settings);
				if (text2 != null && !global::java.lang.String.instancehelper_isEmpty(text2))
				{
					arrayList.add(new DatePatternParser.PatternToken(1020, text2));
				}
				AddDay(arrayList, settings);
				if (text3 != null && !global::java.lang.String.instancehelper_isEmpty(text3))
				{
					arrayList.add(new DatePatternParser.PatternToken(1020, text3));
				}
				AddYear(arrayList, settings);
				break;
			}
			if (text4 != null && !global::java.lang.String.instancehelper_isEmpty(text4))
			{
				arrayList.add(new DatePatternParser.PatternToken(1020, text4));
			}
			// At the end the separator comes before the day of week, mirroring the front
			// placement, where it comes after.
			if (dayOfWeekPosition == 1 && dayOfWeekType != 2)
			{
				text = settings.getDayOfWeekSeparator();
				if (text != null && !global::java.lang.String.instancehelper_isEmpty(text))
				{
					arrayList.add(new DatePatternParser.PatternToken(1020, text));
				}
				AddDayOfWeek(arrayList, settings);
			}
			return arrayList;
		}

		/// <summary>
		/// Every list item is cast to DatePatternParser.PatternToken. The codes 1018 and 1019 write
		/// number:era, although no method here creates them.
		/// </summary>
		protected internal virtual void WriteElements(OdsWriter writer, global::java.util.List elements)
		{
			global::java.util.Iterator iterator = elements.iterator();
			while (iterator.hasNext())
			{
				DatePatternParser.PatternToken token = (DatePatternParser.PatternToken)iterator.next();
				int code = token.GetCode();
				string text = token.getText();
				switch (code)
				{
				case 1001:
					writer.EmptyElement("number:hours");
					break;
				case 1002:
					writer.StartElement("number:hours");
					writer.WriteAttribute("number:style", "long");
					writer.EndElement();
					break;
				case 1003:
					writer.EmptyElement("number:minutes");
					break;
				case 1004:
					writer.StartElement("number:minutes");
					writer.WriteAttribute("number:style", "long");
					writer.EndElement();
					break;
				case 1005:
					writer.EmptyElement("number:seconds");
					break;
				case 1006:
					writer.StartElement("number:seconds");
					writer.WriteAttribute("number:style", "long");
					writer.EndElement();
					break;
				case 1007:
					writer.EmptyElement("number:am-pm");
					break;
				case 1008:
					writer.EmptyElement("number:day");
					break;
				case 1009:
					writer.StartElement("number:day");
					writer.WriteAttribute("number:style", "long");
					writer.EndElement();
					break;
				case 1010:
					writer.EmptyElement("number:day-of-week");
					break;
				case 1011:
					writer.StartElement("number:day-of-week");
					writer.WriteAttribute("number:style", "long");
					writer.EndElement();
					break;
				case 1012:
					writer.EmptyElement("number:month");
					break;
				case 1013:
					writer.StartElement("number:month");
					writer.WriteAttribute("number:style", "long");
					writer.EndElement();
					break;
				// Codes 1014 and 1015 add number:textual, so the month is written as a name rather
				// than a number.
				case 1014:
					writer.StartElement("number:month");
					writer.WriteAttribute("number:textual", "true");
					writer.EndElement();
					break;
				case 1015:
					writer.StartElement("number:month");
					writer.WriteAttribute("number:style", "long");
					writer.WriteAttribute("number:textual", "true");
					writer.EndElement();
					break;
				case 1016:
					writer.EmptyElement("number:year");
					break;
				case 1017:
					writer.StartElement("number:year");
					writer.WriteAttribute("number:style", "long");
					writer.EndElement();
					break;
				case 1018:
					writer.EmptyElement("number:era");
					break;
				case 1019:
					writer.StartElement("number:era");
					writer.WriteAttribute("number:style", "long");
					writer.EndElement();
					break;
				// This is the only code whose text is used; all separators and enclosures go
				// through it.
				case 1020:
					WriteNumberText(writer, text);
					break;
				}
			}
		}

		/// <summary>
		/// Emits one number:text element holding the literal. It is virtual so a subclass can
		/// change how literals are written.
		/// </summary>
		protected internal virtual void WriteNumberText(OdsWriter writer, string text)
		{
			writer.StartElement("number:text");
			writer.WriteText(text);
			writer.EndElement();
		}
	}
}
