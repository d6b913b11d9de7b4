/*
 * Writes the root dictionary of the structure tree: its type, an optional parent tree reference, a
 * role map built from every StructureRole constant, and then the kids handled by StructureElement.
 * StructureRole is a Java-style enum class whose constants each pair an enum name with a role
 * name. Its static constructor builds the constants and the roles array that values(), and through
 * it WriteRoleMap, read. SetParentTree must run before writing for /ParentTree to appear.
 */
using cytanor.report.renderer.pdf.model;
using cytanor.shared.utils;
namespace cytanor.report.renderer.pdf.model.structure
{
	public class StructTreeRoot : StructureElement
	{
		/// <summary>
		/// Passes a null parent, so the base constructor skips AddKid and the root never sits in
		/// another element's kids list. Other elements join the root by naming it as their parent.
		/// </summary>
		public StructTreeRoot(PdfContext context) : base(context, null, PdfObject.ObjectKind.IndirectFoot)
		{
		}

		/// <summary>
		/// Optional. A second call replaces the earlier tree, and leaving it unset drops the
		/// /ParentTree entry.
		/// </summary>
		public virtual void SetParentTree(NumberTree tree)
		{
			this.parentTree = tree;
		}

		/// <summary>
		/// Writes entries in a fixed order: type, optional parent tree, role map, then
		/// base.WriteBody, which adds /K only when the root has kids.
		/// </summary>
		protected internal override void WriteBody(MemoryStream ms)
		{
			ms.writeASCII("/Type/StructTreeRoot");
			// Skipped when SetParentTree was never called, so the tree can be written without a
			// parent tree.
			if (this.parentTree != null)
			{
				ms.writeASCII("/ParentTree ");
				ms.write(this.parentTree.GetReference());
			}
			// The role map always lists all nineteen constants, whichever roles the tree actually
			// uses.
			ms.writeASCII("/RoleMap<<");
			StructTreeRoot.StructureRole.WriteRoleMap(ms);
			ms.writeASCII(">>");
			base.WriteBody(ms);
		}

		private NumberTree parentTree;

		/// <summary>
		/// Each constant carries an enum name, written as the role map key through toString, and a
		/// roleName, written as the value. Several constants share a roleName: FORM_FIELD,
		/// CHECK_BOX and BUTTON all give Div, PARA and TEXT_BOX give P, and LIST and COMBO_BOX give
		/// L.
		/// </summary>
		public sealed class StructureRole : global::java.lang.Enum
		{
			/// <summary>
			/// Walks the constants in ordinal order and writes each as two names with no separator
			/// between pairs. The output therefore starts /SUBR/Part/SECT/Sect/PARA/P.
			/// </summary>
			internal static void WriteRoleMap(MemoryStream ms)
			{
				StructTreeRoot.StructureRole[] array = StructTreeRoot.StructureRole.values();
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					StructTreeRoot.StructureRole role = array[i];
					ms.write(47);
					ms.writeASCII(role.toString());
					ms.write(47);
					ms.writeASCII(role.roleName);
				}
			}

			/// <summary>
			/// Private, so the nineteen constants built in the static constructor are the only
			/// instances. The name and ordinal go to the Enum base.
			/// </summary>
			private StructureRole(string name, int ordinal, string roleName) : base(name, ordinal)
			{
				this.roleName = roleName;
			}

			/// <summary>
			/// Returns a copy of roles, so a caller that changes the returned array cannot reorder
			/// or replace the shared constants.
			/// </summary>
			public static StructTreeRoot.StructureRole[] values()
			{
				return (StructTreeRoot.StructureRole[])StructTreeRoot.StructureRole.roles.Clone();
			}

			/// <summary>
			/// Looks up by the enum name given to the constructor, such as "PARA" or "SUBR". It
			/// does not match the property name Paragraph or the role name P.
			/// </summary>
			public static StructTreeRoot.StructureRole valueOf(string name)
			{
				return (StructTreeRoot.StructureRole)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<StructTreeRoot.StructureRole>.Value, name);
			}

