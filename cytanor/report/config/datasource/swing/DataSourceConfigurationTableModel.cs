/*
 * Shows the data source configurations of one type as a read-only two-column Swing table of name
 * and driver, optionally hiding those whose URL contains the placeholders {0}, {1} or {2}. The
 * constructor fills the list through reload and then registers the model with
 * DataSourceConfigurationManager. From then on, the add, remove and property-change callbacks
 * rebuild the list and fire the matching table events. The list is the only state the table
 * methods read, and every reload replaces its contents, so row indices can shift after any change.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report.config.datasource;

using IKVM.Attributes;

#pragma warning disable 1591

namespace cytanor.report.config.datasource.swing
{
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"cytanor.report.config.datasource.DataSourceConfigurationChangeListener"
	})]
	public class DataSourceConfigurationTableModel : javax.swing.table.DefaultTableModel, DataSourceConfigurationChangeListener
	{
		// Gives null instead of throwing for an index out of range, for example i = -1, or i = 3
		// when there are three rows.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 116, 98, 115, 147
		})]
		public virtual DataSourceConfiguration GetConfiguration(int i)
		{
			DataSourceConfiguration result;
			if (i >= 0 && i < configurations.size())
			{
				result = (DataSourceConfiguration)configurations.get(i);
			}
			else
			{
				result = null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 129, 97, 67, 233,
			43, 241, 72, 236, 78,
			104, 104, 103, 105
		})]
		public DataSourceConfigurationTableModel(int configurationType, bool b)
		{
			// The bool parameter only sets excludeParameterizedUrls.
			int num = b ? 1 : 0;
			this.dialogUtils = DialogUtils.getInstance(java.util.Locale.getDefault());
			this.configurations = new java.util.ArrayList();
			this.configurationType = configurationType;
			this.excludeParameterizedUrls = (num != 0);
			// Both fields must be set before reload, which reads them. Registration comes after
			// the first fill.
			this.reload();
			DataSourceConfigurationManager.addDataSourceConfigurationListener(this);
		}

		// Compares by reference, so an equal but distinct configuration object gives -1. This is a
		// linear scan over the current rows.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 110, 66, 113, 112,
			3, 231, 69
		})]
		public virtual int IndexOf(DataSourceConfiguration dsc)
		{
			for (int num = 0; num < this.configurations.size(); num++)
			{
				if (this.configurations.get(num) == dsc)
				{
					return num;
				}
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(115)]
		internal virtual DataSourceConfiguration[] GetConfigurationArray()
		{
			// Returns a new array in the current sorted and filtered order, so later reloads don't
			// change it.
			return (DataSourceConfiguration[])this.configurations.toArray(new DataSourceConfiguration[this.configurations.size()]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 88, 66, 109, 103,
			108, 107, 106, 105, 149,
			127, 57, 240, 58, 234,
			74
		})]
		private void reload()
		{
			// Clears and rebuilds the whole list on each call instead of patching it.
			DataSourceConfiguration[] dataSourceConfigurations = DataSourceConfigurationManager.getDataSourceConfigurations(this.configurationType);
			// Rows follow the natural order of DataSourceConfiguration, so the same set always
			// gives the same row order.
			java.util.Arrays.sort(dataSourceConfigurations);
			this.configurations.clear();
			for (int num = 0; num < dataSourceConfigurations.Length; num++)
			{
				string url = dataSourceConfigurations[num].getUrl();
				if (!this.excludeParameterizedUrls)
				{
					this.configurations.add(dataSourceConfigurations[num]);
				}
				else
				{
					// Keeps a configuration only if its URL has none of the three placeholders. A
					// URL containing {1} is dropped, while one with {3} is kept.
					if (!url.Contains("{0}"))
					{
						if (!url.Contains("{1}"))
						{
							if (!url.Contains("{2}"))
							{
								this.configurations.add(dataSourceConfigurations[num]);
							}
						}
					}
				}
			}
		}

		[LineNumberTable(66)]
		public override int getColumnCount()
		{
			// Column 0 is the configuration name and column 1 is the driver.
			return 2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 162, 115, 122,
			154
		})]
		public override string getColumnName(int column)
		{
			switch (column)
			{
			case 0:
				// Headers are localized message lookups. Any other column index gets null.
				return this.dialogUtils.getMsg("property_name", new object[0]);
			case 1:
				return this.dialogUtils.getMsg("driver", new object[0]);
			default:
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 120, 66, 105, 131
		})]
		public override int getRowCount()
		{
			// Gives 0 while the list is unassigned, as after the serialization constructor.
			if (this.configurations == null)
			{
				return 0;
			}
			return this.configurations.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 107, 130, 115, 118,
			138, 114, 100, 104, 109,
			131, 104, 109, 131, 135,
			138
		})]
		public override object getValueAt(int row, int column)
		{
			// The row must be in range, or ArrayList.get throws.
			DataSourceConfiguration dataSourceConfiguration = (DataSourceConfiguration)this.configurations.get(row);
			switch (column)
			{
			case 0:
				return dataSourceConfiguration.getConfigurationName();
			case 1:
			{
				// The driver column tries the stylesheet's display name first, then the driver
				// class name, then the database class name, and ends with an empty string. A
				// configuration with no stylesheet, an empty driver class name and a set database
				// class name shows the database class name.
				cytanor.report.config.datasource.widget.DriverStyleSheet driverStylesheetByDataSourceConfiguration = cytanor.report.config.datasource.widget.DriverStyleSheetFactory.getInstance(java.util.Locale.getDefault()).getDriverStylesheetByDataSourceConfiguration(dataSourceConfiguration);
				if (driverStylesheetByDataSourceConfiguration == null)
				{
					string driverClassname = dataSourceConfiguration.getDriverClassname();
					if (driverClassname != null && java.lang.String.instancehelper_length(driverClassname) > 0)
					{
						return driverClassname;
					}
					string databaseClassname = dataSourceConfiguration.getDatabaseClassname();
					if (databaseClassname != null && java.lang.String.instancehelper_length(databaseClassname) > 0)
					{
						return databaseClassname;
					}
					return "";
				}
				return driverStylesheetByDataSourceConfiguration.getDisplayName();
			}
			default:
				return null;
			}
		}

		[LineNumberTable(169)]
		public override bool isCellEditable(int row, int column)
		{
			// Every cell is read-only, whatever the row or column.
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 98, 130, 105, 101,
			103, 139
		})]
		public virtual void propertyChanged(DataSourceConfiguration dsc, string property, string oldval, string newval)
		{
			// The row index is found before reload. Because a rename or URL edit may move or hide
			// the row, the whole table is reported as changed.
			int num = this.IndexOf(dsc);
			if (num >= 0)
			{
				this.reload();
				this.fireTableDataChanged();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 95, 162, 103, 105,
			101, 139
		})]
		public virtual void addedDataSourceConfiguration(DataSourceConfiguration dsc)
		{
			// Reloads first so the new entry's row index exists. If the URL filter hides the
			// entry, IndexOf gives -1 and no event fires.
			this.reload();
			int num = this.IndexOf(dsc);
			if (num >= 0)
			{
				this.fireTableRowsInserted(num, num);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 91, 66, 105, 103,
			101, 139
		})]
		public virtual void removedDataSourceConfiguration(DataSourceConfiguration dsc)
		{
			// The index is taken before reload, because afterwards the entry is gone and IndexOf
			// would give -1.
			int num = this.IndexOf(dsc);
			this.reload();
			if (num >= 0)
			{
				this.fireTableRowsDeleted(num, num);
			}
		}

		// Leaves this class's own fields unassigned and doesn't register as a listener.
		[HideFromJava]
		protected DataSourceConfigurationTableModel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		private DialogUtils dialogUtils;

		[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/config/datasource/DataSourceConfiguration;>;")]
		private java.util.ArrayList configurations;

		// This and excludeParameterizedUrls are fixed at construction and decide which
		// configurations reload keeps.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int configurationType;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool excludeParameterizedUrls;
	}
}
