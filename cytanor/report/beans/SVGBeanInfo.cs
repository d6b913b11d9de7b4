/*
 * Describes the SVG bean to JavaBeans tools: its name and labels, four editable properties and a
 * small icon. Each call builds new descriptor objects, so nothing is cached or shared between
 * calls. Queries not overridden here fall back to SimpleBeanInfo, which returns null so that
 * standard introspection fills them in.
 */
using cytanor.report.beans;
using IKVM.Attributes;
using ikvm.@internal;
using java.awt;
using java.beans;
using java.lang;
using System.Runtime.CompilerServices;

namespace cytanor.report.beans
{
    [SourceFile("SourceFile")]
    public class SVGBeanInfo : SimpleBeanInfo
    {
        [LineNumberTable(24)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SVGBeanInfo()
        {
        }

        [LineNumberTable(new byte[] { 159, 134, 66, 108, 108, 108, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override BeanDescriptor getBeanDescriptor()
        {
            // The descriptor binds to the SVG class, and setName replaces the default name, which
            // would otherwise be the class name without its package.
            var beanDescriptor = new BeanDescriptor(ClassLiteral<SVG>.Value);
            beanDescriptor.setName("cytanor.report.beans.SVG");
            beanDescriptor.setDisplayName("Example bean for rendering an SVG from an URL");
            beanDescriptor.setShortDescription("An element for rendering an SVG from an URL");
            return beanDescriptor;
        }

        [LineNumberTable(new byte[]
        {
            159, 131, 98, 113, 103, 134, 113, 140, 113, 140,
            113, 140, 121, 126, 99
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PropertyDescriptor[] getPropertyDescriptors()
        {
            try
            {
                // Each PropertyDescriptor finds the accessors on SVG by the property name, so
                // pathOrUrlToSVG needs getPathOrUrlToSVG and setPathOrUrlToSVG; if either is
                // missing, the constructor throws IntrospectionException.
                var propertyDescriptor = new PropertyDescriptor("pathOrUrlToSVG", ClassLiteral<SVG>.Value);
                propertyDescriptor.setDisplayName(
                    "URL to SVG or a path to the SVG (e.g. 'file:c:/picture.svg' or 'C:/picture.svg')");
                var propertyDescriptor2 = new PropertyDescriptor("drawAntialiased", ClassLiteral<SVG>.Value);
                propertyDescriptor2.setDisplayName("Sets the property for antialiased drawing.");
                var propertyDescriptor3 = new PropertyDescriptor("originalSize", ClassLiteral<SVG>.Value);
                propertyDescriptor3.setDisplayName("Drawing in original size.");
                var propertyDescriptor4 = new PropertyDescriptor("keepRatio", ClassLiteral<SVG>.Value);
                propertyDescriptor4.setDisplayName("Keep aspect ratio.");
                // Because a non-null array is returned, introspection exposes only these four
                // properties instead of discovering them from the class.
                PropertyDescriptor[] array = new[]
                {
                    propertyDescriptor,
                    propertyDescriptor2,
                    propertyDescriptor3,
                    propertyDescriptor4
                };
                return array;
            }
            catch (IntrospectionException ex)
            {
                // An introspection failure means the bean class does not match these names; it is
                // rethrown as an unchecked Error because the override cannot declare the checked
                // exception.
                throw new Error(Throwable.instancehelper_toString(ex));
            }
        }

        [LineNumberTable(new byte[] { 159, 125, 130, 140, 159, 3 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override java.awt.Image getIcon(int iconKind)
        {
            // Only iconKind 1, the BeanInfo constant for a 16x16 colour icon, has an image; every
            // other kind returns null, meaning no icon.
            switch (iconKind)
            {
                default:
                    return null;
                case 1:
                    // svg.gif is resolved relative to the package of the SVG class.
                    return new javax.swing.ImageIcon(ClassLiteral<SVG>.Value.getResource("svg.gif")).getImage();
            }
        }
    }
}
