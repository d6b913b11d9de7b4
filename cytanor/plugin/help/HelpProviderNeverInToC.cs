/*
 * Base for providers whose pages are always hidden: both constructors pass no required permission,
 * and isVisible returns false for every page.
 */
using cytanor.permissions;
using IKVM.Attributes;

namespace cytanor.plugin.help
{
	[SourceFile("HelpProviderNeverInToC.java")]
	public abstract class HelpProviderNeverInToC : HelpProviderImpl
	{
		[LineNumberTable(new byte[]
		{
			159, 137, 98, 108
		})]
		public HelpProviderNeverInToC(string helpSetName, int priority) : base(helpSetName, priority, null)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 130, 109
		})]
		public HelpProviderNeverInToC(string helpPackage, string helpSetFileName, int priority) : base(helpPackage, helpSetFileName, priority, null)
		{
		}

		[LineNumberTable(42)]
		public override bool isVisible(HelpPage helpPage)
		{
			return false;
		}
	}
}
