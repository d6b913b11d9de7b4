/*
 * A report element for a form field, holding its kind as an integer, a name, a list of item labels
 * and an optional item-labels formula bound under property token 1400. WriteElementXml writes an
 * Element tag containing the common, border and base-class properties, then a block of form-field
 * properties wrapped in an eux tag. parseElement reads that block back: the tag name is resolved
 * through FormFieldAttribute, and ParserSwitchMaps turns it into a case number. The kind is kept
 * as an ordinal and written as the FormFieldKind name with that ordinal, so the constants and the
 * enum order must stay aligned.
 */
using System.Runtime.Serialization;
using ikvm.@internal;
using cytanor.report.parser;
using java.io;
using java.lang;
using java.util;
using org.xml.sax;

namespace cytanor.report
{
	[System.Serializable]
	public class FormFieldElement : AbstractFontElement, BorderProperties
	{
		/// <summary>
		/// The values 0 to 5 equal the FormFieldKind ordinals in order, which lets the stored
		/// integer be written and parsed by kind name.
		/// </summary>
		public const int TEXT = 0;

		public const int BUTTON = 1;

		public const int CHECKBOX = 2;

		public const int RADIOBUTTONS = 3;

		public const int LIST = 4;

		public const int COMBOBOX = 5;

		/// <summary>
		/// Holds a FormFieldKind ordinal; the setter rejects anything outside 0 to 5, while parsing
		/// assigns the ordinal directly.
		/// </summary>
		private int formFieldType;

		private string name;

		/// <summary>
		/// A list of strings that stays null until the setter or the first parsed ItemLabel creates
		/// it.
		/// </summary>
		private List itemLabels;

		private FormulaField itemLabelsFormula;

		public static void InitializeFormFieldStatics()
		{
		}

		public virtual int getFormFieldType()
		{
			return formFieldType;
		}

		public virtual List getItemLabels()
		{
			return itemLabels;
		}

		public virtual FormulaField getItemLabelsFormula()
		{
			// Passes the field, the labels copied into a string array (or null when there are no
			// labels), and the value type for token 1400 to PropertyConstants.setPropertyDefault.
			return PropertyConstants.setPropertyDefault(itemLabelsFormula, getItemLabels() != null ? getItemLabels().toArray(new string[getItemLabels().size()]) : null, PropertyConstants.getValueTypeForToken(1400));
		}

		public virtual string getName()
		{
			return name;
		}

		private void WriteFormFieldProperties(PrintWriter pw, int iIndent)
		{
			string indent = BaseUtils.getIndent(iIndent);
			iIndent++;
			StringBuilder stringBuilder = new StringBuilder();
			FormFieldKind[] array = FormFieldKind.values();
			for (int i = 0; i < array.Length; i++)
			{
				FormFieldKind kind = array[i];
				// Writes the kind name whose ordinal matches, for example 3 is written as
				// RadioButtons; a value with no match writes nothing.
				if (kind.ordinal() == formFieldType)
				{
					XmlHelper.AppendProperty(stringBuilder, iIndent, FormFieldAttribute.FormFieldType.name(), kind.name());
				}
			}
			// A null or empty name is not written, so parsing leaves name unchanged.
			if (name != null && name.Length > 0)
			{
				XmlHelper.AppendProperty(stringBuilder, iIndent, FormFieldAttribute.Name.name(), name);
			}
			if (itemLabels != null)
			{
				Iterator iterator = itemLabels.iterator();
				while (iterator.hasNext())
				{
					string labels = (string)iterator.next();
					// Null entries are skipped, so they do not survive a write and read round
					// trip.
					if (labels != null)
					{
						XmlHelper.AppendProperty(stringBuilder, iIndent, FormFieldAttribute.ItemLabel.name(), labels);
					}
				}
			}
			if (itemLabelsFormula != null)
			{
				itemLabelsFormula.WriteXml(stringBuilder, iIndent, "form field items");
			}
			// The eux wrapper is written only when at least one property was appended.
			if (stringBuilder.length() > 0)
			{
				pw.print(new StringBuilder().append(indent).append("<").append(XMLTag.eux.name()).append(">\n").toString());
				pw.print(stringBuilder.toString());
				pw.print(new StringBuilder().append(indent).append("<").append("/").append(XMLTag.eux.name()).append(">\n").toString());
			}
		}

