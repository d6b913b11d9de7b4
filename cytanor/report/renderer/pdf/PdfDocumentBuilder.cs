/*
 * Writes the collected pages as a linearized PDF: objects are sorted into header, first-page,
 * later-page, shared and remaining groups, numbered in two XREF sections, and written in part
 * order to a DocumentOutput as a series of byte chunks. Some values are known only at the end: the
 * hint tables, the file length and the first-page end. PdfStreamWriter handles them by flushing
 * its buffer into a new chunk and handing out a PagePartWriter tied to that chunk, which later
 * overwrites it. The hint stream's chunk starts empty and is filled once all offsets are known,
 * while the header and trailer chunks are rewritten in place and must keep their byte length.
 * AddPage must be called at least once before Render, since index 0 of the page list is read
 * throughout.
 */
namespace cytanor.report.renderer.pdf
{

	using DocumentInfo = cytanor.report.renderer.pdf.model.DocumentInfo;
	using EncryptedObject = cytanor.report.renderer.pdf.model.EncryptedObject;
	using ImageObject = cytanor.report.renderer.pdf.model.ImageObject;
	using PageObject = cytanor.report.renderer.pdf.model.PageObject;
	using PdfContext = cytanor.report.renderer.pdf.model.PdfContext;
	using PdfObject = cytanor.report.renderer.pdf.model.PdfObject;
	using HintStream = cytanor.report.renderer.pdf.model.linear.HintStream;
	using LinearizedHeader = cytanor.report.renderer.pdf.model.linear.LinearizedHeader;
	using PageInfo = cytanor.report.renderer.pdf.model.linear.PageInfo;
	using PdfOffsetTable = cytanor.report.renderer.pdf.model.linear.PdfOffsetTable;
	using XrefSection = cytanor.report.renderer.pdf.model.linear.XrefSection;
	using DocumentOutput = cytanor.report.output.DocumentOutput;
	using MemoryStream = cytanor.shared.utils.MemoryStream;
	using ArrayList = java.util.ArrayList;
	using HashSet = java.util.HashSet;
	using Iterator = java.util.Iterator;
	using LinkedList = java.util.LinkedList;
	using List = java.util.List;
	using Set = java.util.Set;

	/// <summary>
	/// A PDF document format outputter.
	/// </summary>
	/// <seealso cref= <a href="https://partners.adobe.com/public/developer/en/pdf/PDFReference16.pdf">Adobe PDF reference</a> </seealso>
	public class PdfDocumentBuilder : java.lang.Object
	{
	//	in-/output
	private List pages;
	//	model
	private PdfContext context;
	//	parameters
	private PdfDocumentWriter writer;
	/// <summary>
	/// Written twice: once in WriteParts to hold its place, and again by UpdateHeader once the file
	/// length, hint position and first-page end are known.
	/// </summary>
	private LinearizedHeader linearizedHeader;
	/// <summary>
	/// Its bytes go into the reserved hintPart chunk and are never counted by PdfStreamWriter, so
	/// offsets recorded while writing leave them out.
	/// </summary>
	private HintStream hintStream;
	//	additional content
	private List otherObjects;
	private List headerObjects;
	/// <summary>
	/// Objects used by more than one page but not by the first page; the first page's shared
	/// objects are written with it in part 6 instead.
	/// </summary>
	private List sharedObjects;
	//	structure
	private PdfOffsetTable offsetTable;
	//	linear objects
	private XrefSection firstPageXref;
	private XrefSection mainXref;
	//	tracking of XREF
	private PagePartWriter headerPart;
	/// <summary>
	/// Refers to an empty chunk reserved between parts 4 and 6; WriteHintStream fills it through
	/// Commit, which does not check length.
	/// </summary>
	private PagePartWriter hintPart;
	private PagePartWriter trailerPart;
	//	root elements
	private EncryptedObject encryption;
	private DocumentInfo documentInfo;

	public PdfDocumentBuilder(PdfContext context)
	{
	  this.context = context;
	  this.pages = new LinkedList();
	}

	public virtual void AddPage(PageObject page)
	{
		// Pages render in the order added; the first one added is the first page of the linearized
		// layout and is written ahead of the others.
		this.pages.add(new PageInfo(page));
	}

