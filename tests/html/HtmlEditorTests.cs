/*
 * Drives the HTML editor and its helper classes the way a Swing host does and checks the document
 * text or HTML that results. Swing work runs on the AWT event thread through OnEdt, which blocks
 * the test thread until the action has finished there. Loading is asynchronous, so a Loaded
 * listener is registered before setText or setPage, and the test thread waits on it outside the
 * event thread for up to 10 seconds. The java.awt.headless property is set to "false" around each
 * body and restored afterwards, either inline or through WithDisplay and OnLoadedEditor. Pages,
 * FileList and Dialog replace the pane, clipboard content and search dialog that the tested code
 * talks to.
 */
using System.Threading;
using cytanor.editor;
using Xunit;

namespace tests.html
{
    // The HTML editor as a Swing host uses it (on the event thread, with a display: java.awt.headless=false):
    // load HTML, type text, make a selection bold, read the HTML back.
    public class HtmlEditorTests
    {
        /// <summary>
        /// Wraps a .NET action as a java.lang.Runnable. Run uses EventQueue.invokeAndWait, so it
        /// returns only after the action has run on the event thread. An exception thrown inside
        /// the action reaches the caller wrapped in an InvocationTargetException.
        /// </summary>
        private sealed class OnEdt : java.lang.Object, java.lang.Runnable
        {
            private readonly System.Action action;
            internal OnEdt(System.Action action) { this.action = action; }
            public void run() => action();
            internal static void Run(System.Action action) => java.awt.EventQueue.invokeAndWait(new OnEdt(action));
        }

        /// <summary>
        /// Counts text-load notifications. Done is a manual-reset event, so once it is set it stays
        /// set, and a second Wait returns at once. The repeated-load test therefore watches Count
        /// instead.
        /// </summary>
        private sealed class Loaded : java.lang.Object, BaseEditor.TextLoadListener
        {
            internal readonly ManualResetEventSlim Done = new ManualResetEventSlim();
            internal int Count;
            /// <summary>
            /// The increment is atomic because the listener and the reading test thread can differ.
            /// The tests read Count with Volatile.Read.
            /// </summary>
            public void notifyTextLoaded(javax.swing.text.Document d) { Interlocked.Increment(ref Count); Done.Set(); }
        }

        // Runs the body with a display (java.awt.headless=false), as a Swing host has one.
        internal static void WithDisplay(System.Action body)
        {
            // A null result means the property was unset before, which is why the finally block
            // removes it rather than setting it back. Java's setProperty refuses a null value.
            string headless = java.lang.System.getProperty("java.awt.headless");
            java.lang.System.setProperty("java.awt.headless", "false");
            try
            {
                // Whatever the body throws still passes through the finally block, so the property
                // never stays "false" after a failure.
                body();
            }
            finally
            {
                if (headless == null) java.lang.System.getProperties().remove("java.awt.headless");
                else java.lang.System.setProperty("java.awt.headless", headless);
            }
        }

