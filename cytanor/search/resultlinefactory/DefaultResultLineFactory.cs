/*
 * Builds the HTML result lines for a search hit: a first line from the display name and an
 * optional second line from one field of a cached entry. Matched terms are found
 * case-insensitively in a lowercased, umlaut-replaced, ASCII-flattened copy of the text and kept
 * only where they start a word. They are then merged into non-overlapping ranges and wrapped in
 * highlighting tags. Long values are shortened first, and match ranges are re-based onto the
 * shortened window. Angle brackets are replaced with lookalike characters before tags go in, then
 * turned into entities, so only the inserted tags remain as markup.
 */
using System.Runtime.CompilerServices;
using cytanor.lib.util;
using cytanor.search.index;
using cytanor.search.utils;
using cytanor.shared.search;
using java.lang;
using java.util;

namespace cytanor.search.resultlinefactory {
  /// <summary>
  /// Holds the highlighting tags and a character limit; the limit can be changed later through the
  /// setter.
  /// </summary>
  public class DefaultResultLineFactory : object, ResultLineFactory {
    private const string INVALID_NUMBER_OF_MAX_CHARACTERS_IN_RESULT_LINE_MSG = "Max number of characters in result line has to be greater than 0.";

    private const int DEFAULT_MAX_NUMBER_OF_CHARACTERS_IN_RESULT_LINE = 200;

    private HtmlHighlightingTags highlightingTags;

