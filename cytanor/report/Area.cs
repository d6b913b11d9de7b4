/*
 * Keeps an area's ordered sections consistent as sections are added, removed, merged or reordered.
 * This includes fixing line elements whose end section changes. The area writes itself as an Area
 * XML element with an optional AreaProperties block followed by each section's XML. It reads
 * itself back through parseElement, which maps child tag names to AreaTag values and reuses or
 * creates sections in order. A per-subreport counter kept in the parser map drives that section
 * order, and parseEndElement clears it. The area's position and owning group are found by scanning
 * the renderer's groups. Background color is not kept on areas: its getters return fixed values
 * and its setters do nothing.
 */
using System;
using System.Runtime.Serialization;
using java.io;
using java.util;
using cytanor.report.i18n;
using cytanor.report.parser;

namespace cytanor.report
{

	/// <summary>
	/// Represents an area within a report.<p>
	///
	/// Each type has lots of proberties that conntrol
	/// the behavior of the area.<p>
	///
	/// Each area has its own set of sections which can be retrieved by
	/// <see cref="getSection(int)"/>. To add a new section, use
	/// <see cref="addSection()"/>.<p><p>
	///
	/// </summary>
	/// <seealso cref="Section"/>
	[Serializable]
	public class Area : Region
	{
		/// <summary>Class initialisation hook its users call before creating instances (as Text.InitializeStatics6).</summary>
		public static void InitializeTypes()
		{
		}


		/// <summary>
		/// Maps each AreaTag ordinal to the case number used by parseElement's switch. Tags not
		/// listed stay 0 and fall to the default branch; for example, SuppressTag has ordinal 7,
		/// gets 0, and is loaded as an attribute.
		/// </summary>
		internal static class AreaSwitchMap
		{
			internal static int[] CkiOrdinals;

			static AreaSwitchMap()
			{
				CkiOrdinals = new int[AreaTag.values().Length];
				CkiOrdinals[AreaTag.AreaPropertiesTag.ordinal()] = 1;
				CkiOrdinals[AreaTag.PropertyFormulaTag.ordinal()] = 2;
				CkiOrdinals[AreaTag.SectionTag.ordinal()] = 3;
			}
		}

		/// <summary>
		/// A fixed set of 18 tags whose names equal the XML element names they stand for; each
		/// value's ordinal is its position in allValues.
		/// </summary>
		[Serializable]
		public sealed class AreaTag : java.lang.Enum
		{
			internal static AreaTag DefaultAttributeTag;

			internal static AreaTag AreaPropertiesTag;

			internal static AreaTag SectionTag;

			internal static AreaTag PropertyFormulaTag;

			internal static AreaTag SectionPropertiesTag;

			internal static AreaTag ElementTag;

			internal static AreaTag DrillDownTag;

			internal static AreaTag SuppressTag;

			internal static AreaTag KeepTogetherTag;

			internal static AreaTag PrintAtBottomOfPageTag;

			internal static AreaTag NewPageBeforeTag;

			internal static AreaTag NewPageAfterTag;

			internal static AreaTag ResetPageNumberAfterTag;

			internal static AreaTag SuppressEmptySectionTag;

			internal static AreaTag UnderlayFollowingSectionTag;

			internal static AreaTag HoldMinimalPagefooterFreeTag;

			internal static AreaTag BackgroundColorTag;

			internal static AreaTag UnknownTag;

			private static HashMap tagsByName;

			private static AreaTag[] allValues;

			/// <summary>
			/// Looks the name up in tagsByName and never returns null. A name missing from the map
			/// yields UnknownTag, and "Unknown" itself is never put in the map, so it reaches
			/// UnknownTag through the same fallback.
			/// </summary>
			protected internal static AreaTag FromTagName(string str)
			{
				AreaTag areaTag = (AreaTag)tagsByName.get(str);
				if (areaTag != null)
				{
					return areaTag;
				}
				return UnknownTag;
			}

			public static AreaTag[] values()
			{
				// Returns a copy so callers cannot reorder or replace entries in the shared array.
				return (AreaTag[])allValues.Clone();
			}

			private AreaTag(string str, int i)
			: base(str, i)
			{
			}

