/*
 * Wraps one report area as a band that owns a renderer for each of the area's sections. The
 * renderers are created in section order at construction, and each is given this band as its
 * parent. The band also holds its owning group bands, a numeric index, and a start/end range that
 * callers set and later test with MatchesRange. The band never reads these values itself.
 * AddSectionsTo hands the renderers to a caller's list, and CompleteSections applies duplicate
 * suppression to every section, which GroupBands triggers for its header and footer.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.@base
{
	[SourceFile("SourceFile")]
	public class AreaBand : PageBreakOptions
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private GroupBands owner;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Area area;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SectionRenderer[] sections;

		private int bandIndex;

		private int rangeStart;

		private int rangeEnd;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 132, 66, 106, 104, 104, 114, 109, 54, 167 })]
		public AreaBand(GroupBands owner, Area area)
			: base(area)
		{
			this.owner = owner;
			this.area = area;
			// The array is sized once from the area's section count at construction and never
			// resized, so getSectionCount always reports that count.
			sections = new SectionRenderer[area.getSectionCount()];
			int index = 0;
			while (true)
			{
				if (index >= sections.Length)
				{
					break;
				}
				sections[index] = new SectionRenderer(this, area.getSection(index));
				index++;
			}
		}

		[LineNumberTable(55)]
		public virtual GroupBands GetOwner()
		{
			return owner;
		}

		[LineNumberTable(64)]
		public virtual Area GetArea()
		{
			return area;
		}

		[LineNumberTable(143)]
		public virtual int GetRangeStart()
		{
			return rangeStart;
		}

		[LineNumberTable(151)]
		public virtual int GetRangeEnd()
		{
			return rangeEnd;
		}

		[LineNumberTable(new byte[] { 159, 111, 66, 104, 104 })]
		public virtual void SetRange(int start, int end)
		{
			rangeStart = start;
			rangeEnd = end;
		}

		[LineNumberTable(135)]
		public virtual bool MatchesRange(int start, int end)
		{
			// True only when both bounds equal what SetRange last stored; before any SetRange call
			// both fields are zero, so MatchesRange(0, 0) is true.
			return rangeStart == start && rangeEnd == end;
		}

		[LineNumberTable(75)]
		public virtual SectionRenderer GetSection(int index)
		{
			// The index is not checked here; a value outside 0 to getSectionCount() - 1 makes the
			// array access throw.
			return sections[index];
		}

		[LineNumberTable(84)]
		public virtual int getSectionCount()
		{
			return sections.Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 119, 130, 117, 41, 167 })]
		[Signature("(Ljava/util/List<Lcom/solrivik/report/renderer/base/v;>;)V")]
		public virtual void AddSectionsTo(java.util.List list)
		{
			SectionRenderer[] renderers = sections;
			int count = renderers.Length;
			int index = 0;
			while (true)
			{
				if (index >= count)
				{
					break;
				}
				SectionRenderer section = renderers[index];
				// Appends in section order without clearing the list first, so calling this twice
				// adds each renderer twice.
				list.add(section);
				index++;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 103, 130, 117, 39, 167 })]
		internal virtual void CompleteSections()
		{
			SectionRenderer[] renderers = sections;
			int count = renderers.Length;
			int index = 0;
			while (true)
			{
				if (index >= count)
				{
					break;
				}
				SectionRenderer section = renderers[index];
				section.ApplyDuplicateSuppression();
				index++;
			}
		}

		[LineNumberTable(new byte[] { 159, 116, 130, 104 })]
		public virtual void SetIndex(int index)
		{
			bandIndex = index;
		}

		[LineNumberTable(115)]
		public virtual int GetIndex()
		{
			return bandIndex;
		}
	}
}
