/*
 * A Swing text pane that detects a byte-order mark at the start of a loaded page, records the
 * matching charset as the "charset" client property and skips past the mark. The static
 * initializer builds the table of marks, registers the "cytanor.protocol" handler package and
 * fixes the shortcut modifier. Both setPage overloads clear "charset" before loading, so getStream
 * sets it afresh for each page. setKeymap and the "editorKit" listener registered in the
 * constructor both add Shift+shortcut paste bindings. Focus changes that stay inside the enclosing
 * BaseEditor are rewritten as temporary, and "editable" property changes are never fired.
 */
namespace cytanor.editor
{
	[global::System.Serializable]
	[global::IKVM.Attributes.ImplementsAttribute(new string[] {
		"java.beans.PropertyChangeListener"
	})]
	public class SolrivikTextPane : global::javax.swing.JTextPane, global::java.beans.PropertyChangeListener, global::java.util.EventListener
	{
		
		private const long serialVersionUID = 2172337629876615093L;
		
		// Shared, read-only table from leading byte sequences to charset names; getStream works on
		// a copy so it can remove entries.
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.SignatureAttribute("Ljava/util/Map<[BLjava/lang/String;>;")]
		private static readonly global::java.util.Map BOM;
		
		// Minimum size returned by the previous getMinimumSize call; null until the first call.
		private global::java.awt.Dimension last;
		
		// Modifier mask combined with SHIFT_DOWN_MASK for the extra paste keystrokes; set once by
		// the static initializer.
		internal static int shortcutKeyMask;
		