			public static AreaTag valueOf(string name)
			{
				// Resolves the name through the base enum lookup rather than tagsByName, so an
				// unknown name does not fall back to UnknownTag here.
				return (AreaTag)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<AreaTag>.Value, name);
			}

			static AreaTag()
			{
				DefaultAttributeTag = new AreaTag("DefaultAttribute", 0);
				AreaPropertiesTag = new AreaTag("AreaProperties", 1);
				SectionTag = new AreaTag("Section", 2);
				PropertyFormulaTag = new AreaTag("PropertyFormula", 3);
				SectionPropertiesTag = new AreaTag("SectionProperties", 4);
				ElementTag = new AreaTag("Element", 5);
				DrillDownTag = new AreaTag("DrillDown", 6);
				SuppressTag = new AreaTag("Suppress", 7);
				KeepTogetherTag = new AreaTag("KeepTogether", 8);
				PrintAtBottomOfPageTag = new AreaTag("PrintAtBottomOfPage", 9);
				NewPageBeforeTag = new AreaTag("NewPageBefore", 10);
				NewPageAfterTag = new AreaTag("NewPageAfter", 11);
				ResetPageNumberAfterTag = new AreaTag("ResetPageNumberAfter", 12);
				SuppressEmptySectionTag = new AreaTag("SuppressEmptySection", 13);
				UnderlayFollowingSectionTag = new AreaTag("UnderlayFollowingSection", 14);
				HoldMinimalPagefooterFreeTag = new AreaTag("HoldMinimalPagefooterFree", 15);
				BackgroundColorTag = new AreaTag("BackgroundColor", 16);
				UnknownTag = new AreaTag("Unknown", 17);
				// The array order must match the ordinals given above, because AreaSwitchMap is
				// sized from values() and indexed by ordinal.
				allValues = new AreaTag[18]
				{
					DefaultAttributeTag,
					AreaPropertiesTag,
					SectionTag,
					PropertyFormulaTag,
					SectionPropertiesTag,
					ElementTag,
					DrillDownTag,
					SuppressTag,
					KeepTogetherTag,
					PrintAtBottomOfPageTag,
					NewPageBeforeTag,
					NewPageAfterTag,
					ResetPageNumberAfterTag,
					SuppressEmptySectionTag,
					UnderlayFollowingSectionTag,
					HoldMinimalPagefooterFreeTag,
					BackgroundColorTag,
					UnknownTag
				};
				tagsByName = new HashMap();
				tagsByName.put("DefaultAttribute", DefaultAttributeTag);
				tagsByName.put("AreaProperties", AreaPropertiesTag);
				tagsByName.put("Section", SectionTag);
				tagsByName.put("PropertyFormula", PropertyFormulaTag);
				tagsByName.put("SectionProperties", SectionPropertiesTag);
				tagsByName.put("Element", ElementTag);
				tagsByName.put("DrillDown", DrillDownTag);
				tagsByName.put("Suppress", SuppressTag);
				tagsByName.put("KeepTogether", KeepTogetherTag);
				tagsByName.put("PrintAtBottomOfPage", PrintAtBottomOfPageTag);
				tagsByName.put("NewPageBefore", NewPageBeforeTag);
				tagsByName.put("NewPageAfter", NewPageAfterTag);
				tagsByName.put("ResetPageNumberAfter", ResetPageNumberAfterTag);
				tagsByName.put("SuppressEmptySection", SuppressEmptySectionTag);
				tagsByName.put("UnderlayFollowingSection", UnderlayFollowingSectionTag);
				tagsByName.put("HoldMinimalPagefooterFree", HoldMinimalPagefooterFreeTag);
				tagsByName.put("BackgroundColor", BackgroundColorTag);
			}
		}

		/// <summary>
		/// Null until the first section is added. Every add, remove or move replaces this array
		/// with a new one instead of changing it in place.
		/// </summary>
		internal Section[] Sections;

		private static cytanor.report.list.TypedValueMap typedValueMap;

		internal Area(int type, ReportRendererBase renderer)
		: base(type, renderer)
		{
		}

