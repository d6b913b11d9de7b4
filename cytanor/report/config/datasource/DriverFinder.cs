/*
 * Builds the driver choices offered for a data source: rows of display name, class name, company
 * and version go into a caller-supplied list, and display names map to class names in a
 * caller-supplied map. getInstance caches one finder per locale language in a static map.
 * loadAllDrivers fills both collections in a fixed order: style-sheet entries, then a user-defined
 * placeholder row, then classes found through service providers, then all driver and database
 * classes.
 */
namespace cytanor.report.config.datasource
{
	public class DriverFinder : global::java.lang.Object
	{
		private global::java.util.Locale locale;

		/// <summary>
		/// Keyed by Locale.getLanguage(), so locales that differ only by country share one finder.
		/// </summary>
		private static global::java.util.Map instances;

		static DriverFinder()
		{
			instances = new global::java.util.HashMap();
		}

		public static global::cytanor.report.config.datasource.DriverFinder getInstance(global::java.util.Locale locale)
		{
			// For example, en_US and then en_GB both look up "en", so the second call returns the
			// finder built with the en_US locale.
			if (global::cytanor.report.config.datasource.DriverFinder.instances.get(locale.getLanguage()) == null)
			{
				global::cytanor.report.config.datasource.DriverFinder.instances.put(locale.getLanguage(), new global::cytanor.report.config.datasource.DriverFinder(locale));
			}
			return (global::cytanor.report.config.datasource.DriverFinder)global::cytanor.report.config.datasource.DriverFinder.instances.get(locale.getLanguage());
		}

		public virtual void loadAllDrivers(global::java.util.List rows, global::java.util.Map nameToDriver)
		{
			this.loadStyleSheetDrivers(rows, nameToDriver);
			this.loadDriverClasses(rows, nameToDriver, global::cytanor.report.util.ClassFinder.getAllDriverClassesWithServiceProvider());
			this.loadDriverClasses(rows, nameToDriver, global::cytanor.report.util.ClassFinder.getAllDriverAndDatabaseClasses());
		}

		private DriverFinder(global::java.util.Locale locale)
		{
			this.locale = locale;
		}

		private string getVersion(global::java.sql.Driver d)
		{
			// A driver reporting major 4 and minor 2 gives "4.2"; a null driver gives an empty
			// string.
			return null != d ? new global::java.lang.StringBuilder().append(d.getMajorVersion()).append(".").append(d.getMinorVersion()).toString() : "";
		}

		private void loadStyleSheetDrivers(global::java.util.List rows, global::java.util.Map nameToDriver)
		{
			global::cytanor.report.config.datasource.widget.DriverStyleSheet[] styleSheets = global::cytanor.report.config.datasource.widget.DriverStyleSheetFactory.getInstance(this.locale).getDriverStyleSheets();
			for (int i = 0; i < styleSheets.Length; i++)
			{
				global::cytanor.report.config.datasource.widget.DriverStyleSheet styleSheet = styleSheets[i];
				string driverClassName = styleSheet.getDriverClassName();
				string company = styleSheet.getDriverCompany();
				global::java.sql.Driver driver = global::cytanor.report.config.datasource.DataSourceConfiguration.getDriverObject(driverClassName);
				if (null != driver)
				{
					// The Access entry is dropped on non-Windows systems, and the continue also
					// skips its nameToDriver entry.
					string osName = global::java.lang.String.instancehelper_toLowerCase(global::java.lang.System.getProperty("os.name"));
					if (!osName.Contains("windows") && "File MS Access (*.mdb)".Equals(styleSheet.getDisplayName()))
					{
						continue;
					}
					rows.add(new object[] { styleSheet.getDisplayName(), driverClassName, company, this
						.getVersion(driver) });
				}
				else
				{
					// Reached when the driver class cannot be instantiated; the first
					// databaseClassName property with a non-empty default is taken, and entries
					// without one are skipped.
					string databaseClassName = null;
					for (int j = 0; j < styleSheet.getPropertyCount(); j++)
					{
						global::cytanor.report.config.datasource.widget.DriverProperty property = styleSheet.getDriverProperty(
							j);
						if (property.getName().Equals("databaseClassName") && property.getDefaultValue().Length != 0)
						{
							databaseClassName = property.getDefaultValue();
							break;
						}
					}
					if (null == databaseClassName)
						continue;
					try
					{
						global::java.lang.Class databaseClass = global::cytanor.classloader.LoaderUtils.classForName(databaseClassName, this);
						global::java.lang.Class dataFactoryClass = global::cytanor.classloader.LoaderUtils.classForName("cytanor.report.database.DataFactory", this);
						// Only DataFactory subtypes get a row, and its version is empty because
						// driver is null here; the map entry below is still added when the check
						// fails.
						if (dataFactoryClass.isAssignableFrom(databaseClass))
						{
							rows.add(new object[] { styleSheet.getDisplayName(), databaseClassName, company, this
								.getVersion(driver) });
						}
					}
					catch (global::java.lang.ClassNotFoundException)
					{
						continue;
					}
				}

				nameToDriver.put(styleSheet.getDisplayName(), styleSheet.getDriverClassName());
			}
			// Appended once after all style sheets, with empty class, company and version, and not
			// added to nameToDriver.
			rows.add(new object[] { global::cytanor.report.config.datasource.swing.DialogUtils.getInstance(this.locale).getMsg("dl.userDefinedDriver", new object[0]), 
				"", "", "" });
		}

		private void loadDriverClasses(global::java.util.List rows, global::java.util.Map nameToDriver, global::java.lang.Class[] driverClasses)
		{
			for (int i = 0; i < driverClasses.Length; i++)
			{
				global::java.sql.Driver driver = global::cytanor.report.config.datasource.DataSourceConfiguration.getDriverObject(driverClasses[i]);
				if (null != driver)
				{
					// The name comes from the instance's runtime class; it serves as both display
					// and class name, and put replaces any earlier map entry with the same key.
					string className = global::java.lang.Object.instancehelper_getClass(driver).getName();
					rows.add(new object[] { className, className, "", this.getVersion(driver) });
					nameToDriver.put(className, className);
				}
			}
		}
	}
}
