/*
 * Gives DocumentOutput implementations a shared base. All page, font, group-tree and error storage
 * methods stay abstract, while this class supplies a page-limit flag and empty stop and
 * setUsingTotalPage hooks. A subclass that implements the storage methods inherits the flag
 * handling as is.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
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
	public abstract class DocumentOutputBase : java.lang.Object, DocumentOutput
	{
		/// <summary>
		/// Starts false and is changed only by setPageLimitExceeded, which always sets it to true.
		/// Because the field is private, a subclass cannot reset it directly, not even from its own
		/// clear.
		/// </summary>
		private bool pageLimitExceeded;

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract int getPageCount();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract void clear();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract byte[] getPageData(int idx);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract byte[] getGroupTree();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract void addPage(byte[] page);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract void setPageData(byte[] page, int index);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract void setGroupTree(byte[] data);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract void setErrorData(byte[] error);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract void addFontData(byte[] fontData);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract void setFontData(byte[] fontData, int index);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract byte[] getFontData(int idx);

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract int getFontCount();

		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DocumentOutputBase()
		{
		}

		/// <summary>
		/// Does nothing here, and cause is ignored unless a subclass overrides this method.
		/// </summary>
		[LineNumberTable(16)]
		public virtual void stop(string cause)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			137,
			162,
			104
		})]
		public virtual void setPageLimitExceeded()
		{
			// A one-way switch: calling it again has no further effect, and isPageLimitExceeded
			// reports true from then on.
			this.pageLimitExceeded = true;
		}

		[LineNumberTable(31)]
		public virtual bool isPageLimitExceeded()
		{
			return this.pageLimitExceeded;
		}

		/// <summary>
		/// An empty hook, because the base class keeps no state for total-page use.
		/// </summary>
		[LineNumberTable(40)]
		public virtual void setUsingTotalPage()
		{
		}
	}
}