		/// <summary>
		/// Creates a new section at the area's end.
		/// </summary>
		public virtual Section addSection()
		{
			// A new section takes the area's type. Its width is the printable width, e.g. paper
			// 12000 minus margins 700 and 700 gives 10600, and its height starts at 375.
			Section section = new Section(type, Renderer);
			section.width = Renderer.getReportProperties().getPaperWidth() - Renderer.getReportProperties().getMarginRight() - Renderer.getReportProperties().getMarginLeft();
			section.Height = 375;
			// The section is always appended last, either into a fresh one-slot array or into a
			// copy one slot longer.
			if (Sections == null || Sections.Length == 0)
			{
				Sections = new Section[1];
				Sections[0] = section;
			}
			else
			{
				int count = Sections.Length;
				Section[] newSections = new Section[count + 1];
				int i = 0;
				while (i < count)
				{
					newSections[i] = Sections[i];
					i++;
				}
				newSections[i] = section;
				Sections = newSections;
			}
			// The lookup finds the section just appended, so its ID equals its new index, e.g. 3
			// when three sections already existed. A ReportException is passed to BaseUtils.error
			// instead of being thrown.
			try
			{
				section.SetSectionId(IndexOfSection(section));
			}
			catch (ReportException ex)
			{
				BaseUtils.error(ex);
			}
			// The renderer's section cache is cleared after the array changes, as removeSection
			// also does.
			Renderer.ClearSectionCache();
			return section;
		}

		public virtual Section getSection(int idx)
		{
			// A null array counts as zero sections, so every index is out of range and throws.
			int num = ((Sections != null) ? Sections.Length : 0);
			if (idx < 0 || idx >= num)
			{
				throw new java.lang.IndexOutOfBoundsException(new java.lang.StringBuilder().append("Section index: ").append(idx).append(", Secion count: ").append(num).toString());
			}
			return Sections[idx];
		}

		public virtual int getSectionCount()
		{
			if (Sections != null)
			{
				return Sections.Length;
			}
			return 0;
		}

		/// <summary>
		/// Clears the area's own resolved values first, then those of each section.
		/// </summary>
		internal override void ResetResolvedCache()
		{
			base.ResetResolvedCache();
			if (Sections != null)
			{
				Section[] array = Sections;
				int num = array.Length;
				int i = 0;
				while (i < num)
				{
					Section section = array[i];
					section.ResetResolvedCache();
					i++;
				}
			}
		}

		internal override void changeAllAliases(string oldAlias, string newAlias, Datasource dc)
		{
			base.changeAllAliases(oldAlias, newAlias, dc);
			if (Sections != null && Sections.Length > 0)
			{
				int i = 0;
				while (i < Sections.Length)
				{
					Sections[i].changeAllAliases(oldAlias, newAlias, dc);
					i++;
				}
			}
		}

		/// <summary>
		/// Clears only the sections' resolved caches; the area's own cache is left as it is.
		/// </summary>
		internal virtual void FinalizeSections()
		{
			if (Sections != null && Sections.Length > 0)
			{
				int i = 0;
				while (i < Sections.Length)
				{
					Sections[i].ResetResolvedCache();
					i++;
				}
			}
		}

		internal virtual void WriteXml(PrintWriter pw, int i)
		{
			string indent = BaseUtils.getIndent(i);
			pw.print(new java.lang.StringBuilder().append(indent)
					.append("<")
					.append("Area")
					.append(XmlHelper.FormatAttribute("type", getTypeAsString()))
					.append(">\n")
					.toString());
			// Properties are written one level deeper than the Area tag and before any section,
			// with the sections at the same depth.
			WriteProperties(pw, i + 1);
			int num = 0;
			while (num < Sections.Length)
			{
				Sections[num].WriteSectionXml(pw, i + 1);
				num++;
			}
			pw.print(new java.lang.StringBuilder().append(indent)
					.append("<")
					.append("/")
					.append("Area")
					.append(">\n")
					.toString());
		}

		/// <summary>
		/// Loops through getSectionCount, so a null section array means nothing beyond the base is
		/// reset.
		/// </summary>
		public override void resetReferences()
		{
			base.resetReferences();
			int num = 0;
			while (num < getSectionCount())
			{
				getSection(num).resetReferences();
				num++;
			}
		}

