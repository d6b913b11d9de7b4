/*
 * Base for layout elements that carry a layout mode and three flags, enabled, visible and active.
 * The constructor sets all three flags to true, and this class offers no way to change them.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using cytanor.report.renderer.doc;
using Object = java.lang.Object;

namespace cytanor.report.renderer.doc.layout
{
	[SourceFile("a.java")]
	public abstract class LayoutElement : Object
	{
		private cytanor.report.renderer.doc.LayoutMode layoutMode;

		private bool enabled;

		private bool visible;

		private bool active;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 66, 233, 56, 104, 104, 232,
			71, 100, 136, 104
		})]
		public LayoutElement(cytanor.report.renderer.doc.LayoutMode r)
		{
			this.enabled = true;
			this.visible = true;
			this.active = true;
			// A null mode falls back to LayoutMode.StaticLayoutValue, so callers may pass null.
			if (r == null)
			{
				r = cytanor.report.renderer.doc.LayoutMode.StaticLayoutValue;
			}

			this.layoutMode = r;
		}

		[LineNumberTable(32)]
		public virtual bool IsEnabled()
		{
			return this.enabled;
		}

		[LineNumberTable(48)]
		public virtual bool IsVisible()
		{
			return this.visible;
		}

		[LineNumberTable(64)]
		public virtual cytanor.report.renderer.doc.LayoutMode GetLayoutMode()
		{
			return this.layoutMode;
		}

		[LineNumberTable(72)]
		public virtual bool IsActive()
		{
			return this.active;
		}
	}
}
