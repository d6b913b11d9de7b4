/*
 * Layout element holding an image together with its width and height; toString reports it as
 * "Image: WxH".
 */
using System;
using System.Runtime.Serialization;

namespace cytanor.report.layout
{
	[Serializable]
	public class ImageElement : LayoutElement
	{
		protected ImageElement(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public virtual int getHeight()
		{
			return this.Height;
		}

		public virtual java.awt.Image getImage()
		{
			return this.Picture;
		}

		public ImageElement(java.awt.Image picture, int width, int height)
		{
			// offset and width are inherited fields; image elements set offset to 6.
			this.offset = 6;
			this.width = width;
			this.Height = height;
			this.Picture = picture;
		}

		public override string toString()
		{
			return new java.lang.StringBuilder().append("Image: ").append(this.width).append("x").append(this.Height).toString();
		}

		internal java.awt.Image Picture;

		internal int Height;
	}
}