		public override void setReferences()
		{
			base.setReferences();
			if (Sections != null)
			{
				int i = 0;
				while (i < Sections.Length)
				{
					Sections[i].setReferences();
					i++;
				}
			}
		}

		/// <summary>
		/// Matches by reference against each group's header and footer; returns null when no group
		/// uses this area.
		/// </summary>
		internal virtual Group getGroup()
		{
			int num = 0;
			while (num < Renderer.GetGroups().Length)
			{
				Group group = Renderer.GetGroups()[num];
				if (group.Header == this || group.Footer == this)
				{
					return group;
				}
				num++;
			}
			return null;
		}

		/// <summary>
		/// Background color is ignored for areas; getBackColor reports -1 and the formula accessors
		/// report or accept nothing.
		/// </summary>
		public override void setBackColor(int backColor)
		{
		}

		/// <summary>
		/// Used during a merge. Every line in this area that ends in s2 is redirected to end in s1,
		/// and s1's height is added to its Y2, because s2's content now sits below s1's. For
		/// example, with s1 height 375, Y2 100 becomes 475. The end section is cleared while Y2
		/// changes and set to s1 afterwards.
		/// </summary>
		private void MoveLineEnds(Section s1, Section s2)
		{
			int i = 0;
			while (i < Sections.Length)
			{
				if (Sections[i].GetElementList() != null)
				{
					int j = 0;
					while (j < Sections[i].GetElementList().size())
					{
						Element element = (Element)Sections[i].GetElementList().get(j);
						if (element is AbstractLineElement)
						{
							AbstractLineElement abstractLineElement = (AbstractLineElement)element;
							if (s2 == abstractLineElement.getEndSection())
							{
								abstractLineElement.setEndSection(null);
								abstractLineElement.setY2(abstractLineElement.getY2() + s1.Height);
								abstractLineElement.setEndSection(s1);
							}
						}
						j++;
					}
				}
				i++;
			}
		}

		/// <summary>
		/// Finds the section by reference; throws a ReportException when it is not in this area.
		/// </summary>
		internal virtual int IndexOfSection(Section s)
		{
			int i = 0;
			while (i < Sections.Length)
			{
				if (Sections[i] == s)
				{
					return i;
				}
				i++;
			}
			object[] objArray = new object[0];
			throw ReportExceptionFactory.createReportException(ReportErrorCode.fmc, objArray);
		}

		/// <summary>
		/// Deletes from every section of this area each line whose end section is s. After a
		/// removal, j is stepped back so that the element now at position j is examined next
		/// instead of skipped.
		/// </summary>
		private void RemoveLinesEndingIn(Section s)
		{
			int i = 0;
			while (i < Sections.Length)
			{
				Section section = Sections[i];
				if (section.GetElementList() != null)
				{
					int j = 0;
					while (j < section.GetElementList().size())
					{
						Element element = (Element)section.GetElementList().get(j);
						if (element is AbstractLineElement)
						{
							AbstractLineElement abstractLineElement = (AbstractLineElement)element;
							if (s == abstractLineElement.getEndSection())
							{
								section.remove(abstractLineElement);
								j--;
							}
						}
						j++;
					}
				}
				i++;
			}
		}

		/// <summary>
		/// Area types below 5 use the type itself as the index. Group areas are numbered from 5,
		/// header then footer per group, starting at group 1, or at group 2 when the group index is
		/// shifted. For example, unshifted: group 1 header is 5, its footer 6, group 2 header 7.
		/// Throws when there is no renderer or the area is not found.
		/// </summary>
		public override int indexOf()
		{
			if (Renderer != null)
			{
				int type = getType();
				if (type < 5)
				{
					return type;
				}
				int num = 5;
				int i;
				if (Renderer.IsGroupIndexShifted())
				{
					i = 2;
				}
				else
				{
					i = 1;
				}
				while (i < Renderer.GetGroups().Length)
				{
					if (Renderer.GetGroups()[i].Header == this)
					{
						return num;
					}
					num++;
					if (Renderer.GetGroups()[i].Footer == this)
					{
						return num;
					}
					num++;
					i++;
				}
				throw new java.lang.IllegalStateException("Area not found in parent engine.");
			}
			throw new java.lang.IllegalStateException("Parent engine of area not found.");
		}