		internal FormFieldElement(ReportRendererBase report, Section parentSection) : base(Element.FORMFIELD, report, parentSection)
		{
		}

		public virtual void setFormFieldType(int formFieldType)
		{
			// Rejects values outside the six kinds, so getFormFieldType stays within 0 to 5 for
			// values set here.
			if (formFieldType < 0 || formFieldType > 5)
			{
				throw ExceptionFactory.InvalidIntArgumentException(formFieldType, "FormFieldType", null);
			}
			this.formFieldType = formFieldType;
		}

		public virtual void setItemLabels(List itemLabels)
		{
			this.itemLabels = itemLabels;
		}

		public virtual void setName(string name)
		{
			this.name = name;
		}

		public virtual void setItemLabelsFormula(FormulaField valueFormula)
		{
			// Detaches the previous formula before binding the new one under token 1400 with the
			// same description that WriteXml uses.
			FormulaField.ResetAndDetach(itemLabelsFormula);
			itemLabelsFormula = base.BindFormula(valueFormula, 1400, "form field items");
		}

		internal override void WriteElementXml(PrintWriter pw, int iIndent)
		{
			string indent = BaseUtils.getIndent(iIndent);
			iIndent++;
			// The opening tag carries the type attribute and the position properties; the later
			// blocks are written in a fixed order before the closing tag.
			pw.print(new StringBuilder().append(indent).append("<").append("Element").append(XmlHelper.FormatAttribute("type", Element.ElementType.FormFieldElementInstance.name())).append(BuildPositionProperties()).append(">\n").toString());
			WriteCommonProperties(pw, iIndent, Element.DefaultProperties);
			WriteBorderProperties(pw, iIndent, Element.DefaultProperties);
			WriteXml(pw, iIndent);
			WriteFormFieldProperties(pw, iIndent);
			pw.print(new StringBuilder().append(indent).append("<").append("/").append("Element").append(">\n").toString());
		}

		public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			// Only tags inside the eux group that carry a value attribute are handled here;
			// control always passes on to base.parseElement afterwards.
			if (group != null && ParserSwitchMaps.TagSwitchMap[group.ordinal()] == 1)
			{
				string value = atts.getValue("value");
				if (value != null)
				{
					try
					{
						// An unknown tag name or kind name makes valueOf throw
						// IllegalArgumentException; the catch prints the trace and the tag is
						// ignored.
						FormFieldAttribute attribute = FormFieldAttribute.valueOf(tag);
						switch (ParserSwitchMaps.AttributeSwitchMap[attribute.ordinal()])
						{
							case 1:
								name = value;
								break;
							case 2:
								// Stores the ordinal of the named kind, for example CheckBox
								// becomes 2.
								formFieldType = FormFieldKind.valueOf(value).ordinal();
								break;
							case 3:
								// Each ItemLabel tag appends one label, so labels accumulate in
								// document order.
								if (itemLabels == null)
								{
									itemLabels = new ArrayList();
								}
								itemLabels.add(value);
								break;
						}
					}
					catch (IllegalArgumentException e)
					{
						BaseUtils.printStackTrace(e);
					}
				}
			}
			return base.parseElement(group, tag, atts, parserMap);
		}

		internal override void StoreFormulaField(FormulaField ff)
		{
			// A formula for token 1400 is stored directly, without the reset and binding that
			// setItemLabelsFormula performs.
			if (ff.propertyToken == 1400)
			{
				itemLabelsFormula = ff;
			}
			else
			{
				base.StoreFormulaField(ff);
			}
		}

