/*
 * Holds one image placed in the workbook: the image itself, its title, an anchor rectangle and a
 * display rectangle. It also holds an index and a number, which start at -1 and are assigned
 * through the setters. EncodePng turns the image into PNG bytes and hands them to the writer as a
 * media file. The file name is built from the number, so Number(int) should be called first.
 */
using cytanor.graphics.encode;
using java.awt;
using java.lang;

namespace cytanor.report.renderer.xlsx
{
	internal class ExcelImage : global::java.lang.Object
	{
		private XlsxWriter writer;

		private global::java.awt.Image image;

		private int slot = -1;

		private int index = -1;

		private global::java.awt.Rectangle anchorArea;

		private global::java.awt.Rectangle displayArea;

		private string name;

		private string title;

		private int number = -1;

		internal ExcelImage(XlsxWriter writer, global::java.awt.Image image, string title, global::java.awt.Rectangle anchorArea, global::java.awt.Rectangle displayArea)
			: base()
		{
			this.writer = writer;
			this.image = image;
			this.title = title;
			this.anchorArea = anchorArea;
			this.displayArea = displayArea;
		}

		private string StoreImageData(byte[] data)
		{
			// Number 3 gives "image3.png", and a number that was never set gives "image-1.png".
			string fileName = new StringBuilder().append("image").append(number).append(".png").toString();
			writer.WriteMedia(fileName, data);
			return fileName;
		}

		public virtual void Index(int value)
		{
			index = value;
		}

		public virtual void Number(int value)
		{
			number = value;
		}

		internal virtual string EncodePng(global::java.awt.Image source)
		{
			return StoreImageData(PNGEncoder.getPNGImageData(source));
		}

		public virtual int Index()
		{
			return index;
		}

		public virtual int Number()
		{
			return number;
		}

		public virtual int Slot()
		{
			return slot;
		}

		internal virtual bool HasName()
		{
			// Null, empty and whitespace-only names all count as having no name.
			return name != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(name)) != 0;
		}

		public virtual global::java.awt.Rectangle DisplayArea()
		{
			return displayArea;
		}

		public virtual string Name()
		{
			return name;
		}

		public virtual global::java.awt.Image getImage()
		{
			return image;
		}

		public virtual string Title()
		{
			return title;
		}

		public virtual global::java.awt.Rectangle AnchorArea()
		{
			return anchorArea;
		}
	}
}
