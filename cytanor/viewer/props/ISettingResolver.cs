/*
 * Gets and sets default settings by key; GetSetting may throw IllegalArgumentException.
 */
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.viewer.props
{
	[SourceFile("SourceFile")]
	public interface ISettingResolver
	{
		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		DefaultSetting GetSetting(DefaultSetting.SettingKey ds);
		
		void SetSetting(DefaultSetting.SettingKey ds1, DefaultSetting ds2);
	}
}
