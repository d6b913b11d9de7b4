/*
 * Serves as an abstract base for interactive form-field dictionaries that are written as indirect
 * PDF objects. The constructor stores the field type, partial name, flags, options and parent, and
 * WriteBody serializes the /FT, /Ff and /T entries from them. The virtual hooks return null or
 * false, or do nothing, unless a subclass overrides them. The nested FieldType class works like a
 * Java enum, giving each kind a PDF type string and a resource name. The tab index is held
 * separately through SetIndex and GetIndex, and WriteBody does not write it.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

using cytanor.report.renderer.pdf.model;
using cytanor.report.util;
using cytanor.report.renderer.doc;
using cytanor.font.layout;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.interactive {
    [SourceFile("SourceFile")]
    public abstract class PdfFormField : PdfDictionary
    {
		/**
		 * This abstract class represents an interactive field of the AcroForm.
		 */
		private FieldGroup parentField;
		/// <summary>
		/// Decides whether WriteBody writes an /FT entry; Subfield and AcroForm suppress it.
		/// </summary>
		private FieldType fieldType;
		private string partialName;
		/// <summary>
		/// Zero means WriteBody writes no /Ff entry; any other value is written as a decimal
		/// integer.
		/// </summary>
		private int flags;
		/// <summary>
		/// GetOptions returns this same array reference, so a caller who changes it changes the
		/// field's options.
		/// </summary>
		private string[] options;
		/// <summary>
		/// Stays 0 until SetIndex is called.
		/// </summary>
		private int index;

		[LineNumberTable(126)]
		public virtual Annotation GetAppearance() => null;

		[LineNumberTable(174)]
        public virtual bool IsTerminal() => false;

		/// <summary>
		/// Returns null rather than an empty list, so callers that iterate the kids must handle
		/// null.
		/// </summary>
		[LineNumberTable(135)]
		[Signature("()Ljava/util/List<Lcom/solrivik/report/renderer/pdf/interactive/g;>;")]
		public virtual List GetKids() => null;

		/// <summary>
		/// Does nothing by default, so fields whose subclass does not override it ignore the box,
		/// style and font they are given.
		/// </summary>
		[LineNumberTable(148)]
		public virtual void Layout(
		  double x,
		  double y,
		  double w,
		  double h,
		  BoxStyle graphics,
		  FontLayout fontLoader)
		{
		}

		/// <summary>
		/// Passes ObjectKind.Indirect to the base and stores every argument unchecked; a null name
		/// later suppresses the /T entry.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 121, 98, 111, 104, 104, 105, 105, 105 })]
		protected internal PdfFormField(
		  PdfContext settings,
		  string[] options,
		  FieldType fieldType,
		  string name,
		  int flags,
		  FieldGroup parent)
		  : base(settings, PdfObject.ObjectKind.Indirect)
		{
			this.options = options;
			this.fieldType = fieldType;
			this.partialName = name;
			this.flags = flags;
			this.parentField = parent;
		}

        /// <summary>
        /// For a Text field with flags 4096 and the name a(b), this writes "/FT/Tx", a newline,
        /// "/Ff 4096", a newline, "/T(a\(b\))" and a newline.
        /// </summary>
        [LineNumberTable(new byte[] {
        159, 118, 130, 123, 159, 12, 105, 105, 127, 7,
        137, 105, 127, 17, 139})]
        protected internal override void WriteBody(MemoryStream ms)
        {
            // Subfield and AcroForm have empty type names, so skipping them avoids writing a bare
            // "/FT/".
            if (this.fieldType != FieldType.Subfield && this.fieldType != FieldType.AcroForm)
            {
                ms.writeASCII("/FT/" + this.fieldType.getTypeAsString());
            }
            // Written unconditionally, so a Subfield or AcroForm body starts with a lone newline
            // byte.
            ms.write(10);
            if (this.flags != 0)
            {
                ms.writeASCII("/Ff " + this.flags);
                ms.write(10);
            }
            // A null name writes no /T key; the name is written inside literal-string parentheses
            // with backslashes and parentheses escaped.
            if (this.partialName != null)
            {
                ms.writeASCII("/T(" + EscapeLiteral(this.partialName) + ")");
                ms.write(10);
            }
        }

        /// <summary>
        /// Backslashes are escaped first, so the backslashes added before parentheses are not
        /// doubled again. For example, a\( becomes a\\\(.
        /// </summary>
        internal static string EscapeLiteral(string s)
        {
            return s.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }

		/// <summary>
		/// Returns the type of this field
		/// </summary>
		/// <returns></returns>
		[LineNumberTable(117)]
        public virtual FieldType GetFieldType() => this.fieldType;

		/// <summary>
		/// Adds an offscreen apperance to this field (aka renderField)
		/// (does not add automatically as object)
		/// </summary>
		/// <param name="line"></param>
		[LineNumberTable(156)]
        public virtual void SetAppearance(Annotation line)
        {
        }

		/// <summary>
		/// Returns the parent of this field
		/// </summary>
		/// <returns></returns>
		[LineNumberTable(163)]
        public virtual FieldGroup GetParentField() => this.parentField;

		/// <summary>
		/// Returns the array of options or null
		/// </summary>
		/// <returns></returns>
		[LineNumberTable(182)]
        public virtual string[] GetOptions() => this.options;

		/// <summary>
		/// Sets the tab index that GetIndex returns; nothing else in this class reads it.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 95, 130, 104 })]
		public virtual void SetIndex(int value)
        {
		this.index = value;
		}

		/// <summary>
		/// Returns the tab index of this field.
		/// </summary>
		/// <returns></returns>
		[LineNumberTable(198)]
        internal virtual int GetIndex() => this.index;

		/// <summary>
		/// Return the name of this field
		/// </summary>
		/// <returns></returns>
		[LineNumberTable(206)]
        internal virtual string GetPartialName() => this.partialName;

		/// <summary>
		/// Each constant carries a PDF type string and a resource name. Several constants share
		/// "Btn" or "Ch", so the type string alone does not identify a constant.
		/// </summary>
		[Serializable]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/report/renderer/pdf/interactive/g$a;>;")]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		public sealed class FieldType : java.lang.Enum
		{
			/// <summary>
			/// Subfield and AcroForm both use empty strings for the type name and the resource
			/// name.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static FieldType Subfield;
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static FieldType AcroForm;
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static FieldType Text;
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static FieldType Checkbox;
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static FieldType Button;
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static FieldType Signature;
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static FieldType List;
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static FieldType ComboBox;
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static FieldType RadioButtons;
			/// <summary>
			/// This value is what WriteBody writes after "/FT/".
			/// </summary>
			private string typeName;
			private string resourceName;
			/// <summary>
			/// Holds the constants in ordinal order, and values() hands out clones so callers
			/// cannot reorder this shared array.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static FieldType[] allValues;

			/// <summary>
			/// Each member's number matches the ordinal the static constructor gives the constant
			/// of the same name.
			/// </summary>
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				SubfieldType = 0,
				AcroFormType = 1,
				TextType = 2,
				CheckboxType = 3,
				ButtonType = 4,
				SignatureType = 5,
				ListType = 6,
				ComboBoxType = 7,
				RadioButtonsType = 8,
			}

			/// <summary>
			/// Builds the nine constants with ordinals 0 to 8 and then fills allValues in that same
			/// order.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 137, 162, 123, 123, 123, 123, 123, 123, 123, 123, 251, 55 })]
			static FieldType()
			{
				Subfield = new FieldType("SUBFIELD", 0, "", "");
				AcroForm = new FieldType("ACROFORM", 1, "", "");
				Text = new FieldType("TEXT", 2, "Tx", "textfield");
				Checkbox = new FieldType("CHECKBOX", 3, "Btn", "checkbox");
				Button = new FieldType("BUTTON", 4, "Btn", "btnfield");
				// Signature's type name is "Sig", so WriteBody writes "/FT/Sig"
				// for it.
				Signature = new FieldType("SIGNATURE", 5, "Sig", "");
				List = new FieldType("LIST", 6, "Ch", "list");
				ComboBox = new FieldType("COMBOBOX", 7, "Ch", "cbox");
				RadioButtons = new FieldType("RADIOBUTTONS", 8, "Btn", "radiobut");
				allValues = new FieldType[9] { Subfield, AcroForm, Text, Checkbox, Button, Signature, List, ComboBox, RadioButtons };
			}

			/// <summary>
			/// Passes the constant name and the ordinal to the java.lang.Enum base, then stores the
			/// type string and the resource name.
			/// </summary>
			[Signature("(Ljava/lang/String;Ljava/lang/String;)V")]
			[LineNumberTable(new byte[] { 159, 132, 98, 107, 104, 105 })]
			private FieldType(
				string str1,
				int num,
				string str2,
				string str3)
				: base(str1, num)
			{
				GC.KeepAlive(this);
				this.typeName = str2;
				this.resourceName = str3;
			} 

			/// <summary>
			/// Has no body; calling it only ensures that the static constructor has run.
			/// </summary>
			public static void Initialize()
			{
			}

			[LineNumberTable(51)]
			public string getTypeAsString() => this.typeName;

            /// <summary>
            /// Returns a new array on each call, so changing the array has no effect on the stored
            /// constants.
            /// </summary>
            [LineNumberTable(22)]
			public static FieldType[] values()
			{
				return (FieldType[]) allValues.Clone();
			}

			/// <summary>
			/// The result is empty for Subfield, AcroForm and Signature.
			/// </summary>
			[LineNumberTable(59)]
			public string GetResourceName() => this.resourceName;

            /// <summary>
            /// Matches the constant name, such as "TEXT", not the PDF type string such as "Tx".
            /// </summary>
            [LineNumberTable(22)]
			public static FieldType valueOf(string name)
			{
				return (FieldType)java.lang.Enum.valueOf(ClassLiteral<FieldType>.Value, name);
			}

			/// <summary>
			/// This property and the ones that follow return the same instances as the internal
			/// static fields and are hidden from Java callers.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			[HideFromJava]
			public static FieldType SubfieldType => Subfield;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			[HideFromJava]
			public static FieldType AcroFormType => AcroForm;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			[HideFromJava]
			public static FieldType TextType => Text;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			[HideFromJava]
			public static FieldType CheckboxType => Checkbox;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			[HideFromJava]
			public static FieldType ButtonType => Button;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			[HideFromJava]
			public static FieldType SignatureType => Signature;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			[HideFromJava]
			public static FieldType ListType => List;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			[HideFromJava]
			public static FieldType ComboBoxType => ComboBox;

			[HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static FieldType RadioButtonsType => RadioButtons;
        }
    }
}
