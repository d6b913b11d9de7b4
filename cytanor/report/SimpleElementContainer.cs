/*
 * Declares a basic container for report elements. It adds boxes, field elements, database
 * pictures, beans, lines, text and pictures, reads elements back by array or by index with a
 * count, and removes an element. Pictures can be supplied in five ways: buffered image, location
 * string, byte array, file or pixel array.
 */
using System;
using cytanor.report;

namespace cytanor.report
{
	public interface SimpleElementContainer
	{
		Box addBox(int x, int y, int width, int height);

		DatabasePicture addDatabasePicture(Field field, int x, int y, int width, int height);

		FieldElement addFieldElement(Field field, int x, int y, int width, int height);

		JavaBean addJavaBean(string className, int x, int y, int width, int height);

		Line addHorizontalLine(int x, int y, int width);

		Line addVerticalLine(int x, int y, int height);

		Picture addPicture(int x, int y, int width, int height, java.awt.image.BufferedImage image);

		Picture addPicture(int x, int y, int width, int height, string location);

		Picture addPicture(int x, int y, int width, int height, byte[] data);

		Picture addPicture(int x, int y, int width, int height, java.io.File file);

		Picture addPicture(int x, int y, int width, int height, int[] pixels);

		Text addText(int x, int y, int width, int height);

		Element[] getElements();

		/// <summary>
		/// Marked Obsolete, so callers get a compiler warning; getElements returns the elements as
		/// an array instead.
		/// </summary>
		[Obsolete]
		java.util.Vector getElementsV();

		Element getReportElement(int index);

		int getReportElementsCount();

		void remove(Element element);
	}
}
