/*
 * Shows a separately set string in place of an element's content, while the view covers only the
 * single position at the element's start. Every constructor narrows the offsets to that one
 * position. setNewContent supplies the string, and getText, getSegment and getTextLength all read
 * it. Attaching the view to a parent runs pre-layout.
 */
#pragma warning disable 109, 1591

namespace cytanor.html.views
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "java.lang.Cloneable" })]
	public class InsertedContentView : cytanor.html.views.ContentView, global::java.lang.Cloneable.__Interface
	{
		// The text the view displays, trimmed when set. It stays null until setNewContent is
		// called.
		string newContent;
		// The body is empty. Calling it touches the type, which runs the static constructor below
		// and through it the base class initialization.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ensureInitialized()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 132, 130, 107, 104, 109 })]
		public InsertedContentView(global::javax.swing.text.Element elem, cytanor.html.ViewPainter viewPainter)
		: base(elem, viewPainter)
		{
			// The view covers one position whatever the element's length. An element starting at
			// 40 gives offsets 40 to 41.
			int startOffset = elem.getStartOffset();
			this.setStartAndEndOffset(startOffset, startOffset + 1);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 123, 66, 109 })]
		public virtual void setNewContent(string newContent)
		{
			// Leading and trailing whitespace is dropped, so "  abc " is stored as "abc".
			this.newContent = global::java.lang.String.instancehelper_trim(newContent);
		}

		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "javax.swing.text.BadLocationException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(86)]
		protected internal override string getText()
		{
			{
				// A missing text reads as an empty string, so callers of getText see no characters
				// instead of null.
				return this.newContent == null ? "" : this.newContent;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 135, 162, 106, 104, 109 })]
		public InsertedContentView(global::javax.swing.text.Element elem)
		: base(elem)
		{
			// Same one-position range as the other constructors, differing only in which base
			// constructor is called.
			int startOffset = elem.getStartOffset();
			this.setStartAndEndOffset(startOffset, startOffset + 1);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 129, 130, 108, 104, 109 })]
		public InsertedContentView(global::javax.swing.text.Element elem, cytanor.html.ViewPainter viewPainter, cytanor.html.views.ContentPainter contentPainter)
		: base(elem, viewPainter, contentPainter)
		{
			int startOffset = elem.getStartOffset();
			this.setStartAndEndOffset(startOffset, startOffset + 1);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 126, 66, 104, 100, 137 })]
		public override void setParent(global::javax.swing.text.View parent)
		{
			base.setParent(parent);
			if (parent != null)
			{
				// Pre-layout runs only when the view is attached, not when the parent is cleared
				// with null.
				this.performPreLayout();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "javax.swing.text.BadLocationException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(94)]
		protected internal override global::javax.swing.text.Segment getSegment()
		{
			// The segment wraps a new char array of the replacement text, from 0 to its length,
			// rather than the document's characters at the view's offsets.
			return new global::javax.swing.text.Segment(global::java.lang.String.instancehelper_toCharArray(this.getText()), 0, global::java.lang.String.instancehelper_length(this.getText()));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(102)]
		public override float getMinimumSpan(int axis)
		{
			// The minimum span equals the base preferred span, so layout cannot shrink the view
			// below its natural size.
			return base.getPreferredSpan(axis);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(110)]
		public override string toString()
		{
			return new global::java.lang.StringBuilder().append("InsertedContent \"").append(this.newContent).append("\"").toString();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(118)]
		public override int getTextLength()
		{
			// Measures the replacement string rather than the one document position the view
			// covers.
			return global::java.lang.String.instancehelper_length(this.newContent);
		}

		[global::IKVM.Attributes.HideFromJavaAttribute]
		static InsertedContentView()
		{
			cytanor.html.views.ContentView.ensureInitialized();
		}

		[global::IKVM.Attributes.HideFromJavaAttribute]
		public static implicit operator global::java.lang.Cloneable(InsertedContentView view)
		{
			return global::java.lang.Cloneable.Cast(view);
		}
	}
}