	/// <summary>
	/// The steps must run in this order: numbering needs the grouped objects, writing needs the
	/// numbers, the hint tables need the offsets recorded while writing, and the header update
	/// needs the hint length. Returns the total file length in bytes.
	/// </summary>
	public virtual int Render(PdfDocumentWriter documentWriter, DocumentOutput @do)
	{
	  this.writer = documentWriter;
	  this.linearizedHeader = new LinearizedHeader(this.context);
	  this.hintStream = new HintStream(this.context);
	  this.offsetTable = new PdfOffsetTable();
	  // collect all elements
	  CollectObjects();
	  // calculate object reference list
	  NumberObjects();
	  PdfStreamWriter i = new PdfStreamWriter(@do, this.offsetTable);
	  // The returned end of part 6 and the writer's final offset both lack the hint stream, which
	  // lies before part 6, so its length is added to each: an end of 4000, an offset of 10000 and
	  // a 300-byte hint stream give 4300 and 10300.
	  int j = this.WriteParts(i);
	  // hint stream
	  int j2 = WriteHintStream();
	  // file length
	  int j3 = i.getOffset() + j2;
	  // linearization parameters and XREF tables
	  UpdateHeader(j + j2, j2, j3);
	  // eof
	  return j3;
	}

	/// <summary>
	/// Sets the linearization parameters, then rewrites the chunk holding parts 2 and 3 and the
	/// chunk holding the main XREF. UpdatePage throws when the new bytes differ in length from the
	/// first write, so these values must serialize to the same size as before.
	/// </summary>
	private void UpdateHeader(int firstPageEnd, int hintLength, int fileLength)
	{
	  this.linearizedHeader.SetFileLength(fileLength);
	  this.linearizedHeader.SetPageCount(this.pages.size());
	  // The hint offset comes from the zero-length entry RegisterObject made at the start of part
	  // 5.
	  this.linearizedHeader.SetHintOffset(this.offsetTable.GetOffsetById(this.hintStream.GetObjectNumber()));
	  this.linearizedHeader.SetHintLength(hintLength);
	  this.linearizedHeader.SetFirstPageObject(((PageInfo)this.pages.get(0)).GetPage().GetObjectNumber());
	  this.linearizedHeader.SetMainXrefOffset(this.mainXref.GetEntriesOffset());
	  this.linearizedHeader.SetFirstPageEnd(firstPageEnd);
	  PagePartWriter.WriteComment(this.headerPart, "====== Part 2 ======");
	  PagePartWriter.WriteObject(this.headerPart, this.linearizedHeader);
	  PagePartWriter.WriteComment(this.headerPart, "====== Part 3 ======");
	  PagePartWriter.WriteSection(this.headerPart, this.firstPageXref);
	  PagePartWriter.UpdatePage(this.headerPart);
	  PagePartWriter.WriteComment(this.trailerPart, "====== Part 11 ======");
	  // Same value WriteParts set before the first write of this section.
	  this.mainXref.SetStartXref(this.firstPageXref.GetFileOffset());
	  PagePartWriter.WriteSection(this.trailerPart, this.mainXref);
	  PagePartWriter.UpdatePage(this.trailerPart);
	}

