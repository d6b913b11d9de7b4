/*
 * Immutable value holder pairing a data source name and driver with an integer scope, all set once
 * in the constructor and only read through the getters.
 */
using System;

namespace cytanor.report.config.datasource
{
	public class DatasourceModel : global::java.lang.Object
	{
		private int scope;

		private global::System.String name;

		private global::System.String driver;

		public DatasourceModel(int scope, global::System.String name, global::System.String driver)
		{
			this.scope = scope;
			this.name = name;
			this.driver = driver;
		}

		public virtual int getScope()
		{
			return this.scope;
		}

		public virtual global::System.String getName()
		{
			return this.name;
		}

		public virtual global::System.String getDriver()
		{
			return this.driver;
		}
	}
}
