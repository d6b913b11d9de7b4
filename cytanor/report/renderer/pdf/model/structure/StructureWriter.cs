/*
 * Builds the tagged structure tree of a PDF while pages are rendered, keeping a current element
 * and a stack of its ancestors. Opening calls push a new child element and closing calls pop back
 * to its parent, so callers must pair them in order around the content they wrap. Paragraphs,
 * captions, images and graphics are also bracketed in the page's content stream with BDC/EMC
 * marked-content operators, and each MCID ties the drawn content to its element. Links and form
 * fields instead get a parent-tree entry, and its key is stored on the annotation or field. New
 * elements and MCIDs take the page last given to SetPage.
 */
using System.Runtime.CompilerServices;
using cytanor.report.layout;
using cytanor.report.renderer.pdf.interactive;
using cytanor.report.renderer.pdf.model.structure;
using cytanor.shared.utils;
using IKVM.Attributes;
using ikvm.lang;
using java.lang;
using java.util;

namespace cytanor.report.renderer.pdf.model.structure
{
	[SourceFile("SourceFile")]
	public class StructureWriter : Object
	{
		/// <summary>
		/// Opens two levels: an outer linked-content element and a Link element inside it. The Link
		/// element gets the parent-tree entry and an object reference to the annotation on the
		/// current page, and is then popped. This leaves the outer element open as current and
		/// recorded as pending, so the call ends one level deeper than it began.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			97,
			66,
			108,
			108,
			115,
			115,
			109,
			109,
			103,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void WriteLayoutElement(LinkAnnotation link)
		{
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.LinkedContentValue);
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.LinkValue);
			// The number returned here becomes the link's struct-parent key, so a reader can map
			// the annotation back to its structure element.
			ObjectReference reference = this.parentTree.AddEntry(this.current);
			ObjectRefDictionary dictionary = new ObjectRefDictionary(link.GetReference(), this.page);
			this.current.AddKid(dictionary);
			link.SetStructParent(reference.Number());
			this.PopElement();
			this.pendingElement = this.current;
		}

		/// <summary>
		/// The parent tree and the root both come from the context's resources, and the root is
		/// given the parent tree so the two are linked. The writer starts with the root as current
		/// and an empty stack, so a pop before any push throws EmptyStackException.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			125,
			162,
			105,
			104,
			114,
			114,
			114,
			109,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StructureWriter(PdfContext context)
		{
			this.context = context;
			this.parentTree = context.GetResources().CreateStructureParent();
			this.root = context.GetResources().CreateStructureRoot();
			this.root.SetParentTree(this.parentTree);
			this.current = this.root;
			this.stack = new Stack();
		}

		[LineNumberTable(440)]
		public virtual StructTreeRoot GetRoot()
		{
			return this.root;
		}

		/// <summary>
		/// Pops one level and writes no EMC. Using it after a push that also wrote a BDC would
		/// leave the content stream's marked content unbalanced.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			117,
			130,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Close()
		{
			this.PopElement();
		}

		/// <summary>
		/// Pushes a section-role element without marked content; everything opened until the
		/// matching pop becomes its descendant.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			119,
			162,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void BeginLayoutBlock()
		{
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.SectionValue);
		}

		/// <summary>
		/// Like BeginLayoutBlock but with the part role; nesting the two gives, for example, part,
		/// then section, then paragraph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			115,
			98,
			110
		})]
		public virtual void BeginSectionBlock()
		{
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.PartValue);
		}

		/// <summary>
		/// Closes the element left open by WriteLayoutElement. Clearing the field means a second
		/// call pops nothing, so the stack cannot underflow here. It pops whatever is current, so
		/// anything pushed after WriteLayoutElement must be closed first for the pop to reach the
		/// pending element.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			24,
			130,
			105,
			103,
			136
		})]
		public virtual void ReleasePending()
		{
			if (this.pendingElement != null)
			{
				this.PopElement();
				this.pendingElement = null;
			}
		}

		/// <summary>
		/// The push comes first because BeginMarkedContent attaches the MCID to the current
		/// element, which must be the new caption. Close it with a method that writes EMC and then
		/// pops.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			21,
			162,
			108,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void WriteElementContent(LayoutElement element, MemoryStream memoryStream)
		{
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.CaptionValue);
			this.BeginMarkedContent(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.CaptionValue, memoryStream);
		}

		/// <summary>
		/// Call this before writing a page's content. PushElement and BeginMarkedContent read
		/// this.page, so an element opened earlier keeps the page that was current when it was
		/// created.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			121,
			130,
			108,
			104,
			105
		})]
		public virtual void SetPage(PageObject page)
		{
			this.parentTree.ClearCurrentPage();
			this.page = page;
			page.EnableTabs();
		}

		/// <summary>
		/// Opens an image element with marked content, then sets a label from altText when it has
		/// non-blank text. For example, "  Chart 1 " becomes the label "Chart 1", while null, ""
		/// and "   " leave no label. The label goes on the new element, which is still current
		/// after BeginMarkedContent.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			30,
			162,
			108,
			109,
			115,
			105,
			105,
			175
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void WriteStructureText(MemoryStream memoryStream, PdfImage image, string text, string altText)
		{
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.ImageValue);
			this.BeginMarkedContent(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.ImageValue, memoryStream);
			if (altText != null && String.instancehelper_length(String.instancehelper_trim(altText)) != 0)
			{
				string trimmed = String.instancehelper_trim(altText);
				if (String.instancehelper_length(trimmed) != 0)
				{
					this.current.SetLabel(trimmed);
				}
			}
		}

		/// <summary>
		/// Opens a paragraph element with marked content; close it with a method that writes EMC
		/// before popping.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			113,
			130,
			108,
			111
		})]
		public virtual void BeginArtifact(MemoryStream memoryStream)
		{
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.ParagraphValue);
			this.BeginMarkedContent(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.ParagraphValue, memoryStream);
		}

		/// <summary>
		/// Writes EMC, then pops, closing one element opened by a marked opener such as
		/// BeginArtifact, WriteElementContent, WriteStructureText or WriteArtifactMarker. One call
		/// per opener keeps both the stack and the BDC/EMC nesting balanced.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			110,
			66,
			104,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void EndMarkedElement(MemoryStream memoryStream)
		{
			this.EndMarkedContent(memoryStream);
			this.PopElement();
		}

		/// <summary>
		/// Pops before ending marked content. The output stream is the same as with
		/// EndMarkedElement because popping writes nothing.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			26,
			130,
			103,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ClosePriorMarkedElement(MemoryStream memoryStream)
		{
			this.PopElement();
			this.EndMarkedContent(memoryStream);
		}

		/// <summary>
		/// Same steps as EndMarkedElement: EMC first, then the pop.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			18,
			66,
			104,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void FinishMarkedElement(MemoryStream memoryStream)
		{
			this.EndMarkedContent(memoryStream);
			this.PopElement();
		}

		/// <summary>
		/// Only a field whose code is 1 (radio buttons) does anything. It becomes the open radio
		/// group, and the cast throws unless it is a FieldGroup. A group element is pushed so the
		/// buttons dispatched next nest under it. Other types are ignored, so EndAnnotationField
		/// must receive the same field type to stay balanced.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			94,
			162,
			104,
			151,
			109,
			174
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void BeginAnnotationField(PdfFormField field)
		{
			PdfFormField.FieldType fieldType = field.GetFieldType();
			if (StructureWriter.AnnotationTypeMap.FieldTypeCodes[fieldType.ordinal()] == 1)
			{
				this.radioGroup = (FieldGroup)field;
				this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.RadioButtonGroupValue);
			}
		}

		/// <summary>
		/// Mirrors BeginAnnotationField. For code 1 it clears the open group, so later sub fields
		/// throw in DispatchAnnotation, and it pops the group element.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			90,
			130,
			104,
			151,
			104,
			169
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void EndAnnotationField(PdfFormField field)
		{
			PdfFormField.FieldType fieldType = field.GetFieldType();
			if (StructureWriter.AnnotationTypeMap.FieldTypeCodes[fieldType.ordinal()] == 1)
			{
				this.radioGroup = null;
				this.PopElement();
			}
		}

		/// <summary>
		/// Picks the writer from the field's code in AnnotationTypeMap. Radio groups are rejected
		/// because BeginAnnotationField handles them, and code 7 and unmapped types (code 0) write
		/// nothing here. Most writers leave an element open for EndAnnotation to pop; the text box
		/// closes its own.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			86,
			130,
			104,
			159,
			26,
			104,
			131,
			145,
			104,
			131,
			104,
			131,
			104,
			131,
			104,
			131,
			131,
			105,
			145,
			170
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void DispatchAnnotation(PdfFormField field)
		{
			PdfFormField.FieldType fieldType = field.GetFieldType();
			switch (StructureWriter.AnnotationTypeMap.FieldTypeCodes[fieldType.ordinal()])
			{
			case 1:
				throw new IllegalArgumentException(" invalid type of annotation field: RadioButtons");
			case 2:
				this.WriteCheckBox(field);
				break;
			case 3:
				this.WriteTextBox(field);
				break;
			case 4:
				this.WriteList(field);
				break;
			case 5:
				this.WriteComboBox(field);
				break;
			case 6:
				this.WriteButton(field);
				break;
			case 7:
				break;
			case 8:
				// A sub field needs an open radio group, or the dispatch throws.
				if (this.radioGroup == null)
				{
					throw new IllegalArgumentException(" invalid type of sub field: group field is not defined");
				}
				this.WriteSubField(field);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Pops exactly the levels DispatchAnnotation left open: one each for checkbox, list, combo
		/// box, button and sub field. A text box (3) has already closed itself, and 7 and unmapped
		/// types opened nothing. For example, WriteCheckBox pushed two levels and popped one, so
		/// the single pop here returns to the element that was current before dispatch.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			52,
			130,
			104,
			159,
			23,
			103,
			131,
			163,
			131,
			103,
			131,
			103,
			131,
			103,
			131,
			131,
			169
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void EndAnnotation(PdfFormField field)
		{
			PdfFormField.FieldType fieldType = field.GetFieldType();
			switch (StructureWriter.AnnotationTypeMap.FieldTypeCodes[fieldType.ordinal()])
			{
			case 2:
				this.PopElement();
				break;
			case 3:
				break;
			case 4:
				this.PopElement();
				break;
			case 5:
				this.PopElement();
				break;
			case 6:
				this.PopElement();
				break;
			case 7:
				break;
			case 8:
				this.PopElement();
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Makes the ancestor saved by the most recent push current again; popping more times than
		/// was pushed throws EmptyStackException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			42,
			162,
			119
		})]
		private void PopElement()
		{
			this.current = (StructureElement)this.stack.pop();
		}

		/// <summary>
		/// Saves the current element, then creates the new one with that element as its parent on
		/// the current page, and makes it current. The save must come before the assignment, or the
		/// parent would be lost.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			44,
			162,
			115,
			127,
			5
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole role)
		{
			this.stack.push(this.current);
			this.current = this.context.GetResources().CreateStructureElement(this.current, role, this.page);
		}

		/// <summary>
		/// The MCID is the count of elements the parent tree already lists for this page, read
		/// before the current element is added to that list. For example, with three listed, it
		/// writes "/", the role, " &lt;&lt;/MCID 3&gt;&gt; BDC" and a newline. It then adds an
		/// integer leaf 3 as a kid of the current element and adds the element to the page's list.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			39,
			66,
			115,
			104,
			105,
			109,
			108,
			104,
			108,
			105,
			115,
			109,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BeginMarkedContent(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole role, MemoryStream memoryStream)
		{
			ElementList elements = this.parentTree.GetOrCreatePage(this.page);
			int num = elements.Size();
			memoryStream.write(47);
			memoryStream.writeASCII(role.toString());
			memoryStream.writeASCII(" <</MCID ");
			memoryStream.writeIntAsString(num);
			memoryStream.writeASCII(">> BDC");
			memoryStream.write(10);
			IntegerLeaf leaf = this.context.GetResources().CreateStructureNode(num);
			this.current.AddKid(leaf);
			elements.AddChild(this.current);
		}

		/// <summary>
		/// Ends the most recent BDC with EMC on its own line; the leading newline keeps it apart
		/// from content just written. Each BeginMarkedContent needs exactly one of these.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			35,
			130,
			105,
			108,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EndMarkedContent(MemoryStream memoryStream)
		{
			memoryStream.write(10);
			memoryStream.writeASCII("EMC");
			memoryStream.write(10);
		}

		/// <summary>
		/// Writes the sub field as a radio button only when the open group's code is 1.
		/// BeginAnnotationField sets radioGroup only for that code, so a group opened there always
		/// passes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			77,
			98,
			109,
			151,
			170
		})]
		private void WriteSubField(PdfFormField field)
		{
			PdfFormField.FieldType fieldType = this.radioGroup.GetFieldType();
			if (StructureWriter.AnnotationTypeMap.FieldTypeCodes[fieldType.ordinal()] == 1)
			{
				this.WriteRadioButton(field);
			}
		}

		/// <summary>
		/// Pushes a checkbox element with a form element inside it. The form element gets the
		/// parent-tree entry and an object reference to the field's annotation on the current page,
		/// and the entry's number goes to field.SetIndex. Popping the form element leaves the
		/// checkbox open for EndAnnotation.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			74,
			130,
			108,
			108,
			115,
			115,
			109,
			109,
			105
		})]
		private void WriteCheckBox(PdfFormField field)
		{
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.CheckBoxValue);
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.FormValue);
			ObjectReference reference = this.parentTree.AddEntry(this.current);
			ObjectRefDictionary dictionary = new ObjectRefDictionary(field.GetReference(), this.page);
			this.current.AddKid(dictionary);
			field.SetIndex(reference.Number());
			this.PopElement();
		}

		/// <summary>
		/// Registers and links a single element like the checkbox's form element, then pops it at
		/// once, so EndAnnotation pops nothing for text boxes.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			70,
			66,
			108,
			115,
			115,
			109,
			109,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteTextBox(PdfFormField field)
		{
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.TextBoxValue);
			ObjectReference reference = this.parentTree.AddEntry(this.current);
			ObjectRefDictionary dictionary = new ObjectRefDictionary(field.GetReference(), this.page);
			this.current.AddKid(dictionary);
			field.SetIndex(reference.Number());
			this.PopElement();
		}

		/// <summary>
		/// Registers a list element the same way but leaves it open; EndAnnotation closes it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			67,
			98,
			108,
			115,
			115,
			109,
			111
		})]
		private void WriteList(PdfFormField field)
		{
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.ListValue);
			ObjectReference reference = this.parentTree.AddEntry(this.current);
			ObjectRefDictionary dictionary = new ObjectRefDictionary(field.GetReference(), this.page);
			this.current.AddKid(dictionary);
			field.SetIndex(reference.Number());
		}

		/// <summary>
		/// Same steps with the combo box role; the element stays open until EndAnnotation.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			64,
			98,
			108,
			115,
			115,
			109,
			111
		})]
		private void WriteComboBox(PdfFormField field)
		{
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.ComboBoxValue);
			ObjectReference reference = this.parentTree.AddEntry(this.current);
			ObjectRefDictionary dictionary = new ObjectRefDictionary(field.GetReference(), this.page);
			this.current.AddKid(dictionary);
			field.SetIndex(reference.Number());
		}

		/// <summary>
		/// Same steps with the button role; the element stays open until EndAnnotation.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			58,
			98,
			108,
			115,
			115,
			109,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteButton(PdfFormField field)
		{
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.ButtonValue);
			ObjectReference reference = this.parentTree.AddEntry(this.current);
			ObjectRefDictionary dictionary = new ObjectRefDictionary(field.GetReference(), this.page);
			this.current.AddKid(dictionary);
			field.SetIndex(reference.Number());
		}

		/// <summary>
		/// Nests under the radio group element pushed by BeginAnnotationField. EndAnnotation pops
		/// this element before EndAnnotationField pops the group.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			55,
			130,
			108,
			115,
			115,
			109,
			111
		})]
		private void WriteRadioButton(PdfFormField field)
		{
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.RadioButtonValue);
			ObjectReference reference = this.parentTree.AddEntry(this.current);
			ObjectRefDictionary dictionary = new ObjectRefDictionary(field.GetReference(), this.page);
			this.current.AddKid(dictionary);
			field.SetIndex(reference.Number());
		}

		/// <summary>
		/// Opens a graphics-role element with marked content; close it with CompleteMarkedElement
		/// or another method that writes EMC and then pops.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			108,
			98,
			108,
			111
		})]
		public virtual void WriteArtifactMarker(MemoryStream memoryStream)
		{
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.GraphicsValue);
			this.BeginMarkedContent(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.GraphicsValue, memoryStream);
		}

		/// <summary>
		/// EMC, then the pop, closing what WriteArtifactMarker opened.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			106,
			130,
			104,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void CompleteMarkedElement(MemoryStream memoryStream)
		{
			this.EndMarkedContent(memoryStream);
			this.PopElement();
		}

		/// <summary>
		/// Registers a signature-role element for the field like the other field writers and leaves
		/// it open. DispatchAnnotation does not call this, and EndAnnotation pops nothing for code
		/// 7, so the caller must close it, for example with ResetElement.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			61,
			98,
			108,
			115,
			115,
			109,
			111
		})]
		public virtual void WriteAnnotationLink(PdfFormField field)
		{
			this.PushElement(cytanor.report.renderer.pdf.model.structure.StructTreeRoot.StructureRole.SignatureValue);
			ObjectReference reference = this.parentTree.AddEntry(this.current);
			ObjectRefDictionary dictionary = new ObjectRefDictionary(field.GetReference(), this.page);
			this.current.AddKid(dictionary);
			field.SetIndex(reference.Number());
		}

		/// <summary>
		/// Pops one level without writing EMC, like Close.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			16,
			66,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ResetElement()
		{
			this.PopElement();
		}

		/// <summary>
		/// Root of the tree and the first current element; it stays at the bottom of the stack once
		/// anything is pushed.
		/// </summary>
		private StructTreeRoot root;

		private PdfContext context;

		/// <summary>
		/// Element that new children attach to; it also receives marked-content leaves and
		/// parent-tree entries.
		/// </summary>
		private StructureElement current;

		/// <summary>
		/// Open radio group between BeginAnnotationField and EndAnnotationField, null otherwise;
		/// DispatchAnnotation rejects sub fields while it is null.
		/// </summary>
		private FieldGroup radioGroup;

		/// <summary>
		/// Ancestors of current, saved by PushElement; its depth is the number of open elements.
		/// </summary>
		[Signature("Ljava/util/Stack<Lcom/solrivik/report/renderer/pdf/model/structure/StructureElement;>;")]
		private Stack stack;

		/// <summary>
		/// Linked to the root; it gives out keys for annotation and field elements and keeps each
		/// page's element list used to number MCIDs.
		/// </summary>
		private NumberTree parentTree;

		/// <summary>
		/// Page from the last SetPage, given to each new element and used to choose the page's
		/// element list.
		/// </summary>
		private PageObject page;

		/// <summary>
		/// Set only by WriteLayoutElement: it is an element left open that ReleasePending will
		/// close.
		/// </summary>
		private StructureElement pendingElement;

		/// <summary>
		/// Maps field-type ordinals to the small codes used by the switches. Types without a
		/// mapping stay 0 and fall to the default branches.
		/// </summary>
		[SpecialName]
		[EnclosingMethod(null, null, null)]
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[Modifiers(Modifiers.Super | Modifiers.Synthetic)]
		internal class AnnotationTypeMap : Object
		{
			/// <summary>
			/// Each slot is filled in its own try, so a constant missing from FieldType leaves only
			/// that slot at 0 instead of failing the whole table.
			/// </summary>
			[LineNumberTable(196)]
			static AnnotationTypeMap()
			{
				int[] array = new int[PdfFormField.FieldType.values().Length];
				try
				{
					array[PdfFormField.FieldType.RadioButtons.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					array[PdfFormField.FieldType.Checkbox.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					array[PdfFormField.FieldType.Text.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					array[PdfFormField.FieldType.List.ordinal()] = 4;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					array[PdfFormField.FieldType.ComboBox.ordinal()] = 5;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					array[PdfFormField.FieldType.Button.ordinal()] = 6;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					array[PdfFormField.FieldType.Signature.ordinal()] = 7;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					array[PdfFormField.FieldType.Subfield.ordinal()] = 8;
				}
				catch (NoSuchFieldError)
				{
				}
				StructureWriter.AnnotationTypeMap.FieldTypeCodes = array;
			}

			/// <summary>
			/// Empty; calling it runs the static constructor first, which fills FieldTypeCodes.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void InitSwitchMap()
			{
			}

			/// <summary>
			/// Indexed by FieldType ordinal; for example, the slot at Checkbox.ordinal() holds 2.
			/// </summary>
			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			internal static int[] FieldTypeCodes;
		}
	}
}