			/// <summary>
			/// Each constant gets the ordinal matching its place in roles and its __Enum value.
			/// values() and WriteRoleMap follow the array order, so changing that order changes the
			/// order of the written role map.
			/// </summary>
			static StructureRole()
			{
				StructTreeRoot.StructureRole.PartValue = new StructTreeRoot.StructureRole("SUBR", 0, "Part");
				StructTreeRoot.StructureRole.SectionValue = new StructTreeRoot.StructureRole("SECT", 1, "Sect");
				StructTreeRoot.StructureRole.ParagraphValue = new StructTreeRoot.StructureRole("PARA", 2, "P");
				StructTreeRoot.StructureRole.ImageValue = new StructTreeRoot.StructureRole("IMAGE", 3, "Figure");
				StructTreeRoot.StructureRole.LinkValue = new StructTreeRoot.StructureRole("LINK", 4, "Link");
				StructTreeRoot.StructureRole.LinkedContentValue = new StructTreeRoot.StructureRole("LINKED_CONTENT", 5, "Div");
				StructTreeRoot.StructureRole.FormFieldValue = new StructTreeRoot.StructureRole("FORM_FIELD", 6, "Div");
				StructTreeRoot.StructureRole.CheckBoxValue = new StructTreeRoot.StructureRole("CHECK_BOX", 7, "Div");
				StructTreeRoot.StructureRole.FormValue = new StructTreeRoot.StructureRole("FORM", 8, "Div");
				StructTreeRoot.StructureRole.CaptionValue = new StructTreeRoot.StructureRole("CAPTION", 9, "Caption");
				StructTreeRoot.StructureRole.TextBoxValue = new StructTreeRoot.StructureRole("TEXT_BOX", 10, "P");
				StructTreeRoot.StructureRole.RadioButtonGroupValue = new StructTreeRoot.StructureRole("RADIO_BTN_GROUP", 11, "Div");
				StructTreeRoot.StructureRole.RadioButtonValue = new StructTreeRoot.StructureRole("RADIO_BTN", 12, "Div");
				StructTreeRoot.StructureRole.ListValue = new StructTreeRoot.StructureRole("LIST", 13, "L");
				StructTreeRoot.StructureRole.ListItemValue = new StructTreeRoot.StructureRole("LISTITEM", 14, "LI");
				StructTreeRoot.StructureRole.ComboBoxValue = new StructTreeRoot.StructureRole("COMBO_BOX", 15, "L");
				StructTreeRoot.StructureRole.SignatureValue = new StructTreeRoot.StructureRole("SIGNATURE", 16, "Div");
				StructTreeRoot.StructureRole.GraphicsValue = new StructTreeRoot.StructureRole("GRAPHICS", 17, "Div");
				StructTreeRoot.StructureRole.ButtonValue = new StructTreeRoot.StructureRole("BUTTON", 18, "Div");
				StructTreeRoot.StructureRole.roles = new StructTreeRoot.StructureRole[]
				{
					StructTreeRoot.StructureRole.PartValue,
					StructTreeRoot.StructureRole.SectionValue,
					StructTreeRoot.StructureRole.ParagraphValue,
					StructTreeRoot.StructureRole.ImageValue,
					StructTreeRoot.StructureRole.LinkValue,
					StructTreeRoot.StructureRole.LinkedContentValue,
					StructTreeRoot.StructureRole.FormFieldValue,
					StructTreeRoot.StructureRole.CheckBoxValue,
					StructTreeRoot.StructureRole.FormValue,
					StructTreeRoot.StructureRole.CaptionValue,
					StructTreeRoot.StructureRole.TextBoxValue,
					StructTreeRoot.StructureRole.RadioButtonGroupValue,
					StructTreeRoot.StructureRole.RadioButtonValue,
					StructTreeRoot.StructureRole.ListValue,
					StructTreeRoot.StructureRole.ListItemValue,
					StructTreeRoot.StructureRole.ComboBoxValue,
					StructTreeRoot.StructureRole.SignatureValue,
					StructTreeRoot.StructureRole.GraphicsValue,
					StructTreeRoot.StructureRole.ButtonValue
				};
			}

			/// <summary>
			/// Each property returns the single shared instance set in the static constructor, so
			/// constants can be compared by reference.
			/// </summary>
			public static StructTreeRoot.StructureRole Part
			{
				get
				{
					return StructTreeRoot.StructureRole.PartValue;
				}
			}

			public static StructTreeRoot.StructureRole Section
			{
				get
				{
					return StructTreeRoot.StructureRole.SectionValue;
				}
			}

			public static StructTreeRoot.StructureRole Paragraph
			{
				get
				{
					return StructTreeRoot.StructureRole.ParagraphValue;
				}
			}

			public static StructTreeRoot.StructureRole Image
			{
				get
				{
					return StructTreeRoot.StructureRole.ImageValue;
				}
			}

			public static StructTreeRoot.StructureRole Link
			{
				get
				{
					return StructTreeRoot.StructureRole.LinkValue;
				}
			}

