/*
 * Writes each page's bytes straight to a caller-supplied OutputStream instead of keeping them, so
 * only a page count and the last group tree stay in memory. Since written pages are not held,
 * clearing and reading or replacing pages or fonts throw UnsupportedOperationException, and the
 * font count is always zero. setGroupTree, setErrorData and stop each end the output, and each
 * closes the stream only when autoClose was requested. Page-limit calls are accepted but ignored.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Security.Policy;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;

namespace cytanor.report.output
{
	[SourceFile("SourceFile")]
	public class DocumentOutputStream : java.lang.Object, DocumentOutput
	{
		private java.io.OutputStream output;

		/// <summary>
		/// When false, the caller keeps ownership of the stream and must close it, and close does
		/// nothing.
		/// </summary>
		private bool autoClose;

		/// <summary>
		/// Counts successful writes only: the increment follows the write, so a failed write leaves
		/// the count unchanged.
		/// </summary>
		private int pageCount;

		private byte[] groupTree;

		[LineNumberTable(53)]
		public virtual int getPageCount()
		{
			return this.pageCount;
		}

		[LineNumberTable(61)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void clear()
		{
			throw new java.lang.UnsupportedOperationException();
		}

		[Throws(new string[]
		{
			"java.lang.ArrayIndexOutOfBoundsException"
		})]
		[LineNumberTable(69)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getPageData(int idx)
		{
			throw new java.lang.UnsupportedOperationException();
		}

		[LineNumberTable(77)]
		public virtual byte[] getGroupTree()
		{
			return this.groupTree;
		}

		[Throws(new string[]
		{
			"java.lang.IllegalStateException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			121,
			130,
			109,
			191,
			2,
			3,
			98,
			141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addPage(byte[] page)
		{
			try
			{
				// The bytes go out back to back, and no length or separator is added here.
				this.output.write(page);
				this.pageCount++;
			}
			catch (java.io.IOException e)
			{
				// Turns the checked IOException into an unchecked IllegalStateException and keeps
				// the original as its cause.
				throw new java.lang.IllegalStateException(e);
			}
		}

		[Throws(new string[]
		{
			"java.lang.IllegalStateException"
		})]
		[LineNumberTable(98)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPageData(byte[] page, int idx)
		{
			throw new java.lang.UnsupportedOperationException();
		}

		[LineNumberTable(new byte[]
		{
			159,
			116,
			130,
			104,
			105
		})]
		[Throws(new string[]
		{
			"java.lang.IllegalStateException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setGroupTree(byte[] data)
		{
			// The tree is stored rather than written, and getGroupTree still returns it after the
			// stream is closed.
			this.groupTree = data;
			this.close();
		}

		[LineNumberTable(new byte[]
		{
			159,
			114,
			130,
			137,
			190,
			3,
			98,
			167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void close()
		{
			// Closing is skipped when the caller owns the stream. A close failure goes to
			// BaseUtils.error and is swallowed, so the finishing methods do not throw from here.
			if (this.autoClose)
			{
				try
				{
					this.output.close();
				}
				catch (java.io.IOException e)
				{
					BaseUtils.error(e);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			110,
			66,
			105
		})]
		[Throws(new string[]
		{
			"java.lang.IllegalStateException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setErrorData(byte[] error)
		{
			// The error bytes are dropped; this call only ends the output.
			this.close();
		}

		[LineNumberTable(new byte[]
		{
			159,
			108,
			66,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void stop(string cause)
		{
			this.close();
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			161,
			67,
			105,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DocumentOutputStream(java.io.OutputStream output, bool autoClose)
		{
			this.output = output;
			this.autoClose = autoClose;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.IllegalStateException"
		})]
		[LineNumberTable(144)]
		public virtual void addFontData(byte[] fontData)
		{
			throw new java.lang.UnsupportedOperationException();
		}

		[Throws(new string[]
		{
			"java.lang.IllegalStateException"
		})]
		[LineNumberTable(152)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setFontData(byte[] fontData, int idx)
		{
			throw new java.lang.UnsupportedOperationException();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.ArrayIndexOutOfBoundsException"
		})]
		[LineNumberTable(160)]
		public virtual byte[] getFontData(int idx)
		{
			throw new java.lang.UnsupportedOperationException();
		}

		[LineNumberTable(168)]
		public virtual int getFontCount()
		{
			// Zero, because this class never stores fonts.
			return 0;
		}

		[LineNumberTable(177)]
		public virtual void setPageLimitExceeded()
		{
		}

		[LineNumberTable(185)]
		public virtual bool isPageLimitExceeded()
		{
			// The limit is not tracked here, so this stays false even after setPageLimitExceeded.
			return false;
		}

		[LineNumberTable(194)]
		public virtual void setUsingTotalPage()
		{
		}
	}
}
