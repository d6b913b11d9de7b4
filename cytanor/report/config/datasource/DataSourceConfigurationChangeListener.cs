/*
 * Callback for data source configurations that are added, removed or have a property changed; the
 * change call passes the configuration and three strings.
 */
using cytanor.report.config.datasource;
using IKVM.Attributes;
using Object=System.Object;
using String=System.String;

namespace cytanor.report.config.datasource {
[SourceFile("SourceFile")]
public interface DataSourceConfigurationChangeListener {
void addedDataSourceConfiguration(DataSourceConfiguration dsc);
void propertyChanged(DataSourceConfiguration dsc, String str1, String str2, String str3);
void removedDataSourceConfiguration(DataSourceConfiguration dsc);
}
}