	/// <summary>
	/// The written set starts with the linearization header, hint stream and header objects, and
	/// any page object already in it is marked shared. For example, an object met on page 1 and
	/// again on page 3 enters written at page 1 and shared at page 3, while one met only on page 2
	/// stays private to it.
	/// </summary>
	private void CollectObjects()
	{
	  this.headerObjects = new ArrayList();
	  this.otherObjects = new LinkedList();
	  AddIfNotNull(this.headerObjects, this.writer.GetObjectWriter());
	  AddIfNotNull(this.headerObjects, this.writer.GetAcroForm());
	  if (this.context.GetEncryption() != null)
	  {
		this.encryption = this.context.GetResources().CreateEncryptedObject(this.context.GetEncryption());
		this.headerObjects.add(this.encryption);
	  }
	  HashSet written = new HashSet();
	  HashSet shared = new HashSet();

	  // 2 - linearization parameters
	  written.add(this.linearizedHeader);
	  // 5 - hint stream
	  written.add(this.hintStream);
	  // 4 - header elements
	  written.addAll(this.headerObjects);
	  // 6, 7 - page content
	  for (Iterator pageIterator = this.pages.iterator(); pageIterator.hasNext();)
	  {
		PageInfo page = (PageInfo)pageIterator.next();
		page.CollectObjects();
		if (page.IsFirstPage())
		{
		  // Only the first page gets the page labels among its objects, so they are numbered and
		  // written in the first-page section.
		  PdfObject.AddReference(page.GetObjects(), this.writer.GetObjectWriter().GetPageLabels());
		}
		written.add(page.GetPage());
		for (Iterator objectIterator = page.GetObjects().iterator(); objectIterator.hasNext();)
		{
		  PdfObject pdfObject = (PdfObject)objectIterator.next();
		  if (written.contains(pdfObject))
		  {
			shared.add(pdfObject);
		  }
		  else
		  {
			written.add(pdfObject);
		  }
		}
	  }
	  // separate the shared objects of each page
	  for (Iterator pageIterator = this.pages.iterator(); pageIterator.hasNext();)
	  {
		PageInfo page = (PageInfo)pageIterator.next();
		// Splitting waits until every page is seen, because an object becomes shared only when a
		// later page repeats it.
		page.SplitSharedObjects(shared);
	  }
	  // 9 - additional content
	  this.documentInfo = this.context.GetResources().CreateContentAnnotation(this.writer.GetMetaData());
	  // The document info object is added unconditionally, while the resources below are added
	  // only when no page or header group holds them.
	  this.otherObjects.add(this.documentInfo);
	  for (Iterator resourceIterator = this.context.GetResources().GetPrimaryItems().iterator(); resourceIterator.hasNext();)
	  {
		PdfObject resource = (PdfObject)resourceIterator.next();
		if (!written.contains(resource))
		{
		  this.otherObjects.add(resource);
		}
	  }
	  for (Iterator resourceIterator = this.context.GetResources().GetSecondaryItems().iterator(); resourceIterator.hasNext();)
	  {
		PdfObject resource = (PdfObject)resourceIterator.next();
		if (!written.contains(resource))
		{
		  this.otherObjects.add(resource);
		}
	  }
	  // page 0
	  Set firstPageObjects = ((PageInfo)this.pages.get(0)).GetObjects();
	  // 8 - shared objects that are not used by the first page
	  this.sharedObjects = new ArrayList();
	  // shared is a HashSet, so this list has no set order; NumberObjects and WriteParts both walk
	  // this same list, so numbering and write order agree.
	  for (Iterator sharedIterator = shared.iterator(); sharedIterator.hasNext();)
	  {
		PdfObject sharedObject = (PdfObject)sharedIterator.next();
		if (!firstPageObjects.contains(sharedObject))
		{
		  this.sharedObjects.add(sharedObject);
		}
	  }
	}

