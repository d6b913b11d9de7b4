/*
 * Command that marks the start of a subreport. It stores the position, width, box style and name,
 * and its height can be set after construction. On execution the name is drawn as text inside that
 * box.
 */
using System;
using cytanor.report;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.controller;
using System.Runtime.Serialization;
namespace cytanor.report.renderer.doc.controller
{
	[Serializable]
	public class StartSubReportCommand : RenderCommand
	{
		private int x;
		private int y;
		private readonly int width;
		/// <summary>
		/// Not set by the constructor, so it stays 0 until setHeight is called.
		/// </summary>
		private int height;
		private readonly BoxStyle style;
		private readonly string name;

		public virtual int getHeight()
		{
			return height;
		}
		public virtual int getWidth()
		{
			return width;
		}
		public virtual int getX()
		{
			return x;
		}
		public virtual int getY()
		{
			return y;
		}
		public StartSubReportCommand(int i1, int i2, int i3, BoxStyle boxStyle, string str)
		{
			x = i1;
			y = i2;
			width = i3;
			style = boxStyle;
			name = str;
		}
		public virtual void setHeight(int height)
		{
			this.height = height;
		}
		internal override void Execute(IDocumentPainter painter)
		{
			// Draws the subreport name as text inside the stored box, using the stored style.
			painter.DrawText(x, y, width, height, style, name);
		}
		public override string toString()
		{
			// Debug string with position and size only; it leaves out style and name.
			return "StartSubReport[x:" + x + "|y:" + y + "|width:" + width + "|height:" + height + "]";
		}
		protected StartSubReportCommand(SerializationInfo info, StreamingContext context)
		  : base(info, context)
		{
		}
	}
}
