/*
 * Wraps another DocumentOutput and passes each page, font, group-tree, error, stop and page-limit
 * call straight to it, returning its results unchanged. The wrapped instance is set once by the
 * constructor and holds all the state, so counts, stored data and flags read through this wrapper
 * are whatever that instance reports. Because every method is virtual, a subclass can override a
 * few calls and leave the rest to this forwarding.
 */
#pragma warning disable 1591

namespace cytanor.report.output
{
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	public class DelegatingDocumentOutput : global::java.lang.Object, DocumentOutput
	{
		/// <summary>
		/// The single delegate for every call. Java marks it final, and in this class only the
		/// constructor assigns it, so one wrapper always talks to the same output.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private DocumentOutput output;

		/// <summary>
		/// Stores the given reference as is, with no copy and no check. Anything else holding that
		/// same output sees the changes made through this wrapper, and the other way round.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 139, 162, 105, 104 })]
		public DelegatingDocumentOutput(DocumentOutput documentOutput)
		{
			output = documentOutput;
		}
		
		/// <summary>
		/// The count comes from the wrapped output, so pages added to it directly, not through this
		/// wrapper, are counted too.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(24)]
		public virtual int getPageCount()
		{
			return output.getPageCount();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 134, 66, 110 })]
		public virtual void clear()
		{
			output.clear();
			return;
		}

		/// <summary>
		/// The index goes through unchanged and this class does no range check of its own. The
		/// ArrayIndexOutOfBoundsException it declares comes from the wrapped output, and the
		/// returned array is that output's own reference, not a copy made here.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.ArrayIndexOutOfBoundsException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(40)]
		public virtual byte[] getPageData(int idx)
		{
			return output.getPageData(idx);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(48)]
		public virtual byte[] getGroupTree()
		{
			return output.getGroupTree();
		}

		/// <summary>
		/// The page array is handed over without copying, so changing it after this call may change
		/// what the wrapped output holds. The declared IllegalStateException can only come from the
		/// wrapped output.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.IllegalStateException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 128, 66, 111 })]
		public virtual void addPage(byte[] page)
		{
			output.addPage(page);
			return;
		}

		/// <summary>
		/// The arguments keep their order, page then index, when passed on.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.IllegalStateException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 126, 66, 112 })]
		public virtual void setPageData(byte[] page, int idx)
		{
			output.setPageData(page, idx);
			return;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.IllegalStateException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 124, 66, 111 })]
		public virtual void setGroupTree(byte[] data)
		{
			output.setGroupTree(data);
			return;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.IllegalStateException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 122, 66, 111 })]
		public virtual void setErrorData(byte[] error)
		{
			output.setErrorData(error);
			return;
		}

		/// <summary>
		/// The cause text goes to the wrapped output unchanged. This class has no stopped state of
		/// its own, so later calls are still forwarded.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 120, 66, 111 })]
		public virtual void stop(string cause)
		{
			output.stop(cause);
			return;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.IllegalStateException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 118, 66, 111 })]
		public virtual void addFontData(byte[] fontData)
		{
			output.addFontData(fontData);
			return;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.IllegalStateException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 116, 66, 112 })]
		public virtual void setFontData(byte[] fontData, int idx)
		{
			output.setFontData(fontData, idx);
			return;
		}

		/// <summary>
		/// The same pass-through as getPageData, using font indexes. Valid indexes depend on the
		/// wrapped output's getFontCount.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.ArrayIndexOutOfBoundsException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(112)]
		public virtual byte[] getFontData(int idx)
		{
			return output.getFontData(idx);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(120)]
		public virtual int getFontCount()
		{
			return output.getFontCount();
		}

		/// <summary>
		/// The flag is set on the wrapped output, so isPageLimitExceeded reads it back from that
		/// same object.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 110, 66, 110 })]
		public virtual void setPageLimitExceeded()
		{
			output.setPageLimitExceeded();
			return;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(136)]
		public virtual bool isPageLimitExceeded()
		{
			return output.isPageLimitExceeded();
		}

		/// <summary>
		/// Like the other calls with no arguments, this one only forwards and keeps no local record
		/// that it was called.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 106, 66, 110 })]
		public virtual void setUsingTotalPage()
		{
			output.setUsingTotalPage();
			return;
		}
	}
}