	/// <summary>
	/// The main section takes later pages with their private objects, then part 8, then part 9; the
	/// first-page section, built from the main one, takes the linearization header, header objects,
	/// hint stream and the first page with all its objects. Each page object also replaces the page
	/// tree kid at its index.
	/// </summary>
	private void NumberObjects()
	{
	  ImageObject pageTree = this.writer.GetPageTree();
	  this.mainXref = new XrefSection(this.offsetTable);
	  // 7 - content of the second and following pages
	  for (int n = 1; n < this.pages.size(); n++)
	  {
		PageInfo page = (PageInfo)this.pages.get(n);
		this.mainXref.AssignObjectNumber(page.GetPage());
		for (Iterator objectIterator = ((PageInfo)this.pages.get(n)).GetPrivateObjects().iterator(); objectIterator.hasNext();)
		{
		  PdfObject pdfObject = (PdfObject)objectIterator.next();
		  this.mainXref.AssignObjectNumber(pdfObject);
		}
		pageTree.ReplaceKid(n, page.GetPage());
	  }

	  // 8 - shared objects
	  for (Iterator sharedIterator = this.sharedObjects.iterator(); sharedIterator.hasNext();)
	  {
		PdfObject sharedObject = (PdfObject)sharedIterator.next();
		this.mainXref.AssignObjectNumber(sharedObject);
	  }

	  // 9 - additional content
	  for (Iterator otherIterator = this.otherObjects.iterator(); otherIterator.hasNext();)
	  {
		PdfObject otherObject = (PdfObject)otherIterator.next();
		this.mainXref.AssignObjectNumber(otherObject);
	  }
	  this.firstPageXref = new XrefSection(this.mainXref);
	  // 3 - root
	  this.firstPageXref.SetRoot(this.writer.GetObjectWriter());
	  this.firstPageXref.SetInfo(this.documentInfo);
	  this.firstPageXref.SetEncrypt(this.encryption);
	  this.firstPageXref.SetFileIdentifier(this.writer.GetFileId());
	  // 4 - header elements
	  this.firstPageXref.AssignObjectNumber(this.linearizedHeader);
	  for (Iterator headerIterator = this.headerObjects.iterator(); headerIterator.hasNext();)
	  {
		PdfObject headerObject = (PdfObject)headerIterator.next();
		this.firstPageXref.AssignObjectNumber(headerObject);
	  }
	  this.firstPageXref.AssignObjectNumber(this.hintStream);
	  // 6 - page content of the first page
	  PageInfo firstPage = (PageInfo)this.pages.get(0);
	  this.firstPageXref.AssignObjectNumber(firstPage.GetPage());
	  // GetObjects includes the first page's shared objects; these are absent from sharedObjects,
	  // so each is numbered once.
	  for (Iterator objectIterator = firstPage.GetObjects().iterator(); objectIterator.hasNext();)
	  {
		PdfObject pdfObject = (PdfObject)objectIterator.next();
		this.firstPageXref.AssignObjectNumber(pdfObject);
	  }
	  pageTree.ReplaceKid(0, firstPage.GetPage());
	}

	/// <summary>
	/// Must follow WriteParts, as the hint tables are built from the offsets it recorded. The
	/// zero-length offset entry is resized to the real length, Commit stores the bytes, and the
	/// length is returned.
	/// </summary>
	private int WriteHintStream()
	{
	  // 5 - build the hint tables
	  this.hintStream.BuildHintStream(this.pages, this.offsetTable, this.sharedObjects);

	  // 5 - write the hint stream into its reserved part
	  int length = PagePartWriter.WriteObject(this.hintPart, this.hintStream);
	  // 5 - trace length
	  this.offsetTable.ResizeEntry(this.hintStream, length);
	  PagePartWriter.Commit(this.hintPart);
	  return length;
	}

