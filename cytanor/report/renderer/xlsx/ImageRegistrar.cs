/*
 * Encodes each distinct image once. It walks the writer's image list and calls EncodePng only for
 * the first image carrying a given number, remembering the numbers it has seen. A null image list
 * does nothing.
 */
using java.lang;
using java.util;

namespace cytanor.report.renderer.xlsx
{
	internal class ImageRegistrar : Object
	{
		internal ImageRegistrar(XlsxWriter writer)
		{
			this.writer = writer;
		}

		public virtual void RegisterImages()
		{
			ArrayList images = this.writer.GetImages();
			if (images == null)
			{
				return;
			}
			ArrayList registered = new ArrayList();
			Iterator iterator = images.iterator();
			while (iterator.hasNext())
			{
				ExcelImage image = (ExcelImage)iterator.next();
				Integer integer = new Integer(image.Number());
				if (!registered.contains(integer))
				{
					image.EncodePng(image.getImage());
					registered.add(integer);
				}
			}
		}

		private XlsxWriter writer;
	}
}
