/*
 * Holds one section of a band during rendering, with one element renderer per section element,
 * built in element order by the constructor through CreateRenderer and registered in the current
 * RenderSession. It records per-section state: suppression, underlay, keep-on-page, the section
 * index and whether CreateRenderer met an element kind that marks the section as rendered.
 * Formula-capable section properties are read through FormulaEvaluator with the static value as
 * fallback. Page-bottom decisions combine the base class answer with the owning band's.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report;
using cytanor.report.renderer.@base;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace cytanor.report.renderer.@base
{
	[SourceFile("SourceFile")]
	public class SectionRenderer : global::cytanor.report.renderer.@base.PageBreakOptions
	{
		/// <summary>
		/// Owning band, consulted for its section count and page-bottom state.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::cytanor.report.renderer.@base.AreaBand band;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::cytanor.report.Section section;

		/// <summary>
		/// Parallel to the element array read at construction: index i renders element i.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("[Lcom/solrivik/report/renderer/base/ElementRenderer<+Lcom/solrivik/report/Element;>;")]
		private global::cytanor.report.renderer.@base.ElementRenderer[] renderers;

		private bool underlay;

		private int sectionIndex;

		private bool suppressed;

		/// <summary>
		/// Set only through MarkRendered while renderers are created; nothing here resets it.
		/// </summary>
		private bool hasRenderedElements;

		private bool keepOnPage;

		/// <summary>
		/// If the base says bottom of page, the answer stays true unless the band has several
		/// sections and is itself at the bottom; if not, it is true only for a band with exactly
		/// one section that is at the bottom. Base true with 3 sections and the band at the bottom
		/// gives false; base false with 1 section and the band at the bottom gives true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 80, 162, 104, 100, 124, 131, 131
		})]
		public override bool IsAtBottomOfPage()
		{
			if (base.IsAtBottomOfPage())
			{
				if (band.getSectionCount() <= 1 || !band.IsAtBottomOfPage())
				{
					return true;
				}
				return false;
			}
			return band.getSectionCount() == 1 && band.IsAtBottomOfPage();
		}

		[LineNumberTable(163)]
		public virtual global::cytanor.report.Section GetSection() => section;

		[LineNumberTable(183)]
		public virtual int GetRendererCount() => renderers.Length;

		[LineNumberTable(191)]
		public virtual int GetSectionIndex() => sectionIndex;

		/// <summary>
		/// The formula, or the static flag when there is none, is evaluated first; the page-bottom
		/// check runs only when it is true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 87, 162, 127, 1, 44
		})]
		public virtual bool IsUnderlayFollowing()
		{
			return FormulaEvaluator.EvaluateBool(section.getUnderlayFollowFormula(), section.getUnderlayFollow(), null) && !IsAtBottomOfPage();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(232)]
		public virtual bool IsSuppressedIfBlank() => FormulaEvaluator.EvaluateBool(section.getSuppressIfBlankFormula(), section.getSuppressIfBlank(), null);

		/// <summary>
		/// Reads the same flag as IsVisible, with the opposite sense.
		/// </summary>
		[System.Obsolete]
		[LineNumberTable(278)]
		[global::java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
		public virtual bool IsSuppressed() => suppressed;

		[LineNumberTable(286)]
		public virtual bool IsVisible() => !suppressed;

		[LineNumberTable(295)]
		public virtual bool HasRenderedElements() => hasRenderedElements;

		[LineNumberTable(311)]
		public virtual bool HasUnderlay() => underlay;

		[LineNumberTable(356)]
		public virtual bool KeepOnPage() => keepOnPage;

		[LineNumberTable(new byte[]
		{
			159, 76, 161, 67, 104
		})]
		public virtual void SetSuppressed(bool b)
		{
			int num = b ? 1 : 0;
			suppressed = ((uint)num != 0);
		}

		[LineNumberTable(new byte[]
		{
			159, 67, 161, 67, 104
		})]
		public virtual void SetUnderlay(bool b)
		{
			int num = b ? 1 : 0;
			underlay = ((uint)num != 0);
		}

		[LineNumberTable(new byte[]
		{
			159, 56, 161, 67, 104
		})]
		public virtual void SetKeepOnPage(bool b)
		{
			int num = b ? 1 : 0;
			keepOnPage = ((uint)num != 0);
		}

		/// <summary>
		/// Relies on the array's own bounds check, so i outside 0 to GetRendererCount() - 1 throws.
		/// </summary>
		[LineNumberTable(174)]
		[Signature("(I)Lcom/solrivik/report/renderer/base/ElementRenderer<+Lcom/solrivik/report/Element;>;")]
		public virtual global::cytanor.report.renderer.@base.ElementRenderer GetRenderer(int i) => renderers[i];

		[LineNumberTable(new byte[]
		{
			159, 93, 162, 104
		})]
		public virtual void SetSectionIndex(int i)
		{
			sectionIndex = i;
		}

		/// <summary>
		/// Picks the renderer class from the element type and records it in the session under the
		/// element. Field, crosstab, subreport, chart, java bean and type 48 elements mark the
		/// owner as rendered; a text does so only if some paragraph holds a field part; types 46,
		/// 37, 38, 70, 71 and 72 do not. Any other type throws IllegalStateException before
		/// anything is stored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/report/renderer/base/RenderSession;Lcom/solrivik/report/renderer/base/SectionRenderer;Lcom/solrivik/report/Element;)Lcom/solrivik/report/renderer/base/ElementRenderer<+Lcom/solrivik/report/Element;>;")]
		[LineNumberTable(new byte[]
		{
			159, 120, 66, 159, 160, 77, 110, 103, 134, 110,
			103, 198, 105, 103, 134, 110, 104, 108, 105, 110,
			114, 103, 227, 61, 9, 231, 73, 131, 167, 110,
			227, 69, 105, 131, 110, 131, 159, 12, 105
		})]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public static global::cytanor.report.renderer.@base.ElementRenderer CreateRenderer([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] RenderSession rs, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})] global::cytanor.report.renderer.@base.SectionRenderer owner, [DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] global::cytanor.report.Element e)
		{
			global::cytanor.report.renderer.@base.ElementRenderer obj;
			switch (e.getType())
			{
			case Element.FIELD:
				obj = new FieldFormatter(owner, (global::cytanor.report.FieldElement)(object)e);
				MarkRendered(owner);
				break;
			case Element.CROSSTAB:
				obj = new CrossTabRenderer(owner, (global::cytanor.report.CrossTab)(object)e);
				MarkRendered(owner);
				break;
			case Element.SUBREPORT:
			case Element.CHART:
			case Element.JAVABEAN:
				obj = new ElementRenderer(owner, e);
				MarkRendered(owner);
				break;
			case Element.TEXT:
			{
				obj = new TextRenderer(owner, (global::cytanor.report.Text)(object)e);
				global::cytanor.report.Text text = (global::cytanor.report.Text)(object)e;
				// The break ends only the part loop, so later paragraphs are still scanned;
				// marking again just sets the same flag.
				for (int i = 0; i < text.getParagraphCount(); i++)
				{
					global::cytanor.report.Paragraph paragraph = text.getParagraph(i);
					for (int j = 0; j < paragraph.getPartCount(); j++)
					{
						if (paragraph.getPart(j).getType() == Element.FIELDPART)
						{
							MarkRendered(owner);
							break;
						}
					}
				}
				break;
			}
			case 48:
				MarkRendered(owner);
				obj = new PictureElementState(owner, (global::cytanor.report.AbstractPictureElement)(object)e);
				break;
			case 46:
				obj = new PictureElementState(owner, (global::cytanor.report.AbstractPictureElement)(object)e);
				break;
			case 37:
			case 38:
			case 70:
			case 71:
				obj = new ElementRenderer(owner, e);
				break;
			case 72:
				obj = new InteractiveSortRenderer(owner, (global::cytanor.report.InteractiveSorting)(object)e);
				break;
			default:
			{
				throw new IllegalStateException(new global::java.lang.StringBuilder().append("Unknown elment type: ").append(e.getType()).toString());
			}
			}
			// Reached only when a renderer was built, since unknown types throw above.
			rs.putElementState(e, obj);
			return obj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(241)]
		public virtual int GetBackColor() => FormulaEvaluator.EvaluateInt(section.getBackColorFormula(), section.getBackColor(), null);

		/// <summary>
		/// A section with no elements gets an empty renderer array and never calls
		/// RenderSession.getCurrent; otherwise every renderer is created with this section as
		/// owner.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 127, 130, 106, 104, 104, 104, 110, 102, 103,
			104, 102, 18, 231, 69
		})]
		public SectionRenderer(global::cytanor.report.renderer.@base.AreaBand band, global::cytanor.report.Section s) : base(s)
		{
			this.band = band;
			this.section = s;
			global::cytanor.report.Element[] elements = s.getElements();
			this.renderers = new global::cytanor.report.renderer.@base.ElementRenderer[elements.Length];
			if (elements.Length > 0)
			{
				RenderSession current = RenderSession.getCurrent();
				int num = 0;
				while (num < elements.Length)
				{
					global::cytanor.report.Element elem = elements[num];
					renderers[num] = CreateRenderer(current, this, elem);
					num++;
				}
			}
		}

		/// <summary>
		/// Clears stored values. For type 35 elements, read as Text, every paragraph part's value
		/// is set to null, and each paragraph is also reset when duplicate suppression is on by
		/// flag or non-empty formula. Type 36 elements have their own value cleared, and other
		/// types are left alone.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 63, 130, 120, 105, 158, 105, 134, 106, 106,
			125, 111, 108, 111, 48, 169, 101, 232, 58, 236,
			54, 234, 86
		})]
		internal virtual void ApplyDuplicateSuppression()
		{
			global::cytanor.report.renderer.@base.ElementRenderer[] array = renderers;
			int num = array.Length;
			int i = 0;
			while (i < num)
			{
				global::cytanor.report.renderer.@base.ElementRenderer renderer = array[i];
				global::cytanor.report.Element left = renderer.GetElement();
				int type = left.getType();
				if (type == 35)
				{
					global::cytanor.report.Text text = (global::cytanor.report.Text)(object)left;
					global::cytanor.report.FormulaField suppressIfDuplicatedFormula = text.getSuppressIfDuplicatedFormula();
					// An empty formula counts as off, the same as a missing one.
					int num2 = (((global::cytanor.report.Text)(object)left).isSuppressIfDuplicated() || suppressIfDuplicatedFormula != null && !suppressIfDuplicatedFormula.isEmpty()) ? 1 : 0;
					for (int j = 0; j < text.getParagraphCount(); j++)
					{
						global::cytanor.report.Paragraph paragraph = text.getParagraph(j);
						for (int k = 0; k < paragraph.getPartCount(); k++)
						{
							global::cytanor.report.ElementUtil.SetValue(paragraph.getPart(k), null);
						}
						if (num2 != 0)
						{
							global::cytanor.report.ElementUtil.ResetParagraph(paragraph);
						}
					}
				}
				else if (type == 36)
				{
					global::cytanor.report.ElementUtil.SetValue(left, null);
				}
				i++;
			}
		}

		[LineNumberTable(154)]
		internal virtual global::cytanor.report.renderer.@base.AreaBand GetGroup() => band;

		/// <summary>
		/// Accepts null so that CreateRenderer can run without an owning section.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 107, 162, 100, 136
		})]
		private static void MarkRendered([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})] global::cytanor.report.renderer.@base.SectionRenderer owner)
		{
			if (owner != null)
			{
				owner.hasRenderedElements = true;
			}
		}
	}
}