	/// <summary>
	/// Leaves three handles for later rewriting: headerPart for parts 2 and 3, hintPart for an
	/// empty chunk at part 5, and trailerPart for part 11.
	/// </summary>
	private int WriteParts(PdfStreamWriter output)
	{
	  this.writer.WriteHeader(output.GetBuffer());
	  // Flushing here keeps the file header in its own chunk, so the chunk behind headerPart holds
	  // only parts 2 and 3.
	  output.flush();
	  output.WriteComment("====== Part 2 ======");
	  output.WriteObject(this.linearizedHeader);
	  output.WriteComment("====== Part 3 ======");
	  output.WriteSection(this.firstPageXref, true);
	  this.headerPart = output.CreatePartSnapshot();
	  output.WriteComment("====== Part 4 ======");
	  for (Iterator headerIterator = this.headerObjects.iterator(); headerIterator.hasNext();)
	  {
		PdfObject headerObject = (PdfObject)headerIterator.next();
		output.WriteObject(headerObject);
	  }
	  output.WriteComment("====== Part 5 ======");
	  output.flush();
	  // The flush above puts part 4 in its own chunk; the snapshot then flushes an empty buffer,
	  // so the chunk reserved for the hint stream starts empty.
	  this.hintPart = output.CreatePartSnapshot();
	  output.RegisterObject(this.hintStream);
	  output.WriteComment("====== Part 6 ======");
	  PageInfo firstPage = (PageInfo)this.pages.get(0);
	  output.WriteObject(firstPage.GetPage());
	  for (Iterator objectIterator = firstPage.GetPrivateObjects().iterator(); objectIterator.hasNext();)
	  {
		PdfObject pdfObject = (PdfObject)objectIterator.next();
		output.WriteObject(pdfObject);
	  }
	  for (Iterator objectIterator = firstPage.GetSharedObjects().iterator(); objectIterator.hasNext();)
	  {
		PdfObject pdfObject = (PdfObject)objectIterator.next();
		output.WriteObject(pdfObject);
	  }
	  // Stores the object count of the page section, the 1 being the page object: 3 private and 2
	  // shared objects give 6.
	  firstPage.SetOffset(1 + firstPage.GetPrivateObjects().size() + firstPage.GetSharedObjects().size());
	  int firstPageEnd = output.getOffset();
	  firstPage.SetLength(firstPageEnd - this.offsetTable.GetOffset(firstPage.GetPage()));
	  output.flush();
	  output.WriteComment("====== Part 7 ======");
	  for (int n = 1; n < this.pages.size(); n++)
	  {
		output.WriteComment("=== Page " + n);
		PageInfo page = (PageInfo)this.pages.get(n);
		output.WriteObject(page.GetPage());
		for (Iterator objectIterator = page.GetPrivateObjects().iterator(); objectIterator.hasNext();)
		{
		  PdfObject pdfObject = (PdfObject)objectIterator.next();
		  output.WriteObject(pdfObject);
		}
		page.SetLength(output.getOffset() - this.offsetTable.GetOffset(page.GetPage()));
		// Later pages hold only the page object and private objects, their shared ones being in
		// part 8; each page is flushed into its own chunk.
		page.SetOffset(1 + page.GetPrivateObjects().size());
		output.flush();
	  }
	  output.WriteComment("====== Part 8 ======");
	  for (Iterator sharedIterator = this.sharedObjects.iterator(); sharedIterator.hasNext();)
	  {
		PdfObject sharedObject = (PdfObject)sharedIterator.next();
		output.WriteObject(sharedObject);
	  }
	  output.WriteComment("====== Part 9 ======");
	  for (Iterator otherIterator = this.otherObjects.iterator(); otherIterator.hasNext();)
	  {
		PdfObject otherObject = (PdfObject)otherIterator.next();
		output.WriteObject(otherObject);
	  }
	  output.flush();
	  output.WriteComment("====== Part 11 ======");
	  this.mainXref.SetStartXref(this.firstPageXref.GetFileOffset());
	  output.WriteSection(this.mainXref, true);
	  // The snapshot flushes, so the trailer chunk holds only the main XREF section.
	  this.trailerPart = output.CreatePartSnapshot();
	  return firstPageEnd;
	}

	private static void AddIfNotNull(List list, object obj)
	{
	  if (obj != null)
	  {
		list.add(obj);
	  }
	}

	/// <summary>
	/// getOffset is the absolute file position: bytes already flushed plus bytes still buffered.
	/// Objects and sections written through it are entered in the offset table with offset, length,
	/// chunk number and chunk start.
	/// </summary>
	internal sealed class PdfStreamWriter : java.lang.Object
	{
	  private DocumentOutput output;
	  private MemoryStream buffer;
	  private int flushedLength;
	  private PdfOffsetTable offsetTable;

	  public PdfStreamWriter(DocumentOutput @do, PdfOffsetTable offsetTable)
	  {
		this.buffer = new MemoryStream();
		this.output = @do;
		this.offsetTable = offsetTable;
	  }

	  /// <summary>
	  /// Each call adds one chunk to the output, even when the buffer is empty.
	  /// </summary>
	  public void flush()
	  {
		byte[] data = this.buffer.toByteArray();
		this.flushedLength += data.Length;
		this.output.addPage(data);
		this.buffer = new MemoryStream();
	  }

	  public int getOffset()
	  {
		return this.flushedLength + this.buffer.getLength();
	  }

	  /// <summary>
	  /// After the flush, getPageCount() matches the getPageCount()+1 that WriteObject used for the
	  /// chunk just flushed, so the handle refers to that chunk.
	  /// </summary>
	  public PagePartWriter CreatePartSnapshot()
	  {
		flush();
		return new PagePartWriter(this.output, this.output.getPageCount(), null);
	  }

	  public MemoryStream GetBuffer()
	  {
		return this.buffer;
	  }

