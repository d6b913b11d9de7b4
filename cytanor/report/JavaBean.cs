using cytanor.report.parser;
using java.io;
using java.util;
using org.xml.sax;

namespace cytanor.report
{
	/// <summary>
	/// A bean element: an instance of a named class (an AWT component when it paints itself) whose
	/// bean properties the report sets. The renderers let it paint into their graphics, or into an
	/// image when paintToImage is set. Sizes are twips; the component is laid out in pixels
	/// (15 twips each).
	/// </summary>
	[System.Serializable]
	public class JavaBean : Element
	{
		private const string PropertyTag = "BeanProperty";

		private string beanClassName;

		[System.NonSerialized]
		private object bean;

		private readonly HashMap beanProperties = new HashMap();

		private bool paintToImage;

		/// <summary>Class initialisation hook the builders call before creating beans.</summary>
		internal static void InitStaticState()
		{
		}

		internal JavaBean(ReportRendererBase report, Section parentSection) : base(Element.JAVABEAN, report, parentSection)
		{
		}

		protected JavaBean(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public virtual string getBeanClassName()
		{
			return beanClassName;
		}

		/// <summary>Loads the class and creates the bean; the properties set so far are applied to it.</summary>
		[IKVM.Attributes.Throws("cytanor.report.ReportException")]
		public virtual void setBeanClassName(string className)
		{
			try
			{
				bean = java.lang.Class.forName(className).newInstance();
			}
			catch (System.Exception ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
			beanClassName = className;
			Iterator it = beanProperties.entrySet().iterator();
			while (it.hasNext())
			{
				Map.Entry entry = (Map.Entry)it.next();
				ApplyToBean((string)entry.getKey(), entry.getValue());
			}
		}

		public virtual bool isPaintToImage()
		{
			return paintToImage;
		}

		public virtual void setPaintToImage(bool paint)
		{
			paintToImage = paint;
		}

		/// <summary>Sets a bean property: kept with the element and passed to the bean's setter.</summary>
		[IKVM.Attributes.Throws("cytanor.report.ReportException")]
		public virtual void setBeanProperty(string name, object value)
		{
			beanProperties.put(name, value);
			ApplyToBean(name, value);
		}

		/// <summary>The property as the bean's getter returns it, else as it was set.</summary>
		public virtual object getBeanPropertyValue(string name)
		{
			java.beans.PropertyDescriptor descriptor = FindProperty(name);
			if (descriptor != null && descriptor.getReadMethod() != null)
			{
				try
				{
					return descriptor.getReadMethod().invoke(bean, new object[0]);
				}
				catch (System.Exception ex)
				{
					BaseUtils.printStackTrace(ex);
				}
			}
			return beanProperties.get(name);
		}

		private java.beans.PropertyDescriptor FindProperty(string name)
		{
			if (bean == null)
			{
				return null;
			}
			try
			{
				java.beans.PropertyDescriptor[] descriptors = java.beans.Introspector.getBeanInfo(java.lang.Object.instancehelper_getClass(bean)).getPropertyDescriptors();
				if (descriptors != null)
				{
					for (int i = 0; i < descriptors.Length; i++)
					{
						if (descriptors[i].getName().Equals(name))
						{
							return descriptors[i];
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			return null;
		}

		private void ApplyToBean(string name, object value)
		{
			java.beans.PropertyDescriptor descriptor = FindProperty(name);
			if (descriptor == null || descriptor.getWriteMethod() == null)
			{
				return;
			}
			try
			{
				descriptor.getWriteMethod().invoke(bean, new object[] { value });
			}
			catch (System.Exception ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		/// <summary>
		/// A property line of the bean's block in the old XML format: the keys are element
		/// properties, so it is applied as the element's common properties are.
		/// </summary>
		internal virtual void ApplyScaleAttribute(int key, string value)
		{
			ApplyCommonProperty(key, value);
		}

		/// <summary>A property formula of the bean's block in the old XML format, stored under its key.</summary>
		internal virtual void ApplyFormulaAttribute(int key, FormulaField ff)
		{
			ff.propertyToken = key;
			StoreFormulaField(ff);
		}

		/// <summary>Paints the bean, when it is a component, at the element's size into the graphics.</summary>
		public virtual void PaintBean(java.awt.Graphics2D g)
		{
			java.awt.Component component = bean as java.awt.Component;
			if (component == null)
			{
				return;
			}
			component.setSize(getWidth() / 15, getHeight() / 15);
			component.paint(g);
		}

		public override List getSubComponents()
		{
			return new ArrayList();
		}

		public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			if (PropertyTag.Equals(tag))
			{
				try
				{
					setBeanProperty(atts.getValue("name"), atts.getValue("value"));
				}
				catch (ReportException ex)
				{
					BaseUtils.printStackTrace(ex);
				}
				return null;
			}
			return base.parseElement(group, tag, atts, parserMap);
		}

		/// <summary>
		/// Writes the element with its class name and paint mode (read back by Section), its common
		/// and border properties and the bean properties that have a text value.
		/// </summary>
		internal override void WriteElementXml(PrintWriter pw, int i)
		{
			string indent = BaseUtils.getIndent(i);
			pw.print(indent + "<" + "Element" + XmlHelper.FormatAttribute("type", getTypeAsString()) + BuildPositionProperties()
				+ XmlHelper.FormatAttribute("classname", beanClassName)
				+ XmlHelper.FormatAttribute("paintToImage", XmlHelper.BoolToString(paintToImage)) + ">\n");
			WriteCommonProperties(pw, i + 1, Element.DefaultProperties);
			WriteBorderProperties(pw, i + 1, Element.DefaultProperties);
			string inner = BaseUtils.getIndent(i + 1);
			Iterator it = beanProperties.entrySet().iterator();
			while (it.hasNext())
			{
				Map.Entry entry = (Map.Entry)it.next();
				if (entry.getValue() is string value)
				{
					pw.print(inner + "<" + PropertyTag + XmlHelper.FormatAttribute("name", (string)entry.getKey()) + XmlHelper.FormatAttribute("value", value) + "/>\n");
				}
			}
			pw.print(indent + "<" + "/" + "Element" + ">\n");
		}
	}
}
