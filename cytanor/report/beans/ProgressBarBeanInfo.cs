/*
 * Supplies JavaBeans metadata for the ProgressBar component: a descriptor with its name and
 * description, descriptors for its maximum, minimum and value properties, and a 16x16 icon.
 * beanClass is set once by the static constructor. The getters create fresh descriptors on every
 * call.
 */
namespace cytanor.report.beans
{
    public class ProgressBarBeanInfo : global::java.beans.SimpleBeanInfo
    {

        public ProgressBarBeanInfo()
        {
            return;
        }

        public override global::java.beans.BeanDescriptor getBeanDescriptor()
        {
            global::java.beans.BeanDescriptor beanDescriptor = new global::java.beans.BeanDescriptor(beanClass);
            beanDescriptor.setName("cytanor.report.beans.ProgressBar");
            beanDescriptor.setDisplayName("Example progressbar");
            beanDescriptor.setShortDescription("A simple progressbar showing a value in relation to a set min/max value.");
            return beanDescriptor;
        }

        public override global::java.beans.PropertyDescriptor[] getPropertyDescriptors()
        {
            try
            {
                // Each property name must match get/set accessors on ProgressBar, otherwise
                // IntrospectionException is thrown and handled below.
                global::java.beans.PropertyDescriptor propertyDescriptor = new global::java.beans.PropertyDescriptor("maximum", beanClass);
                propertyDescriptor.setDisplayName("The maximum value of the progressbar");
                global::java.beans.PropertyDescriptor propertyDescriptor2 = new global::java.beans.PropertyDescriptor("minimum", beanClass);
                propertyDescriptor2.setDisplayName("The minimum value of the progressbar");
                global::java.beans.PropertyDescriptor propertyDescriptor3 = new global::java.beans.PropertyDescriptor("value", beanClass);
                propertyDescriptor3.setDisplayName("The current value of the progressbar");
                // The descriptors are created as maximum, minimum, value but returned in reverse
                // order. Tools therefore list value first, then minimum, then maximum.
                global::java.beans.PropertyDescriptor[] result = new global::java.beans.PropertyDescriptor[3] { propertyDescriptor3, propertyDescriptor2, propertyDescriptor };
                return result;
            }
            catch (global::java.beans.IntrospectionException ex)
            {
                // The original IntrospectionException is attached as the cause via initCause, so
                // the stack trace of the lookup failure is kept in the thrown Error.
                global::java.lang.Error error = new global::java.lang.Error(ex.toString());
                error.initCause(ex);
                throw error;
            }
        }

        public override global::java.awt.Image getIcon(int iconKind)
        {
            switch (iconKind)
            {
                // Kind 1 is BeanInfo.ICON_COLOR_16x16, served from "progressbar.gif" in the
                // ProgressBar class's package. All other kinds yield null.
                case 1:
                    {
                        global::javax.swing.ImageIcon imageIcon = new global::javax.swing.ImageIcon(beanClass.getResource("progressbar.gif"));
                        return imageIcon.getImage();
                    }
            }
            return default;
        }

        static ProgressBarBeanInfo()
        {
            beanClass = global::ikvm.@internal.ClassLiteral<global::cytanor.report.beans.ProgressBar>.Value;
        }

        /// <summary>
        /// Class object for ProgressBar, used for the descriptors and the icon lookup.
        /// </summary>
        private static global::java.lang.Class beanClass;
    }
}