		/// <summary>
		/// Properties are first rendered into a buffer one level deeper, and the AreaProperties
		/// wrapper is written only if that buffer is non-empty.
		/// </summary>
		internal virtual void WriteProperties(PrintWriter printWriter, int i)
		{
			string indent = BaseUtils.getIndent(i);
			i++;
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			WriteProperties(stringBuilder, i);
			if (stringBuilder.length() > 0)
			{
				printWriter.print(new java.lang.StringBuilder().append(indent)
						.append("<")
						.append("AreaProperties")
						.append(">\n")
						.toString());
				printWriter.print(stringBuilder.toString());
				printWriter.print(new java.lang.StringBuilder().append(indent)
						.append("<")
						.append("/")
						.append("AreaProperties")
						.append(">\n")
						.toString());
			}
		}

		/// <summary>
		/// Refuses to run with no sections or with only one, so an area keeps at least one section;
		/// getSection then checks idx. For example, removing index 1 from A,B,C,D leaves A,C,D.
		/// Lines in any group header's or footer's sections that end in the removed section are
		/// deleted. The removed section's references are reset, and the section is returned.
		/// </summary>
		public virtual Section removeSection(int idx)
		{
			if (Sections == null)
			{
				object[] o = new object[0];
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fmd, o);
			}
			if (Sections.Length == 1)
			{
				object[] o2 = new object[0];
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fme, o2);
			}
			Section section = getSection(idx);
			int num = Sections.Length;
			Section[] newSections = new Section[num - 1];
			int i = 0;
			while (i < idx)
			{
				newSections[i] = Sections[i];
				i++;
			}
			int j = idx;
			while (j < newSections.Length)
			{
				newSections[j] = Sections[j + 1];
				j++;
			}
			Sections = newSections;
			section.ResetResolvedCache();
			int k = 0;
			while (k < Renderer.GetGroups().Length)
			{
				Area header = Renderer.GetGroups()[k].Header;
				if (header != null)
				{
					header.RemoveLinesEndingIn(section);
				}
				Area footer = Renderer.GetGroups()[k].Footer;
				if (footer != null)
				{
					footer.RemoveLinesEndingIn(section);
				}
				k++;
			}
			Renderer.ClearSectionCache();
			section.resetReferences();
			return section;
		}

		/// <summary>
		/// The parent is the group that uses this area as header or footer, or null.
		/// </summary>
		public virtual object getParent()
		{
			return getGroup();
		}

		public override int getBackColor()
		{
			return -1;
		}

		public override FormulaField getBackColorFormula()
		{
			return null;
		}

		public override void setBackColorFormula(FormulaField newFormula)
		{
		}

		/// <summary>
		/// The first flag suppresses the separator before the first section. The trailing indexOf
		/// call throws if the area has no renderer or is not found.
		/// </summary>
		public override string paramString()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			stringBuilder.append("Area type:").append(getTypeAsString()).append('(').append(type)
					.append(") sections=(");
			if (Sections != null)
			{
				int num = 1;
				int i = 0;
				while (i < Sections.Length)
				{
					if (num != 0)
					{
						num = 0;
					}
					else
					{
						stringBuilder.append(", ");
					}
					stringBuilder.append(Sections[i]);
					i++;
				}
			}
			else
			{
				stringBuilder.append("null");
			}
			stringBuilder.append(")");
			stringBuilder.append("[index=");
			stringBuilder.append(indexOf());
			stringBuilder.append("]");
			return stringBuilder.toString();
		}

		/// <summary>
		/// True is passed to the group as -1 and false as 0; nothing happens when the area belongs
		/// to no group.
		/// </summary>
		public virtual void setKeepGroupTogether(bool newValue)
		{
			int num = (newValue ? 1 : 0);
			Group group = getGroup();
			int num2;
			if (num != 0)
			{
				num2 = -1;
			}
			else
			{
				num2 = 0;
			}
			int num3 = num2;
			if (group != null)
			{
				group.setKeepTogether(num3);
			}
		}

		/// <summary>
		/// Folds section idx+1 into section idx. For example, with heights 375 and 500, a lower
		/// element at Y 100 moves to 475 and the merged height becomes 875. Lines in the upper
		/// section that ended in the lower one lose their end section and grow by the upper height.
		/// The upper height is only increased after all shifts, so every shift uses the original
		/// 375.
		/// </summary>
		public virtual void mergeSectionBelow(int idx)
		{
			if (Sections == null)
			{
				throw new java.lang.IllegalArgumentException("empty section set");
			}
			// idx must have a section below it, so valid values run from 0 to the count minus 2.
			if (idx < 0 || idx >= Sections.Length - 1)
			{
				throw new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append("Invalid argument. ").append(idx).append(" is the last section in set.").toString());
			}
			Section section = Sections[idx];
			Section endSection = Sections[idx + 1];
			Element[] array = endSection.getElements();
			int num2 = 0;
			while (num2 < array.Length)
			{
				array[num2].YPosition += section.getHeight();
				if (array[num2] is AbstractLineElement)
				{
					AbstractLineElement abstractLineElement2 = (AbstractLineElement)array[num2];
					abstractLineElement2.setY2(abstractLineElement2.getY2() + section.getHeight());
				}
				section.AttachElement(array[num2]);
				num2++;
			}
			Element[] array2 = section.getElements();
			int num6 = 0;
			while (num6 < array2.Length)
			{
				if (array2[num6] is AbstractLineElement)
				{
					AbstractLineElement abstractLineElement = (AbstractLineElement)array2[num6];
					if (abstractLineElement.getEndSection() == endSection)
					{
						abstractLineElement.setEndSection(null);
						abstractLineElement.setHeight(abstractLineElement.getHeight() + section.getHeight());
					}
				}
				num6++;
			}
			// Lines elsewhere that end in the lower section are redirected before removeSection
			// runs. Otherwise RemoveLinesEndingIn would delete them.
			int num = 0;
			while (num < Renderer.GetGroups().Length)
			{
				Area header = Renderer.GetGroups()[num].Header;
				if (header != null)
				{
					header.MoveLineEnds(section, endSection);
				}
				Area footer = Renderer.GetGroups()[num].Footer;
				if (footer != null)
				{
					footer.MoveLineEnds(section, endSection);
				}
				num++;
			}
			section.Height += endSection.getHeight();
			try
			{
				removeSection(idx + 1);
			}
			catch (ReportException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
		}

		/// <summary>
		/// Builds a reordered copy of the same length. Moving 1 to 3 in A,B,C,D shifts the sections
		/// between them down by one, giving A,C,D,B. Moving 3 to 1 shifts them up, giving A,D,B,C.
		/// Equal indexes leave the array untouched.
		/// </summary>
		public virtual void moveSection(int srcIdx, int destIdx)
		{
			if (Sections == null || Sections.Length == 0)
			{
				throw new java.lang.IndexOutOfBoundsException("Empty section set.");
			}
			if (srcIdx > Sections.Length)
			{
				throw new java.lang.IndexOutOfBoundsException(new java.lang.StringBuilder().append("indizes greater then section count: ").append(srcIdx).toString());
			}
			if (destIdx > Sections.Length)
			{
				throw new java.lang.IndexOutOfBoundsException(new java.lang.StringBuilder().append("indizes greater then section count: ").append(destIdx).toString());
			}
			Section[] array = new Section[Sections.Length];
			if (srcIdx < destIdx)
			{
				for (int i = 0; i < srcIdx; i++)
				{
					array[i] = Sections[i];
				}
				array[destIdx] = Sections[srcIdx];
				for (int j = srcIdx + 1; j < destIdx + 1; j++)
				{
					array[j - 1] = Sections[j];
				}
				for (int k = destIdx + 1; k < Sections.Length; k++)
				{
					array[k] = Sections[k];
				}
				Sections = array;
			}
			else if (srcIdx > destIdx)
			{
				for (int l = 0; l < destIdx; l++)
				{
					array[l] = Sections[l];
				}
				array[destIdx] = Sections[srcIdx];
				for (int m = destIdx; m < srcIdx; m++)
				{
					array[m + 1] = Sections[m];
				}
				for (int n = srcIdx + 1; n < Sections.Length; n++)
				{
					array[n] = Sections[n];
				}
				Sections = array;
			}
		}

		/// <summary>
		/// Returns the parser for the child element: null for area properties and attribute tags,
		/// the base result for property formulas, or the section for Section tags. Unknown tag
		/// names map to UnknownTag, which has case 0 and is handled by LoadAttribute.
		/// </summary>
		public override NodeParser parseElement(XMLTag group, string tag, org.xml.sax.Attributes atts, Map parserMap)
		{
			Section section = null;
			AreaTag areaTag = AreaTag.DefaultAttributeTag;
			try
			{
				areaTag = AreaTag.FromTagName(tag);
			}
			catch (java.lang.IllegalArgumentException)
			{
			}
			switch (AreaSwitchMap.CkiOrdinals[areaTag.ordinal()])
			{
				case 1:
					break;
				case 2:
					return base.parseElement(group, tag, atts, parserMap);
				case 3:
					try
					{
						// The counter is keyed by subreport id so nested subreports count their
						// sections separately. The first Section tag gets 0, and each later one
						// gets the previous value plus 1.
						java.lang.Integer num = (java.lang.Integer)parserMap.get(new java.lang.StringBuilder().append("currentSectionId").append(Renderer.subreportId).toString());
						java.lang.Integer num2;
						if (num == null)
						{
							num2 = java.lang.Integer.valueOf(0);
						}
						else
						{
							num2 = java.lang.Integer.valueOf(num.intValue() + 1);
						}
						java.lang.Integer n = num2;
						parserMap.put(new java.lang.StringBuilder().append("currentSectionId").append(Renderer.subreportId).toString(), n);
						int num3 = n.intValue();
						// Existing sections are reused by position and missing ones are appended.
						// For example, with one existing section, the second Section tag gets 1
						// and calls addSection.
						if (getSectionCount() > num3)
						{
							section = getSection(num3);
						}
						else
						{
							section = addSection();
						}
						XMLTag valueOf = XMLTag.getValueOf(tag);
						if (valueOf != null)
						{
							// Size and ID are applied only when the tag name is a known XMLTag.
							// Any exception in this branch is swallowed, and the section found so
							// far, possibly null, is returned.
							cytanor.report.util.ReportLoaderHelper.ApplySectionSize(section, valueOf, atts);
							section.SetSectionId(num3);
						}
					}
					catch (System.Exception)
					{
					}
					break;
				default:
					LoadAttribute(areaTag, atts);
					break;
			}
			return section;
		}

		public override void parseEndElement(XMLTag group, string tag, Map parserMap)
		{
			// Closing an Area drops its section counter, so the next area's first Section tag
			// starts again at 0.
			if (XMLTag.getValueOf(tag) == XMLTag.Area)
			{
				parserMap.remove(new java.lang.StringBuilder().append("currentSectionId").append(Renderer.subreportId).toString());
			}
		}

		/// <summary>
		/// Text content inside an Area element is ignored.
		/// </summary>
		public override void parseText(string text, Map parserMap)
		{
		}

		public override List getSubComponents()
		{
			// The returned fixed-size list is backed by the current array. Since changes replace
			// that array, the list does not follow later additions or removals.
			return Arrays.asList(Sections);
		}

		public override List getPropertyFormulas()
		{
			// The base class's background color formula is looked up directly and dropped from the
			// list, because areas report no background color formula.
			List propertyFormulas = base.getPropertyFormulas();
			FormulaField backColorFormula = base.getBackColorFormula();
			if (backColorFormula != null)
			{
				propertyFormulas.remove(backColorFormula);
			}
			return propertyFormulas;
		}

		static Area()
		{
			typedValueMap = new cytanor.report.list.TypedValueMap();
		}

		/// <summary>
		/// Deserialization is passed entirely to the base class.
		/// </summary>
		protected Area(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
		}
	}
}
