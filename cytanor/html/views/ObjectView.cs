/*
 * Turns an object element whose classid has the form java:ClassName into a live Swing component
 * inside the HTML view. createControl is the entry point. It resolves the class through
 * getComponentClass and loadClass, then instantiates it with createControlFromClass. It copies the
 * element's PARAM children onto matching bean setters, persists the component's size and listens
 * for changes to its children. Every reflective step logs its failure at level 1 and falls back to
 * null, so a bad classid yields no control rather than an exception. The view never acts as a form
 * submit control.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;
using java.awt.@event;
using java.beans;
using java.lang;
using java.lang.reflect;
using java.net;
using java.util;
using javax.swing;
using javax.swing.text;
using cytanor.html.css;
using cytanor.html.utils;

namespace cytanor.html.views
{

	/// <summary>
	/// A view that shows an embedded object element as a Swing component.
	/// </summary>
	[ImplementsAttribute(new string[] { "java.awt.event.ContainerListener" })]
	public class ObjectView : ControlView, ContainerListener, EventListener
	{
		// Map from lowercased PARAM name to value, built once by getParameters and reused for the
		// life of the view.
		[SignatureAttribute("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
		private HashMap cacheParams;
		private JComponent control;
		// Set after the first creation attempt, so a class that fails to load or instantiate is
		// not retried and control stays null.
		private bool initialized;
		[SpecialName]
		private static CallerID callerId = null;
		
		[SpecialName, MethodImpl(MethodImplOptions.NoInlining)]
		public static void ensureInitialized()
		{
		}
		
		[LineNumberTable(new byte[] 
		{ 159, 132, 162, 234, 55, 136, 232, 72 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ObjectView(Element elem) : base(elem)
		{
			this.control = null;
			this.initialized = false;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(51)]
		public virtual bool canLoad()
		{
			// Re-parses the classid and reloads the class on each call; nothing from this check is
			// cached.
			return this.getComponentClass() != null;
		}
		
		[LineNumberTable(new byte[] 
		{ 159, 128, 162, 109, 145, 124, 115, 110, 110, 255, 
		13, 75, 227, 56, 99, 105, 232, 70, 227, 60, 
		99, 105, 200 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/lang/Class<*>;")]
		private Class getComponentClass()
		{
			AttributeSet attributes = base.getElement().getAttributes();
			if (attributes.isDefined(HTML.Attribute.CLASSID))
			{
				try 
				{
					// The attribute is turned into text with toString; a malformed value throws
					// URISyntaxException, which is logged and leads to null.
					URI uri = new URI(java.lang.Object.instancehelper_toString(attributes.getAttribute(HTML.Attribute.CLASSID)));
					// Only the java scheme is accepted, case-insensitively; for example
					// java:javax.swing.JButton gives the scheme java and the class name
					// javax.swing.JButton.
					if (java.lang.String.instancehelper_equalsIgnoreCase("java", uri.getScheme()))
					{
						Class clazz = this.loadClass(uri.getSchemeSpecificPart());
						// A class that loads but is not a JComponent falls through to null without
						// any log entry.
						if (ClassLiteral<JComponent>.Value.isAssignableFrom(clazz))
						{
							return clazz;
						}
					}
				}
				catch (URISyntaxException ex) 
				{
					if (Logger.doesLog(1))
					{
						Logger.error(ex);
					}
				}
				catch (ClassNotFoundException ex) 
				{
					if (Logger.doesLog(1))
					{
						Logger.error(ex);
					}
				}
			}
			return null;
		}
		
		[LineNumberTable(new byte[] 
		{ 159, 92, 162, 109, 141, 100, 139, 141 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;)Ljava/lang/Class<*>;")]
		[ThrowsAttribute(new string[]
		{
			"java.lang.ClassNotFoundException"
		})]
		private Class loadClass(string className)
		{
			Class @class = java.lang.Object.instancehelper_getClass(base.getDocument());
			// Loads through the loader of the document's runtime class, so classes visible to that
			// loader can be embedded; when it is null, Class.forName is used instead.
			ClassLoader classLoader = @class.getClassLoader(ObjectView.getCallerID());
			if (classLoader != null)
			{
				return classLoader.loadClass(className);
			}
			return Class.forName(className, ObjectView.getCallerID());
		}
		
		[LineNumberTable(new byte[] 
		{ 159, 98, 162, 151, 127, 20, 98, 105, 231, 70, 
		227, 60, 99, 105, 200 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Class<*>;)Ljavax/swing/JComponent;")]
		private JComponent createControlFromClass(Class component)
		{
			// The null and JComponent checks are repeated here, so this method gives null for any
			// other input even without getComponentClass.
			if (component != null && ClassLiteral<JComponent>.Value.isAssignableFrom(component))
			{
				try 
				{
					// newInstance needs an accessible no-argument constructor; instantiation or
					// access failures are logged and give null.
					return (JComponent)component.newInstance(ObjectView.getCallerID());
				}
				catch (InstantiationException ex) 
				{
					if (Logger.doesLog(1))
					{
						Logger.error(ex);
					}
				}
				catch (IllegalAccessException ex) 
				{
					if (Logger.doesLog(1))
					{
						Logger.error(ex);
					}
				}
			}
			return null;
		}
		
		[LineNumberTable(new byte[] 
		{ 159, 109, 162, 255, 0, 70, 227, 59, 98, 105, 
		135, 130, 104, 105, 109, 113, 108, 148, 106, 108, 
		133, 130, 106, 135, 130, 142, 255, 11, 70, 227, 
		59, 99, 105, 232, 43, 236, 91 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setParametersToComponent(JComponent target)
		{
			BeanInfo beanInfo;
			try 
			{
				beanInfo = Introspector.getBeanInfo(java.lang.Object.instancehelper_getClass(target));
			}
			catch (IntrospectionException ex) 
			{
				if (Logger.doesLog(1))
				{
					Logger.error(ex);
				}
				// If introspection fails, the component is kept but receives no parameters.
				return;
			}
			PropertyDescriptor[] propertyDescriptors = beanInfo.getPropertyDescriptors();
			HashMap parameters = this.getParameters();
			for (int i = 0; i < propertyDescriptors.Length; i++)
			{
				// Property names are lowercased to match the lowercased keys from getParameters,
				// so a PARAM named Text reaches a property named text.
				string s = java.lang.String.instancehelper_toLowerCase(propertyDescriptors[i].getName());
				object obj = parameters.get(s);
				if (obj != null && obj is string)
				{
					string value = (string)obj;
					Method writeMethod = propertyDescriptors[i].getWriteMethod();
					if (writeMethod == null)
					{
						return;
					}
					Class[] parameterTypes = writeMethod.getParameterTypes();
					if (parameterTypes.Length != 1)
					{
						return;
					}
					object[] args = new object[] 
					{
						value
					};
					try 
					{
						// The string value is passed as the sole argument; any exception from the
						// setter is logged and the loop moves on to the next property.
						writeMethod.invoke(target, args, ObjectView.getCallerID());
					}
					catch (java.lang.Exception ex) 
					{
						if (Logger.doesLog(1))
						{
							Logger.error(ex);
						}
					}
				}
			}
		}
		
		[LineNumberTable(new byte[] 
		{ 159, 116, 162, 105, 136, 140, 104, 111, 105, 123, 
		114, 115, 115, 127, 0, 255, 0, 57, 234, 75 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
		private HashMap getParameters()
		{
			if (this.cacheParams != null)
			{
				// Returns the cached map, so PARAM children are read only on the first call.
				return this.cacheParams;
			}
			this.cacheParams = new HashMap();
			Element element = base.getElement();
			for (int i = 0; i < element.getElementCount(); i++)
			{
				Element element2 = element.getElement(i);
				// Only direct children tagged PARAM are read; deeper descendants are not scanned.
				if (element2.getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.PARAM)
				{
					object attribute = element2.getAttributes().getAttribute(HTML.Attribute.NAME);
					object attribute2 = element2.getAttributes().getAttribute(HTML.Attribute.VALUE);
					object attribute3 = element2.getAttributes().getAttribute(HTML.Attribute.VALUETYPE);
					if (attribute != null && attribute2 != null)
					{
						// A PARAM with no valuetype or with valuetype data is kept; any other
						// valuetype is skipped.
						if (attribute3 == null || java.lang.String.instancehelper_equalsIgnoreCase("data", java.lang.Object.instancehelper_toString(attribute3)))
						{
							// put replaces earlier entries, so with two PARAMs named Color and
							// color the later value wins under the key color.
							this.cacheParams.put(java.lang.String.instancehelper_toLowerCase(java.lang.Object.instancehelper_toString(attribute)), java.lang.Object.instancehelper_toString(attribute2));
						}
					}
				}
			}
			return this.cacheParams;
		}
		
		[LineNumberTable(new byte[] 
		{ 159, 121, 162, 113, 104, 100, 110, 105, 109, 109, 
		173, 136 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override JComponent createControl()
		{
			// Runs the creation path at most once; later calls return the stored control, which
			// may be null.
			if (this.control == null && !this.initialized)
			{
				Class componentClass = this.getComponentClass();
				if (componentClass != null)
				{
					this.control = this.createControlFromClass(componentClass);
					if (this.control != null)
					{
						this.setParametersToComponent(this.control);
						// Size is persisted after the parameters are applied, so setters that
						// change the component take effect first.
						base.persistSize(this.control);
						// Registers this view for child additions and removals of the component,
						// handled by componentAdded and componentRemoved.
						this.control.addContainerListener(this);
					}
				}
				this.initialized = true;
			}
			return this.control;
		}
		
		[LineNumberTable(219)]
		public override bool isSubmit()
		{
			// An embedded object never submits a form.
			return false;
		}
		
		[LineNumberTable(227)]
		public override bool isSuccessful(ControlView activator)
		{
			// An embedded object never adds a value to form data, whichever control activated the
			// submit.
			return false;
		}
		
		[LineNumberTable(new byte[] 
		{ 159, 84, 162, 104, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void componentAdded(ContainerEvent e)
		{
			// Adding a child sets status 2 and requests a relayout with 300L; componentRemoved
			// does the same on removal.
			base.setStatus(2);
			base.forceLayout(300L);
		}
		
		[LineNumberTable(new byte[] 
		{ 159, 81, 66, 104, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void componentRemoved(ContainerEvent e)
		{
			base.setStatus(2);
			base.forceLayout(300L);
		}
		
		internal static CallerID getCallerID()
		{
			// Creates the instance on first use and returns the same one afterwards.
			if (ObjectView.callerId == null)
			{
				ObjectView.callerId = new ObjectView.CallerIdImpl();
			}
			return ObjectView.callerId;
		}
		
		[HideFromJava]
		static ObjectView()
		{
			// Makes sure ControlView is initialized before this class is used.
			ControlView.ensureInitialized();
		}
		
		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
