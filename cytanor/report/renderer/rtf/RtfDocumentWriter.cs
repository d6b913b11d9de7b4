/*
 * Builds an RTF document in memory. The constructor sets up separate streams for the body, the
 * font table and the color table, plus three page buffer lists, and hands them to helper writers
 * that share them. setUserProperties chooses the page handler, and setPageLayout records the page
 * geometry. startDocument creates the RtfWriter over the body stream; each endPage passes the page
 * buffers and output to it, and endDocument writes the body together with both tables. The calls
 * must come in order: setUserProperties before startPage, setMetaData before startDocument,
 * setOutput before endPage and endDocument.
 */
using System;
using cytanor.report.output;
using doc = cytanor.report.renderer.doc;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using System.Runtime.CompilerServices;
using System.ComponentModel;
#nullable disable
namespace cytanor.report.renderer.rtf;

[SourceFile("SourceFile")]
public class RtfDocumentWriter : doc.PageRendererBase
{
	/// <summary>
	/// Null until startDocument creates it; every page and end call goes through it.
	/// </summary>
	private RtfWriter rtfWriter;

	/// <summary>
	/// Assigned only in setUserProperties, so it stays null if that method is never called.
	/// </summary>
	[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
	private ImageExportRenderer pageHandler;

	/// <summary>
	/// Built around the same FontTableWriter that renderers reach through StreamWriter.
	/// </summary>
	private RtfCapabilities capabilities;

	private doc.IDocumentProperties metaData;

	private BorderWriter cellWriter;

	private FontTableWriter fontTableWriter;

	private ColorTableWriter colorTableWriter;

	private DocumentOutput output;

	/// <summary>
	/// Body bytes are kept apart from fontStream and colorStream so the tables can still grow after
	/// body content has been written.
	/// </summary>
	private cytanor.shared.utils.MemoryStream documentStream;

	private cytanor.shared.utils.MemoryStream fontStream;

	private cytanor.shared.utils.MemoryStream colorStream;

	/// <summary>
	/// Shared with ColorTableWriter, which receives this same list in the constructor.
	/// </summary>
	[Signature("Ljava/util/ArrayList<Ljava/lang/Integer;>;")]
	private ArrayList colors;

	/// <summary>
	/// The same three lists are handed to RtfWriter on every endPage and again on endDocument.
	/// </summary>
	[Signature("Ljava/util/ArrayList<Ljava/util/ArrayList<Ljava/lang/Object;>;>;")]
	private ArrayList pageBuffers;

	/// <summary>
	/// Copies of the last setPageLayout values, read back by the getters below.
	/// </summary>
	private int pageWidth;

	private int pageHeight;

	private int topMargin;

	private int leftMargin;

	private int bottomMargin;

	private int rightMargin;

	private bool landscape;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159,
		124,
		162,
		105,
		140,
		109,
		103,
		50,
		231,
		70,
		140,
		108,
		204,
		119,
		125,
		141,
		114
	})]
	public RtfDocumentWriter()
	{	unchecked {
		this.colors = new ArrayList();
		// Three page buffer lists; RtfTableRenderer uses index 0 for its tab and content streams.
		this.pageBuffers = new ArrayList(3);
		// One list per index, so indexes 0 to 2 are valid for AddToPageBuffer.
		int num = 0;
		while (num < 3)
		{
			this.pageBuffers.add(new ArrayList());
			num++;
		}
		this.documentStream = new cytanor.shared.utils.MemoryStream();
		this.fontStream = new cytanor.shared.utils.MemoryStream();
		this.colorStream = new cytanor.shared.utils.MemoryStream();
		// The font table writer must exist before RtfCapabilities, which takes it as an argument.
		this.fontTableWriter = new FontTableWriter(this.fontStream);
		this.colorTableWriter = new ColorTableWriter(this.colorStream, this.colors);
		this.cellWriter = new BorderWriter(this);
		this.capabilities = new RtfCapabilities(this.fontTableWriter);
	}}

	[LineNumberTable(257)]
	public virtual int GetPageWidth()
	{
		return this.pageWidth;
	}

	[LineNumberTable(281)]
	internal virtual int GetLeftMargin()
	{
		return this.leftMargin;
	}

	[LineNumberTable(289)]
	internal virtual int GetTopMargin()
	{
		return this.topMargin;
	}

	[LineNumberTable(297)]
	internal virtual int GetRightMargin()
	{
		return this.rightMargin;
	}

	[LineNumberTable(305)]
	internal virtual int GetBottomMargin()
	{
		return this.bottomMargin;
	}

	[LineNumberTable(265)]
	public virtual int GetPageHeight()
	{
		return this.pageHeight;
	}

	[LineNumberTable(273)]
	public virtual bool IsLandscape()
	{
		return this.landscape;
	}

	[LineNumberTable(104)]
	[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
	public virtual ImageExportRenderer PageHandler()
	{
		return this.pageHandler;
	}

	/// <summary>
	/// Appends obj to buffer i in call order; an index outside 0 to 2 makes ArrayList.get throw
	/// IndexOutOfBoundsException.
	/// </summary>
	[LineNumberTable(new byte[]
	{
		159,
		56,
		130,
		121
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void AddToPageBuffer(int i, object obj)
	{
		((ArrayList)this.pageBuffers.get(i)).add(obj);
	}

	[LineNumberTable(313)]
	internal virtual RtfWriter FileBuilder()
	{
		return this.rtfWriter;
	}

	[LineNumberTable(337)]
	internal virtual FontTableWriter StreamWriter()
	{
		return this.fontTableWriter;
	}

	[LineNumberTable(112)]
	[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
	public override doc.IRendererCapabilities getCapabilities()
	{
		return this.capabilities;
	}

	[LineNumberTable(new byte[]
	{
		159,
		112,
		66,
		136,
		104
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void setMetaData(doc.IDocumentProperties metaData)
	{
		// The base class receives the properties before the local copy is kept; startDocument
		// passes that copy to RtfWriter.
		base.setMetaData(metaData);
		this.metaData = metaData;
	}

	[LineNumberTable(new byte[]
	{
		159,
		110,
		130,
		136,
		109,
		118,
		143,
		141
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void setUserProperties(Properties props)
	{
		base.setUserProperties(props);
		// The capabilities get the properties even when they are null; only the renderer choice
		// below checks for null.
		this.capabilities.setUserProperties(props);
		// "editable" set to true picks the flowing renderer; missing or any other value picks the
		// positioned renderer.
		if (props != null && java.lang.Boolean.parseBoolean(props.getProperty("editable")))
		{
			this.pageHandler = new RtfTableRenderer(this);
		}
		else
		{
			this.pageHandler = new RtfRenderer(this);
		}
	}

	[LineNumberTable(new byte[]
	{
		159,
		106,
		129,
		67,
		210,
		104,
		136,
		136,
		105,
		105,
		105,
		105
	})]
	[Throws(new string[]
	{
		"cytanor.report.ReportException"
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void setPageLayout(int width, int height, bool landscape, int topMargin, int leftMargin, int bottomMargin, int rightBottom)
	{
		// The flag goes through an int and back, so the stored value equals the landscape
		// argument.
		int num = (landscape ? 1 : 0);
		// If the base call throws ReportException, the fields below keep their earlier values.
		base.setPageLayout(width, height, num != 0, topMargin, leftMargin, bottomMargin, rightBottom);
		this.pageWidth = width;
		this.pageHeight = height;
		this.landscape = num != 0;
		this.topMargin = topMargin;
		this.leftMargin = leftMargin;
		this.bottomMargin = bottomMargin;
		// The parameter named rightBottom is stored as the right margin.
		this.rightMargin = rightBottom;
	}

	[LineNumberTable(new byte[]
	{
		159,
		101,
		130,
		200,
		168
	})]
	[Throws(new string[]
	{
		"cytanor.report.ReportException"
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void setOutput(DocumentOutput pages)
	{
		base.setOutput(pages);
		this.output = pages;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159,
		97,
		98,
		135,
		104,
		235,
		71,
		158
	})]
	[Throws(new string[]
	{
		"cytanor.report.ReportException"
	})]
	public override void startDocument()
	{
		base.startDocument();
		if (cytanor.report.BaseUtils.isDebug())
		{
			// The message is logged only when debugging is enabled.
			cytanor.report.BaseUtils.debug("RTFDocumentWriter.startDocument");
		}
		// The RTF writer exists only after startDocument, so page and end calls before it would
		// fail.
		this.rtfWriter = new RtfWriter(this, this.metaData, this.documentStream);
	}

	[LineNumberTable(new byte[]
	{
		159,
		92,
		98,
		104,
		203,
		159,
		5,
		105
	})]
	[Throws(new string[]
	{
		"cytanor.report.ReportException"
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void endDocument()
	{
		if (cytanor.report.BaseUtils.isDebug())
		{
			cytanor.report.BaseUtils.debug("RTFDocumentWriter.endDocument");
		}
		// Font and color tables are filled while pages render, so they are written with the body
		// only at the end.
		this.rtfWriter.WriteDocumentBody(this.fontStream, this.colorStream, this.pageBuffers, this.output);
		// If WriteDocumentBody throws, the base endDocument is skipped.
		base.endDocument();
	}

	[LineNumberTable(new byte[]
	{
		159,
		88,
		98,
		199,
		172,
		108,
		108,
		238,
		70
	})]
	[Throws(new string[]
	{
		"cytanor.report.ReportException"
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void startPage()
	{
		base.startPage();
		// Requires startDocument to have run first, because rtfWriter is null until then.
		this.rtfWriter.BeginPage();
		// The list level is reset first so lists never carry over to a new page.
		this.pageHandler.ResetCurrentIndex();
		// Both handler hooks run when a page starts, end hook first; endPage calls neither.
		this.pageHandler.OnPageEnd();
		this.pageHandler.OnPageStart();
	}

	[Throws(new string[]
	{
		"cytanor.report.ReportException"
	})]
	[LineNumberTable(new byte[]
	{
		159,
		82,
		66,
		135,
		218
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void endPage()
	{
		base.endPage();
		// The base endPage runs before the page buffers are passed on to the RTF writer.
		this.rtfWriter.EndPage(this.pageBuffers, this.output);
	}

	/// <summary>
	/// Returns the BorderWriter built in the constructor; RtfTableRenderer creates and uses its own
	/// BorderWriter instead.
	/// </summary>
	[LineNumberTable(321)]
	public virtual BorderWriter CellWriter()
	{
		return this.cellWriter;
	}

	/// <summary>
	/// Despite its name, this returns the color table writer that fills colorStream and the colors
	/// list.
	/// </summary>
	[LineNumberTable(329)]
	public virtual ColorTableWriter FieldWriter()
	{
		return this.colorTableWriter;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(23)]
	[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
	[Modifiers(Modifiers.Public | Modifiers.Synthetic)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public override doc.IGraphicsSurface getLayout()
	{
		// Returns the same object as PageHandler, which is null before setUserProperties.
		return this.PageHandler();
	}

	[HideFromJava]
	[NameSig("PageHandler", "()Lcytanor.report.renderer.rtf.ImageExportRenderer;")]
	public object PageHandlerAsObject()
	{
		// Gives callers the page handler typed as object.
		return this.PageHandler();
	}
}