        [Fact]
        public void EditorRoundTripsHtmlWithTypedTextAndABoldSelection()
        {
            string headless = java.lang.System.getProperty("java.awt.headless");
            java.lang.System.setProperty("java.awt.headless", "false");
            try
            {
                // Assigned inside the first OnEdt closure and read by the second one. This works
                // because Run blocks until the first closure has finished.
                BaseEditor editor = null;
                var loaded = new Loaded();
                OnEdt.Run(() =>
                {
                    editor = new BaseEditor(true, true, true, true);
                    editor.addTextLoadListener(loaded);
                    editor.setText("<p>Hello <b>world</b></p><ul><li>a</li></ul>", true);
                });
                // Wait returns false after 10 seconds without a load notification, and the
                // assertion then fails instead of the test hanging.
                Assert.True(loaded.Done.Wait(10000));
                string html = null;
                OnEdt.Run(() =>
                {
                    var pane = editor.getEditor();
                    // The document text starts with 'H' at offset 0, so offset 6 falls just before
                    // "world". Inserting "new " gives "Hello new world", and select(1, 5) then
                    // covers "ello".
                    pane.setCaretPosition(6);
                    pane.replaceSelection("new ");
                    pane.select(1, 5);
                    // Runs the editor's own "font-bold" action from the action map, as a toolbar
                    // button would. The expected result is a span with a font-weight style, while
                    // the existing <b> element stays as it is.
                    pane.getActionMap().get("font-bold").actionPerformed(new java.awt.@event.ActionEvent(pane, 0, "font-bold"));
                    // Collapses all whitespace runs to one space, so the assertions do not depend
                    // on the line breaks or indentation that getText writes.
                    html = System.Text.RegularExpressions.Regex.Replace(editor.getText(), "\\s+", " ");
                });
                Assert.Contains("<p>H<span style=\"font-weight:bold;\">ello</span> new <b>world</b></p>", html);
                Assert.Contains("<ul> <li>a</li> </ul>", html);
                Assert.DoesNotContain("AttributesResolved", html);
            }
            finally
            {
                if (headless == null) java.lang.System.getProperties().remove("java.awt.headless");
                else java.lang.System.setProperty("java.awt.headless", headless);
            }
        }

        // Typing where the paragraph's closing break follows the caret: into an empty document, at the end of a
        // paragraph, and after a bold word there.
        [Fact]
        public void EditorTakesTextTypedIntoAnEmptyDocumentAndAtAParagraphsEnd()
        {
            string headless = java.lang.System.getProperty("java.awt.headless");
            java.lang.System.setProperty("java.awt.headless", "false");
            try
            {
                // Builds a fresh editor for each case, waits for its load, types at pos and
                // returns the collapsed HTML.
                string Typed(string html, int pos, string text)
                {
                    BaseEditor editor = null;
                    var loaded = new Loaded();
                    OnEdt.Run(() =>
                    {
                        editor = new BaseEditor(true, true, true, true);
                        editor.addTextLoadListener(loaded);
                        editor.setText(html, true);
                    });
                    Assert.True(loaded.Done.Wait(10000));
                    string result = null;
                    OnEdt.Run(() =>
                    {
                        var pane = editor.getEditor();
                        pane.setCaretPosition(pos);
                        pane.replaceSelection(text);
                        result = System.Text.RegularExpressions.Regex.Replace(editor.getText(), "\\s+", " ");
                    });
                    return result;
                }
                // Typing into an empty document puts the text straight into the body, with no
                // paragraph around it.
                Assert.Contains("<body>new</body>", Typed("", 0, "new"));
                // Offset 5 is the end of "Hello", just before the first paragraph's closing break.
                Assert.Contains("<p>Hello there</p> <p>two</p>", Typed("<p>Hello</p><p>two</p>", 5, " there"));
                // "Hello world" spans offsets 0 to 10, so offset 11 is right after the bold word.
                // The "!" lands after the </b> and stays inside the same paragraph.
                Assert.Contains("<p>Hello <b>world</b>!</p> <p>two</p>", Typed("<p>Hello <b>world</b></p><p>two</p>", 11, "!"));
            }
            finally
            {
                if (headless == null) java.lang.System.getProperties().remove("java.awt.headless");
                else java.lang.System.setProperty("java.awt.headless", headless);
            }
        }

        // Removing the paragraph after a div's own text leaves that text's views straight in the div, under its inline
        // layout, with no anonymous block around them.
        [Fact]
        public void RemovingTheParagraphAfterADivsTextLeavesTheTextInline()
        {
            OnLoadedEditor("<div>text<p>para</p></div>", pane =>
            {
                // After this removal only "text" remains as the document text, as the next
                // assertion checks.
                pane.getDocument().remove(5, 5);
                // Three levels of getView(0) below the root view reach the div's view in this
                // document.
                javax.swing.text.View div = pane.getUI().getRootView(pane).getView(0).getView(0).getView(0);
                Assert.Equal("text", pane.getDocument().getText(0, pane.getDocument().getLength()));
                // A ContentView as the div's first child means the text's views sit directly under
                // the div, not inside an anonymous block.
                Assert.IsType<cytanor.html.views.ContentView>(div.getView(0));
            });
        }

