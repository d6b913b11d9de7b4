/*
 * Tells JavaBeans tools how to present the SimpleCalendar bean: a descriptor with its qualified
 * name and labels, seven property descriptors with readable display names, and a 16x16 colour
 * icon. The methods are independent of each other and share no state, and each call creates new
 * objects. What is not overridden comes from SimpleBeanInfo, whose null results let the
 * Introspector analyse the class itself.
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
    public class SimpleCalendarBeanInfo : SimpleBeanInfo
    {
        [LineNumberTable(24)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SimpleCalendarBeanInfo()
        {
        }

        [LineNumberTable(new byte[] { 159, 134, 66, 108, 108, 108, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override BeanDescriptor getBeanDescriptor()
        {
            // setName replaces the default name, which is the class name without its package, with
            // the fully qualified one.
            var beanDescriptor = new BeanDescriptor(ClassLiteral<SimpleCalendar>.Value);
            beanDescriptor.setName("cytanor.report.beans.SimpleCalendar");
            beanDescriptor.setDisplayName("Example calendar bean");
            beanDescriptor.setShortDescription("A simple calendar showing one month with highlighted date");
            return beanDescriptor;
        }

        [LineNumberTable(new byte[]
        {
            159, 131, 98, 113, 140, 113, 140, 113, 140, 113,
            140, 114, 141, 114, 141, 114, 141, 159, 9, 126,
            99
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PropertyDescriptor[] getPropertyDescriptors()
        {
            try
            {
                // Building each descriptor checks that SimpleCalendar has a matching getter, or an
                // is-getter for booleans, and a setter, for example getDate and setDate; a missing
                // accessor throws IntrospectionException, which the catch below turns into an
                // Error.
                var propertyDescriptor = new PropertyDescriptor("date", ClassLiteral<SimpleCalendar>.Value);
                propertyDescriptor.setDisplayName("Date to show");
                var propertyDescriptor2 = new PropertyDescriptor("titleBackground", ClassLiteral<SimpleCalendar>.Value);
                propertyDescriptor2.setDisplayName("Background color of title");
                var propertyDescriptor3 = new PropertyDescriptor("titleFontColor", ClassLiteral<SimpleCalendar>.Value);
                propertyDescriptor3.setDisplayName("Font color of title");
                var propertyDescriptor4 = new PropertyDescriptor("selectedFontColor", ClassLiteral<SimpleCalendar>.Value);
                propertyDescriptor4.setDisplayName("Font color of the highlighted day");
                var propertyDescriptor5 = new PropertyDescriptor("selectedBackground", ClassLiteral<SimpleCalendar>.Value);
                propertyDescriptor5.setDisplayName("Background color of the highlighted day");
                // The display name states the unit, so tools show that cellFontSize is a size in
                // pixels.
                var propertyDescriptor6 = new PropertyDescriptor("cellFontSize", ClassLiteral<SimpleCalendar>.Value);
                propertyDescriptor6.setDisplayName("Font size in pixels of the cells (days)");
                var propertyDescriptor7 = new PropertyDescriptor("drawGrid", ClassLiteral<SimpleCalendar>.Value);
                propertyDescriptor7.setDisplayName("Draw the grid");
                // Returning this array rather than null makes the Introspector use exactly these
                // seven properties, so any other accessor pair on SimpleCalendar stays out of
                // property sheets.
                PropertyDescriptor[] array = new[]
                {
                    propertyDescriptor,
                    propertyDescriptor2,
                    propertyDescriptor3,
                    propertyDescriptor4,
                    propertyDescriptor5,
                    propertyDescriptor6,
                    propertyDescriptor7
                };
                return array;
            }
            catch (IntrospectionException ex)
            {
                // Rethrown as an unchecked Error because the overridden method cannot declare
                // IntrospectionException; it signals a mismatch between these names and the bean
                // class.
                throw new Error(Throwable.instancehelper_toString(ex));
            }
        }

        [LineNumberTable(new byte[] { 159, 122, 66, 140, 159, 3 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override java.awt.Image getIcon(int iconKind)
        {
            // Kind 1 is the BeanInfo constant for a 16x16 colour icon and is the only kind with an
            // image; 32x32 and monochrome requests get null, which tools treat as no icon.
            switch (iconKind)
            {
                default:
                    return null;
                case 1:
                    // calendar.gif is looked up relative to the package of SimpleCalendar.
                    return new javax.swing.ImageIcon(ClassLiteral<SimpleCalendar>.Value.getResource("calendar.gif")).getImage();
            }
        }
    }
}
