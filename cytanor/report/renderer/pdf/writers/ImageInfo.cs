/*
 * Holds the bit depth, pixel size and resolution of an image; the setters are internal, so only
 * code in this assembly fills it, while depth, width and height can be read publicly.
 */
using System;
namespace cytanor.report.renderer.pdf.writers
{
	public class ImageInfo : global::java.lang.Object
	{
		private int depth;

		private int width;

		private int height;

		private int dpi;

		internal ImageInfo()
		{
		}

		public virtual int Depth() => depth;

		internal virtual void SetDepth(int value) => depth = value;

		internal virtual void SetWidth(int value) => width = value;

		public virtual int Width() => width;

		internal virtual void SetHeight(int value) => height = value;

		public virtual int Height() => height;

		internal virtual void SetDpi(int value) => dpi = value;
	}
}