    private int maxNumberOfCharacters;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string prependTagName(string tagKey, string line, SearchTagProvider tagProvider) {
      StringBuilder builder = new StringBuilder();
      if (tagProvider != null) {
        builder.append("<b>").append(StringFunctions.encodeHTML(tagProvider.getTag(tagKey).getDisplayName(), false)).append("</b>: ");
      }
      return builder.append(line).toString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private List findOccurrences(string searchText, string markedText, List terms) {
      ArrayList ranges = new ArrayList();
      Iterator termIterator = terms.iterator();
      while (termIterator.hasNext()) {
        object term = termIterator.next();
        int fromIndex = 0;
        string termText = term.ToString();
        string lowerTerm = String.instancehelper_toLowerCase(termText);
        int termLength = String.instancehelper_length(termText);
        while (true) {
          int index = String.instancehelper_indexOf(searchText, lowerTerm, fromIndex);
          if (index == -1)
            break;
          // A hit is rejected when it lands on a placeholder or follows a letter or digit, so
          // "art" matches in "art shop" but not in "smart". Moving on by one character lets a
          // later hit of the same term still be found.
          if (String.instancehelper_charAt(markedText, index) == '‗' || (index > 0 && Character.isLetterOrDigit(String.instancehelper_charAt(markedText, index - 1)))) {
            fromIndex++;
            continue;
          }
          int end = index + termLength;
          ranges.add(new PositiveIntRange(index, end));
          // An accepted hit resumes the search after its end, so hits of one term never overlap.
          fromIndex = end;
        }
      }
      return ranges;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string highlight(string str, List ranges) {
      // Real angle brackets become lookalike characters, so they cannot be mistaken for the
      // inserted tags and can be escaped at the end.
      string replaced = String.instancehelper_replace(String.instancehelper_replace(str, '<', '〈'), '>', '〉');
      string marked = ShortenLineUtils.replaceWithPlaceMakers(replaced);
      StringBuilder builder = new StringBuilder(marked);
      Iterator rangeIterator = ranges.iterator();
      while (rangeIterator.hasNext()) {
        PositiveIntRange range = (PositiveIntRange)rangeIterator.next();
        // A range whose left or right edge sits on a placeholder gets no tags.
        if (builder.length() > range.getLeft() && builder.charAt(range.getLeft()) == '‗')
          continue;
        if (builder.length() > range.getRight() && builder.charAt(range.getRight()) == '‗')
          continue;
        // The closing tag goes in before the opening tag, so getLeft still points at the right
        // spot. Each insertion shifts every later position, so the order of the list decides which
        // ranges stay aligned.
        builder.replace(range.getRight(), range.getRight(), highlightingTags.getClosingTag());
        builder.replace(range.getLeft(), range.getLeft(), highlightingTags.getOpeningTag());
      }
      // Ellipses and the lookalike brackets become HTML entities, and placeholders are removed
      // once tagging is done.
      return String.instancehelper_replaceAll(String.instancehelper_replaceAll(String.instancehelper_replaceAll(String.instancehelper_replaceAll(builder.toString(), "…", "&hellip;"), "〈", "&lt;"), "〉", "&gt;"), "‗", "");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private List shiftRangesToLine(List ranges, PositiveIntRange lineRange) {
      ArrayList result = new ArrayList();
      int lineStart = lineRange.getLeft();
      int lineEnd = lineRange.getRight();
      Iterator rangeIterator = ranges.iterator();
      while (rangeIterator.hasNext()) {
        PositiveIntRange range = (PositiveIntRange)rangeIterator.next();
        int left = range.getLeft();
        int right = range.getRight();
        int end = 0;
        // When the window does not start at 0, every shifted position moves one further.
        int hasPrefix = (lineStart > 0) ? 1 : 0;
        int start;
        if (left <= lineStart && right > lineStart)
          start = lineStart;
        else if (left > lineStart && left < lineEnd) {
          start = left;
        } else {
          continue;
        }
        if (right <= lineEnd) {
          end = right;
        } else if (right > lineEnd) {
          end = lineEnd;
        }
        int newLeft = (hasPrefix != 0) ? (start - lineStart + 1) : (start - lineStart);
        int newRight = (hasPrefix != 0) ? (end - lineStart + 1) : (end - lineStart);
        result.add(new PositiveIntRange(newLeft, newRight));
      }
      return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private List collectMatchedTerms(List fields, Map matchedElements) {
      ArrayList terms = new ArrayList();
      ArrayList matchedKeys = new ArrayList(matchedElements.keySet());
      Iterator fieldIterator = fields.iterator();
      while (fieldIterator.hasNext()) {
        object field = fieldIterator.next();
        if (matchedKeys.contains(field)) {
          Iterator termIterator = ((List)matchedElements.get(field)).iterator();
          while (termIterator.hasNext()) {
            string term = (string)termIterator.next();
            if (!terms.contains(term))
              terms.add(term);
          }
        }
      }
      return terms;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string getDisplayValue(Map cacheEntry, string str, SearchTagProvider stp) {
      object obj = cacheEntry.get(str);
      // A tag provider formats the raw value; without one, a missing value shows as an empty
      // string.
      if (stp != null)
        return stp.getTag(str).getDisplayValue(obj);
      return (obj == null) ? "" : obj.ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string createHighlightedLine(Map matchedElements, Map cacheEntry, string str, SearchTagProvider stp) {
      string value = getDisplayValue(cacheEntry, str, stp);
      List list = (List)matchedElements.get(str);
      // The limit shortens the value around the matches. A non-null window means ranges found on
      // the full value must be moved onto it before highlighting.
      ShortenedLineHolder shortenedLineHolder = ShortenLineUtils.shortenResultLine(value, list, maxNumberOfCharacters);
      PositiveIntRange occurrenceIndexes = shortenedLineHolder.getOccurrenceIndexes();
      List range2 = findMergedOccurrences(value, list);
      return prependTagName(str, (occurrenceIndexes != null) ? highlight(shortenedLineHolder.getLine(), shiftRangesToLine(range2, occurrenceIndexes)) : highlight(value, range2), stp);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private List findMergedOccurrences(string str, List l) {
      // The lowercased text with placeholders is used for word-boundary checks. The
      // umlaut-replaced, ASCII-flattened copy is the one searched, so accented terms match their
      // plain forms.
      string input = String.instancehelper_toLowerCase(str);
      string input2 = ShortenLineUtils.replaceWithPlaceMakers(input);
      string input3 = UmlautsUtils.replaceUmlauts(input);
      string input4 = UmlautsUtils.flattenToAscii(input3);
      List list = findOccurrences(input4, input2, l);
      Collections.sort(list, new IntRangeRightValueComparator());
      ArrayList arrayList = new ArrayList();
      PositiveIntRange positiveIntRange = null;
      Iterator iterator = list.iterator();
      while (iterator.hasNext()) {
        PositiveIntRange positiveIntRange2 = (PositiveIntRange)iterator.next();
        // Ranges overlap when the next right end reaches the current left end. Example: current
        // [10,15) and next [12,14) merge to [10,15). The merged range keeps the current right end.
        if (positiveIntRange == null)
          positiveIntRange = positiveIntRange2;else if (positiveIntRange2.getRight() >= positiveIntRange.getLeft()) {
          positiveIntRange = new PositiveIntRange(Math.min(positiveIntRange.getLeft(), positiveIntRange2.getLeft()), positiveIntRange.getRight());
        } else {
          arrayList.add(positiveIntRange);
          positiveIntRange = positiveIntRange2;
        }
      }
      if (positiveIntRange != null)
        arrayList.add(positiveIntRange);
      return arrayList;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string createPlainLine(Map cacheEntry, string str, SearchTagProvider stp) {
      string value = getDisplayValue(cacheEntry, str, stp);
      string str2 = ShortenLineUtils.shortenIfNecessary(value, false, maxNumberOfCharacters);
      // Only angle brackets are escaped; unlike highlight, ellipses are not turned into entities
      // here.
      string str3 = String.instancehelper_replaceAll(String.instancehelper_replaceAll(str2, "<", "&lt;"), ">", "&gt;");
      return prependTagName(str, str3, stp);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DefaultResultLineFactory() {
      // Defaults are background-style highlighting and a limit of 200 characters.
      highlightingTags = new HtmlBackgroundHighlightingTags();
      maxNumberOfCharacters = DEFAULT_MAX_NUMBER_OF_CHARACTERS_IN_RESULT_LINE;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual string createFirstResultLine(Map matchedElements, string displayName, List fieldsIncludeInDisplayName) {
      // The display name is shortened before matching, so ranges are found on the shortened text,
      // and no tag name is put in front.
      displayName = ShortenLineUtils.shortenIfNecessary(displayName, true, maxNumberOfCharacters);
      List l = collectMatchedTerms(fieldsIncludeInDisplayName, matchedElements);
      List l2 = findMergedOccurrences(displayName, l);
      return highlight(displayName, l2);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual string createSecondResultLine(Map matchedElements, Map cacheEntry, string fieldKeyForSecondResultLine, SearchTagProvider searchTagProvider) {
      // No field key means no second line, and null is returned.
      if (fieldKeyForSecondResultLine == null)
        return null;
      int num = matchedElements.containsKey(fieldKeyForSecondResultLine) ? 1 : 0;
      // A field that has matches gets highlighting; otherwise the value is only shortened and
      // escaped.
      if (num != 0)
        return createHighlightedLine(matchedElements, cacheEntry, fieldKeyForSecondResultLine, searchTagProvider);
      return createPlainLine(cacheEntry, fieldKeyForSecondResultLine, searchTagProvider);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void setMaxNumberOfCharactersInResultLine(int maxNumberOfCharactersInResultLine) {
      // Zero and negative limits are rejected, and the current limit stays as it was.
      if (maxNumberOfCharactersInResultLine <= 0) {
        throw new IllegalArgumentException(INVALID_NUMBER_OF_MAX_CHARACTERS_IN_RESULT_LINE_MSG);
      }
      maxNumberOfCharacters = maxNumberOfCharactersInResultLine;
    }

    public virtual int getMaxNumberOfCharactersInResultLine() {
      return maxNumberOfCharacters;
    }
  }
}