			public static StructTreeRoot.StructureRole LinkedContent
			{
				get
				{
					return StructTreeRoot.StructureRole.LinkedContentValue;
				}
			}

			public static StructTreeRoot.StructureRole FormField
			{
				get
				{
					return StructTreeRoot.StructureRole.FormFieldValue;
				}
			}

			public static StructTreeRoot.StructureRole CheckBox
			{
				get
				{
					return StructTreeRoot.StructureRole.CheckBoxValue;
				}
			}

			public static StructTreeRoot.StructureRole Form
			{
				get
				{
					return StructTreeRoot.StructureRole.FormValue;
				}
			}

			public static StructTreeRoot.StructureRole Caption
			{
				get
				{
					return StructTreeRoot.StructureRole.CaptionValue;
				}
			}

			public static StructTreeRoot.StructureRole TextBox
			{
				get
				{
					return StructTreeRoot.StructureRole.TextBoxValue;
				}
			}

			public static StructTreeRoot.StructureRole RadioButtonGroup
			{
				get
				{
					return StructTreeRoot.StructureRole.RadioButtonGroupValue;
				}
			}

			public static StructTreeRoot.StructureRole RadioButton
			{
				get
				{
					return StructTreeRoot.StructureRole.RadioButtonValue;
				}
			}

			public static StructTreeRoot.StructureRole List
			{
				get
				{
					return StructTreeRoot.StructureRole.ListValue;
				}
			}

			public static StructTreeRoot.StructureRole ListItem
			{
				get
				{
					return StructTreeRoot.StructureRole.ListItemValue;
				}
			}

			public static StructTreeRoot.StructureRole ComboBox
			{
				get
				{
					return StructTreeRoot.StructureRole.ComboBoxValue;
				}
			}

			public static StructTreeRoot.StructureRole Signature
			{
				get
				{
					return StructTreeRoot.StructureRole.SignatureValue;
				}
			}

			public static StructTreeRoot.StructureRole Graphics
			{
				get
				{
					return StructTreeRoot.StructureRole.GraphicsValue;
				}
			}

			public static StructTreeRoot.StructureRole Button
			{
				get
				{
					return StructTreeRoot.StructureRole.ButtonValue;
				}
			}

			/// <summary>
			/// Backing fields for the properties above, each assigned once in the static
			/// constructor.
			/// </summary>
			internal static StructTreeRoot.StructureRole PartValue;

			internal static StructTreeRoot.StructureRole SectionValue;

			internal static StructTreeRoot.StructureRole ParagraphValue;

			internal static StructTreeRoot.StructureRole ImageValue;

			internal static StructTreeRoot.StructureRole LinkValue;

			internal static StructTreeRoot.StructureRole LinkedContentValue;

			internal static StructTreeRoot.StructureRole FormFieldValue;

			internal static StructTreeRoot.StructureRole CheckBoxValue;

			internal static StructTreeRoot.StructureRole FormValue;

			internal static StructTreeRoot.StructureRole CaptionValue;

			internal static StructTreeRoot.StructureRole TextBoxValue;

			internal static StructTreeRoot.StructureRole RadioButtonGroupValue;

			internal static StructTreeRoot.StructureRole RadioButtonValue;

			internal static StructTreeRoot.StructureRole ListValue;

			internal static StructTreeRoot.StructureRole ListItemValue;

			internal static StructTreeRoot.StructureRole ComboBoxValue;

			internal static StructTreeRoot.StructureRole SignatureValue;

			internal static StructTreeRoot.StructureRole GraphicsValue;

			internal static StructTreeRoot.StructureRole ButtonValue;

			/// <summary>
			/// The standard role name written after the constant's own name in the role map. It
			/// need not be unique across constants.
			/// </summary>
			private string roleName;

			/// <summary>
			/// Holds the constants in ordinal order and is read through values().
			/// </summary>
			private static StructTreeRoot.StructureRole[] roles;

			/// <summary>
			/// Integer mirror of the ordinals, from Part at 0 (SUBR's ordinal) through Button at
			/// 18, so its numbers match the ordinals passed in the static constructor.
			/// </summary>
			public enum __Enum
			{
				Part = 0,
				Section = 1,
				Paragraph = 2,
				Image = 3,
				Link = 4,
				LinkedContent = 5,
				FormField = 6,
				CheckBox = 7,
				Form = 8,
				Caption = 9,
				TextBox = 10,
				RadioButtonGroup = 11,
				RadioButton = 12,
				List = 13,
				ListItem = 14,
				ComboBox = 15,
				Signature = 16,
				Graphics = 17,
				Button = 18
			}
		}
	}
}
