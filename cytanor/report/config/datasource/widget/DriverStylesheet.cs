/*
 * Describes one database driver: its display name, class name, company and URL, plus optional help
 * and description text and a list of driver properties. Properties are split on add into
 * connection properties (group "driver.group.inetproperties") and all others. Both lists are
 * exposed through one index space in which the other properties come first. Most text getters
 * return "" in place of null.
 */
namespace cytanor.report.config.datasource.widget
{
	public class DriverStyleSheet : global::java.lang.Object
	{
		private global::System.String displayName;

		private global::System.String className;

		private global::System.String url;

		private global::System.String help;

		private global::System.String description;

		/// <summary>
		/// Properties of every group other than "driver.group.inetproperties", kept in insertion
		/// order.
		/// </summary>
		private global::java.util.ArrayList dp;

		private global::java.util.ArrayList connectionProperties;

		private global::System.String driverCompany;

		internal DriverStyleSheet(global::System.String displayName, global::System.String className, global::System.String driverCompany, global::System.String url)
		{
			this.help = null;
			this.description = null;
			this.dp = new global::java.util.ArrayList();
			this.connectionProperties = new global::java.util.ArrayList();
			this.displayName = displayName;
			this.className = className;
			this.driverCompany = driverCompany;
			this.url = url;
		}

		/// <summary>
		/// Searches only the list that AddProperty would use for this group. Returns the first
		/// entry whose name and group both equal the arguments, or null when none matches.
		/// </summary>
		internal virtual global::cytanor.report.config.datasource.widget.DriverProperty FindProperty(global::System.String group, global::System.String key)
		{
			global::java.util.ArrayList dps;
			if ("driver.group.inetproperties".Equals(group))
			{
				dps = this.connectionProperties;
			}
			else
			{
				dps = this.dp;
			}
			for (int counter = 0; counter < dps.size(); counter++)
			{
				cytanor.report.config.datasource.widget.DriverProperty driverProperty = (cytanor.report.config.datasource.widget.DriverProperty
					)dps.@get(counter);
				if (driverProperty.getName().Equals(key) && driverProperty.getGroup().Equals(group))
				{
					return driverProperty;
				}
			}
			return null;
		}

		internal virtual void AddProperty(global::cytanor.report.config.datasource.widget.DriverProperty dp)
		{
			if ("driver.group.inetproperties".Equals(dp.getGroup()))
			{
				this.connectionProperties.add(dp);
			}
			else
			{
				this.dp.add(dp);
			}
		}

		public virtual void addHelp(global::System.String help)
		{
			this.help = help;
		}

		public virtual global::System.String getDisplayName()
		{
			return (this.displayName == null) ? "" : this.displayName;
		}

		public virtual global::System.String getDriverClassName()
		{
			return (this.className == null) ? "" : this.className;
		}

		/// <summary>
		/// Indexes the combined list, other properties first: with 3 other and 2 connection
		/// properties, idx 1 gives the second other property and idx 4 gives connectionProperties
		/// item 1. Valid indices run from 0 to getPropertyCount minus one.
		/// </summary>
		public virtual global::cytanor.report.config.datasource.widget.DriverProperty getDriverProperty(int idx)
		{
			int size = this.dp.size();
			if (idx < size)
			{
				return (cytanor.report.config.datasource.widget.DriverProperty)this.dp.@get(idx);
			}
			return (cytanor.report.config.datasource.widget.DriverProperty)this.connectionProperties.@get(
				idx - size);
		}

		public virtual int getPropertyCount()
		{
			return this.dp.size() + this.connectionProperties.size();
		}

		public virtual global::System.String getUrl()
		{
			return (this.url == null) ? "" : this.url;
		}

		internal virtual void setDescription(global::System.String description)
		{
			this.description = description;
		}

		public virtual global::System.String getHelp()
		{
			return (this.help == null) ? "" : this.help;
		}

		public virtual global::System.String getDescription()
		{
			return (this.description == null) ? "" : this.description;
		}

		/// <summary>
		/// Joins the raw fields with spaces, so a null field appears as "null" rather than "".
		/// </summary>
		public override global::System.String toString()
		{
			global::java.lang.StringBuffer ret = new global::java.lang.StringBuffer(100);
			ret.append(this.displayName).append(" ").append(this.className).append(" ").append(this.url);
			return ret.toString();
		}

		/// <summary>
		/// Unlike the other text getters, returns null when no company was given.
		/// </summary>
		public virtual global::System.String getDriverCompany()
		{
			return this.driverCompany;
		}
	}
}
