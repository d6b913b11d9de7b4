using System;
using System.IO;
using cytanor.lib.io;
using cytanor.lib.util;
using cytanor.logging;
using ikvm.@internal;
using Object = java.lang.Object;
using BufferedImage = java.awt.image.BufferedImage;
using Image = java.awt.Image;
using RenderedImage = java.awt.image.RenderedImage;
using ImageObserver = java.awt.image.ImageObserver;
using ImageIO = javax.imageio.ImageIO;
using Error = java.lang.Error;
using IOException = java.io.IOException;
using Exception = System.Exception;
using StackTraceElement = java.lang.StackTraceElement;

namespace cytanor.graphics.encode
{
	/// <summary>This is the graphics encoder for creating the PNG file format.
	/// 
	/// </summary>
	public class PNGEncoder : Object
	{
		/// <summary>Get the raw data of a java image and encode it as a PNG with data. The image will be beginning with
		/// the point (0,0) and the chosen with and height. If the height and width is the same as for the source image,
		/// the source image will be directly encoded. Otherwise a buffer image is created and the scaled image is drawn
		/// in this buffer image.
		/// </summary>
		public static byte[] getPNGImageData(Image img, int imageWidth, int imageHeight, ImageObserver _observer)
		{
			byte[] retVal;
			// Fast path only when the requested size matches the source and the image is already a
			// RenderedImage; otherwise it is redrawn.
			if (imageHeight == img.getHeight(_observer) && imageWidth == img.getWidth(_observer) && (img is RenderedImage))
			{
				retVal = PNGEncoder.getPNGImageData((RenderedImage) img);
				// A null result from direct encoding falls through to the redraw path instead of
				// being returned.
				if (retVal != null)
				{
					return retVal;
				}
			}
			// ABGR keeps an alpha channel so transparency survives into the PNG.
			var scaledBimage = new BufferedImage(imageWidth, imageHeight, BufferedImage.TYPE_4BYTE_ABGR);
			// drawImage scales the source into the target size; an image still loading may draw
			// partly or not at all through the observer.
			scaledBimage.getGraphics().drawImage(img, 0, 0, imageWidth, imageHeight, _observer);
			scaledBimage.flush();

			return getPNGImageData((RenderedImage) scaledBimage);
		}
		
		/// <summary>Get the raw data of a java image and encode it as a PNG with data. The image will be beginning
		/// with the point (0,0) and has the width and height of the source image.
		/// </summary>
		public static byte[] getPNGImageData(Image img)
		{
			// Passing null observers means sizes of an image not yet loaded may come back as -1,
			// which then fails when the buffer is created.
			return PNGEncoder.getPNGImageData(img, img.getWidth(null), img.getHeight(null), null);
		}
		
		/// <summary>Get the raw data of a rendered image encoded as a PNG. Returns null if the image could not
		/// be encoded.
		/// </summary>
		public static byte[] getPNGImageData(RenderedImage renderedImg)
		{
			FastByteArrayOutputStream bos = new FastByteArrayOutputStream();
			
			try
			{
				// ImageIO.write returns false when no PNG writer accepts the image; that case
				// yields null like an IO error.
				if (!ImageIO.write(renderedImg, "png", bos))
					return null;
			}
			catch (IOException e)
			{
				if (LogManager.getApplicationLogger().isDebug())
				{
					LogManager.getApplicationLogger().debug(e);
				}
				// IO errors are swallowed and only logged at debug level; callers must handle
				// null.
				return null;
			}
			
			return bos.toByteArray();
		}
	}
}