		public override List getPropertyFormulas()
		{
			List propertyFormulas = base.getPropertyFormulas();
			// Appends the result of getItemLabelsFormula, which applies the default, rather than
			// the raw field.
			propertyFormulas.add(getItemLabelsFormula());
			return propertyFormulas;
		}

		public override List getSubComponents()
		{
			// A form field has no child components.
			return null;
		}

		static FormFieldElement()
		{
			AbstractFontElement.InitializeTypes();
		}

		protected FormFieldElement(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[System.Serializable]
		internal sealed class FormFieldKind : java.lang.Enum
		{
			public static FormFieldKind Text;

			public static FormFieldKind Button;

			public static FormFieldKind CheckBox;

			public static FormFieldKind RadioButtons;

			public static FormFieldKind List;

			public static FormFieldKind ComboBox;

			private static FormFieldKind[] allValues;

			public static void InitializeKinds()
			{
			}

			private FormFieldKind(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static FormFieldKind[] values()
			{
				// Returns a copy so callers cannot change the shared array.
				return (FormFieldKind[])allValues.Clone();
			}

			public static FormFieldKind valueOf(string name)
			{
				return (FormFieldKind)java.lang.Enum.valueOf(ClassLiteral<FormFieldKind>.Value, name);
			}

			static FormFieldKind()
			{
				// The ordinals given here must match the TEXT to COMBOBOX constants of the outer
				// class.
				Text = new FormFieldKind("Text", 0);
				Button = new FormFieldKind("Button", 1);
				CheckBox = new FormFieldKind("CheckBox", 2);
				RadioButtons = new FormFieldKind("RadioButtons", 3);
				List = new FormFieldKind("List", 4);
				ComboBox = new FormFieldKind("ComboBox", 5);
				allValues = new FormFieldKind[]
				{
					Text,
					Button,
					CheckBox,
					RadioButtons,
					List,
					ComboBox
				};
			}
		}

		[System.Serializable]
		internal sealed class FormFieldAttribute : java.lang.Enum
		{
			public static FormFieldAttribute Name;

			public static FormFieldAttribute FormFieldType;

			public static FormFieldAttribute ItemLabel;

			private static FormFieldAttribute[] allValues;

			public static void InitializeAttributes()
			{
			}

			public static FormFieldAttribute valueOf(string name)
			{
				return (FormFieldAttribute)java.lang.Enum.valueOf(ClassLiteral<FormFieldAttribute>.Value, name);
			}

			private FormFieldAttribute(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static FormFieldAttribute[] values()
			{
				return (FormFieldAttribute[])allValues.Clone();
			}

			static FormFieldAttribute()
			{
				Name = new FormFieldAttribute("Name", 0);
				FormFieldType = new FormFieldAttribute("FormFieldType", 1);
				ItemLabel = new FormFieldAttribute("ItemLabel", 2);
				allValues = new FormFieldAttribute[]
				{
					Name,
					FormFieldType,
					ItemLabel
				};
			}
		}

		/// <summary>
		/// Maps enum ordinals to small case numbers for the switch in parseElement; an entry of
		/// zero means no case applies.
		/// </summary>
		internal class ParserSwitchMaps : java.lang.Object
		{
			internal static int[] AttributeSwitchMap;

			internal static int[] TagSwitchMap;

			public static void InitializeSwitchMaps()
			{
			}

			static ParserSwitchMaps()
			{
				// Every entry starts at zero; only eux is given case 1.
				TagSwitchMap = new int[XMLTag.values().Length];
				try
				{
					TagSwitchMap[XMLTag.eux.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				// The Name, FormFieldType and ItemLabel ordinals map to cases 1, 2 and 3 in
				// parseElement.
				AttributeSwitchMap = new int[FormFieldAttribute.values().Length];
				try
				{
					AttributeSwitchMap[FormFieldAttribute.Name.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					AttributeSwitchMap[FormFieldAttribute.FormFieldType.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					AttributeSwitchMap[FormFieldAttribute.ItemLabel.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
			}
		}
	}
}
