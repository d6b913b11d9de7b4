/*
 * Describes a rectangular section border. SetPosition sets the coordinates, kind and flag, and
 * SetSize sets the size in a separate step. Execute hands all six values to DrawBorder, and any
 * field never set is drawn as 0.
 */
using System;
using System.Runtime.Serialization;
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.doc.controller
{
	[Serializable]
	public class StartSection : RenderCommand
	{
		private int x;

		private int y;

		private int width;

		private int height;

		private int kind;

		private bool flag;

		/// <summary>
		/// Not serialized, so a deserialized copy starts counting from 0 again.
		/// </summary>
		[NonSerialized]
		private int counter;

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

		public StartSection()
		{
		}

		public virtual void SetPosition(int x, int y, int kind, bool flag)
		{
			this.x = x;
			this.y = y;
			this.kind = kind;
			this.flag = flag;
		}

		internal override void Execute(IDocumentPainter painter)
		{
			painter.DrawBorder(x, y, width, height, kind, flag);
		}

		public virtual void SetSize(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// kind and flag are left out of this text.
		/// </summary>
		public override string toString()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			return stringBuilder.append("StartSection[x:").append(x).append("|y:").append(y).append("|width:")
				.append(width)
				.append("|height:")
				.append(height)
				.append("]")
				.toString();
		}

		/// <summary>
		/// Increments before returning, so the first call gives 1 and the next gives 2.
		/// </summary>
		public virtual int NextIndex()
		{
			counter++;
			return counter;
		}

		protected StartSection(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