		/// <summary>
		/// The pane's property change notice, open to the editor that owns the pane (Java widens
		/// the inherited protected method to public here).
		/// </summary>
		public virtual void firePropertyChange(string propertyName, object oldValue, global::javax.swing.text.Document newValue)
		{
			// The cast to object routes the call to the filtering override below, so document
			// changes pass through the same "editable" check.
			this.firePropertyChange(propertyName, oldValue, (object)newValue);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
			159, 99, 98, 238, 70, 
			140
		})]
		protected override void firePropertyChange(string propertyName, object oldValue, object newValue)
		{
			// Every property except "editable" is passed on; an "editable" change reaches no
			// listener.
			if (!"editable".Equals(propertyName))
			{
				base.firePropertyChange(propertyName, oldValue, newValue);
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] {
			"java.io.IOException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
			159, 89, 130, 109, 106
		})]
		public override void setPage(global::java.net.URL page)
		{
			// Clears the charset left by the previous page so a page without a recognised mark
			// does not inherit it.
			this.putClientProperty("charset", null);
			base.setPage(page);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
			159, 73, 130, 112
		})]
		public override void setCaretPosition(int position)
		{
			// Negative positions are clamped, so -3 becomes 0; values above the document length
			// are passed through unchanged.
			base.setCaretPosition(global::java.lang.Math.max(0, position));
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
			159, 118, 66, 105, 109, 
			109, 237, 69, 113, 137, 
			142
		})]
		public SolrivikTextPane() : 
				base()
		{
			// Empty sets for focus traversal ids 0 and 1 (forward and backward) leave no keystroke
			// reserved for focus traversal, so those keys reach the pane's keymap.
			this.setFocusTraversalKeys(0, new global::java.util.HashSet());
			this.setFocusTraversalKeys(1, new global::java.util.HashSet());
			// The pane listens to its own "editorKit" changes so propertyChange can add the paste
			// bindings to each new kit's actions.
			this.addPropertyChangeListener("editorKit", this);
			// Plain text is loaded with a styled kit rather than the default plain one.
			this.setEditorKitForContentType("text/plain", new global::javax.swing.text.StyledEditorKit());
			// Only sets a caret colour when the look and feel supplied none.
			if (this.getCaretColor() == null)
			{
				this.setCaretColor(global::java.awt.Color.BLACK);
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
			159, 113, 66, 104, 100, 
			162, 109, 103, 113, 121, 
			120, 123, 227, 60, 234, 
			72
		})]
		public override void setKeymap(global::javax.swing.text.Keymap map)
		{
			base.setKeymap(map);
			if (map == null)
			{
				return;
			}
			// The paste action is looked up in the current kit, so the bindings follow whichever
			// kit is installed when the keymap is set.
			global::javax.swing.Action[] actions = this.getEditorKit().getActions();
			if (actions != null)
			{
				global::javax.swing.Action[] dest = actions;
				int length = dest.Length;
				for (int i = 0; i < length; i++)
				{
					global::javax.swing.Action action = dest[i];
					if ("paste-from-clipboard".Equals(action.getValue("Name")))
					{
						// Binds the kit's paste action to two extra keystrokes, each combining
						// shortcutKeyMask with Shift. Only the first action named
						// "paste-from-clipboard" is bound.
						map.addActionForKeyStroke(global::javax.swing.KeyStroke.getKeyStroke((char)global::java.awt.@event.KeyEvent.VK_V, SolrivikTextPane.shortcutKeyMask | global::java.awt.@event.InputEvent.SHIFT_DOWN_MASK), action);
						map.addActionForKeyStroke(global::javax.swing.KeyStroke.getKeyStroke((char)global::java.awt.@event.KeyEvent.VK_INSERT, SolrivikTextPane.shortcutKeyMask | global::java.awt.@event.InputEvent.SHIFT_DOWN_MASK), action);
						break;
					}
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
			159, 106, 98, 140, 104, 
			108, 138, 100, 104, 100, 
			101, 127, 1, 131, 255, 0, 
			70, 3, 162, 104
		})]
		protected override void processFocusEvent(global::java.awt.@event.FocusEvent ev)
		{
			try
			{
				// Temporary focus events are passed on unchanged.
				if (!ev.isTemporary())
				{
					global::java.awt.Container container = this.getParent();
					// Walks up to the nearest BaseEditor ancestor; with none, the event is not
					// changed.
					while (container != null && !(container is BaseEditor))
					{
						container = container.getParent();
					}
					if (container != null)
					{
						// Checks whether the component gaining or losing focus lies anywhere
						// inside that BaseEditor.
						global::java.awt.Component component = ev.getOppositeComponent();
						while (component != null)
						{
							if (component == container)
							{
								// Rebuilds the event with the temporary flag set to true, keeping
								// its source, id and opposite component.
								ev = new global::java.awt.@event.FocusEvent(ev.getComponent(), ev.getID(), true, ev.getOppositeComponent());
								break;
							}
							component = component.getParent();
						}
					}
				}
			}
			catch (global::System.Exception ex)
			{
				// Java exceptions raised during the check are swallowed, and the event as it stood
				// then is still processed; other exceptions are rethrown.
				if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
				{
					throw;
				}
			}
			base.processFocusEvent(ev);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
			159, 95, 66, 104, 111, 
			136, 104
		})]
		public override global::java.awt.Dimension getMinimumSize()
		{
			global::java.awt.Dimension dimension = base.getMinimumSize();
			// When the size has changed since the last call, the base size is computed once more;
			// its result is not used.
			if (!dimension.equals(this.last))
			{
				base.getMinimumSize();
			}
			this.last = dimension;
			return dimension;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] {
			"java.io.IOException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
			159, 92, 162, 109, 106
		})]
		public override void setPage(string url)
		{
			// Same charset reset as the URL overload.
			this.putClientProperty("charset", null);
			base.setPage(url);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] {
			"java.io.IOException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
			159, 86, 130, 105, 108, 
			99, 105, 136, 105, 99, 
			103, 105, 102, 134, 102, 
			110, 99, 106, 111, 103, 
			131, 105, 138, 131, 99, 
			101, 102, 103, 106, 120, 
			115, 150
		})]
		protected override global::java.io.InputStream getStream(global::java.net.URL page)
		{
			// Reads the stream's first bytes and drops every candidate mark that disagrees at each
			// position.
			global::java.io.InputStream inputStream = base.getStream(page);
			global::java.util.HashMap hashMap = new global::java.util.HashMap(SolrivikTextPane.BOM);
			int num = 0;
			global::java.io.InputStream inputStream2;
			// mark and reset are needed to rewind after the probe, so a stream without mark
			// support is wrapped in a buffer.
			if (!inputStream.markSupported())
			{
				inputStream2 = new global::java.io.BufferedInputStream(inputStream);
			}
			else
			{
				inputStream2 = inputStream;
			}
			global::java.io.InputStream inputStream3 = inputStream2;
			// The probe reads at most five bytes: no key is longer than four, so by index 4 no key
			// is compared, flag stays false and the loop stops. Five is within the limit of 10.
			inputStream3.mark(10);
			bool flag = true;
			// flag stays true only while at least one key long enough to reach index num still
			// matched the byte just read.
			while (flag)
			{
				int num2 = inputStream3.read();
				if (num2 < 0)
				{
					break;
				}
				byte b = (byte)num2;
				flag = false;
				global::java.util.Iterator iterator = hashMap.keySet().iterator();
				while (iterator.hasNext())
				{
					byte[] array = (byte[])iterator.next();
					// Keys already fully matched are kept without comparison.
					if (array.Length <= num)
					{
						continue;
					}
					// A mismatch at index num removes the key for good.
					if ((int)array[num] != (int)b)
					{
						iterator.remove();
					}
					else
					{
						flag = true;
					}
				}
				// An empty stream ends the loop on the first read, so no key is removed and no
				// charset is chosen.
				num++;
			}
			// Rewinds to the first byte, so bytes that matched no mark are still delivered.
			inputStream3.reset();
			// A charset is set only when exactly one key survives. For bytes 255, 254, 65 the
			// two-byte UTF-16LE key survives and the UTF-32LE key fails at index 2, so "UTF-16LE"
			// is set and 2 bytes are skipped; if both keys match, two remain and nothing is set or
			// skipped.
			if (hashMap.size() == 1)
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)hashMap.entrySet().iterator().next();
				this.putClientProperty("charset", entry.getValue());
				// Skipping the matched key's length keeps the mark out of the text the kit reads.
				inputStream3.skip((long)((byte[])entry.getKey()).Length);
			}
			return inputStream3;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
			159, 71, 130, 110, 130, 
			109, 103, 104, 119, 121, 
			120, 123, 227, 60, 236, 
			72
		})]
		public virtual void propertyChange(global::java.beans.PropertyChangeEvent evt)
		{
			// SolrivikHtmlEditorKit is skipped, so the paste bindings are added only for other
			// kits.
			if (evt.getNewValue() is cytanor.html.SolrivikHtmlEditorKit)
			{
				return;
			}
			// The bindings go into the keymap in use when the kit changes; setKeymap covers a
			// keymap replaced later.
			global::javax.swing.Action[] actions = this.getEditorKit().getActions();
			if (actions != null)
			{
				global::javax.swing.text.Keymap keymap = this.getKeymap();
				global::javax.swing.Action[] dest = actions;
				int length = dest.Length;
				for (int i = 0; i < length; i++)
				{
					global::javax.swing.Action action = dest[i];
					if ("paste-from-clipboard".Equals(action.getValue("Name")))
					{
						keymap.addActionForKeyStroke(global::javax.swing.KeyStroke.getKeyStroke((char)global::java.awt.@event.KeyEvent.VK_V, SolrivikTextPane.shortcutKeyMask | global::java.awt.@event.InputEvent.SHIFT_DOWN_MASK), action);
						keymap.addActionForKeyStroke(global::javax.swing.KeyStroke.getKeyStroke((char)global::java.awt.@event.KeyEvent.VK_INSERT, SolrivikTextPane.shortcutKeyMask | global::java.awt.@event.InputEvent.SHIFT_DOWN_MASK), action);
						break;
					}
				}
			}
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
			159, 130, 167, 235, 88, 
			113, 111, 106, 156, 124, 
			191, 5, 35, 130, 104, 146, 
			135
		})]
		static SolrivikTextPane()
		{
			// Built before the protocol setup, so the table exists even if that setup fails.
			SolrivikTextPane.BOM = new SolrivikTextPane.ByteOrderMarkMap();
			string text;
			try
			{
				// Appends the package to the handler list only when it is absent, using "|" as the
				// separator: "a.b" becomes "a.b|cytanor.protocol", and an empty value becomes just
				// "cytanor.protocol".
				text = global::java.lang.System.getProperty("java.protocol.handler.pkgs", "");
				if (text.IndexOf("cytanor.protocol", global::System.StringComparison.Ordinal) < 0)
				{
					if (text.Length > 0)
					{
						text = new global::java.lang.StringBuilder().append(text).append("|").toString();
					}
					text = new global::java.lang.StringBuilder().append(text).append("cytanor.protocol").toString();
					((global::java.util.Hashtable)global::java.lang.System.getProperties()).put("java.protocol.handler.pkgs", text);
				}
			}
			catch (global::System.Exception)
			{
			}
			// Reading the mask from the toolkit is skipped in a headless environment, where the
			// fixed value below is used.
			if (!global::java.awt.GraphicsEnvironment.isHeadless())
			{
				SolrivikTextPane.shortcutKeyMask = global::java.awt.Toolkit.getDefaultToolkit().getMenuShortcutKeyMask();
				return;
			}
			SolrivikTextPane.shortcutKeyMask = 2;
		}
		
		[global::IKVM.Attributes.HideFromJavaAttribute]
		protected SolrivikTextPane(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
				base(info, context)
		{
		}
		
		// Read-only public view of shortcutKeyMask.
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static int SHORTCUT_KEY_MASK
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return SolrivikTextPane.shortcutKeyMask;
			}
		}
		
		// HashMap keyed by byte arrays, which compare by identity, so lookups by content never
		// match; getStream only iterates over the keys and removes them.
		[global::System.Serializable]
		[global::IKVM.Attributes.SignatureAttribute("Ljava/util/HashMap<[BLjava/lang/String;>;")]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null, null, null)]
		internal sealed class ByteOrderMarkMap : global::java.util.HashMap
		{
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
				159, 130, 162, 105, 127, 
				3, 124, 124, 127, 5, 
				127, 5, 127, 8, 127, 
				8, 127, 8, 127, 8, 
				127, 3, 127, 8, 127, 
				2, 127, 3, 127, 8
			})]
			internal ByteOrderMarkMap() : 
					base()
			{
				// Some keys are prefixes of others or share their first bytes, so the probe in
				// getStream can keep more than one candidate until a later byte tells them apart.
				base.put(new byte[] {
						239, 
						187, 
						191
					}, "UTF-8");
				base.put(new byte[] {
						254, 
						255
					}, "UTF-16BE");
				base.put(new byte[] {
						255, 
						254
					}, "UTF-16LE");
				base.put(new byte[] {
						0, 
						0, 
						254, 
						255
					}, "UTF-32BE");
				base.put(new byte[] {
						255, 
						254, 
						0, 
						0
					}, "UTF-32LE");
				base.put(new byte[] {
						43, 
						47, 
						118, 
						56
					}, "UTF-7");
				base.put(new byte[] {
						43, 
						47, 
						118, 
						57
					}, "UTF-7");
				base.put(new byte[] {
						43, 
						47, 
						118, 
						43
					}, "UTF-7");
				base.put(new byte[] {
						43, 
						47, 
						118, 
						47
					}, "UTF-7");
				base.put(new byte[] {
						247, 
						100, 
						76
					}, "UTF-1");
				base.put(new byte[] {
						221, 
						115, 
						102, 
						115
					}, "UTF-EBCDIC");
				base.put(new byte[] {
						14, 
						254, 
						255
					}, "SCSU");
				base.put(new byte[] {
						251, 
						238, 
						40
					}, "BOCU-1");
				base.put(new byte[] {
						132, 
						49, 
						149, 
						51
					}, "GB 18030");
			}
			
			[global::IKVM.Attributes.HideFromJavaAttribute]
			private ByteOrderMarkMap(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
					base(info, context)
			{
			}
		}
	}
}
