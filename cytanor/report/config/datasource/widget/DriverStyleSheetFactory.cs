/*
 * Builds, caches per locale language, and searches a list of driver style sheets read from XML
 * resources named in index files. The constructor loads everything: LoadStyleSheets reads each
 * index line, and LoadStyleSheet parses that driver XML. LoadStyleSheet then merges a shared
 * parameter group and the driver's own parameter groups into the sheet through ReadParamGroup.
 * GetLocalizedText picks text in the stored language. Lookups search the loaded array by display
 * name, or by driver class and URL with ComputeMatchScore choosing among candidates. Factories are
 * shared through a static map that getInstance guards with a lock.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.net;
using java.util;

namespace cytanor.report.config.datasource.widget
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class DriverStyleSheetFactory : Object
	{
		public const int PROPERTY_TYPE_STRING = 1;

		public const int PROPERTY_TYPE_INTEGER = 2;

		public const int PROPERTY_TYPE_BOOLEAN = 3;

		public const int PROPERTY_TYPE_FILE = 4;

		public const int PROPERTY_TYPE_SEARCH_CATALOG = 6;

		public const int PROPERTY_TYPE_PASSWORD = 7;

		public const int PROPERTY_TYPE_FOLDER = 8;

		public const int PROPERTY_TYPE_HIDDEN = 9;

		/// <summary>
		/// Loaded sheets, assigned in the finally block of LoadStyleSheets, so after construction
		/// this holds whatever was loaded, possibly an empty array.
		/// </summary>
		private DriverStyleSheet[] styleSheets;

		/// <summary>
		/// Language code cut at the first underscore; GetLocalizedText compares child node names
		/// against it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string language;

		/// <summary>
		/// Factories keyed by the locale's language string, shared by every caller and locked in
		/// getInstance.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/solrivik/report/config/datasource/widget/DriverStyleSheetFactory;>;")]
		private static Map instances;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private DriverStyleSheetFactory(Locale locale)
		{
			styleSheets = null;
			string text = locale.getLanguage();
			// Keeps only the part before an underscore, so "de_CH" becomes "de" and matches child
			// tags named by bare language codes.
			if (text.Contains("_"))
			{
				text = text.Substring(0, text.IndexOf('_'));
			}
			language = text;
			LoadStyleSheets();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ReadParamGroup(ConfigNode node, DriverStyleSheet driverStyleSheet)
		{
			// The group name scopes each property: FindProperty looks a param up by group and
			// param name together.
			string text = node.GetProperty("name");
			ElementList children = node.GetChildNodes();
			string text2 = null;
			// Only the first displayname child labels the group, and that label is passed to every
			// property created in it.
			Iterator iterator = children.iterator();
			while (iterator.hasNext())
			{
				ConfigNode node2 = (ConfigNode)iterator.next();
				if (node2.getName().Equals("displayname"))
				{
					text2 = this.GetLocalizedText(node2);
					break;
				}
			}
			int num = 0;
			while (num < children.Count())
			{
				ConfigNode node3 = children.GetElement(num);
				if (node3.getName().Equals("param"))
				{
					string text3 = node3.GetProperty("name");
					string text4 = node3.GetProperty("type");
					string text5 = node3.GetProperty("default");
					// A param already present in this group, for example from the shared
					// inetproperties.xml read first, is updated, not duplicated. Its default is
					// replaced, but its type changes only when the new type is "Hidden". So a
					// driver file can hide a shared field but cannot otherwise retype it.
					DriverProperty driverProperty = driverStyleSheet.FindProperty(text, text3);
					if (driverProperty == null)
					{
						driverProperty = new DriverProperty(text3, text, text2, text4, text5);
						driverStyleSheet.AddProperty(driverProperty);
					}
					else
					{
						driverProperty.setDefaultValue(text5);
						if ("Hidden".Equals(text4))
						{
							driverProperty.SetType(text4);
						}
					}
					// Nested nodes refine the property: displayname replaces the label, each value
					// adds one choice per displayname child under its key, and help sets the help
					// text.
					ElementList children2 = node3.GetChildNodes();
					int num2 = 0;
					while (num2 < children2.Count())
					{
						ConfigNode node4 = children2.GetElement(num2);
						if (node4.getName().Equals("displayname"))
						{
							driverProperty.setDisplayName(this.GetLocalizedText(node4));
						}
						else if (node4.getName().Equals("value"))
						{
							string text6 = node4.GetProperty("key");
							ElementList children3 = node4.GetChildNodes();
							int num3 = 0;
							while (num3 < children3.Count())
							{
								ConfigNode node5 = children3.GetElement(num3);
								if (node5.getName().Equals("displayname"))
								{
									driverProperty.AddValueChoice(text6, this.GetLocalizedText(node5));
								}
								num3++;
							}
						}
						else if (node4.getName().Equals("help"))
						{
							driverProperty.SetHelpText(this.GetLocalizedText(node4));
						}
						num2++;
					}
				}
				num++;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int ComputeMatchScore(DriverStyleSheet driverStyleSheet, DataSourceConfiguration dataSourceConfiguration)
		{
			// A non-empty databaseClassName default in the sheet must equal the configuration's
			// database class name, or the sheet is rejected with -1, below any real score.
			string text = null;
			for (int i = 0; i < driverStyleSheet.getPropertyCount(); i++)
			{
				DriverProperty driverProperty = driverStyleSheet.getDriverProperty(i);
				if (driverProperty.getName().Equals("databaseClassName"))
				{
					text = driverProperty.getDefaultValue();
					break;
				}
			}
			if (text != null && text.Trim().Length != 0)
			{
				string databaseClassname = dataSourceConfiguration.getDatabaseClassname();
				if (!text.Equals(databaseClassname))
				{
					return -1;
				}
			}
			int num = 0;
			string[] driverSpecificProperties = dataSourceConfiguration.getDriverSpecificProperties();
			string[] array = new string[driverStyleSheet.getPropertyCount()];
			for (int j = 0; j < driverStyleSheet.getPropertyCount(); j++)
			{
				array[j] = driverStyleSheet.getDriverProperty(j).getName();
			}
			// Each configured entry counts at most once, because of the break, even if the sheet
			// holds that name in several groups.
			for (int k = 0; k < driverSpecificProperties.Length; k++)
			{
				string text2 = driverSpecificProperties[k];
				for (int l = 0; l < array.Length; l++)
				{
					if (text2.Equals(array[l]))
					{
						num++;
						break;
					}
				}
			}
			int num2 = num * 100;
			int num3 = driverSpecificProperties.Length;
			// If no driver-specific property is set, the score is 0. Otherwise
			// the score is the share of configured property names the template knows, as a
			// percentage: 3 of 4 known gives 300 / 4 = 75.
			int num4 = (num3 == 0) ? 0 : num2 / num3;
			return num4;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string ReplaceLast(string text, string text2, string text3)
		{
			// Finds the last match case-insensitively by upper-casing both strings, then splices
			// the replacement into the original text. For example, ("help.html", ".", "_de.")
			// gives "help_de.html". With no match the text comes back unchanged.
			int num = text.ToUpper().LastIndexOf(text2.ToUpper(), global::System.StringComparison.Ordinal);
			if (num != -1)
			{
				text = text.Substring(0, num) + text3 + text.Substring(num + text2.Length);
			}
			return text;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/util/List<Lcom/solrivik/report/config/datasource/widget/DriverStyleSheet;>;)V")]
		private void LoadStyleSheet(string str, List l)
		{
			try
			{
				// Index lines that don't end in .xml, blank lines included, are skipped without a
				// warning.
				if (!str.EndsWith(".xml", global::System.StringComparison.Ordinal))
				{
					return;
				}
				URL resource = global::cytanor.classloader.LoaderUtils.getResource("com/solrivik/report/config/datasource/stylesheets/" + str, this);
				if (resource == null)
				{
					if (BaseUtils.isWarning())
					{
						BaseUtils.warning("Can't find " + str);
					}
					return;
				}
				ConfigParser parser = new ConfigParser();
				ConfigNode node = parser.Parse(resource.openStream());
				// Only a root element rendering as a Driver tag becomes a style sheet; any other
				// file is ignored.
				if (!node.toString().StartsWith("<Driver ", global::System.StringComparison.Ordinal))
				{
					return;
				}
				string text = node.GetProperty("name");
				string text2 = node.GetProperty("class");
				string text3 = node.GetProperty("url");
				string text4 = node.GetProperty("company");
				int num = 0;
				// Display names stay unique: a driver whose name was already loaded, from an
				// earlier line or index file, is dropped, so the first one wins.
				while (num < l.size())
				{
					DriverStyleSheet driverStyleSheet = (DriverStyleSheet)l.get(num);
					if (driverStyleSheet.getDisplayName().Equals(text))
					{
						return;
					}
					num++;
				}
				// The sheet joins the list before its help and properties are read, so a later
				// failure still leaves a partly filled sheet in the list.
				DriverStyleSheet driverStyleSheet2 = new DriverStyleSheet(text, text2, text4, text3);
				l.add(driverStyleSheet2);
				string text5 = node.GetProperty("help");
				if (text5 != null && text5.Length > 0)
				{
					// Help is looked up from most to least specific using the default locale. For
					// example, help.html under de_DE tries help_de_DE.html, then help_de.html,
					// then help.html.
					string language = Locale.getDefault().getLanguage();
					string country = Locale.getDefault().getCountry();
					InputStream inputStream = OpenStream(ReplaceLast(text5, ".", "_" + language + "_" + country + "."));
					if (inputStream == null)
					{
						inputStream = OpenStream(ReplaceLast(text5, ".", "_" + language + "."));
					}
					if (inputStream == null)
					{
						inputStream = OpenStream(text5);
					}
					if (inputStream != null)
					{
						driverStyleSheet2.addHelp(global::cytanor.lib.util.IOFunctions.readAsciiString(inputStream));
					}
				}
				// The shared parameter group is read before the driver's own groups, so the
				// driver's params update the shared ones through ReadParamGroup.
				URL resource2 = global::cytanor.classloader.LoaderUtils.getResource("com/solrivik/report/config/datasource/stylesheets/inetproperties.xml", this);
				if (resource2 == null)
				{
					if (BaseUtils.isWarning())
					{
						BaseUtils.warning("Can't find inetproperties.xml");
					}
				}
				else
				{
					ConfigNode node2 = parser.Parse(resource2.openStream());
					if (node2.getName().Equals("paramgroup"))
					{
						this.ReadParamGroup(node2, driverStyleSheet2);
					}
				}
				ElementList children = node.GetChildNodes();
				for (int i = 0; i < children.Count(); i++)
				{
					ConfigNode node3 = children.GetElement(i);
					if (node3.getName().Equals("description"))
					{
						driverStyleSheet2.setDescription(this.GetLocalizedText(node3));
					}
					if (node3.getName().Equals("paramgroup"))
					{
						this.ReadParamGroup(node3, driverStyleSheet2);
					}
				}
			}
			catch (global::System.Exception ex)
			{
				// Java exceptions are logged and swallowed so one broken file doesn't stop the
				// rest; anything that doesn't map to one is rethrown.
				global::java.lang.Exception ex2 = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (ex2 == null)
				{
					throw;
				}
				BaseUtils.error("Error Loading Driver Style:" + str);
				BaseUtils.error(ex2);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string GetLocalizedText(ConfigNode node)
		{
			string text = null;
			ElementList children = node.GetChildNodes();
			// If several children match the language, the last one wins. With no match, the node's
			// own value is used, and an empty string is returned instead of null.
			for (int i = 0; i < children.Count(); i++)
			{
				ConfigNode node2 = children.GetElement(i);
				if (node2.getName().Equals(this.language))
				{
					text = node2.getValue();
				}
			}
			if (text == null)
			{
				text = node.getValue();
			}
			if (text != null)
			{
				return text;
			}
			return "";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private InputStream OpenStream(string str)
		{
			InputStream result = null;
			try
			{
				// A missing class-relative resource gives a null URL, so the chained openStream
				// throws and the path is then tried as a plain file; if both fail, null is
				// returned.
				result = global::ikvm.runtime.Util.getClassFromObject(this).getResource(str).openStream();
			}
			catch (global::System.Exception)
			{
				try
				{
					result = new FileInputStream(str);
				}
				catch (global::System.Exception)
				{
				}
			}
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LoadStyleSheets()
		{
			ArrayList arrayList = new ArrayList();
			try
			{
				// Every index file visible to the loader is read into one list, so duplicate
				// driver names across index files are dropped too.
				Enumeration enm = global::cytanor.classloader.LoaderUtils.getResources("com/solrivik/report/config/datasource/widget/StyleSheetIndex.txt", this);
				if (!enm.hasMoreElements())
				{
					if (BaseUtils.isWarning())
					{
						BaseUtils.warning("Can't find 'StyleSheetIndex.txt'");
					}
					// Returning here still runs the finally block, which leaves an empty array.
					return;
				}
				global::java.lang.Exception lastError = null;
				while (enm.hasMoreElements())
				{
					URL env = (URL)enm.nextElement();
					// A failing index file is logged and the loop moves on; after all files are
					// tried, the last such error is logged again.
					try
					{
						BufferedReader br = new BufferedReader(new InputStreamReader(env.openStream()));
						string line;
						while ((line = br.readLine()) != null)
						{
							LoadStyleSheet(line, arrayList);
						}
						br.close();
					}
					catch (global::System.Exception ex)
					{
						global::java.lang.Exception ex2 = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
						if (ex2 == null)
						{
							throw;
						}
						lastError = ex2;
						BaseUtils.error(env + " - " + ex2);
					}
				}
				if (lastError != null)
				{
					BaseUtils.error(lastError);
				}
			}
			catch (global::System.Exception ex3)
			{
				global::java.lang.Exception ex4 = ByteCodeHelper.MapException<global::java.lang.Exception>(ex3, ByteCodeHelper.MapFlags.None);
				if (ex4 == null)
				{
					throw;
				}
				BaseUtils.error(ex4);
			}
			finally
			{
				// Runs on every path, so a load never leaves styleSheets null, even when no index
				// file exists.
				styleSheets = new DriverStyleSheet[arrayList.size()];
				arrayList.toArray(styleSheets);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static DriverStyleSheetFactory getInstance(Locale locale)
		{
			// Lookup and creation happen under one lock, so two threads asking for the same
			// language share one factory; the full load runs inside the lock.
			lock (instances)
			{
				DriverStyleSheetFactory driverStyleSheetFactory = (DriverStyleSheetFactory)instances.get(locale.getLanguage());
				if (driverStyleSheetFactory == null)
				{
					driverStyleSheetFactory = new DriverStyleSheetFactory(locale);
					instances.put(locale.getLanguage(), driverStyleSheetFactory);
				}
				return driverStyleSheetFactory;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual DriverStyleSheet[] getDriverStyleSheets()
		{
			if (styleSheets == null)
			{
				LoadStyleSheets();
			}
			return styleSheets;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual DriverStyleSheet getDriverStylesheetByDataSourceConfiguration(DataSourceConfiguration dsc)
		{
			if (styleSheets == null)
			{
				LoadStyleSheets();
			}
			DriverStyleSheet result = null;
			int num = -1;
			// Candidates need an equal driver class and URL, and the highest score wins. Ties keep
			// the earlier sheet because the comparison is strict. A score of -1 never beats the
			// starting -1, so null comes back if every candidate is rejected.
			for (int i = 0; i < styleSheets.Length; i++)
			{
				DriverStyleSheet driverStyleSheet = styleSheets[i];
				if (driverStyleSheet.getDriverClassName().Equals(dsc.getDriverClassname()) && driverStyleSheet.getUrl().Equals(dsc.getUrl()))
				{
					int num2 = ComputeMatchScore(driverStyleSheet, dsc);
					if (num2 > num)
					{
						result = driverStyleSheet;
						num = num2;
					}
				}
			}
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual DriverStyleSheet getDriverStylesheet(string driverStyleSheetName)
		{
			if (styleSheets == null)
			{
				LoadStyleSheets();
			}
			// Returns the first sheet with that exact display name, or null when none matches.
			for (int i = 0; i < styleSheets.Length; i++)
			{
				if (styleSheets[i].getDisplayName().Equals(driverStyleSheetName))
				{
					return styleSheets[i];
				}
			}
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual DriverStyleSheet getDefaultDriverStyleSheet()
		{
			if (styleSheets == null)
			{
				LoadStyleSheets();
			}
			// A sheet named "DefaultDriver" must be loaded; otherwise this throws, with the number
			// of loaded sheets in the message.
			for (int i = 0; i < styleSheets.Length; i++)
			{
				if (styleSheets[i].getDisplayName().Equals("DefaultDriver"))
				{
					return styleSheets[i];
				}
			}
			throw new RuntimeException("No default stylesheets loaded. " + styleSheets.Length.ToString());
		}

		static DriverStyleSheetFactory()
		{
			// Created in the static constructor, so the map exists before any getInstance call
			// locks on it.
			instances = new HashMap();
		}
	}
}
