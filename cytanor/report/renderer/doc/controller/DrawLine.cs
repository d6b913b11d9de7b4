/*
 * Records one cell rectangle and its box style, and replays it as a DrawCell call on a document
 * painter when Execute runs. Position and size can be changed through the setters after
 * construction. The style is fixed once the object is built.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;
using cytanor.report;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.controller;

namespace cytanor.report.renderer.doc.controller
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class DrawLine : RenderCommand
	{
		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			105,
			104,
			104,
			104,
			105,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DrawLine(int x, int y, int width, int height, BoxStyle style)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
			this.style = style;
		}

		[HideFromJava]
		protected DrawLine(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			66,
			127,
			8
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void Execute(IDocumentPainter painter)
		{
			// The stored geometry is read at call time, so any setX, setY, setWidth or setHeight
			// call made earlier is reflected in what gets drawn.
			painter.DrawCell(this.x, this.y, this.width, this.height, this.style);
		}

		[LineNumberTable(120)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Only the four numbers appear here. The style is left out of the text.
			return new java.lang.StringBuilder().append("DrawLine[x:").append(this.x).append("|y:").append(this.y).append("|width:").append(this.width).append("|height:").append(this.height).append("]").toString();
		}

		[LineNumberTable(112)]
		public virtual BoxStyle GetClip()
		{
			// Returns the style given to the constructor, not a separate clip value.
			return this.style;
		}

		[LineNumberTable(96)]
		public virtual int getHeight()
		{
			return this.height;
		}

		[LineNumberTable(80)]
		public virtual int getWidth()
		{
			return this.width;
		}

		[LineNumberTable(48)]
		public virtual int getX()
		{
			return this.x;
		}

		[LineNumberTable(64)]
		public virtual int getY()
		{
			return this.y;
		}

		[LineNumberTable(new byte[]
		{
			159,
			116,
			66,
			104
		})]
		public virtual void setHeight(int i)
		{
			// Nothing is validated, so zero or negative sizes are stored as given and passed
			// unchanged to DrawCell.
			this.height = i;
		}

		[LineNumberTable(new byte[]
		{
			159,
			120,
			66,
			104
		})]
		public virtual void setWidth(int i)
		{
			this.width = i;
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			66,
			104
		})]
		public virtual void setX(int i)
		{
			this.x = i;
		}

		[LineNumberTable(new byte[]
		{
			159,
			124,
			66,
			104
		})]
		public virtual void setY(int i)
		{
			this.y = i;
		}

		private int x;

		private int y;

		private int width;

		private int height;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private BoxStyle style;
	}
}
