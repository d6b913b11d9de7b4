namespace cytanor.report.util
{
	/// <summary>
	/// Finds the JDBC drivers and data factories that can serve as data sources: the drivers
	/// registered as service providers, and every concrete public class of the loaded assemblies
	/// that is a java.sql.Driver or a cytanor.report.database.DataFactory. The search of the
	/// assemblies runs once, behind a progress (see <see cref="getClassFinderForDriverAndDatabaseClasses"/>),
	/// and its result is kept until the next search.
	/// </summary>
	public class ClassFinder : java.lang.Object
	{
		private static java.lang.Class[] driverAndDatabaseClasses;

		/// <summary>The classes of the drivers that registered themselves with the DriverManager.</summary>
		public static java.lang.Class[] getAllDriverClassesWithServiceProvider()
		{
			java.util.ArrayList classes = new java.util.ArrayList();
			java.util.Enumeration drivers = java.sql.DriverManager.getDrivers();
			while (drivers.hasMoreElements())
			{
				java.lang.Class driverClass = java.lang.Object.instancehelper_getClass(drivers.nextElement());
				if (!classes.contains(driverClass))
				{
					classes.add(driverClass);
				}
			}
			return (java.lang.Class[])classes.toArray(new java.lang.Class[classes.size()]);
		}

		/// <summary>The drivers and data factories of the last search; searches first when there was none.</summary>
		public static java.lang.Class[] getAllDriverAndDatabaseClasses()
		{
			java.lang.Class[] classes = driverAndDatabaseClasses;
			if (classes == null)
			{
				ClassFinderProvider provider = new ClassFinderProvider();
				provider.run();
				classes = driverAndDatabaseClasses;
			}
			return classes;
		}

		/// <summary>A new search of the drivers and data factories, to be started as a thread.</summary>
		public static ClassFinderProvider getClassFinderForDriverAndDatabaseClasses()
		{
			return new ClassFinderProvider();
		}

		internal static void SetDriverAndDatabaseClasses(java.lang.Class[] classes)
		{
			driverAndDatabaseClasses = classes;
		}
	}

	/// <summary>
	/// The search of <see cref="ClassFinder"/> as a thread that reports its progress: the share of
	/// the loaded assemblies searched, in percent.
	/// </summary>
	public class ClassFinderProvider : cytanor.report.ProgressThread
	{
		private volatile int value;

		private volatile string message = "";

		public override int getValue()
		{
			return value;
		}

		public override string getMessage()
		{
			return message;
		}

		public override void run()
		{
			System.Type driverType = typeof(java.sql.Driver);
			System.Type factoryType = typeof(cytanor.report.database.DataFactory);
			java.util.ArrayList found = new java.util.ArrayList();
			System.Reflection.Assembly[] assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
			for (int i = 0; i < assemblies.Length && !isInterrupted(); i++)
			{
				message = assemblies[i].GetName().Name;
				System.Type[] types;
				try
				{
					types = assemblies[i].GetTypes();
				}
				catch (System.Reflection.ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (System.Type type in types)
				{
					if (type == null || !type.IsPublic || !type.IsClass || type.IsAbstract || type.IsGenericTypeDefinition)
					{
						continue;
					}
					if (driverType.IsAssignableFrom(type) || factoryType.IsAssignableFrom(type))
					{
						found.add((java.lang.Class)type);
					}
				}
				value = (i + 1) * 100 / assemblies.Length;
			}
			ClassFinder.SetDriverAndDatabaseClasses((java.lang.Class[])found.toArray(new java.lang.Class[found.size()]));
			value = getMaximum();
		}
	}
}
