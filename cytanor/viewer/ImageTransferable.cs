/*
 * Puts an image on the system clipboard: CopyToClipboard redraws the image into an ARGB buffer and
 * wraps it in a transferable that offers only the standard image flavor and rejects any other
 * flavor.
 */
namespace cytanor.viewer
{

	public class ImageTransferable : java.lang.Object, java.awt.datatransfer.Transferable
	{
		private java.awt.Image image;

		public ImageTransferable(java.awt.Image image)
			: base()
		{
			this.image = image;
		}

		public static void CopyToClipboard(java.awt.Image image)
		{
			// loads the image completely so that its size is known
			new javax.swing.ImageIcon(image);
			// Width and height are read with no observer, so they are only known after the
			// ImageIcon load above; until then they can be -1.
			java.awt.image.BufferedImage buffered = new java.awt.image.BufferedImage(image.getWidth(null), image.getHeight(null), java.awt.image.BufferedImage.TYPE_INT_ARGB);
			buffered.createGraphics().drawImage(image, 0, 0, null);
			ImageTransferable transferable = new ImageTransferable(buffered);
			// A null owner means no callback is made when other content later replaces this on the
			// clipboard.
			java.awt.Toolkit.getDefaultToolkit().getSystemClipboard().setContents(transferable, null);
		}

		public virtual object getTransferData(java.awt.datatransfer.DataFlavor flavor)
		{
			if (!flavor.equals(java.awt.datatransfer.DataFlavor.imageFlavor))
			{
				throw new java.awt.datatransfer.UnsupportedFlavorException(flavor);
			}
			return image;
		}

		public virtual bool isDataFlavorSupported(java.awt.datatransfer.DataFlavor flavor)
		{
			return flavor.equals(java.awt.datatransfer.DataFlavor.imageFlavor);
		}

		public virtual java.awt.datatransfer.DataFlavor[] getTransferDataFlavors()
		{
			return new java.awt.datatransfer.DataFlavor[] { java.awt.datatransfer.DataFlavor.imageFlavor };
		}
	}
}
