/*
 * Supplies JavaBeans metadata for the DiagonalLine component: a bean descriptor with its name and
 * texts, one editable property and a small icon. The static constructor sets the shared beanClass
 * before any instance method can run, and each getter builds new descriptor objects on every call.
 */
namespace cytanor.report.beans
{
    public class DiagonalLineBeanInfo : global::java.beans.SimpleBeanInfo
    {

        public DiagonalLineBeanInfo()
        {
            return;
        }

        public override global::java.beans.BeanDescriptor getBeanDescriptor()
        {
            global::java.beans.BeanDescriptor beanDescriptor = new global::java.beans.BeanDescriptor(beanClass);
            beanDescriptor.setName("cytanor.report.beans.DiagonalLine");
            beanDescriptor.setDisplayName("Example bean for displaying a diagonal line");
            beanDescriptor.setShortDescription("This bean allows you to display a diagonal line");
            return beanDescriptor;
        }

        public override global::java.beans.PropertyDescriptor[] getPropertyDescriptors()
        {
            try
            {
                // The PropertyDescriptor constructor looks for is/get/set accessors named after
                // "fromUpperLeftToLowerRight" on DiagonalLine. If they are missing it throws
                // IntrospectionException, which the catch rethrows as an unchecked Error carrying
                // only the message text.
                global::java.beans.PropertyDescriptor propertyDescriptor = new global::java.beans.PropertyDescriptor("fromUpperLeftToLowerRight", beanClass);
                propertyDescriptor.setDisplayName("should line be draw from upper left to lower right (if false from upper right to lower left)");
                global::java.beans.PropertyDescriptor[] result = new global::java.beans.PropertyDescriptor[1] { propertyDescriptor };
                return result;
            }
            catch (global::java.beans.IntrospectionException ex)
            {
                throw new global::java.lang.Error(ex.toString());
            }
        }

        public override global::java.awt.Image getIcon(int iconKind)
        {
            switch (iconKind)
            {
                // Kind 1 is BeanInfo.ICON_COLOR_16x16. Every other kind falls through and returns
                // null, meaning no icon.
                case 1:
                    {
                        // getResource looks up "line.gif" relative to the bean class's package.
                        global::javax.swing.ImageIcon imageIcon = new global::javax.swing.ImageIcon(beanClass.getResource("line.gif"));
                        return imageIcon.getImage();
                    }
            }
            return default;
        }

        static DiagonalLineBeanInfo()
        {
            beanClass = global::ikvm.@internal.ClassLiteral<global::cytanor.report.beans.DiagonalLine>.Value;
        }

        /// <summary>
        /// Class object for DiagonalLine, shared by all three descriptor methods.
        /// </summary>
        private static global::java.lang.Class beanClass;
    }
}
