/*
 * Pairs a report group with bands for its header and footer areas. Each band is built only when
 * the group has that area, and each takes this object as its owner. CompleteBands applies
 * duplicate suppression to every section of whichever bands exist.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.@base
{
	[SourceFile("SourceFile")]
	public class GroupBands : java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Group group;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private AreaBand headerBand;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private AreaBand footerBand;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 66, 105, 136, 104, 148, 104, 116 })]
		public GroupBands(Group g)
		{
			group = g;
			Area headerArea = g.getHeader();
			// A null band means the group has no header, so callers of GetHeader must check for
			// null; the footer works the same way.
			headerBand = ((headerArea != null) ? new AreaBand(this, headerArea) : null);
			Area footerArea = g.getFooter();
			footerBand = ((footerArea != null) ? new AreaBand(this, footerArea) : null);
		}

		[LineNumberTable(44)]
		public virtual Group GetGroup()
		{
			return group;
		}

		[LineNumberTable(53)]
		public virtual AreaBand GetHeader()
		{
			return headerBand;
		}

		[LineNumberTable(62)]
		public virtual AreaBand GetFooter()
		{
			return footerBand;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 125, 98, 105, 140, 105, 142 })]
		public virtual void CompleteBands()
		{
			if (headerBand != null)
			{
				headerBand.CompleteSections();
			}
			if (footerBand != null)
			{
				footerBand.CompleteSections();
			}
		}
	}
}