	  /// <summary>
	  /// Null writes nothing, makes no entry and returns 0. Otherwise the entry gets the chunk
	  /// still being buffered, numbered getPageCount()+1, and the byte offset at which that chunk
	  /// starts.
	  /// </summary>
	  public int WriteObject(PdfObject pdfObject)
	  {
		if (pdfObject == null)
		{
		  return 0;
		} // null = free space
		int j = this.getOffset(); // update position during write()
		pdfObject.SetSignaturePage(this.output.getPageCount() + 1, this.flushedLength);
		pdfObject.WriteIndirect(this.buffer);
		int j2 = this.getOffset() - j;
		this.offsetTable.AddEntry(pdfObject, j, j2, this.output.getPageCount() + 1, this.flushedLength);
		return j2;
	  }

	  public void RegisterObject(PdfObject pdfObject)
	  {
		// Enters the object at the current offset with length zero and writes no bytes.
		this.offsetTable.AddEntry(pdfObject, this.getOffset(), 0, this.output.getPageCount() + 1, this.flushedLength);
	  }

	  public void WriteComment(string str)
	  {
	  }

	  public void WriteSection(XrefSection section, bool b)
	  {
		// Recorded before writing, so the offset marks the start of the section.
		section.SetFileOffset(this.getOffset());
		section.WriteSection(this.buffer, b);
		this.offsetTable.AddSection(section);
	  }
	}

	internal sealed class PrivateAccessTag : java.lang.Object
	{
	}

	/// <summary>
	/// Collects new bytes for one earlier chunk and replaces that chunk's data; the static methods
	/// forward to the private members.
	/// </summary>
	internal sealed class PagePartWriter : java.lang.Object
	{
	  private MemoryStream buffer;
	  private DocumentOutput output;
	  private int page;

	  private PagePartWriter(DocumentOutput output, int i)
	  {
		this.buffer = new MemoryStream();
		this.output = output;
		this.page = i;
	  }

	  /// <summary>
	  /// The tag argument is not kept; this only forwards to the private constructor.
	  /// </summary>
	  internal PagePartWriter(DocumentOutput output, int i, PrivateAccessTag tag) : this(output, i)
	  {
	  }

	  internal static void Commit(PagePartWriter writer)
	  {
		writer.StorePage();
	  }

	  internal static int WriteObject(PagePartWriter writer, PdfObject pdfObject)
	  {
		return writer.Write(pdfObject);
	  }

	  internal static void WriteSection(PagePartWriter writer, XrefSection section)
	  {
		writer.Write(section);
	  }

	  internal static void WriteComment(PagePartWriter writer, string str)
	  {
		writer.Comment(str);
	  }

	  internal static void UpdatePage(PagePartWriter writer)
	  {
		writer.ReplacePage();
	  }

	  private void StorePage()
	  {
		// No length check here, so the empty chunk reserved for the hint stream can take any size.
		byte[] data = this.buffer.toByteArray();
		this.output.setPageData(data, this.page);
	  }

	  private void ReplacePage()
	  {
		byte[] data = this.buffer.toByteArray();
		int j = this.output.getPageData(this.page).Length;
		// A mismatch throws IllegalStateException with both versions decoded in the default
		// encoding.
		if (j != data.Length)
		{
		  throw new java.lang.IllegalStateException((new java.lang.StringBuilder()).append("Length changed during update ").append(j).append(" != ").append(data.Length).append("\n").append(System.Text.Encoding.Default.GetString(this.output.getPageData(this.page))).append("\n***** vs. *****\n").append(System.Text.Encoding.Default.GetString(data)).ToString());
		}
		this.output.setPageData(data, this.page);
	  }

	  private int Write(PdfObject pdfObject)
	  {
		if (pdfObject == null)
		{
		  return 0;
		}
		int j = this.buffer.size();
		pdfObject.WriteIndirect(this.buffer);
		// Returns the number of bytes this object added to the buffer.
		return this.buffer.size() - j;
	  }

	  private void Write(XrefSection section)
	  {
		section.WriteSection(this.buffer, false); // no XREF parameter
	  }

	  private void Comment(string str)
	  {
	  }
	}
	}

}
