/*
 * Warns about sections taller than the space they can use and, where a smaller height is known,
 * offers a resize action. findErrors first stores in helperSize the printable page height minus
 * the heights of the unsuppressed sections without a suppress formula in areas 1 and 4, then hands
 * over to the base class's findErrors. check tests the section against the page first and, only if
 * that passes, against helperSize for content sections. Both tests derive a target height from the
 * lowest element bottom found by getMaximumUsedHeightSection.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using javax.swing;
using cytanor.problemfinder;
using cytanor.problemfinder.i18n;
using cytanor.report;

namespace cytanor.problemfinder.rules {
	[SourceFile("SourceFile")]
	public class RuleSectionTooLarge : AbstractRuleSection {
		/// <summary>
		/// This is the height left over for other sections. Only findErrors sets it, so check
		/// called on its own sees 0.
		/// </summary>
		private int helperSize;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ProblemFinderWarning CheckContentSection(Engine @this, Section section) {
			// Only sections of type 2, 5 or 6 that are not suppressed and are taller than
			// helperSize are considered.
			if (section.getType() != 2 && section.getType() != 5 && section.getType() != 6 || 
					section.isSuppress() || section.getHeight() <= this.helperSize) {
				return null;
			}
			try {
				int maxUsed = getMaximumUsedHeightSection(section);
				int newHeight;
				// Example target heights: with helperSize 500 and a section of 800, content ending
				// at 600 gives 600, content ending at 300 gives 500, and content ending at 900
				// (not below 800) gives 0.
				if (maxUsed > this.helperSize) {
					if (maxUsed >= section.getHeight()) {
						newHeight = 0;
					} else {
						newHeight = maxUsed;
					}
				} else {
					newHeight = this.helperSize;
				}
				ResizeSectionOnTrimAction action = new ResizeSectionOnTrimAction(this, Msg.getMsg("ProblemFinder.Rule.ContentSectionTooLarge.AutofixDetail"), section, newHeight);
				string sectionName = Msg.getSectionName(section);
				string text = Msg.getMsg("ProblemFinder.Rule.ContentSectionTooLarge.warn", sectionName);
				// A resize action is attached only when the target lies strictly between 0 and the
				// current height. Otherwise the warning has no action.
				if (newHeight < section.getHeight() && newHeight > 0) {
					return new ProblemFinderWarningImpl(section, ProblemFinderWarning.Type.WarningInstance, this, text, sectionName, new AbstractAction[] { action });
				}
				return new ProblemFinderWarningImpl(section, ProblemFinderWarning.Type.WarningInstance, this, text, sectionName, new AbstractAction[0]);
			} catch (ReportException ex) {
				if (BaseUtils.isDebug()) {
					BaseUtils.debug(ex);
				}
			}
			return null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ProblemFinderWarning CheckPageSection(Engine @this, Section section) {
			ReportProperties reportProperties = @this.getReportProperties();
			// Printable height is paper height less the top and bottom margins. A section that
			// fits within it passes this test.
			int paperHeight = reportProperties.getPaperHeight() - reportProperties.getMarginBottom() - reportProperties.getMarginTop();
			if (section.getHeight() <= paperHeight) {
				return null;
			}
			// For types 2, 6 and 1, the target defaults to helperSize instead of the full
			// printable height.
			if (section.getType() == 2 || section.getType() == 6 || section.getType() == 1) {
				paperHeight = this.helperSize;
			}
			int maxUsed = getMaximumUsedHeightSection(section);
			int newHeight;
			if (maxUsed > paperHeight) {
				if (maxUsed >= section.getHeight()) {
					newHeight = 0;
				} else {
					newHeight = maxUsed;
				}
			} else {
				newHeight = paperHeight;
			}
			string sectionName = Msg.getSectionName(section);
			string text = Msg.getMsg("ProblemFinder.Rule.SectionTooLarge.warn", sectionName);
			// A target of 0, where content reaches or passes the current height, gives a warning
			// without a resize action.
			if (newHeight > 0) {
				ResizeSectionAction action = new ResizeSectionAction(this, Msg.getMsg("ProblemFinder.Rule.SectionTooLarge.AutofixDetail"), section, newHeight);
				return new ProblemFinderWarningImpl(section, ProblemFinderWarning.Type.WarningInstance, this, text, sectionName, new AbstractAction[] { action });
			}
			return new ProblemFinderWarningImpl(section, ProblemFinderWarning.Type.WarningInstance, this, text, sectionName, new AbstractAction[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getMaximumUsedHeightSection(Section section) {
			// Returns the largest element bottom (y plus height). An empty section gives 0, and
			// negative bottoms never lower the result below 0.
			int largest = 0;
			Element[] elements = section.getElements();
			int length = elements.Length;
			for (int i = 0; i < length; i++) {
				Element element = elements[i];
				int bottom = element.getY() + element.getHeight();
				if (bottom > largest) {
					largest = bottom;
				}
			}
			return largest;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RuleSectionTooLarge() {
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override List findErrors(Engine engine) {
			try {
				ReportProperties props = engine.getReportProperties();
				this.helperSize = props.getPaperHeight() - props.getMarginBottom() - props.getMarginTop();
				ArrayList relevantSections = new ArrayList();
				ArrayList listA = new ArrayList();
				((List)listA).add(engine.getArea(1));
				((List)listA).add(engine.getArea(4));
				Iterator iter = ((List)listA).iterator();
				while (iter.hasNext()) {
					Area area = (Area)iter.next();
					if (area != null) {
						for (int i = 0; i < area.getSectionCount(); i++) {
							Section section = area.getSection(i);
							// Sections with a non-empty suppress formula or a set suppress flag
							// are not subtracted from helperSize.
							if (section.getSuppressFormula() == null || section.getSuppressFormula().isEmpty()) {
								if (!section.isSuppress()) {
									((List)relevantSections).add(section);
								}
							}
						}
					}
				}
				Iterator sectionIter = ((List)relevantSections).iterator();
				while (sectionIter.hasNext()) {
					Section section = (Section)sectionIter.next();
					this.helperSize -= section.getHeight();
				}
				return base.findErrors(engine);
			} catch (ReportException ex) {
				if (BaseUtils.isDebug()) {
					BaseUtils.debug(ex);
				}
			}
			return new LinkedList();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ProblemFinderWarning check(Engine engine, Section section) {
			try {
				ProblemFinderWarning warning = this.CheckPageSection(engine, section);
				// The page test runs first, and the content test runs only when it finds nothing,
				// so a section gets at most one warning here.
				return warning ?? this.CheckContentSection(engine, section);
			} catch (ReportException ex) {
				if (BaseUtils.isDebug()) {
					BaseUtils.debug(ex);
				}
			}
			return null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(201)]
		public override string getRuleLabel() {
			return Msg.getMsg("ProblemFinder.Rule.ContentSectionTooLarge.label");
		}

		/// <summary>
		/// Sets the section to the stored height when performed. That height is fixed when the
		/// warning is built.
		/// </summary>
		internal class ResizeSectionAction : AbstractAction {
			internal Section section;
			internal int targetHeight;
			internal RuleSectionTooLarge owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ResizeSectionAction(RuleSectionTooLarge owner, string name, Section section, int targetHeight) : base(name) {
				this.owner = owner;
				this.section = section;
				this.targetHeight = targetHeight;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void actionPerformed(java.awt.@event.ActionEvent e) {
				this.section.setHeight(this.targetHeight);
			}
		}

		/// <summary>
		/// Behaves like ResizeSectionAction. It is the action offered by the content-section test.
		/// </summary>
		internal class ResizeSectionOnTrimAction : AbstractAction {
			internal Section section;
			internal int targetHeight;
			internal RuleSectionTooLarge owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ResizeSectionOnTrimAction(RuleSectionTooLarge owner, string name, Section section, int targetHeight) : base(name) {
				this.owner = owner;
				this.section = section;
				this.targetHeight = targetHeight;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void actionPerformed(java.awt.@event.ActionEvent e) {
				this.section.setHeight(this.targetHeight);
			}
		}
	}
}
