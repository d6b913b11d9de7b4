/*
 * Maps a Java Locale to a list of LCID numbers. A static table pairs a language and an optional
 * country with one LCID, and each entry gets a script group derived from that LCID.
 * GetLcidsForLocale finds the groups matching the locale, adds the partner group of either Chinese
 * group, then returns every table LCID in those groups.
 */
using cytanor.lib.list;
using java.lang;
using java.util;

namespace cytanor.font.truetype;

public class LocaleEntry : Object
{
	private static LocaleEntry[] entries;

	private string language;

	private string country;

	private int lcid;

	private int scriptGroup;

	/// <summary>
	/// For a traditional Chinese locale, entries 1028, 3076 and 5124 match group 9, AddRelatedGroup
	/// adds group 10, and the result is 2052, 4100, 1028, 3076, 5124 in table order.
	/// </summary>
	internal static IntList GetLcidsForLocale(Locale l)
	{
		string localeLanguage = l.getLanguage();
		string localeCountry = l.getCountry();
		IntList lcids = new IntList();
		IntList groups = new IntList();
		// First pass collects each distinct script group whose entry matches the locale;
		// an unmatched locale leaves the group list empty, so an empty list is returned.
		for (int index = 0; index < entries.Length; index++)
		{
			LocaleEntry entry = entries[index];
			if (entry.match(localeLanguage, localeCountry) && !groups.contains(entry.scriptGroup))
			{
				groups.addElement(entry.scriptGroup);
			}
		}
		// The count is fixed before expanding, so only groups found by matching get their partners
		// added, not groups appended during the loop.
		int matchedCount = groups.size();
		for (int index = 0; index < matchedCount; index++)
		{
			AddRelatedGroup(groups.elementAt(index), groups);
		}
		for (int index = 0; index < entries.Length; index++)
		{
			if (groups.contains(entries[index].scriptGroup))
			{
				lcids.addElement(entries[index].lcid);
			}
		}
		return lcids;
	}

	public LocaleEntry(string str1, string str2, int i)
	{
		language = str1;
		country = str2;
		lcid = i;
		scriptGroup = GetScriptGroup(i);
	}

	/// <summary>
	/// LCIDs not listed fall into group 0.
	/// </summary>
	private static int GetScriptGroup(int i)
	{
		switch (i)
		{
		case 1028:
		case 3076:
		case 5124:
			return 9;
		case 2052:
		case 4100:
			return 10;
		case 1041:
			return 7;
		case 1042:
			return 8;
		case 1054:
			return 11;
		case 1066:
			return 14;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Groups 9 and 10 are each other's partner, and the partner is appended only if absent; any
	/// other group leaves the list unchanged.
	/// </summary>
	private static void AddRelatedGroup(int i, IntList il)
	{
		int related;
		if (i == 9)
		{
			related = 10;
		}
		else if (i == 10)
		{
			related = 9;
		}
		else
		{
			return;
		}
		if (!il.contains(related))
		{
			il.addElement(related);
		}
	}

	/// <summary>
	/// Language must equal exactly, while an entry with an empty country matches any country of
	/// that language.
	/// </summary>
	public virtual bool match(string languageToCheck, string countryToCheck)
	{
		if (String.instancehelper_equals(language, languageToCheck) && (String.instancehelper_length(country) == 0 || String.instancehelper_equals(country, countryToCheck)))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The table's order sets the order of the LCIDs returned.
	/// </summary>
	static LocaleEntry()
	{
		entries = new LocaleEntry[7]
		{
			new LocaleEntry(Locale.SIMPLIFIED_CHINESE.getLanguage(), Locale.SIMPLIFIED_CHINESE.getCountry(), 2052),
			new LocaleEntry(Locale.SIMPLIFIED_CHINESE.getLanguage(), Locale.SIMPLIFIED_CHINESE.getCountry(), 4100),
			new LocaleEntry(Locale.TRADITIONAL_CHINESE.getLanguage(), Locale.TRADITIONAL_CHINESE.getCountry(), 1028),
			new LocaleEntry(Locale.TRADITIONAL_CHINESE.getLanguage(), Locale.TRADITIONAL_CHINESE.getCountry(), 3076),
			new LocaleEntry(Locale.TRADITIONAL_CHINESE.getLanguage(), Locale.TRADITIONAL_CHINESE.getCountry(), 5124),
			new LocaleEntry(Locale.JAPANESE.getLanguage(), Locale.JAPANESE.getCountry(), 1041),
			new LocaleEntry(Locale.KOREAN.getLanguage(), Locale.KOREAN.getCountry(), 1042)
		};
	}
}
