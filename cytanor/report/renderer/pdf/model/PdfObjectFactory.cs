/*
 * Builds the PDF object model for one render and numbers the objects that take an object number. A
 * shared AtomicInteger hands out numbers starting at 1 after each reset, and two lists collect the
 * items passed to AddPrimaryItem and AddSecondaryItem, each numbered on the way in. Only those two
 * adders plus CreateContentAnnotation and CreateEncryptedObject assign numbers; the other create
 * methods just construct an object around the shared PdfContext. CreateField is the main branching
 * path: it keeps field names unique, picks a widget class from an integer type code, lays it out,
 * and attaches it to its parent group and page.
 */
using System.Runtime.CompilerServices;
using cytanor.font.layout;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf;
using cytanor.report.renderer.pdf.interactive;
using cytanor.report.renderer.pdf.model.structure;
using cytanor.report.renderer.pdf.sec;
using IKVM.Attributes;
using java.lang;
using java.util;
using java.util.concurrent.atomic;

namespace cytanor.report.renderer.pdf.model
{
	[SourceFile("SourceFile")]
	public class PdfObjectFactory : Object
	{
		private PdfContext context;

		/// <summary>
		/// Incremented before use, so after reset the first number handed out is 1; GetIdCounter
		/// exposes the live counter, so increments made through it shift every later number.
		/// </summary>
		private AtomicInteger idCounter;

		[Signature("Ljava/util/List<Lcom/solrivik/report/renderer/pdf/model/ad;>;")]
		private List primaryItems;

		[Signature("Ljava/util/List<Lcom/solrivik/report/renderer/pdf/model/ad;>;")]
		private List secondaryItems;

