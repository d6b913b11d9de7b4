/*
 * Supplies JavaBeans metadata for the Image component: a descriptor naming the bean, descriptors
 * for three editable properties, and a 16x16 icon. The static constructor sets beanClass before
 * any use. Each call builds new descriptor objects.
 */
namespace cytanor.report.beans
{
    public class ImageBeanInfo : global::java.beans.SimpleBeanInfo
    {

        public ImageBeanInfo()
        {
            return;
        }

        public override global::java.beans.BeanDescriptor getBeanDescriptor()
        {
            global::java.beans.BeanDescriptor beanDescriptor = new global::java.beans.BeanDescriptor(beanClass);
            beanDescriptor.setName("cytanor.report.beans.Image");
            beanDescriptor.setDisplayName("Example bean for rendering an image from an URL");
            beanDescriptor.setShortDescription("An element for rendering an image from an URL");
            return beanDescriptor;
        }

        public override global::java.beans.PropertyDescriptor[] getPropertyDescriptors()
        {
            try
            {
                // Each property name has to match accessors on Image:
                // getPathOrUrlToImage/setPathOrUrlToImage, isScaleToFit/setScaleToFit and
                // isKeepRatio/setKeepRatio. A mismatch makes the constructor throw
                // IntrospectionException.
                global::java.beans.PropertyDescriptor propertyDescriptor = new global::java.beans.PropertyDescriptor("pathOrUrlToImage", beanClass);
                propertyDescriptor.setDisplayName("URL to image or a path to the image (e.g. 'file:c:/picture.jpg' or 'C:/picture.jpg')");
                global::java.beans.PropertyDescriptor propertyDescriptor2 = new global::java.beans.PropertyDescriptor("scaleToFit", beanClass);
                propertyDescriptor2.setDisplayName("Scale the image to element size");
                global::java.beans.PropertyDescriptor propertyDescriptor3 = new global::java.beans.PropertyDescriptor("keepRatio", beanClass);
                propertyDescriptor3.setDisplayName("Keep aspect ratio");
                // The array order is the order in which a bean tool lists the properties.
                global::java.beans.PropertyDescriptor[] result = new global::java.beans.PropertyDescriptor[3] { propertyDescriptor, propertyDescriptor2, propertyDescriptor3 };
                return result;
            }
            catch (global::java.beans.IntrospectionException ex)
            {
                // Introspection failure is turned into an unchecked Error. Only the message text
                // is kept, not the original exception as a cause.
                throw new global::java.lang.Error(ex.toString());
            }
        }

        public override global::java.awt.Image getIcon(int iconKind)
        {
            switch (iconKind)
            {
                // Only kind 1 (BeanInfo.ICON_COLOR_16x16) has an icon, loaded from "picture.gif"
                // next to the Image class. Every other kind returns null.
                case 1:
                    {
                        global::javax.swing.ImageIcon imageIcon = new global::javax.swing.ImageIcon(beanClass.getResource("picture.gif"));
                        return imageIcon.getImage();
                    }
            }
            return default;
        }

        static ImageBeanInfo()
        {
            beanClass = global::ikvm.@internal.ClassLiteral<global::cytanor.report.beans.Image>.Value;
        }

        /// <summary>
        /// Class object for Image, used to resolve property accessors and the icon resource.
        /// </summary>
        private static global::java.lang.Class beanClass;
    }
}
