/*
 * Collects shapes into a draw:g group, wrapped in a draw:a link when a URL is given. The
 * constructor stores the geometry and immediately adds a background rectangle of the group's width
 * and height as the first child, with its stroke made fully transparent. WriteOpen writes nothing.
 * WriteAttributes emits the optional link, the group with its z-index, and each child in insertion
 * order.
 */
using System.Runtime.CompilerServices;
using java.awt.geom;
using java.lang;
using java.util;
using cytanor.report;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.od;
using IKVM.Attributes;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class HyperlinkGroup : OdsElement
	{
		/// <summary>
		/// Shapes in insertion order. The background rectangle is always first because the
		/// constructor adds it before any caller can.
		/// </summary>
		[Signature("Ljava/util/Collection<Lcom/solrivik/report/renderer/od/ods/g;>;")]
		private Collection children;

		private string label;

		private int offsetX;

		private int offsetY;

		private int zIndex;

		private int width;

		private int height;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private int y;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private int x;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private int marginLeft;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private int marginTop;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private string url;

		/// <summary>
		/// Builds a rectangle at the group's origin, sized width by height after ScaleFromFifteen,
		/// with a stroke of width 1 and color 0. The stroke opacity is set to 0, so no outline
		/// shows. The style goes through the writer's CacheElement, and the style it returns is the
		/// one the rectangle uses. This must run after children is assigned, as the constructor
		/// does.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 127, 162, 104, 102, 
			119, 120, 103, 99, 107, 
			109, 107, 147, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddBackgroundRectangle()
		{
			OdsWriter writer = base.GetWriter();
			Rectangle2D.Float bounds = new Rectangle2D.Float(OdFormatter.ScaleFromFifteen(0f), OdFormatter.ScaleFromFifteen(0f), OdFormatter.ScaleFromFifteen(this.width), OdFormatter.ScaleFromFifteen(this.height));
			float strokeWidth = 1f;
			int color = 0;
			GraphicStyle style = writer.CreateElement(strokeWidth, color);
			style.SetStrokeOpacity(0f);
			GraphicStyle cachedStyle = writer.CacheElement(style);
			RectangleElement rectangle = new RectangleElement(writer, cachedStyle, bounds, bounds.getBounds(), null);
			this.AddChild(rectangle);
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 98, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void AddChild(TransformedShape child)
		{
			this.children.add(child);
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 66, 234, 36, 
			204, 232, 89, 104, 104, 
			105, 105, 105, 105, 105, 
			137, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal HyperlinkGroup(OdsWriter writer, int x, int y, int width, int height, int marginLeft, int marginTop, string url, int zIndex) : base(writer)
		{
			// Must be created before AddBackgroundRectangle runs at the end of this constructor.
			this.children = new ArrayList();
			this.zIndex = 0;
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
			this.marginLeft = marginLeft;
			this.marginTop = marginTop;
			this.url = url;
			this.zIndex = zIndex;
			this.AddBackgroundRectangle();
		}

		/// <summary>
		/// Writes nothing: the link, the group and its children are all written by WriteAttributes.
		/// </summary>
		[LineNumberTable(82)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		internal override void WriteOpen()
		{
		}

		/// <summary>
		/// Nesting is draw:a &gt; draw:g &gt; children when url is set, and just draw:g otherwise.
		/// The second url check closes draw:a, so opens and closes stay balanced. Each child must
		/// also be a StyledElement, or the cast fails at write time.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 120, 98, 168, 105, 
			108, 113, 178, 236, 71, 
			119, 127, 2, 103, 99, 
			135, 105, 137
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteAttributes()
		{
			OdsWriter writer = base.GetWriter();
			if (this.url != null)
			{
				writer.StartElement("draw:a");
				writer.WriteAttribute("xlink:type", "simple");
				writer.WriteAttribute("xlink:href", this.url);
			}
			writer.StartElement("draw:g");
			writer.WriteAttribute("draw:z-index", OdFormatter.FormatInt(this.zIndex));
			Iterator iterator = this.children.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				StyledElement child = (StyledElement)iterator.next();
				child.WriteElement();
			}
			writer.EndElement();
			if (this.url != null)
			{
				writer.EndElement();
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 110, 98, 104
		})]
		internal virtual void SetLabel(string label)
		{
			this.label = label;
		}

		[LineNumberTable(new byte[]
		{
			159, 96, 98, 104
		})]
		internal virtual void SetOffsetX(int offset)
		{
			this.offsetX = offset;
		}

		[LineNumberTable(new byte[]
		{
			159, 92, 130, 104
		})]
		internal virtual void SetOffsetY(int offset)
		{
			this.offsetY = offset;
		}

		[LineNumberTable(226)]
		internal virtual int GetMarginLeft()
		{
			return this.marginLeft;
		}

		[LineNumberTable(234)]
		internal virtual int GetMarginTop()
		{
			return this.marginTop;
		}
	}
}
