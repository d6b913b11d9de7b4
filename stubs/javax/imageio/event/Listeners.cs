// Stand-in for javax.imageio.event: reader progress and update listeners.
namespace javax.imageio.@event
{
    public partial interface IIOReadProgressListener : java.util.EventListener
    {
        void sequenceStarted(ImageReader source, int minIndex);
        void sequenceComplete(ImageReader source);
        void imageStarted(ImageReader source, int imageIndex);
        void imageProgress(ImageReader source, float percentageDone);
        void imageComplete(ImageReader source);
        void thumbnailStarted(ImageReader source, int imageIndex, int thumbnailIndex);
        void thumbnailProgress(ImageReader source, float percentageDone);
        void thumbnailComplete(ImageReader source);
        void readAborted(ImageReader source);
    }
    public partial interface IIOReadUpdateListener : java.util.EventListener
    {
        void passStarted(ImageReader source, java.awt.image.BufferedImage theImage, int pass, int minPass, int maxPass, int minX, int minY, int periodX, int periodY, int[] bands);
        void imageUpdate(ImageReader source, java.awt.image.BufferedImage theImage, int minX, int minY, int width, int height, int periodX, int periodY, int[] bands);
        void passComplete(ImageReader source, java.awt.image.BufferedImage theImage);
        void thumbnailPassStarted(ImageReader source, java.awt.image.BufferedImage theThumbnail, int pass, int minPass, int maxPass, int minX, int minY, int periodX, int periodY, int[] bands);
        void thumbnailUpdate(ImageReader source, java.awt.image.BufferedImage theThumbnail, int minX, int minY, int width, int height, int periodX, int periodY, int[] bands);
        void thumbnailPassComplete(ImageReader source, java.awt.image.BufferedImage theThumbnail);
    }
}
