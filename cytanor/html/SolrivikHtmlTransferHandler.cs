/*
 * Runs clipboard cut, copy and paste and drag and drop for a JEditorPane whose document may be a
 * SolrivikHtmlDocument. On export, createTransferable stores the selection and returns a
 * plain-text SelectionTransferable or an HtmlTransferable that holds plain text, two HTML
 * fragments or a single image; exportDone then removes moved content. On import, importData reads
 * the current selection as the target range and picks plain mode; insertDataIntoDocument then
 * tries HTML, file or URI lists, images and plain text in turn, passing files to importFile. The
 * exportoccurred and dropPending flags, set between createTransferable and exportDone, tell
 * exportDone whether the drop landed in this same document. A one-shot plain mode from
 * setModePlain lapses after PASTE_PLAIN_TIMEOUT, and caret updates copy each non-empty selection
 * to the system selection clipboard.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.@internal;
using java.awt;
using java.awt.datatransfer;
using java.awt.@event;
using java.awt.image;
using java.io;
using java.lang;
using java.lang.reflect;
using java.net;
using java.util;
using javax.imageio;
using javax.swing;
using javax.swing.text;
using javax.swing.@event;
using cytanor.html.handler;
using cytanor.html.utils;
using List = java.util.List;

namespace cytanor.html
{

	/// <summary>This class is used to handle drag and drop support as well as cut-n-paste actions for document</summary>
	[Implements(new string[] { "javax.swing.event.CaretListener" })]
	[System.Serializable]
	public class SolrivikHtmlTransferHandler : TransferHandler, CaretListener
	{
		/// <summary>the editor</summary>
		private JEditorPane editor;

		/// <summary>the file paster used to handle the paste actions.</summary>
		private PasteFileHandler customPasteHandler;

		/// <summary>the desired source</summary>
		private JTextComponent exportComp;

		/// <summary>whether to remove the source</summary>
		private bool shouldRemove;

		/// <summary>set to true when the source is exported to another source</summary>
		private bool exportoccurred;

		/// <summary>set to true, if a drop occurs into the current document</summary>
		private bool dropPending;

		/// <summary>stores selection start of the source</summary>
		private int sourceStart;

		/// <summary>stores selection end of the source</summary>
		private int sourceEnd;

		/// <summary>stores the start point for insertions of pasted stuff</summary>
		private int insertStart;

		/// <summary>stores the end point for insertions of pasted stuff</summary>
		private int insertEnd;

		/// <summary>set that every paste should be PLAIN except differently initialized</summary>
		private bool pasteAlwaysPlain;

		/// <summary>time in milliseconds when the plainPaste mode was activated</summary>
		private long pasteAlwaysPlainActivationTime;

		/// <summary>tells if copied stuff should be exported to system clipboard</summary>
		private bool isExportToSystemClipboard;

		/// <summary>number of milliseconds to reset the paste always plain property</summary>
		private const long PASTE_PLAIN_TIMEOUT = 5000L;

		/// <summary>the supported image file extensions</summary>
		[Signature("Ljava/util/Set<Ljava/lang/String;>;")]
		internal static Set imageTypes;

		/// <summary>the supported html file extensions</summary>
		[Signature("Ljava/util/Set<Ljava/lang/String;>;")]
		internal static Set htmlTypes;

		/// <summary>the supported text file extensions</summary>
		[Signature("Ljava/util/Set<Ljava/lang/String;>;")]
		internal static Set textTypes;

		/// <summary>the internal flavor for plain text</summary>
		private static DataFlavor FLAVOR_INTERNAL_STRING;

		/// <summary>the internal flavor for html</summary>
		private static DataFlavor FLAVOR_INTERNAL_HTML;

		/// <summary>whether rtf import is active</summary>
		private const bool RTF_ACTIVE = false;

		/// <summary>the string to flag the start of the fragment</summary>
		private const string FRAGMENT_START = "<!--StartFragment-->";

		/// <summary>the string to flag the end of the fragment</summary>
		private const string FRAGMENT_END = "<!--EndFragment-->";

		/// <summary>the caller id used for reflective access</summary>
		private static CallerID callerID;

		/// <summary>Reads the paste file handler from the client property of the editor.</summary>
		public virtual void updatePasteFileHandler()
		{
			// With no editor, the current paste handler is kept as it is, not cleared.
			if (editor == null)
			{
				return;
			}
			// A property of any other type, or no property, clears the handler, so canImport and
			// insertDataIntoDocument stop giving files to it.
			object clientProperty = ((JComponent)editor).getClientProperty("PasteFileHandler");
			if (clientProperty != null && clientProperty is PasteFileHandler)
			{
				customPasteHandler = (PasteFileHandler)((JComponent)editor).getClientProperty("PasteFileHandler");
			}
			else
			{
				customPasteHandler = null;
			}
		}

		/// <summary>construct a handler for a certain component</summary>
		/// <param name="c">the component used for the document</param>
		public SolrivikHtmlTransferHandler(JEditorPane c)
		{
			// These fields are set before the client property is read, so the handler stays null
			// unless the property is a PasteFileHandler.
			customPasteHandler = null;
			exportoccurred = false;
			dropPending = false;
			isExportToSystemClipboard = false;
			editor = c;
			object clientProperty = ((JComponent)editor).getClientProperty("PasteFileHandler");
			if (clientProperty is PasteFileHandler)
			{
				customPasteHandler = (PasteFileHandler)clientProperty;
			}
			// The three flavor lists are static on HtmlTransferable, so every new handler replaces
			// them for all transferables of every handler; SelectionTransferable offers the base
			// list and HtmlTransferable offers all three.
			SolrivikHtmlTransferHandler.HtmlTransferable.setBaseFlavors(new ArrayList());
			SolrivikHtmlTransferHandler.HtmlTransferable.setHtmlFlavors(new ArrayList());
			SolrivikHtmlTransferHandler.HtmlTransferable.setImageFlavors(new ArrayList());
			try
			{
				// Plain text is offered as String, Reader and unicode InputStream, plus the
				// internal plain flavor; the order of the adds is the order in which receivers see
				// the flavors.
				SolrivikHtmlTransferHandler.HtmlTransferable.getBaseFlavors().add(new DataFlavor("text/plain;class=java.lang.String"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getBaseFlavors().add(new DataFlavor("text/plain;class=java.io.Reader"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getBaseFlavors().add(new DataFlavor("text/plain;charset=unicode;class=java.io.InputStream"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getBaseFlavors().add(FLAVOR_INTERNAL_STRING);
				SolrivikHtmlTransferHandler.HtmlTransferable.getHtmlFlavors().add(new DataFlavor("text/html;class=java.lang.String"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getHtmlFlavors().add(new DataFlavor("text/html;class=java.io.Reader"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getHtmlFlavors().add(new DataFlavor("text/html;charset=unicode;class=java.io.InputStream"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getHtmlFlavors().add(FLAVOR_INTERNAL_HTML);
				// The first image flavor returns the Image object itself; the MIME-typed ones are
				// encoded on request by HtmlTransferable.getTransferData.
				SolrivikHtmlTransferHandler.HtmlTransferable.getImageFlavors().add(DataFlavor.imageFlavor);
				SolrivikHtmlTransferHandler.HtmlTransferable.getImageFlavors().add(new DataFlavor("image/png"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getImageFlavors().add(new DataFlavor("image/jpeg"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getImageFlavors().add(new DataFlavor("image/tiff"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getImageFlavors().add(new DataFlavor("image/gif"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getImageFlavors().add(new DataFlavor("image/x-ico"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getImageFlavors().add(new DataFlavor("image/x-icon"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getImageFlavors().add(new DataFlavor("image/x-win-bitmap"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getImageFlavors().add(new DataFlavor("image/x-ms-bmp"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getImageFlavors().add(new DataFlavor("image/bmp"));
				SolrivikHtmlTransferHandler.HtmlTransferable.getImageFlavors().add(new DataFlavor("image/x-java-image"));
			}
			catch (ClassNotFoundException ex)
			{
				// A bad flavor string stops the remaining adds, so the lists stay partly filled,
				// and the failure is only logged.
				Logger.error(ex);
			}
		}

		/// <summary>import the given file</summary>
		/// <param name="file">file to import</param>
		/// <param name="doc">the current document</param>
		/// <param name="pasteAlwaysPlain">indicate whether import of html into plain text shoud just import plain text</param>
		/// <param name="start">start position</param>
		/// <param name="end">end position</param>
		/// <param name="ignoreHandler">true if the paste handler should be ignored</param>
		/// <returns>true if import was successful otherwise false</returns>
		public virtual bool importFile(File file, Document doc, int start, int end, bool pasteAlwaysPlain, bool ignoreHandler)
		{
			bool plain = pasteAlwaysPlain;
			// A read-only editor reports success without importing anything, so
			// insertDataIntoDocument does not fall back to inserting the file name.
			if (!((JTextComponent)editor).isEditable())
			{
				return true;
			}
			if (file == null || !file.exists() || !file.canRead() || doc == null)
			{
				return false;
			}
			// The extension is the text after the last dot of the lower-cased name; for example
			// "Photo.JPG" gives "jpg", while "README" or "notes." has no usable extension and
			// returns false.
			string name = String.instancehelper_toLowerCase(file.getName());
			int dotIndex = String.instancehelper_lastIndexOf(name, 46);
			if (dotIndex < 0 || dotIndex >= String.instancehelper_length(name) - 1)
			{
				return false;
			}
			string extension = String.instancehelper_substring(name, dotIndex + 1);
			// Documents that are not SolrivikHtmlDocument only accept plain text.
			plain |= !(doc is SolrivikHtmlDocument);
			// This is null exactly when plain was forced by the document type, and it is only used
			// in branches that require plain to be false.
			SolrivikHtmlDocument solrivikHtmlDocument = doc as SolrivikHtmlDocument;
			// The extension sets are matched in the order image, HTML, text, and an extension in
			// none of them returns false.
			if (imageTypes.contains(extension))
			{
				if (plain)
				{
					if (Logger.doesLog(1))
					{
						Logger.error("Cannot insert an image into a text/plain document.");
					}
					return false;
				}
				BufferedImage image = null;
				try
				{
					// A decode failure is logged and leaves image null, which then goes down the
					// same path as a disallowed image.
					image = (BufferedImage)cytanor.html.image.ImageFetcher.fetchImage(file);
				}
				catch (IOException ex)
				{
					if (Logger.doesLog(1))
					{
						Logger.error(ex);
					}
					Logger.error(ex);
				}
				// The decoded image is embedded only when the document configuration allows
				// internal images; otherwise insertImage gets null together with the file.
				if (image != null && ((SolrivikHtmlConfiguration)((AbstractDocument)solrivikHtmlDocument).getProperty(SolrivikHtmlDocument.PROPERTY_CONFIGURATION)).isAllowInternalImages())
				{
					solrivikHtmlDocument.insertImage(image, start, file);
				}
				else
				{
					solrivikHtmlDocument.insertImage(null, start, file);
				}
				return true;
			}
			if (SolrivikHtmlTransferHandler.HTML_TYPES.contains(extension))
			{
				// A file that cannot be read gives null and ends in the warning and false.
				string content = getContent(file);
				if (content != null)
				{
					if (!plain)
					{
						// Structured HTML files are passed the file URI along with the content and
						// the replaced range.
						solrivikHtmlDocument.pasteHTML(content, start, end, file.toURI());
						return true;
					}
					// In plain mode the HTML is reduced to text, which replaces start..end; a
					// BadLocationException falls through to the warning and false.
					content = cytanor.editor.HtmlConverter.html2text(content);
					try
					{
						doc.remove(start, end - start);
						doc.insertString(start, content, null);
						return true;
					}
					catch (BadLocationException)
					{
					}
				}
				if (Logger.doesLog(2))
				{
					Logger.warning("Unable to paste the html content referenced by the filename '" + file.getPath() + "'");
				}
				return false;
			}
			if (TEXT_TYPES.contains(extension))
			{
				string content2 = getContent(file);
				if (content2 != null)
				{
					if (!plain)
					{
						// Text becomes HTML styled with the document's default style class, if it
						// has one, and then goes through the private pasteHTML.
						object property = doc.getProperty(SolrivikHtmlDocument.PROPERTY_DEFAULT_STYLE_CLASS);
						content2 = cytanor.editor.HtmlConverter.text2html(content2, null, true, (property != null) ? Object.instancehelper_toString(property) : null);
						pasteHTML((SolrivikHtmlDocument)doc, start, end, content2);
						return true;
					}
					try
					{
						// A plain document, or plain mode, gets the raw file text in place of
						// start..end.
						doc.remove(start, end - start);
						doc.insertString(start, content2, null);
						return true;
					}
					catch (BadLocationException)
					{
					}
				}
				if (Logger.doesLog(2))
				{
					Logger.warning("Unable to paste the html content referenced by the filename '" + file.getPath() + "'");
				}
				return false;
			}
			return false;
		}

		/// <summary>turn on modus for pasting plain instead of the normally structured content</summary>
		public virtual void setModePlain()
		{
			// The flag counts only for the next isModePlain call, made by importData or
			// createTransferable, and only if that call comes within PASTE_PLAIN_TIMEOUT.
			pasteAlwaysPlain = true;
			pasteAlwaysPlainActivationTime = java.lang.System.currentTimeMillis();
		}

		/// <summary>decide, whether a given set of data-flavors can be imported into the component</summary>
		/// <param name="comp">the target component</param>
		/// <param name="flavors">the data flavors handled</param>
		public override bool canImport(JComponent comp, DataFlavor[] flavors)
		{
			// The comp argument is ignored; editability and the paste handler both come from the
			// editor this handler was built for.
			bool editable = ((JTextComponent)editor).isEditable();
			bool hasPasteHandler = customPasteHandler != null;
			if (flavors != null)
			{
				// The first flavor of a known kind decides the answer and later flavors are never
				// looked at, so in a read-only editor a leading text flavor returns false even if
				// a later file list could go to the paste handler.
				for (int i = 0; i < flavors.Length; i++)
				{
					DataFlavor flavor = flavors[i];
					// The internal HTML flavor is matched by reference, so only this exact static
					// instance counts.
					if (flavor == FLAVOR_INTERNAL_HTML)
					{
						return editable;
					}
					if (flavor.equals(DataFlavor.stringFlavor))
					{
						return editable;
					}
					if (String.instancehelper_startsWith(flavor.getMimeType(), "text/plain"))
					{
						return editable;
					}
					// A serialized-object flavor counts only if it carries a String.
					if (String.instancehelper_startsWith(flavor.getMimeType(), "application/x-java-serialized-object") && flavor.getRepresentationClass() == ClassLiteral<String>.Value)
					{
						return editable;
					}
					if (String.instancehelper_startsWith(flavor.getMimeType(), "text/html"))
					{
						return editable;
					}
					if (String.instancehelper_startsWith(flavor.getMimeType(), "text/rtf"))
					{
						return editable;
					}
					if (String.instancehelper_startsWith(flavor.getMimeType(), "image/x-java-image"))
					{
						return editable;
					}
					// File and URI lists are also accepted in a read-only editor when a paste
					// handler is set, which matches insertDataIntoDocument giving each file to the
					// handler before it checks editability.
					if (String.instancehelper_startsWith(flavor.getMimeType(), "application/x-java-file-list") && flavor.getRepresentationClass() == ClassLiteral<List>.Value)
					{
						return editable || hasPasteHandler;
					}
					if (String.instancehelper_startsWith(flavor.getMimeType(), "text/uri-list"))
					{
						if (flavor.getRepresentationClass() == ClassLiteral<String>.Value || flavor.getRepresentationClass() == ClassLiteral<List>.Value)
						{
							return editable || hasPasteHandler;
						}
					}
				}
			}
			return false;
		}

		/// <summary>Gets the event modifiers which are referenced from the current AWT event.</summary>
		/// <returns>the event modifiers as int, default 0</returns>
		private int getCurrentEventModifiers()
		{
			// The result is 0 when the event being dispatched is neither an input event nor an
			// action event, and also outside event dispatch, where getCurrentEvent gives null.
			int modifiers = 0;
			AWTEvent currentEvent = EventQueue.getCurrentEvent();
			InputEvent inputEvent = currentEvent as InputEvent;
			if (inputEvent != null)
			{
				modifiers = inputEvent.getModifiers();
			}
			else
			{
				ActionEvent actionEvent = currentEvent as ActionEvent;
				if (actionEvent != null)
				{
					modifiers = actionEvent.getModifiers();
				}
			}
			return modifiers;
		}

		/// <summary>Checks whether the current event is a press of the insert key without the modifiers masked by the editor kit.</summary>
		private bool isNormalInsert()
		{
			AWTEvent currentEvent = EventQueue.getCurrentEvent();
			KeyEvent keyEvent = currentEvent as KeyEvent;
			if (keyEvent != null)
			{
				// Only a key event counts; a menu action or a mouse drop always gives false.
				return keyEvent.getKeyCode() == KeyEvent.VK_INSERT && (((InputEvent)keyEvent).getModifiers() & SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK) == 0;
			}
			return false;
		}

		/// <summary>is the paste machine in paste-plain mode?</summary>
		private bool isModePlain()
		{
			// For example, with activation at 1000 ms a call at 6001 ms finds 5001 > 5000 and
			// returns false, while a call at 6000 ms still returns true.
			if (java.lang.System.currentTimeMillis() - pasteAlwaysPlainActivationTime > PASTE_PLAIN_TIMEOUT)
			{
				pasteAlwaysPlain = false;
			}
			bool plain = pasteAlwaysPlain;
			// The flag is cleared on every call, so plain mode applies to at most one paste or
			// copy.
			pasteAlwaysPlain = false;
			return plain;
		}

		/// <summary>does the actual insert based on the choice of possible mime types.</summary>
		/// <param name="data">the data to insert</param>
		/// <param name="doc">the document to use</param>
		/// <param name="pasteAlwaysPlain">indicate whether import of html into plain text shoud just import plain text</param>
		/// <param name="start">start position</param>
		/// <param name="end">end position</param>
		/// <returns>true if pasting worked</returns>
		public virtual bool insertDataIntoDocument(Transferable data, Document doc, int start, int end, bool pasteAlwaysPlain)
		{
			DataFlavor[] flavors = data.getTransferDataFlavors();
			// Any document other than a SolrivikHtmlDocument can only take plain content, whatever
			// the caller asked for.
			bool plainOnly = pasteAlwaysPlain || !(doc is SolrivikHtmlDocument);
			DataFlavor htmlReaderFlavor = null;
			DataFlavor htmlCharsFlavor = null;
			DataFlavor htmlStringFlavor = null;
			DataFlavor rtfFlavor = null;
			DataFlavor imageFlavor = null;
			DataFlavor textFlavor = null;
			DataFlavor fileListFlavor = null;
			DataFlavor uriListFlavor = null;
			DataFlavor allHtmlFlavor = null;
			try
			{
				// This reads DataFlavor's static field allHtmlFlavor by reflection through the
				// IKVM caller id; any failure leaves it null and is logged only at debug level.
				Field field = ClassLiteral<DataFlavor>.Value.getDeclaredField("allHtmlFlavor", getCallerID());
				if (field != null)
				{
					allHtmlFlavor = (DataFlavor)field.@get(null, getCallerID());
				}
			}
			catch (System.Exception ex)
			{
				Logger.debug("Error while fetching all-data flavour" + Throwable.instancehelper_getMessage(ex));
			}
			// Each flavor fills at most one slot: for HTML the first flavor of each representation
			// class wins, the RTF, image, text, URI and file-list slots keep the last match, and
			// the internal HTML flavor always takes the string slot.
			foreach (DataFlavor flavor in flavors)
			{
				if (flavor == FLAVOR_INTERNAL_HTML)
				{
					htmlStringFlavor = FLAVOR_INTERNAL_HTML;
				}
				else if (String.instancehelper_startsWith(flavor.getMimeType(), "text/rtf") && flavor.getRepresentationClass() == ClassLiteral<InputStream>.Value)
				{
					rtfFlavor = flavor;
				}
				else if (String.instancehelper_startsWith(flavor.getMimeType(), "text/richtext") && flavor.getRepresentationClass() == ClassLiteral<InputStream>.Value)
				{
					rtfFlavor = flavor;
				}
				else if (String.instancehelper_startsWith(flavor.getMimeType(), "text/html"))
				{
					Class representationClass = flavor.getRepresentationClass();
					if (htmlCharsFlavor == null && representationClass == ClassLiteral<char[]>.Value)
					{
						htmlCharsFlavor = flavor;
					}
					if (htmlStringFlavor == null && representationClass == ClassLiteral<String>.Value)
					{
						htmlStringFlavor = flavor;
					}
					if (htmlReaderFlavor == null && representationClass == ClassLiteral<Reader>.Value)
					{
						htmlReaderFlavor = flavor;
					}
				}
				else if (String.instancehelper_startsWith(flavor.getMimeType(), "image/x-java-image") && flavor.getRepresentationClass() == ClassLiteral<Image>.Value)
				{
					imageFlavor = flavor;
				}
				else if ((String.instancehelper_startsWith(flavor.getMimeType(), "text/plain") || DataFlavor.stringFlavor.equals(flavor)) && flavor.getRepresentationClass() == ClassLiteral<String>.Value)
				{
					textFlavor = flavor;
				}
				else if (String.instancehelper_startsWith(flavor.getMimeType(), "application/x-java-serialized-object") && flavor.getRepresentationClass() == ClassLiteral<String>.Value)
				{
					textFlavor = flavor;
				}
				else if (String.instancehelper_startsWith(flavor.getMimeType(), "text/uri-list") && flavor.getRepresentationClass() == ClassLiteral<String>.Value)
				{
					uriListFlavor = flavor;
				}
				else if ((String.instancehelper_startsWith(flavor.getMimeType(), "x-special/gnome-copied-files") && flavor.getRepresentationClass() == ClassLiteral<InputStream>.Value)
					|| (String.instancehelper_startsWith(flavor.getMimeType(), "application/x-java-file-list") && flavor.getRepresentationClass() == ClassLiteral<List>.Value))
				{
					fileListFlavor = flavor;
				}
			}
			bool editable = ((JTextComponent)editor).isEditable();
			if (!plainOnly)
			{
				// The internal HTML string is taken directly, so the reader and char-array paths
				// below are skipped when it is present.
				bool useHtmlString = htmlStringFlavor == FLAVOR_INTERNAL_HTML;
				try
				{
					bool hasHtml = htmlCharsFlavor != null || htmlReaderFlavor != null || htmlStringFlavor != null;
					// allHtmlFlavor replaces the string slot only if some HTML flavor was offered
					// and it yields a non-null String; any exception, such as an unsupported
					// flavor, is ignored.
					if (allHtmlFlavor != null && hasHtml && allHtmlFlavor.getRepresentationClass() == ClassLiteral<String>.Value && data.getTransferData(allHtmlFlavor) != null)
					{
						htmlStringFlavor = allHtmlFlavor;
						useHtmlString = true;
					}
				}
				catch (Exception)
				{
				}
				if (!useHtmlString && htmlReaderFlavor != null && editable)
				{
					try
					{
						// The reader is drained in 64K-char chunks until read returns a negative
						// count; an empty result falls through to the char-array and string paths.
						Reader reader = (Reader)data.getTransferData(htmlReaderFlavor);
						CharArrayWriter charArrayWriter = new CharArrayWriter();
						char[] buffer = new char[65536];
						int count;
						while ((count = reader.read(buffer)) >= 0)
						{
							charArrayWriter.write(buffer, 0, count);
						}
						reader.close();
						string html = charArrayWriter.toString();
						if (String.instancehelper_length(html) > 0)
						{
							pasteHTML((SolrivikHtmlDocument)doc, start, end, html);
							return true;
						}
					}
					catch (UnsupportedFlavorException ex)
					{
						Logger.error(ex);
					}
					catch (IOException ex)
					{
						Logger.error(ex);
					}
					catch (StackOverflowError ex)
					{
						// A StackOverflowError raised while reading or pasting is logged like the
						// other errors, and the next option is tried.
						Logger.error(ex);
					}
				}
				if (!useHtmlString && htmlCharsFlavor != null && editable)
				{
					try
					{
						char[] chars = (char[])data.getTransferData(htmlCharsFlavor);
						// Every NUL char is skipped, and so is any char at or above 65530 among
						// the first four; for example {65535, '<', 0, 'p'} gives "<p".
						StringBuffer stringBuffer = new StringBuffer(chars.Length / 2 + 1);
						for (int j = 0; j < chars.Length; j++)
						{
							int ch = chars[j];
							if (ch != 0 && (j > 3 || ch < 65530))
							{
								stringBuffer.append((char)ch);
							}
						}
						string html = stringBuffer.toString();
						pasteHTML((SolrivikHtmlDocument)doc, start, end, html);
						return true;
					}
					catch (UnsupportedFlavorException ex)
					{
						if (Logger.doesLog(1))
						{
							Logger.error(ex);
						}
					}
					catch (IOException ex)
					{
						if (Logger.doesLog(1))
						{
							Logger.error(ex);
						}
					}
				}
				// This also serves allHtmlFlavor and the internal flavor, and calls the
				// three-argument pasteHTML on the document directly, without the private wrapper.
				if (htmlStringFlavor != null && editable)
				{
					try
					{
						((SolrivikHtmlDocument)doc).pasteHTML((string)data.getTransferData(htmlStringFlavor), start, end);
						return true;
					}
					catch (UnsupportedFlavorException ex)
					{
						if (Logger.doesLog(1))
						{
							Logger.error(ex);
						}
					}
					catch (IOException ex)
					{
						if (Logger.doesLog(1))
						{
							Logger.error(ex);
						}
					}
				}
			}
			if (fileListFlavor != null || uriListFlavor != null)
			{
				List uris = new ArrayList();
				try
				{
					// A java file list is turned into file URIs in list order.
					if (fileListFlavor != null && fileListFlavor.getRepresentationClass() == ClassLiteral<List>.Value)
					{
						List files = (List)data.getTransferData(fileListFlavor);
						Iterator iterator = files.iterator();
						while (iterator.hasNext())
						{
							File file = (File)iterator.next();
							uris.add(file.toURI());
						}
					}
					else if (fileListFlavor != null && fileListFlavor.getRepresentationClass() == ClassLiteral<InputStream>.Value && textFlavor != null)
					{
						string text = (string)data.getTransferData(textFlavor);
						string[] lines = String.instancehelper_split(text, "(\r\n|\r|\n)");
						uris = new ArrayList();
						foreach (string line in lines)
						{
							uris.add(new File(line).toURI());
						}
					}
					else if (uriListFlavor != null)
					{
						// Each line of a URI list must parse as a URI; one bad line throws, which
						// drops the whole list and moves on to the image and text options.
						string text = (string)data.getTransferData(uriListFlavor);
						string[] lines = String.instancehelper_split(text, "(\r\n|\r|\n)");
						uris = new ArrayList();
						foreach (string line in lines)
						{
							URI item = new URI(line);
							uris.add(item);
						}
					}
				}
				catch (Exception ex)
				{
					if (Logger.doesLog(2))
					{
						Logger.warning("Failed to insert File/URI-List content: " + Throwable.instancehelper_getMessage(ex) + ", trying to insert text/plain content.");
					}
					uris = null;
				}
				// An empty or failed list falls through to the image and text options below.
				if (uris != null && uris.size() > 0)
				{
					bool missingFile = false;
					Iterator uriIterator = uris.iterator();
					while (uriIterator.hasNext())
					{
						URI uri = (URI)uriIterator.next();
						int lengthBefore = doc.getLength();
						File file = null;
						try
						{
							// File(URI) rejects URIs that are not file URIs, such as http ones,
							// and file then stays null.
							file = new File(uri);
						}
						catch (IllegalArgumentException)
						{
						}
						// The paste handler gets the first chance at each file; if it takes the
						// file, continue skips the position update, so the next entry goes in at
						// the same start.
						if (customPasteHandler != null)
						{
							try
							{
								if (file != null && customPasteHandler.handlePaste(file, doc))
								{
									continue;
								}
								// If the handler declines or throws and the editor is read-only,
								// the whole paste fails at once, but entries already handled stay
								// as they are.
								if (!((JTextComponent)editor).isEditable())
								{
									return false;
								}
							}
							catch (System.Exception ex)
							{
								if (Logger.doesLog(1))
								{
									Logger.error(ex);
								}
								if (!((JTextComponent)editor).isEditable())
								{
									return false;
								}
							}
						}
						// A missing file stops the loop when a text flavor exists, so the text
						// path below pastes instead; entries inserted before it stay in the
						// document.
						if ((file == null || !file.exists()) && textFlavor != null)
						{
							missingFile = true;
							break;
						}
						// A non-file URI, or a file importFile does not take, is inserted as its
						// name with the URI passed along.
						if (file == null || !importFile(file, doc, start, end, plainOnly, false))
						{
							try
							{
								string name = uri.getPath();
								// For example "/home/u/a.txt" gives "a.txt"; a path whose only
								// slash is at index 0, such as "/a", keeps its slash.
								int slashIndex = String.instancehelper_lastIndexOf(name, 47);
								if (slashIndex > 0)
								{
									name = String.instancehelper_substring(name, slashIndex + 1);
								}
								// Comparing against the last element by reference puts a line
								// break after every entry except the last.
								bool notLast = uris.get(uris.size() - 1) != uri;
								if (!plainOnly && doc is SolrivikHtmlDocument)
								{
									object property = doc.getProperty(SolrivikHtmlDocument.PROPERTY_DEFAULT_STYLE_CLASS);
									name = cytanor.editor.HtmlConverter.text2html(name, null, false, (property != null) ? Object.instancehelper_toString(property) : null);
									if (notLast)
									{
										name += "<br>";
									}
									((SolrivikHtmlDocument)doc).pasteHTML(name, start, end, uri);
								}
								else
								{
									doc.remove(start, end - start);
									doc.insertString(start, name + (notLast ? "\n" : ""), null);
								}
							}
							catch (BadLocationException ex)
							{
								if (Logger.doesLog(2))
								{
									Logger.warning("Failed to insert File/URI-List content: " + Throwable.instancehelper_getMessage(ex));
								}
							}
						}
						int lengthAfter = doc.getLength();
						// The insert point moves to the end of the replaced range plus the growth of
						// the document, so the next entry follows the previous one; for example
						// growth of 12 from start 5 gives start 17.
						start = end + lengthAfter - lengthBefore;
						end = start;
					}
					// Reaching here without a missing file counts as success, even if some entries
					// failed and were only logged.
					if (!missingFile)
					{
						return true;
					}
				}
			}
			// An image is inserted unless both an RTF and a text flavor are present, in which case
			// the text path below handles the paste.
			if (!plainOnly && editable && (rtfFlavor == null || textFlavor == null) && imageFlavor != null)
			{
				try
				{
					((SolrivikHtmlDocument)doc).insertImage((Image)data.getTransferData(imageFlavor), start, null);
					return true;
				}
				catch (UnsupportedFlavorException ex)
				{
					if (Logger.doesLog(1))
					{
						Logger.error(ex);
					}
				}
				catch (IOException ex)
				{
					if (Logger.doesLog(1))
					{
						Logger.error(ex);
					}
				}
			}
			// Plain mode still goes through text2html when the document is a SolrivikHtmlDocument;
			// it only limits which source flavors are tried.
			if (textFlavor != null && editable)
			{
				try
				{
					string text = (string)data.getTransferData(textFlavor);
					if (text == null)
					{
						// A null text returns false at once and skips the closing warning.
						return false;
					}
					if (doc is SolrivikHtmlDocument)
					{
						text = cytanor.editor.HtmlConverter.text2html(text, null, false, (string)doc.getProperty(SolrivikHtmlDocument.PROPERTY_DEFAULT_STYLE_CLASS));
						pasteHTML((SolrivikHtmlDocument)doc, start, end, text);
					}
					else
					{
						doc.remove(start, end - start);
						doc.insertString(start, text, null);
					}
					return true;
				}
				catch (UnsupportedFlavorException ex)
				{
					if (Logger.doesLog(1))
					{
						Logger.error(ex);
					}
				}
				catch (IOException ex)
				{
					if (Logger.doesLog(1))
					{
						Logger.error(ex);
					}
				}
				catch (BadLocationException ex)
				{
					if (Logger.doesLog(1))
					{
						Logger.error(ex);
					}
				}
			}
			// Only the first offered flavor is named in the warning, and nothing is logged for an
			// empty flavor array.
			if (flavors.Length > 0 && Logger.doesLog(2))
			{
				Logger.warning("The editor cannot use this type of pasted data. " + flavors[0]);
			}
			return false;
		}

		/// <summary>Pastes the given html into the document.</summary>
		/// <param name="doc">the document</param>
		/// <param name="start">the start in the doc</param>
		/// <param name="end">the end in the doc</param>
		/// <param name="html">the html string</param>
		private void pasteHTML(SolrivikHtmlDocument doc, int start, int end, string html)
		{
			// Any range other than the whole document goes to the three-argument pasteHTML; a
			// range that covers the whole document goes to the four-argument form with a null URI.
			if (start > 0 || end != doc.getLength())
			{
				doc.pasteHTML(html, start, end);
				return;
			}
			// Here start is 0 and end equals the length, so start == end means the document is
			// empty, and a zero-length remove is issued before the paste.
			if (start == end)
			{
				try
				{
					doc.remove(0, 0);
				}
				catch (BadLocationException ex)
				{
					Logger.error(ex);
				}
			}
			doc.pasteHTML(html, start, end, null);
		}

		/// <summary>Reads the content of the given file and fills it into a string.</summary>
		/// <param name="f">the file</param>
		/// <returns>the content, or null if something went wrong</returns>
		private string getContent(File f)
		{
			StringBuilder stringBuilder = new StringBuilder();
			try
			{
				// The file is decoded as UTF-8 one char at a time until read returns -1; any IO
				// failure, including a missing file, gives null.
				InputStreamReader reader = new InputStreamReader(new FileInputStream(f), "UTF-8");
				int read = 0;
				while ((read = ((Reader)reader).read()) >= 0)
				{
					stringBuilder.append((char)read);
				}
				((Reader)reader).close();
			}
			catch (FileNotFoundException)
			{
				return null;
			}
			catch (IOException)
			{
				return null;
			}
			return stringBuilder.toString();
		}

		/// <summary>import the data from the transferable into the target component.</summary>
		/// <param name="comp">the target component</param>
		/// <param name="trans">the data</param>
		public override bool importData(JComponent comp, Transferable trans)
		{
			// canImport is checked again, so a transfer with no known flavor is refused before
			// anything changes.
			if (trans == null || !canImport(comp, trans.getTransferDataFlavors()))
			{
				return false;
			}
			Document document = ((JTextComponent)editor).getDocument();
			// The current selection becomes the target range, and exportDone reads it later to
			// work out where moved content now sits.
			insertStart = ((JTextComponent)editor).getSelectionStart();
			insertEnd = ((JTextComponent)editor).getSelectionEnd();
			// An import while this handler's export is in progress is taken as a drop into the
			// same document.
			if (exportoccurred)
			{
				dropPending = true;
			}
			// The paste runs through the target component's handler, but always into this editor's
			// document and range.
			if ((((JTextComponent)editor).isEditable() || customPasteHandler != null) && comp.getTransferHandler() is SolrivikHtmlTransferHandler)
			{
				// Modifier bit 1 is InputEvent.SHIFT_MASK, so Shift forces plain except for
				// Shift+Insert; when Shift forces it, isModePlain is not called and a pending
				// plain mode stays set.
				bool plain = ((getCurrentEventModifiers() & 1) > 0 && !isNormalInsert()) || isModePlain();
				SolrivikHtmlTransferHandler solrivikHtmlTransferHandler = (SolrivikHtmlTransferHandler)comp.getTransferHandler();
				if (solrivikHtmlTransferHandler.insertDataIntoDocument(trans, document, insertStart, insertEnd, plain))
				{
					((JTextComponent)editor).setSelectionEnd(((JTextComponent)editor).getSelectionStart());
					((JComponent)editor).requestFocus();
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>return the component's source actions.</summary>
		/// <param name="component">the component</param>
		/// <returns>the int bitmask of the available actions</returns>
		public override int getSourceActions(JComponent component)
		{
			// A read-only component offers only COPY (1); an editable one offers COPY_OR_MOVE (3).
			return (!((JTextComponent)(object)component).isEditable()) ? 1 : 3;
		}

		/// <summary>do the actual export into the transferable based on the copy of the selected data.</summary>
		/// <param name="comp">the source</param>
		/// <returns>the transferable with the copied data</returns>
		protected override Transferable createTransferable(JComponent comp)
		{
			// The source and its range are kept for exportDone, and the flags mark an export in
			// progress with no drop seen yet.
			exportComp = (JTextComponent)comp;
			shouldRemove = true;
			sourceStart = exportComp.getSelectionStart();
			sourceEnd = exportComp.getSelectionEnd();
			exportoccurred = true;
			dropPending = false;
			// Unlike importData, Shift+Insert is not excepted here, and isModePlain is only
			// consumed when Shift is not held.
			bool plain = (getCurrentEventModifiers() & 1) > 0 || isModePlain();
			// System-selection exports and plain copies offer only plain text; both branches
			// return null for an empty selection.
			if (isExportToSystemClipboard || plain)
			{
				if (sourceStart == sourceEnd)
				{
					return null;
				}
				return new SelectionTransferable(exportComp, sourceStart, sourceEnd);
			}
			if (sourceStart == sourceEnd)
			{
				return null;
			}
			return new HtmlTransferable(exportComp, sourceStart, sourceEnd);
		}

		/// <summary>remove the content from the source if the transfer was a move</summary>
		/// <param name="source">the content source</param>
		/// <param name="data">the exported data</param>
		/// <param name="action">the action</param>
		protected override void exportDone(JComponent source, Transferable data, int action)
		{
			// Content is removed only for a MOVE (2) of a transfer that createTransferable
			// produced.
			if (shouldRemove && action == 2)
			{
				if (dropPending && source is JEditorPane)
				{
					try
					{
						int length = sourceEnd - sourceStart;
						// A drop after the source leaves source offsets unchanged, so the source
						// range is removed where it was.
						if (insertStart >= sourceEnd)
						{
							exportComp.getDocument().remove(sourceStart, length);
						}
						else if (insertEnd <= sourceStart)
						{
							exportComp.getDocument().remove(sourceStart + length, length);
						}
						else
						{
							// A drop inside the source splits it: for source 10..20 dropped at 14,
							// length 10 gives tail 6, removed at 24, then head 4, removed at 10,
							// leaving only the copy at 10..20.
							int tail = sourceEnd - insertStart;
							if (tail > 0)
							{
								exportComp.getDocument().remove(insertStart + length, tail);
							}
							int head = insertStart - sourceStart;
							if (head > 0)
							{
								exportComp.getDocument().remove(sourceStart, head);
							}
						}
					}
					catch (BadLocationException)
					{
						// If the offsets are wrong, the transferable removes its own stored range
						// instead.
						HtmlTransferable htmlTransferable = (HtmlTransferable)data;
						htmlTransferable.removeData();
					}
				}
				else
				{
					HtmlTransferable htmlTransferable = (HtmlTransferable)data;
					htmlTransferable.removeData();
				}
			}
			// Both flags are reset whether or not anything was removed, so a later import is not
			// mistaken for a drop.
			exportoccurred = false;
			dropPending = false;
		}

		/// <summary>compares only for source of control to exclude selection change by mouse left drag and drop</summary>
		/// <param name="e">the caret event</param>
		public virtual void caretUpdate(CaretEvent e)
		{
			// Only non-empty selections in this editor are copied; getSystemSelection returns null
			// on platforms without a selection clipboard, and then nothing happens.
			if ((object)((EventObject)e).getSource() == editor && e.getDot() != e.getMark())
			{
				try
				{
					Clipboard systemSelection = ((Component)editor).getToolkit().getSystemSelection();
					if (systemSelection != null)
					{
						// The flag makes createTransferable build a plain SelectionTransferable,
						// and COPY (1) keeps exportDone from removing the selection.
						isExportToSystemClipboard = true;
						exportToClipboard(editor, systemSelection, 1);
					}
				}
				catch (Exception)
				{
				}
				finally
				{
					// The flag is reset even when the export throws, so later copies are not
					// forced to plain text.
					isExportToSystemClipboard = false;
				}
			}
		}

		/// <summary>Returns flavor for "application/jplain";class=java.lang.String</summary>
		internal static DataFlavor getInternalStringFlavor()
		{
			return FLAVOR_INTERNAL_STRING;
		}

		/// <summary>Returns flavor for "application/jhtml";class=java.lang.String</summary>
		internal static DataFlavor getInternalHtmlFlavor()
		{
			return FLAVOR_INTERNAL_HTML;
		}

		/// <summary>Returns a stream over the text encoded in the charset of the flavor.</summary>
		private static InputStream getTextStream(string text, DataFlavor flavor)
		{
			// Without a charset parameter, StringBufferInputStream keeps only the low byte of each
			// char; with one, an unsupported charset name throws out of getTransferData.
			string charset = flavor.getParameter("charset");
			if (charset == null)
			{
				return new StringBufferInputStream(text);
			}
			return new ByteArrayInputStream(String.instancehelper_getBytes(text, charset));
		}

		[HideFromJava]
		protected SolrivikHtmlTransferHandler(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>Configures the internal flavors and the supported file extensions. All extensions must be lower case.</summary>
		static SolrivikHtmlTransferHandler()
		{
			// The extension sets must be lower case because importFile lower-cases the file name
			// before it looks up the extension.
			imageTypes = new HashSet();
			htmlTypes = new HashSet();
			textTypes = new HashSet();
			try
			{
				// If a flavor string cannot be resolved, a flavor built on a marker class is used
				// in its place, so both internal flavors are never null.
				FLAVOR_INTERNAL_STRING = new DataFlavor("application/jplain;class=java.lang.String");
			}
			catch (ClassNotFoundException)
			{
				FLAVOR_INTERNAL_STRING = new DataFlavor(ClassLiteral<PlainFlavor>.Value, null);
			}
			try
			{
				FLAVOR_INTERNAL_HTML = new DataFlavor("application/jhtml;class=java.lang.String");
			}
			catch (ClassNotFoundException)
			{
				FLAVOR_INTERNAL_HTML = new DataFlavor(ClassLiteral<HtmlFlavor>.Value, null);
			}
			imageTypes.add("png");
			imageTypes.add("gif");
			imageTypes.add("jpg");
			imageTypes.add("jpeg");
			imageTypes.add("bmp");
			imageTypes.add("tif");
			imageTypes.add("tiff");
			htmlTypes.add("htm");
			htmlTypes.add("html");
			textTypes.add("txt");
			textTypes.add("csv");
			textTypes.add("log");
		}

		internal static CallerID getCallerID()
		{
			// The caller id is made on the first reflective call and reused after that.
			if (callerID == null)
			{
				callerID = new CallerIDImpl();
			}
			return callerID;
		}

		/// <summary>the supported image file extensions</summary>
		public static Set IMAGE_TYPES
		{
			// These properties return the live sets, so adding to them changes what importFile
			// accepts.
			get
			{
				return imageTypes;
			}
		}

		/// <summary>the supported html file extensions</summary>
		public static Set HTML_TYPES
		{
			get
			{
				return htmlTypes;
			}
		}

		/// <summary>the supported text file extensions</summary>
		public static Set TEXT_TYPES
		{
			get
			{
				return textTypes;
			}
		}

		// These marker classes serve only as representation classes for the fallback internal
		// flavors, and their private constructors keep them from being instantiated.
		internal sealed class PlainFlavor : Object
		{
			private PlainFlavor()
			{
			}
		}

		internal sealed class HtmlFlavor : Object
		{
			private HtmlFlavor()
			{
			}
		}

		// The plain text is captured once at construction; later edits to the document do not
		// change what this transferable returns.
		internal class SelectionTransferable : Object, Transferable
		{
			/// <summary>the data plain</summary>
			private string plain;

			public SelectionTransferable(JComponent comp, int start, int end)
			{
				plain = null;
				if (comp is JEditorPane)
				{
					JEditorPane jEditorPane = (JEditorPane)comp;
					Document document = ((JTextComponent)jEditorPane).getDocument();
					try
					{
						int length = document.getLength();
						// The range is clamped to the document length; for example 8..12 in a
						// 10-char document becomes 8..10, and a range that becomes empty gives an
						// empty string.
						if (start > length)
						{
							start = length;
						}
						if (end > length)
						{
							end = length;
						}
						if (start == end)
						{
							plain = "";
							return;
						}
						plain = document.getText(start, end - start);
					}
					catch (BadLocationException ex)
					{
						// If reading fails, plain stays null and every request returns null.
						Logger.error(ex);
					}
				}
			}

			public virtual DataFlavor[] getTransferDataFlavors()
			{
				// The shared base list is copied into a new array on every call.
				return (DataFlavor[])SolrivikHtmlTransferHandler.HtmlTransferable.getBaseFlavors().toArray(new DataFlavor[SolrivikHtmlTransferHandler.HtmlTransferable.getBaseFlavors().size()]);
			}

			[Throws(new string[] { "java.awt.datatransfer.UnsupportedFlavorException", "java.io.IOException" })]
			public virtual object getTransferData(DataFlavor flavor)
			{
				// Text/plain requests get the string, or a reader or stream over it as the
				// representation class asks.
				if (String.instancehelper_endsWith(flavor.getPrimaryType(), "text") && String.instancehelper_equals(flavor.getSubType(), "plain"))
				{
					Class representationClass = flavor.getRepresentationClass();
					if (plain != null && representationClass == ClassLiteral<Reader>.Value)
					{
						return new StringReader(plain);
					}
					if (plain != null && representationClass == ClassLiteral<InputStream>.Value)
					{
						return SolrivikHtmlTransferHandler.getTextStream(plain, flavor);
					}
					return plain;
				}
				if (flavor.equals(SolrivikHtmlTransferHandler.getInternalStringFlavor()))
				{
					return plain;
				}
				// An unknown flavor gives null rather than throwing UnsupportedFlavorException.
				return null;
			}

			public virtual bool isDataFlavorSupported(DataFlavor flavor)
			{
				// Support is tested with equals against the offered flavors, so it depends on the
				// shared base list.
				DataFlavor[] transferDataFlavors = getTransferDataFlavors();
				int count = transferDataFlavors.Length;
				for (int i = 0; i < count; i++)
				{
					DataFlavor dataFlavor = transferDataFlavors[i];
					if (dataFlavor.equals(flavor))
					{
						return true;
					}
				}
				return false;
			}
		}

		internal class HtmlTransferable : Object, Transferable
		{
			/// <summary>the flavors offered for plain text</summary>
			[Signature("Ljava/util/List<Ljava/awt/datatransfer/DataFlavor;>;")]
			private static List AVAILABLE_FLAVORS_BASE;

			/// <summary>the flavors offered for html</summary>
			[Signature("Ljava/util/List<Ljava/awt/datatransfer/DataFlavor;>;")]
			private static List AVAILABLE_FLAVORS_HTML;

			/// <summary>the flavors offered for images</summary>
			[Signature("Ljava/util/List<Ljava/awt/datatransfer/DataFlavor;>;")]
			private static List AVAILABLE_FLAVORS_IMAGE;

			/// <summary>the html div</summary>
			private string html;

			/// <summary>the html div with absolute path instead of relative</summary>
			private string htmlAbsolutPathes;

			/// <summary>the plain text</summary>
			private string plain;

			/// <summary>the selection start</summary>
			private int start;

			/// <summary>the selection end</summary>
			private int end;

			/// <summary>the source</summary>
			private JComponent source;

			/// <summary>the image if selected img element</summary>
			private Image image;

			internal static List setBaseFlavors(List flavors)
			{
				// Each setter returns the list it stored.
				return AVAILABLE_FLAVORS_BASE = flavors;
			}

			internal static List setHtmlFlavors(List flavors)
			{
				return AVAILABLE_FLAVORS_HTML = flavors;
			}

			internal static List setImageFlavors(List flavors)
			{
				return AVAILABLE_FLAVORS_IMAGE = flavors;
			}

			internal static List getBaseFlavors()
			{
				return AVAILABLE_FLAVORS_BASE;
			}

			internal static List getHtmlFlavors()
			{
				return AVAILABLE_FLAVORS_HTML;
			}

			internal static List getImageFlavors()
			{
				return AVAILABLE_FLAVORS_IMAGE;
			}

			/// <summary>Creates the transferable for the selected range of the component.</summary>
			public HtmlTransferable(JComponent comp, int start, int end)
			{
				html = null;
				htmlAbsolutPathes = null;
				plain = null;
				// The fields keep the requested range, while clamping below changes only the
				// parameters, so removeData removes the range as given.
				this.start = start;
				this.end = end;
				source = comp;
				if (comp is JEditorPane)
				{
					JEditorPane jEditorPane = (JEditorPane)comp;
					Document document = ((JTextComponent)jEditorPane).getDocument();
					try
					{
						int length = document.getLength();
						if (start > length)
						{
							start = length;
						}
						if (end > length)
						{
							end = length;
						}
						if (start == end)
						{
							plain = "";
							html = "";
							return;
						}
						plain = document.getText(start, end - start);
						if (document is SolrivikHtmlDocument)
						{
							// A one-char selection on an IMG leaf with an ImageView is exported as
							// the image alone; plain becomes its URL, or "image" if it has none,
							// and html stays null.
							Element leafAt = cytanor.html.utils.ElementUtils.getLeafAt(document.getRootElements()[0], start);
							if (end - start == 1 && leafAt != null && String.instancehelper_equalsIgnoreCase("IMG", leafAt.getName()))
							{
								View rootView = ((JTextComponent)jEditorPane).getUI().getRootView((JTextComponent)jEditorPane);
								if (rootView != null)
								{
									View view = findViewForElement(rootView, leafAt);
									if (view is cytanor.html.views.ImageView)
									{
										image = ((cytanor.html.views.ImageView)view).getImage();
										URL url = ((cytanor.html.views.ImageView)view).getUrl();
										if (url != null)
										{
											plain = url.toString();
										}
										else
										{
											plain = "image";
										}
										return;
									}
								}
							}
							// The fragment is written twice, once as is and once with absolute
							// paths, and both are wrapped in the FRAGMENT_START and FRAGMENT_END
							// markers.
							CharArrayWriter charArrayWriter = new CharArrayWriter();
							SolrivikHtmlDocument doc = (SolrivikHtmlDocument)document;
							SolrivikHtmlWriter solrivikHtmlWriter = new SolrivikHtmlWriter(charArrayWriter, doc, start, end - start);
							solrivikHtmlWriter.write();
							html = "<!--StartFragment-->" + charArrayWriter.toString() + "<!--EndFragment-->";
							charArrayWriter = new CharArrayWriter();
							solrivikHtmlWriter = new SolrivikHtmlWriter(charArrayWriter, doc, start, end - start);
							solrivikHtmlWriter.setAbsolutePathMode(true);
							solrivikHtmlWriter.write();
							htmlAbsolutPathes = "<!--StartFragment-->" + charArrayWriter.toString() + "<!--EndFragment-->";
						}
					}
					catch (BadLocationException ex)
					{
						// A failure while writing leaves html null, so only plain-text flavors are
						// offered.
						Logger.error(ex);
					}
					catch (IOException ex)
					{
						Logger.error(ex);
					}
				}
			}

			/// <summary>
			/// This removes the stored range from the source document; exportDone calls it for
			/// moves with no drop into the same document.
			/// </summary>
			public virtual void removeData()
			{
				if (source is JEditorPane)
				{
					try
					{
						JEditorPane jEditorPane = (JEditorPane)source;
						((JTextComponent)jEditorPane).getDocument().remove(start, end - start);
					}
					catch (BadLocationException ex)
					{
						Logger.error(ex);
					}
				}
			}

			private View findViewForElement(View baseView, Element el)
			{
				// The search is depth first and returns the first view whose element is el,
				// skipping null children; it returns null when no view matches.
				if (baseView.getElement() == el)
				{
					return baseView;
				}
				for (int i = 0; i < baseView.getViewCount(); i++)
				{
					View view = baseView.getView(i);
					if (view != null)
					{
						View found = findViewForElement(view, el);
						if (found != null)
						{
							return found;
						}
					}
				}
				return null;
			}

			public virtual DataFlavor[] getTransferDataFlavors()
			{
				// Flavors are listed image first, then HTML, then base, and an image shuts out the
				// text flavors.
				ArrayList arrayList = new ArrayList();
				if (image != null)
				{
					arrayList.addAll(AVAILABLE_FLAVORS_IMAGE);
				}
				if (html != null && image == null)
				{
					arrayList.addAll(AVAILABLE_FLAVORS_HTML);
				}
				if (plain != null && image == null)
				{
					arrayList.addAll(AVAILABLE_FLAVORS_BASE);
				}
				return (DataFlavor[])arrayList.toArray(new DataFlavor[arrayList.size()]);
			}

			[Throws(new string[] { "java.awt.datatransfer.UnsupportedFlavorException", "java.io.IOException" })]
			public virtual object getTransferData(DataFlavor flavor)
			{
				// The internal plain flavor is matched by reference here, and by equals again
				// further down.
				if (SolrivikHtmlTransferHandler.getInternalStringFlavor() == flavor)
				{
					return plain;
				}
				if (SolrivikHtmlTransferHandler.getInternalHtmlFlavor().equals(flavor))
				{
					return html;
				}
				// A text/html request gets the absolute-path fragment; the internal HTML flavor
				// above gets the fragment as written.
				if (String.instancehelper_endsWith(flavor.getPrimaryType(), "text"))
				{
					string text = null;
					if (String.instancehelper_equals(flavor.getSubType(), "plain"))
					{
						text = plain;
					}
					if (String.instancehelper_equals(flavor.getSubType(), "html"))
					{
						text = htmlAbsolutPathes;
					}
					// Other representation classes fall through to the later checks and most end
					// up as null.
					if (text != null)
					{
						Class representationClass = flavor.getRepresentationClass();
						if (representationClass == ClassLiteral<String>.Value)
						{
							return text;
						}
						if (representationClass == ClassLiteral<InputStream>.Value)
						{
							return SolrivikHtmlTransferHandler.getTextStream(text, flavor);
						}
						if (representationClass == ClassLiteral<Reader>.Value)
						{
							return new StringReader(text);
						}
					}
				}
				if (String.instancehelper_equals(flavor.getPrimaryType(), "image"))
				{
					// The standard image flavor gets the Image object itself; other image flavors
					// are drawn into a new BufferedImage and encoded.
					if (flavor.equals(DataFlavor.imageFlavor))
					{
						return image;
					}
					// Type 2 keeps alpha; BMP and JPEG get type 1, without alpha.
					int imageType = 2;
					if (String.instancehelper_startsWith(flavor.getSubType(), "bmp") || String.instancehelper_startsWith(flavor.getSubType(), "jpeg"))
					{
						imageType = 1;
					}
					BufferedImage bufferedImage = new BufferedImage(image.getWidth(null), image.getHeight(null), imageType);
					((Image)bufferedImage).getGraphics().drawImage(image, 0, 0, new Color(1, 1, 1, 1), (ImageObserver)null);
					ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
					bool written = false;
					// The encoder is chosen by subtype prefix; subtypes with no branch here, such
					// as x-ms-bmp or x-icon, leave written false and give null.
					if (String.instancehelper_startsWith(flavor.getSubType(), "jpeg"))
					{
						written = ImageIO.write(bufferedImage, "jpeg", byteArrayOutputStream);
					}
					if (String.instancehelper_startsWith(flavor.getSubType(), "tiff"))
					{
						written = ImageIO.write(bufferedImage, "tiff", byteArrayOutputStream);
					}
					if (String.instancehelper_startsWith(flavor.getSubType(), "png"))
					{
						written = ImageIO.write(bufferedImage, "png", byteArrayOutputStream);
					}
					if (String.instancehelper_startsWith(flavor.getSubType(), "gif"))
					{
						written = ImageIO.write(bufferedImage, "gif", byteArrayOutputStream);
					}
					if (String.instancehelper_startsWith(flavor.getSubType(), "bmp"))
					{
						written = ImageIO.write(bufferedImage, "bmp", byteArrayOutputStream);
					}
					if (!written)
					{
						return null;
					}
					byte[] bytes = byteArrayOutputStream.toByteArray();
					// The encoded bytes come back as an InputStream when the flavor asks for one,
					// and as a byte array otherwise.
					if (flavor.getRepresentationClass() == ClassLiteral<InputStream>.Value)
					{
						return new ByteArrayInputStream(bytes, 0, bytes.Length);
					}
					return bytes;
				}
				// Both the internal plain flavor and the standard string flavor get the plain
				// text.
				if (SolrivikHtmlTransferHandler.getInternalStringFlavor().equals(flavor) || DataFlavor.stringFlavor.equals(flavor))
				{
					return plain;
				}
				return null;
			}

			public virtual bool isDataFlavorSupported(DataFlavor flavor)
			{
				DataFlavor[] transferDataFlavors = getTransferDataFlavors();
				int count = transferDataFlavors.Length;
				for (int i = 0; i < count; i++)
				{
					DataFlavor dataFlavor = transferDataFlavors[i];
					if (dataFlavor.equals(flavor))
					{
						return true;
					}
				}
				return false;
			}
		}

		// An instance of this class is the caller id passed to the reflective field reads in
		// insertDataIntoDocument.
		private sealed class CallerIDImpl : CallerID
		{
			internal CallerIDImpl()
			{
			}
		}
	}

}