        // Setting the page that is already shown reads it again, and the load finishes.
        [Fact]
        public void EditorLoadsThePageItShowsAgain()
        {
            // The Guid keeps the file name unique across runs, and the finally block deletes the
            // file even when an assertion fails.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "editor-page-" + System.Guid.NewGuid() + ".html");
            try
            {
                System.IO.File.WriteAllText(file, "<p>Hello</p>");
                java.net.URL url = new java.io.File(file).toURI().toURL();
                WithDisplay(() =>
                {
                    BaseEditor editor = null;
                    var loaded = new Loaded();
                    OnEdt.Run(() =>
                    {
                        editor = new BaseEditor(true, true, true, true);
                        editor.addTextLoadListener(loaded);
                        editor.setPage(url);
                    });
                    Assert.True(loaded.Done.Wait(10000));
                    // Sets the very same URL a second time, which is the case under test.
                    OnEdt.Run(() => editor.setPage(url));
                    // Polls up to 100 times at 100 ms each, for 10 seconds at most, because Done
                    // is still set from the first load. The loop stops once loading has ended and
                    // a second notification has arrived.
                    for (int i = 0; i < 100 && (editor.isLoading() || Volatile.Read(ref loaded.Count) < 2); i++) Thread.Sleep(100);
                    Assert.False(editor.isLoading());
                    // Exactly two notifications, one for each setPage call.
                    Assert.Equal(2, Volatile.Read(ref loaded.Count));
                });
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        // A pane that notes the addresses a form submit loads instead of loading them.
        private sealed class Pages : javax.swing.JEditorPane
        {
            internal readonly System.Collections.Generic.List<string> Loaded = new System.Collections.Generic.List<string>();
            /// <summary>
            /// Only records the address, so a form submit loads nothing.
            /// </summary>
            public override void setPage(java.net.URL page) => Loaded.Add(page.toString());
        }

        // Submitting a form twice in the same view loads its action with that submit's query each time.
        [Fact]
        public void FormSubmittedTwiceLoadsItsActionWithOneQueryEachTime()
        {
            WithDisplay(() => OnEdt.Run(() =>
            {
                var pane = new Pages();
                pane.setEditorKit(new cytanor.html.SolrivikHtmlEditorKit());
                pane.setDocument(HtmlLayoutTests.Parse("<form action=\"http://localhost/find\"><input name=\"q\" value=\"a\" style=\"width:50px\"><input type=\"submit\" style=\"width:50px\"></form>"));
                // Giving the root view a size lays out the form, which puts its controls into the
                // pane as components. Single then requires exactly one JButton among them.
                pane.getUI().getRootView(pane).setSize(400, 200);
                var button = System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<javax.swing.JButton>(pane.getComponents()));
                button.doClick();
                button.doClick();
                // The second click yields the same single "q=a", not a query carrying the value
                // twice.
                Assert.Equal(new[] { "http://localhost/find?q=a", "http://localhost/find?q=a" }, pane.Loaded);
            }));
        }

        // The toolbar moves to another HTML pane, whether it was made for an editor or for a text pane.
        [Fact]
        public void ToolBarSwitchesToAnotherHtmlPane()
        {
            WithDisplay(() => OnEdt.Run(() =>
            {
                var pane = new SolrivikTextPane();
                pane.setEditorKit(new cytanor.html.SolrivikHtmlEditorKit());
                // This test has no assertion: it passes when neither switchEditor call throws, the
                // first using a toolbar built for an editor and the second one built on a
                // JTextPane.
                new BaseEditor(true, true, true, true).getToolBarController().switchEditor(pane);
                new BaseEditorToolBar(new javax.swing.JTextPane()).switchEditor(pane);
            }));
        }

        // Enter in an empty list item that stands in no list turns it into a paragraph, as one edit that undo takes back.
        [Fact]
        public void ParagraphBreakInAnEmptyListItemOutsideAListCanBeUndone()
        {
            // Works on a bare document with no editor or display, so it needs neither the event
            // thread nor WithDisplay.
            var doc = new cytanor.html.SolrivikHtmlDocument();
            doc.parse(new java.io.StringReader("<p>a</p><li></li>"), 0);
            var undo = new javax.swing.undo.UndoManager();
            doc.addUndoableEditListener(undo);
            javax.swing.text.Element body = doc.getDefaultRootElement().getElement(0);
            // body.getElement(1) is the <li> that follows the paragraph, and the break is
            // performed at its start offset.
            doc.performParagraphBreak(body.getElement(1).getStartOffset());
            Assert.Equal(cytanor.html.css.HTML.Tag.P, body.getElement(1).getAttributes().getAttribute(javax.swing.text.StyleConstants.NameAttribute));
            Assert.True(undo.canUndo());
            // A single undo restores LI, which shows that the whole conversion was recorded as one
            // edit.
            undo.undo();
            Assert.Equal(cytanor.html.css.HTML.Tag.LI, body.getElement(1).getAttributes().getAttribute(javax.swing.text.StyleConstants.NameAttribute));
        }

        // A loaded editor, for the cases below that work on its pane (on the event thread, with a display).
        private static void OnLoadedEditor(string html, System.Action<javax.swing.JEditorPane> action)
        {
            // Shared setup: load the HTML, wait for the notification, then hand the editor's pane
            // to the action on the event thread.
            WithDisplay(() =>
            {
                BaseEditor editor = null;
                var loaded = new Loaded();
                OnEdt.Run(() =>
                {
                    editor = new BaseEditor(true, true, true, true);
                    editor.addTextLoadListener(loaded);
                    editor.setText(html, true);
                });
                Assert.True(loaded.Done.Wait(10000));
                OnEdt.Run(() => action((javax.swing.JEditorPane)editor.getEditor()));
            });
        }

        [Fact]
        public void CopiedTextReadsBackWholeFromTheUnicodeStream()
        {
            OnLoadedEditor("<p>Grüße, Ωμέγα</p>", pane =>
            {
                // Offsets 0 to 12 cover all 12 characters of "Grüße, Ωμέγα": five, the comma, the
                // space and five more.
                var copy = new cytanor.html.SolrivikHtmlTransferHandler.HtmlTransferable(pane, 0, 12);
                var stream = (java.io.InputStream)copy.getTransferData(new java.awt.datatransfer.DataFlavor("text/plain;charset=unicode;class=java.io.InputStream"));
                // The reader decodes with the same charset name the flavor declares, so the bytes
                // come back as the characters that were copied.
                var reader = new java.io.BufferedReader(new java.io.InputStreamReader(stream, "unicode"));
                Assert.Equal("Grüße, Ωμέγα", reader.readLine());
            });
        }

        // A plain copy (shift held) offers text/plain as a reader too.
        [Fact]
        public void PlainCopyGivesAReaderForTheReaderFlavor()
        {
            OnLoadedEditor("<p>Hello</p>", pane =>
            {
                var copy = new cytanor.html.SolrivikHtmlTransferHandler.SelectionTransferable(pane, 0, 5);
                var reader = (java.io.Reader)copy.getTransferData(new java.awt.datatransfer.DataFlavor("text/plain;class=java.io.Reader"));
                Assert.Equal("Hello", new java.io.BufferedReader(reader).readLine());
            });
        }

        // Files as a file manager offers them: a text/uri-list.
        private sealed class FileList : java.lang.Object, java.awt.datatransfer.Transferable
        {
            private static readonly java.awt.datatransfer.DataFlavor UriList = new java.awt.datatransfer.DataFlavor("text/uri-list;class=java.lang.String");
            private readonly string uris;
            internal FileList(params string[] paths) { uris = string.Join("\r\n", System.Array.ConvertAll(paths, p => "file://" + p)); }
            public java.awt.datatransfer.DataFlavor[] getTransferDataFlavors() => new[] { UriList };
            public bool isDataFlavorSupported(java.awt.datatransfer.DataFlavor flavor) => flavor.equals(UriList);
            public object getTransferData(java.awt.datatransfer.DataFlavor flavor) => uris;
        }

        [Fact]
        public void PastedFilesReplaceTheSelectionInTheirOrder()
        {
            // A fresh temporary directory, deleted recursively in the finally block along with the
            // files written into it.
            string dir = System.IO.Directory.CreateTempSubdirectory().FullName;
            try
            {
                string one = System.IO.Path.Combine(dir, "one.xyz"), two = System.IO.Path.Combine(dir, "two.xyz");
                System.IO.File.WriteAllText(one, "1");
                System.IO.File.WriteAllText(two, "2");
                OnLoadedEditor("<p>abcdef</p>", pane =>
                {
                    var doc = pane.getDocument();
                    var handler = (cytanor.html.SolrivikHtmlTransferHandler)pane.getTransferHandler();
                    // Offsets 1 to 4 cover "bcd" in "abcdef". With these arguments both files go
                    // in as their names, in list order and separated by a newline, between "a" and
                    // "ef".
                    Assert.True(handler.insertDataIntoDocument(new FileList(one, two), doc, 1, 4, false));
                    Assert.Equal("aone.xyz\ntwo.xyzef", doc.getText(0, doc.getLength()));
                });
            }
            finally
            {
                System.IO.Directory.Delete(dir, true);
            }
        }

        // A pasted UTF-8 text file goes in as the text it holds.
        [Fact]
        public void APastedTextFileGoesInWithItsNonAsciiCharacters()
        {
            string dir = System.IO.Directory.CreateTempSubdirectory().FullName;
            try
            {
                string file = System.IO.Path.Combine(dir, "note.txt");
                // .NET writes this as UTF-8 without a byte order mark, so the "ü" and "ß" arrive
                // as multi-byte sequences.
                System.IO.File.WriteAllText(file, "Grüße");
                OnLoadedEditor("<p>ab</p>", pane =>
                {
                    var doc = pane.getDocument();
                    // The range 1 to 1 is empty, so nothing is replaced. The file's content goes
                    // in between "a" and "b".
                    Assert.True(((cytanor.html.SolrivikHtmlTransferHandler)pane.getTransferHandler()).insertDataIntoDocument(new FileList(file), doc, 1, 1, true));
                    Assert.Equal("aGrüßeb", doc.getText(0, doc.getLength()));
                });
            }
            finally
            {
                System.IO.Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Answers the search controller with fixed settings: a literal, case-sensitive, forward
        /// search for a string containing one backslash. Matches stays at -1 until notifyMatches is
        /// called.
        /// </summary>
        private sealed class Dialog : java.lang.Object, cytanor.html.actions.search.ISearchDialog
        {
            internal int Matches = -1;
            public void requestShow(bool visible) { }
            public bool isVisible() => true;
            public string getSearchString() => "C:\\temp";
            public int getPatternType() => cytanor.html.actions.search.ISearchDialog.PATTERN_NONE;
            public bool isCaseSensitive() => true;
            public bool isForward() => true;
            public void setController(cytanor.html.actions.search.SearchControl sc) { }
            public void notifyMatches(int count) => Matches = count;
            public void clear() { }
            public void close() { }
        }

        // A literal search (pattern type none).
        [Fact]
        public void SearchFindsLiteralTextWithABackslash()
        {
            // The C# literal holds a single backslash, the same as the search string, so the
            // document contains the text exactly once.
            OnLoadedEditor("<p>saved in C:\\temp today</p>", pane =>
            {
                var dialog = new Dialog();
                new cytanor.html.actions.search.SearchControl(dialog, new cytanor.html.actions.search.DefaultSearchHighlighter(pane)).doSearch(true, false);
                // One match means the backslash was compared as an ordinary character.
                Assert.Equal(1, dialog.Matches);
            });
        }
    }
}
