/*
 * Holds raw grayscale pixel bytes and their dimensions and writes them as a PDF image XObject with
 * 8 bits per sample in DeviceGray; width, height and data are only stored, so all three must be
 * set before the object is written.
 */
using System;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model
{
	public class GrayImage : StreamObject
	{
		private byte[] data;

		private int width;

		private int height;

		/// <summary>
		/// Empty body; calling it makes the runtime run the static constructor below.
		/// </summary>
		public static void TriggerInit()
		{
		}

		public GrayImage(PdfContext context) : base(context, PdfObject.ObjectKind.Direct)
		{
		}

		public virtual void SetImageData(byte[] imageData)
		{
			data = imageData;
		}

		public virtual void setHeight(int height)
		{
			this.height = height;
		}

		public virtual void setWidth(int width)
		{
			this.width = width;
		}

		protected internal override void WriteDictionaryEntries(MemoryStream ms)
		{
			ms.writeASCII(new global::java.lang.StringBuilder().append("/BitsPerComponent 8\n/Type /XObject\n/Subtype /Image\n/Width ").append(width).append("\n/Height ").append(height).append("\n/ColorSpace /DeviceGray\n").toString());
		}

		protected internal override byte[] GetData()
		{
			return data;
		}

		static GrayImage()
		{
			StreamObject.InitializeClass();
		}
	}
}
