/*
 * Builds the license list property of the configuration structure. The license key string from the
 * settings is parsed by ConfigKeyParser into LicenseInfo items, and each item is wrapped as a
 * LicenseEntry. That list, together with a set of row actions, is handed to the
 * ItemListConfigProperty base. The row actions depend on whether the settings' current license is
 * valid. convertToLicenseList goes the other way: it turns a JSON array of entries back into a
 * comma-separated key string with '#' comments stripped.
 */
using System.Runtime.CompilerServices;
using cytanor.annotations;
using cytanor.config.structure.model;
using cytanor.config.structure.provider;
using cytanor.lib.json;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.config.structure.core.license
{
	[SourceFile("SourceFile")]
	[JsonData]
	public class LicenseConfigProperty : ItemListConfigProperty
	{
		/// <summary>
		/// Uses sort id 100 and derives the row actions from the same settings, so the offered
		/// actions reflect the license state at construction time.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			66,
			114
		})]
		public LicenseConfigProperty(ConfigStructureSettings settings)
			: this(100, settings, LicenseConfigProperty.getRowAction(settings))
		{
		}

		/// <summary>
		/// Adds one entry per license the parser yields and marks only the first valid one as
		/// active. Every entry is inserted at index 0, so the list ends in reverse parser order.
		/// For parsed [A invalid, B valid, C valid], B is active and the list reads C, B, A.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			127,
			66,
			103,
			105,
			99,
			125,
			100,
			100,
			106,
			100,
			163,
			114,
			106,
			99
		})]
		[Signature("(Ljava/util/List<Lcom/solrivik/config/structure/core/license/LicenseEntry;>;Ljava/lang/String;Lcom/solrivik/config/structure/provider/ConfigStructureSettings;)V")]
		public static void addLicensesTo(List licenses, string licenseKey, ConfigStructureSettings settings)
		{
			ConfigKeyParser configKeyParser = new ConfigKeyParser();
			List list = configKeyParser.validate(licenseKey);
			bool activeFound = false;
			Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				LicenseInfo licenseInfo = (LicenseInfo)iterator.next();
				bool active = false;
				// Once activeFound is set, later valid licenses stay inactive.
				if (!activeFound && licenseInfo.isValid())
				{
					active = true;
					activeFound = true;
				}
				LicenseEntry licenseEntry = new LicenseEntry(licenseInfo, CoreSystemStructureProvider.INSTANCE, settings, active);
				licenses.add(0, licenseEntry);
			}
		}

		/// <summary>
		/// Starts from a fresh ArrayList, so the result holds only the licenses parsed from the
		/// settings' own license key.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		[Signature("(Lcom/solrivik/config/structure/provider/ConfigStructureSettings;)Ljava/util/List<Lcom/solrivik/config/structure/core/license/LicenseEntry;>;")]
		[LineNumberTable(new byte[]
		{
			159,
			112,
			66,
			103,
			110
		})]
		public static List getLicenseList([DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})] ConfigStructureSettings settings)
		{
			ArrayList arrayList = new ArrayList();
			LicenseConfigProperty.addLicensesTo(arrayList, settings.getLicenseKey(), settings);
			return arrayList;
		}

		/// <summary>
		/// The property key and the "ItemList"-prefixed id both come from LICENSEKEY, and the item
		/// list is rebuilt from the settings on every construction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			130,
			130,
			127,
			53
		})]
		public LicenseConfigProperty(int sortid, ConfigStructureSettings settings, ConfigRowAction[] licenseActions)
			: base(sortid, ConfigKey.LICENSEKEY.getKey(), "ItemList" + ConfigKey.LICENSEKEY.getKey(), LicenseConfigProperty.getLicenseList(settings), CoreSystemStructureProvider.INSTANCE.translate(settings, "license.actions", new object[0]), licenseActions)
		{
		}

		/// <summary>
		/// Always offers an add action and an import action. The add action carries a dialog
		/// category with one group holding a multiline "currentlicensekey" text field. A third,
		/// trial-generation action is added only when the settings' current license is not valid.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			110,
			162,
			127,
			3,
			223,
			3,
			127,
			9,
			103,
			147,
			104,
			104,
			112,
			127,
			18,
			235,
			69,
			110,
			105,
			113,
			146,
			105,
			113,
			112,
			127,
			4,
			177
		})]
		protected internal static ConfigRowAction[] getRowAction(ConfigStructureSettings settings)
		{
			ConfigAction configAction = new ConfigAction("license.add", CoreSystemStructureProvider.INSTANCE.translate(settings, "license.add", new object[0]));
			ConfigAction configAction2 = new ConfigAction("import.license.action", CoreSystemStructureProvider.INSTANCE.translate(settings, "license.import", new object[0]));
			ConfigCategory configCategory = new ConfigCategory(0, "license.add", CoreSystemStructureProvider.INSTANCE.translate(settings, "license.add", new object[0]), "system-license");
			ArrayList arrayList = new ArrayList();
			arrayList.add(new ConfigPropertyGroup(0, "license.add.group"));
			HashMap hashMap = new HashMap();
			ArrayList arrayList2 = new ArrayList();
			// The map key must equal the group id created just above so that the group finds its
			// properties.
			hashMap.put("license.add.group", arrayList2);
			ConfigProperty v = new ConfigProperty(0, "currentlicensekey", MULTILINE_TEXT, CoreSystemStructureProvider.INSTANCE.translate(settings, ConfigKey.LICENSEKEY.getKey(), new object[0]), null, null, null);
			arrayList2.add(v);
			ConfigRowAction[] result;
			if (settings.getLicense().isValid())
			{
				result = new ConfigRowAction[]
				{
					new ConfigRowAction(configAction, null, configCategory, arrayList, hashMap, null),
					new ConfigRowAction(configAction2, null, null, null, null, null)
				};
			}
			else
			{
				ConfigAction configAction3 = new ConfigAction("action.generateTrial", CoreSystemStructureProvider.INSTANCE.translate(settings, "action.generateTrial", new object[0]));
				result = new ConfigRowAction[]
				{
					new ConfigRowAction(configAction, null, configCategory, arrayList, hashMap, null),
					new ConfigRowAction(configAction2, null, null, null, null, null),
					new ConfigRowAction(configAction3, null, null, null, null, null)
				};
			}
			return result;
		}

		/// <summary>
		/// Returns an empty string for null or empty input. Otherwise it deserializes a list of
		/// LicenseEntry, skips entries with a null or empty key, removes each '#' comment from
		/// every key, and joins the results with commas.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			122,
			162,
			103,
			115,
			127,
			11,
			127,
			0,
			105,
			180,
			108,
			102,
			131,
			110,
			102,
			138,
			127,
			11,
			134,
			106,
			138,
			138,
			134
		})]
		public static string convertToLicenseList(string value)
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (value != null && value.Length > 0)
			{
				ArrayList arrayList = (ArrayList)new Json().fromJson(value, (java.lang.reflect.Type)new JsonParameterizedType(ikvm.@internal.ClassLiteral<ArrayList>.Value, new java.lang.reflect.Type[]
				{
					ikvm.@internal.ClassLiteral<LicenseEntry>.Value
				}));
				Iterator iterator = arrayList.iterator();
				while (iterator.hasNext())
				{
					LicenseEntry licenseEntry = (LicenseEntry)iterator.next();
					string text = licenseEntry.getLicenseKey();
					if (text != null && text.Length != 0)
					{
						while (true)
						{
							int num = text.IndexOf('#');
							if (num < 0)
							{
								break;
							}
							// A comment runs up to, but not including, the next newline, or to the
							// end of the text when no newline follows.
							int num2 = text.IndexOf('\n', num);
							if (num2 < 0)
							{
								num2 = text.Length;
							}
							// For "#c\nK", num is 0 and num2 is 2, so text becomes "\nK" and the
							// newline is kept.
							text = text.Substring(0, num) + text.Substring(num2);
						}
						if (stringBuilder.length() > 0)
						{
							stringBuilder.append(',');
						}
						stringBuilder.append(text);
					}
				}
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// These constants match the action ids passed to ConfigAction in getRowAction.
		/// </summary>
		public const string ACTION_IMPORT_LICENSE = "import.license.action";

		public const string ACTION_ADD_LICENSE = "license.add";

		public const string ACTION_TRIAL_LICENSE = "action.generateTrial";
	}
}
