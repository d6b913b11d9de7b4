/*
 * Describes one configuration property: the SortID base holds its sort position, key and label,
 * and this class adds a type name, a current value, a tooltip and a placeholder. The string
 * constants name property types that a caller can pass as the type argument, from plain and
 * multi-line text through numbers, files and directories to sliders and colours. The constructor
 * stores whatever type string it gets without checking it against them. Only the value can change
 * after construction, through setValue, and ordering is delegated unchanged to SortID.
 */
using System;

namespace cytanor.config.structure.model
{
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	[global::cytanor.annotations.JsonDataAttribute(new object[] { (byte)64, "Lcom/solrivik/annotations/JsonData;" })]
	public class ConfigProperty : global::cytanor.config.structure.model.SortID
	{
		// Each constant is a compile-time literal whose text is copied into calling assemblies, so
		// changing one here does not update code already built against it.
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string HIDDEN = "Hidden";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string LINK = "Link";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string LABEL = "Label";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string KEY_LABEL = "KeyLabel";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string SIMPLE_TEXT = "SimpleText";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string MULTILINE_TEXT = "MultiLineText";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string PASSWORD = "Password";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string DIRECTORY = "Directory";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string FILE = "File";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string FIX_NUMBER = "FixNumber";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string FLOAT_NUMBER = "FloatNumber";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string BOOLEAN = "Boolean";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string BUTTON = "Button";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string COLOR = "Color";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string SELECT_EDIT = "SelectEdit";

		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public const string SIMPLE_SLIDER = "SimpleSlider";

		// Set once in the constructor and not reassigned by any member of this class; getType
		// returns it as given.
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)18)]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		private string type;

		// Untyped, so its runtime type is whatever the constructor or setValue received, and
		// readers must cast it according to the property type themselves.
		private object value;

		// Like placeholder, this is fixed after construction and may be null.
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)18)]
		private string tooltip;

		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)18)]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		private string placeholder;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 118, 130, 109, 104, 105, 105, 105 })]
		public ConfigProperty(int sortid, [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string key, [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string type, string label, [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] object value, [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] string tooltip, [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] string placeholder) : base(sortid, key, label)
		{
			// Arguments are stored without validation, so a null type or key is kept despite the
			// non-null annotations.
			this.type = type;
			this.value = value;
			this.tooltip = tooltip;
			this.placeholder = placeholder;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(112)]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual string getType()
		{
			return type;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(122)]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		public virtual object getValue()
		{
			// Returns the stored reference itself, so changing a mutable object obtained here
			// changes the property's value in place.
			return value;
		}

		// Replaces the value with no type check, so a FixNumber property can be handed a string;
		// passing null clears the value.
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 110, 162, 104 })]
		public virtual void setValue(object value)
		{
			this.value = value;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(141)]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		public virtual string getTooltip()
		{
			return tooltip;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(150)]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		public virtual string getPlaceholder()
		{
			return placeholder;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)4161)]
		[global::IKVM.Attributes.LineNumberTableAttribute(11)]
		public override int compareTo(global::cytanor.config.structure.model.SortID sid)
		{
			return base.compareTo(sid);
		}

		[global::IKVM.Attributes.HideFromJavaAttribute]
		[global::IKVM.Attributes.NameSigAttribute("compareTo", "(Lcytanor.config.structure.model.SortID;)I")]
		public int compareToBridge(global::cytanor.config.structure.model.LocalizedKey other)
		{
			return compareTo((global::cytanor.config.structure.model.SortID)other);
		}

		[global::IKVM.Attributes.HideFromJavaAttribute((global::IKVM.Attributes.HideFromJavaFlags)14)]
		[global::IKVM.Attributes.NameSigAttribute("<accessstub>1|compareTo", "(Ljava.lang.Object;)I")]
		public int compareToBridge(object other)
		{
			return compareTo(other);
		}

		[global::IKVM.Attributes.HideFromJavaAttribute]
		protected internal int baseCompareTo(object other)
		{
			return base.compareTo(other);
		}
	}
}
