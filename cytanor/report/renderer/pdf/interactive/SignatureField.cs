/*
 * Builds a signature form widget whose appearance nests two named form objects, n0 and n2, inside
 * an Off state. Layout creates them: n0 is painted as an empty marker comment, and n2 delegates to
 * the signature handler's layers. The Off object draws n0 and then n2 over it. WriteBody emits the
 * fixed field name, the signature object as the value and the page reference. SetSignatureHandler
 * has to be called before n2 is painted, or that layer stays empty.
 */
using java.awt;
using java.lang;
using cytanor.font.layout;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf;
using cytanor.report.renderer.pdf.interactive.painters;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.model.structure;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.interactive;

public class SignatureField : WidgetAnnotation
{
	/// <summary>
	/// Paints n0 with only an EMPTY comment in the content stream and ignores selection.
	/// </summary>
	internal class EmptyStatePainter : Object, IInteractivePainter
	{
		internal SignatureField owner;

		internal EmptyStatePainter(SignatureField owner)
		{
			this.owner = owner;
		}

		public virtual void SetSelected(bool selected)
		{
		}

		public virtual void Paint(PdfPageRenderer renderer, Rectangle bounds, BoxStyle style, PdfFormField field, FontLayout layout)
		{
			renderer.GetContentWriter().WriteComment("EMPTY");
		}
	}

	internal class SignaturePainter : Object, IInteractivePainter
	{
		internal SignatureField owner;

		internal SignaturePainter(SignatureField owner)
		{
			this.owner = owner;
		}

		public virtual void SetSelected(bool selected)
		{
		}

		public virtual void Paint(PdfPageRenderer renderer, Rectangle bounds, BoxStyle style, PdfFormField field, FontLayout layout)
		{
			// Nothing is drawn when no handler has been set.
			if (SignatureField.GetSignatureHandler(owner) != null)
			{
				SignatureField.GetSignatureHandler(owner).WriteLayers(renderer.GetContentWriter());
			}
		}
	}

	internal class StateSwapPainter : Object, IInteractivePainter
	{
		internal SignatureField owner;

		internal StateSwapPainter(SignatureField owner)
		{
			this.owner = owner;
		}

		public virtual void SetSelected(bool selected)
		{
		}

		public virtual void Paint(PdfPageRenderer renderer, Rectangle bounds, BoxStyle style, PdfFormField field, FontLayout layout)
		{
			// Each layer is drawn inside its own q/Q pair with an identity matrix, so graphics
			// state set while drawing n0 does not carry into n2; the draw order puts n2 on top.
			renderer.GetContentWriter().GetStream().writeASCII("q 1 0 0 1 0 0 cm ");
			renderer.GetContentWriter().DrawXObject("n0");
			renderer.GetContentWriter().GetStream().writeASCII("Q\nq 1 0 0 1 0 0 cm ");
			renderer.GetContentWriter().DrawXObject("n2");
			renderer.GetContentWriter().GetStream().writeASCII("Q\n");
		}
	}

	private PageObject page;

	private FormXObject stateZeroAppearance;

	private FormXObject stateTwoAppearance;

	private PdfCanvas signatureHandler;

	private PdfSignatureObject signature;

	public SignatureField(PdfContext context, PdfSignatureObject signature, Annotation appearance, FieldGroup group, PageObject page)
		: base(context, null, PdfFormField.FieldType.Signature, PdfFormField.FieldType.Signature.GetResourceName(), 0, group)
	{
		SetAppearance(appearance);
		this.signature = signature;
		this.page = page;
		// When a structure root exists, the widget is linked into it and the current element is
		// reset right away, at construction time.
		StructureWriter structureWriter = GetContext().GetStructureRoot();
		if (structureWriter != null)
		{
			structureWriter.WriteAnnotationLink(this);
			structureWriter.ResetElement();
		}
	}

	public virtual FormXObject GetStateTwoAppearance()
	{
		return stateTwoAppearance;
	}

	public override void Layout(double x, double y, double width, double height, BoxStyle style, FontLayout layout)
	{
		Annotation obj = GetContext().GetResources().CreateRectangleObject(x, y, width, height, style, layout);
		AppearanceStates states = GetContext().GetResources().CreateNamedField(null, 1, "N");
		stateZeroAppearance = new FormXObject(GetContext(), "n0", width, height, style, layout);
		stateTwoAppearance = new FormXObject(GetContext(), "n2", width, height, style, layout);
		stateZeroAppearance.SetPainter(new EmptyStatePainter(this));
		stateTwoAppearance.SetPainter(new SignaturePainter(this));
		FormXObject offState = GetContext().GetResources().CreateTextObject("Off", width, height, style, layout);
		offState.SetPainter(new StateSwapPainter(this));
		// Both named objects are attached to the Off state, whose painter draws them by the names
		// n0 and n2 given above.
		offState.AddChild(stateZeroAppearance);
		offState.AddChild(stateTwoAppearance);
		states.AddState(offState);
		obj.AddAppearance(states);
		SetAppearance(obj);
	}

	public virtual void SetSignatureHandler(PdfCanvas handler)
	{
		signatureHandler = handler;
	}

	protected internal override void WriteBody(MemoryStream stream)
	{
		base.WriteBody(stream);
		// The partial name written here is the literal Signature#1 for every signature field; /V
		// and /P are followed by the serialized signature and page objects.
		stream.writeASCII("/T(Signature#1) /FT /Sig /V ");
		signature.Serialize(stream);
		stream.writeASCII(" /P ");
		page.Serialize(stream);
		int num = GetIndex();
		// /TU is added only for fields whose index is not -1.
		if (num != -1)
		{
			stream.writeASCII(new StringBuilder().append("/TU(").append(GetPartialName()).append(")").toString());
			stream.write(10);
		}
	}

	internal static PdfCanvas GetSignatureHandler(SignatureField field)
	{
		return field.signatureHandler;
	}
}
