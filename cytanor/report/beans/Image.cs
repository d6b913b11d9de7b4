/*
 * A component that paints an image taken from a URL or file path, either cropped to the component
 * or scaled into it. paint turns the stored string into a URL with getUrl and loads the image
 * through PictureImageHelper. The scaleToFit and keepRatio flags then choose how the image is
 * drawn. The setters only store values, and each repaint reloads the image from scratch.
 */
namespace cytanor.report.beans
{
    [global::System.Obsolete]
    [global::System.Serializable]
    public class Image : global::java.awt.Component
    {

        private string pathOrUrlToImage;

        private bool scaleToFit;

        private bool keepRatio;

        public override void paint(global::java.awt.Graphics g)
        {
            // Nothing is drawn while no source is set or the component has zero width. Because of
            // this check, getUrl never receives a null path.
            if (pathOrUrlToImage != null && getWidth() > 0 && !global::java.lang.String.instancehelper_equals(pathOrUrlToImage, ""))
            {
                global::java.awt.Image image = global::cytanor.report.PictureImageHelper.LoadImageFromUrl(getUrl(), getWidth(), getHeight());
                if (image == null)
                {
                    return;
                }
                int height = image.getHeight(this);
                int width = image.getWidth(this);
                // Scaling only stretches the image when scaleToFit is true. keepRatio has no
                // effect otherwise, because the else branch crops instead.
                if (scaleToFit)
                {
                    if (keepRatio)
                    {
                        // num is the factor that shrinks the image to the component's width, and
                        // num3 is the image height at that factor. For a 200x100 image in a
                        // 100x100 component: num=2, num3=50, num4=100, so the image is drawn at
                        // 100x50.
                        double num = width / (double)getWidth();
                        double num2 = height / (double)getHeight();
                        int num3 = global::IKVM.Runtime.ByteCodeHelper.d2i((double)(height / num));
                        int num4 = getWidth();
                        // If fitting to the width makes the image too tall, fit to the height
                        // instead. For a 100x200 image in a 100x100 component: num3=200, which
                        // exceeds 100, so num3 becomes 100 and num4 becomes 100/2=50. d2i
                        // truncates toward zero.
                        if (num3 > getHeight())
                        {
                            num3 = getHeight();
                            num4 = global::IKVM.Runtime.ByteCodeHelper.d2i((double)(width / num2));
                        }
                        _ = g.drawImage(image, 0, 0, num4, num3, 0, 0, width, height, this);
                    }
                    else
                    {
                        _ = g.drawImage(image, 0, 0, getWidth(), getHeight(), this);
                    }
                }
                else
                {
                    // Without scaling, the image is not resized. Only its top-left region, limited
                    // to the smaller size on each axis, is copied at 1:1.
                    int num5 = global::java.lang.Math.min(getWidth(), width);
                    int num6 = global::java.lang.Math.min(getHeight(), height);
                    _ = g.drawImage(image, 0, 0, num5, num6, 0, 0, num5, num6, this);
                }
            }
        }

        public virtual string getPathOrUrlToImage()
        {
            return pathOrUrlToImage;
        }

        public virtual void setPathOrUrlToImage(string pathOrUrl)
        {
            // An empty string is stored as null, so getPathOrUrlToImage returns null rather than
            // "" after it is set to empty.
            if (global::java.lang.String.instancehelper_equals("", pathOrUrl))
            {
                pathOrUrlToImage = default;
            }
            else
            {
                pathOrUrlToImage = pathOrUrl;
            }
        }

        public virtual bool isScaleToFit()
        {
            return scaleToFit;
        }

        public virtual void setScaleToFit(bool scaleToFit)
        {
            this.scaleToFit = scaleToFit;
        }

        public virtual bool isKeepRatio()
        {
            return keepRatio;
        }

        public virtual void setKeepRatio(bool keepRatio)
        {
            this.keepRatio = keepRatio;
        }

        private global::java.net.URL getUrl()
        {
            // First tries the text as a URL. Text without a recognised protocol, such as
            // "C:/picture.jpg", throws MalformedURLException and falls back to treating it as a
            // file path. The method returns null only if both attempts fail.
            global::java.net.URL result = default;
            try
            {
                result = new global::java.net.URL(pathOrUrlToImage);
            }
            catch (global::java.net.MalformedURLException)
            {
            }
            if (result == null)
            {
                try
                {
                    result = new global::java.io.File(pathOrUrlToImage).toURI().toURL();
                }
                catch (global::java.net.MalformedURLException)
                {
                }
            }
            return result;
        }

        public Image()
        {
            return;
        }

        /// <summary>
        /// Serialization constructor that passes the stored state on to the base component.
        /// </summary>
        protected Image(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