		/// <summary>
		/// Names already given to form fields; created lazily by CreateField and, unlike the
		/// counter and item lists, not cleared by reset, so names stay taken across resets.
		/// </summary>
		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private List fieldNames;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			104,
			130,
			109
		})]
		public virtual DocumentCatalog CreatePdfName()
		{
			return new DocumentCatalog(this.context);
		}

		[Signature("()Ljava/util/List<Lcom/solrivik/report/renderer/pdf/model/ad;>;")]
		[LineNumberTable(215)]
		public virtual List GetPrimaryItems()
		{
			// Returns the live list rather than a copy.
			return this.primaryItems;
		}

		[Signature("()Ljava/util/List<Lcom/solrivik/report/renderer/pdf/model/ad;>;")]
		[LineNumberTable(224)]
		public virtual List GetSecondaryItems()
		{
			return this.secondaryItems;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			79,
			98,
			109
		})]
		public virtual SignatureField CreateSignatureField()
		{
			return new SignatureField(this.context);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			110,
			98,
			110,
			104
		})]
		public virtual DocumentInfo CreateContentAnnotation(IDocumentProperties properties)
		{
			DocumentInfo info = new DocumentInfo(this.context, properties);
			this.AssignId(info);
			return info;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			101,
			130,
			110
		})]
		public virtual ImageObject CreatePageTreeNode(PdfDocumentWriter.PageBounds bounds)
		{
			return new ImageObject(this.context, bounds);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			107,
			130,
			110,
			104
		})]
		public virtual EncryptedObject CreateEncryptedObject(IPdfEncryptor encryptor)
		{
			EncryptedObject encrypted = new EncryptedObject(this.context, encryptor);
			this.AssignId(encrypted);
			return encrypted;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			73,
			66,
			105,
			140,
			101,
			112,
			134,
			207,
			99,
			99,
			159,
			6,
			117,
			121,
			134,
			117,
			121,
			134,
			117,
			121,
			134,
			117,
			121,
			134,
			117,
			121,
			166,
			115,
			112,
			105,
			120,
			105,
			234,
			61,
			231,
			69,
			116,
			101,
			169,
			131,
			159,
			8,
			132,
			101,
			201,
			100,
			169
		})]
		public virtual PdfFormField CreateField(double x, double y, double width, double height, BoxStyle style, int type, string[] options, FontLayout fontLayout, PageObject page, FieldGroup parent, string name)
		{
			if (this.fieldNames == null)
			{
				this.fieldNames = new ArrayList();
			}
			// A repeated name is turned into null rather than rejected, so the field is still
			// created but unnamed: a second field called "total" gets no name and only the first
			// keeps it.
			if (name != null)
			{
				if (this.fieldNames.contains(name))
				{
					name = null;
				}
				else
				{
					this.fieldNames.add(name);
				}
			}
			WidgetAnnotation widget;
			// Type codes: 0 text field, 1 button, 2 check box, 5 ChoiceField, 4 ChoiceField2, 3
			// radio group. Each non-radio branch constructs, calls Layout with the same geometry
			// and falls through to the shared attach step below.
			if (type == 0)
			{
				TextFieldWidget textField = new TextFieldWidget(this.context, options, parent, name);
				textField.Layout(x, y, width, height, style, fontLayout);
				widget = textField;
			}
			else if (type == 1)
			{
				ButtonField button = new ButtonField(this.context, options, parent, name);
				button.Layout(x, y, width, height, style, fontLayout);
				widget = button;
			}
			else if (type == 2)
			{
				CheckBoxWidget checkBox = new CheckBoxWidget(this.context, options, parent, name);
				checkBox.Layout(x, y, width, height, style, fontLayout);
				widget = checkBox;
			}
			else if (type == 5)
			{
				ChoiceField choice = new ChoiceField(this.context, options, parent, name);
				choice.Layout(x, y, width, height, style, fontLayout);
				widget = choice;
			}
			else if (type == 4)
			{
				ChoiceField2 listField = new ChoiceField2(this.context, options, parent, name);
				listField.Layout(x, y, width, height, style, fontLayout);
				widget = listField;
			}
			else if (type == 3)
			{
				// A radio group gets one child WidgetAnnotation per option, each added both to the
				// group and straight to the page; the group itself is never added to the page.
				RadioGroup radioGroup = new RadioGroup(this.context, options, parent, name);
				// With null or empty options the group is returned without layout and without
				// being attached to the parent.
				if (options != null && options.Length != 0)
				{
					for (int index = 0; index < options.Length; index++)
					{
						WidgetAnnotation kid = new WidgetAnnotation(this.context, options, PdfFormField.FieldType.Subfield, null, 0, radioGroup);
						radioGroup.AddChild(kid);
						page.AddAnnotation(kid);
					}
					radioGroup.Layout(x, y, width, height, style, fontLayout);
					if (parent != null)
					{
						parent.AddChild(radioGroup);
					}
				}
				return radioGroup;
			}
			else
			{
				// Any other code, such as 6 or -1, ends here with an exception before anything is
				// attached.
				throw new IllegalArgumentException("Unknown type of field" + type);
			}
			if (parent != null)
			{
				parent.AddChild(widget);
			}
			page.AddAnnotation(widget);
			return widget;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			113,
			98,
			110
		})]
		public virtual PageObject CreatePage(ImageObject pageTree)
		{
			return new PageObject(this.context, pageTree);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			118,
			65,
			67,
			127,
			2
		})]
		public virtual PdfContentWriter CreateBooleanObject(bool enabled)
		{
			// The content-writer class is initialized first; then true selects an indirect object
			// and false a direct one.
			PdfContentWriter.EnsureInitialized();
			return new PdfContentWriter(this.context, enabled ? PdfObject.ObjectKind.Indirect : PdfObject.ObjectKind.Direct);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			98,
			130,
			104,
			110
		})]
		public virtual void AddPrimaryItem(PdfObject item)
		{
			// Numbered before it is stored, so within each list later items carry higher object
			// numbers.
			this.AssignId(item);
			this.primaryItems.add(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			95,
			98,
			104,
			110
		})]
		public virtual void AddSecondaryItem(PdfObject item)
		{
			this.AssignId(item);
			this.secondaryItems.add(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			116,
			130,
			109,
			106
		})]
		private void AssignId(PdfObject item)
		{
			// incrementAndGet is atomic, so two callers racing here cannot receive the same
			// number.
			int num = this.idCounter.incrementAndGet();
			item.SetObjectNumber(num);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			84,
			66,
			109,
			110,
			110
		})]
		public virtual void reset()
		{
			this.idCounter.set(0);
			// New lists replace the old ones instead of clearing them, so a list obtained earlier
			// from a getter keeps its old contents and sees none of the later items.
			this.primaryItems = new ArrayList(20);
			this.secondaryItems = new ArrayList(20);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			124,
			130,
			233,
			47,
			236,
			82,
			104,
			105
		})]
		public PdfObjectFactory(PdfContext context)
		{
			// The counter has to exist before reset runs, because reset calls set on it.
			this.idCounter = new AtomicInteger();
			this.context = context;
			this.reset();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			121,
			97,
			67,
			124
		})]
		public virtual ResourceMap CreateOptionalObject(bool enabled)
		{
			return new ResourceMap(this.context, enabled ? PdfObject.ObjectKind.Indirect : PdfObject.ObjectKind.Direct);
		}

		[LineNumberTable(207)]
		public virtual AtomicInteger GetIdCounter()
		{
			return this.idCounter;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			81,
			66,
			111
		})]
		public virtual ActionWithFlags CreateWidgetField(int flags, string url)
		{
			return new SubmitFormAction(this.context, flags, url);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(351)]
		public virtual AppearanceStates CreateNamedField(string onState, int i, string offState)
		{
			return new AppearanceStates(this.context, onState, offState);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(365)]
		public virtual Annotation CreateRectangleObject(double x, double y, double width, double height, BoxStyle style, FontLayout fontLayout)
		{
			// Width and height are turned into the opposite corner: x 10 with width 50 gives a
			// right edge of 60.
			return new WidgetAppearance(this.context, x, y, x + width, y + height, style, fontLayout, 4);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			48,
			130,
			118
		})]
		public virtual FormXObject CreateTextObject(string text, double x, double y, BoxStyle style, FontLayout fontLayout)
		{
			return new FormXObject(this.context, text, x, y, style, fontLayout);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			45,
			130,
			112
		})]
		public virtual StructureElement CreateStructureElement(StructureElement parentElement, StructTreeRoot.StructureRole role, PageObject page)
		{
			return new TaggedStructElement(this.context, parentElement, role, page);
		}

		[LineNumberTable(399)]
		public virtual StructTreeRoot CreateStructureRoot()
		{
			return new StructTreeRoot(this.context);
		}

		[LineNumberTable(407)]
		public virtual NumberTree CreateStructureParent()
		{
			return new NumberTree(this.context);
		}

		[LineNumberTable(416)]
		public virtual IntegerLeaf CreateStructureNode(int i)
		{
			return new IntegerLeaf(i);
		}
	}
}
