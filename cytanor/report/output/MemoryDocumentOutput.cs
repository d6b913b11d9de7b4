/*
 * Keeps a whole rendered document in memory. Slot 0 of the pages array holds the group tree and
 * slots 1 onward hold pages, which is why pageCount starts at 1 and getPageCount subtracts one.
 * The pages array grows by doubling through AdjustCapacity and Resize, fonts live in a separate
 * array, and clear empties the pages back to the group-tree slot alone. Java externalization
 * writes and reads the page slots, while .NET serialization goes through the runtime helper.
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
using System.Runtime.Serialization;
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
	[Serializable]
	[Implements(new string[]
	{
		"cytanor.report.output.DocumentOutput",
		"java.io.Externalizable"
	})]
	[SourceFile("SourceFile")]
	public class MemoryDocumentOutput : DocumentOutputBase, DocumentOutput, java.io.Externalizable, java.io.Serializable.__Interface, ISerializable
	{
		// Slot 0 is the group tree and slots 1 to pageCount - 1 are pages; entries at or beyond
		// pageCount are unused.
		private byte[][] pages;

		// The number of used slots, slot 0 included, so it is 1 for a document with no pages.
		private int pageCount;

		// Null until the first addFontData call creates it.
		private byte[][] fonts;

		private int fontCount;

		[LineNumberTable(120)]
		public override int getPageCount()
		{
			// Leaves out slot 0. Example: after two addPage calls, pageCount is 3 and this returns
			// 2.
			return this.pageCount - 1;
		}

		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			108,
			130,
			109,
			108,
			47,
			167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void writeExternal(java.io.ObjectOutput @out)
		{
			// Writes the raw count, slot 0 included, then each used slot in order, which is the
			// layout readExternal expects.
			@out.writeInt(this.pageCount);
			for (int i = 0; i < this.pageCount; i++)
			{
				@out.writeObject(this.pages[i]);
			}
		}

		[Throws(new string[]
		{
			"java.io.IOException",
			"java.lang.ClassNotFoundException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			105,
			98,
			109,
			112,
			146,
			108,
			57,
			167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void readExternal(java.io.ObjectInput @in)
		{
			this.pageCount = @in.readInt();
			// Reuses the existing array when it is large enough, which relies on the constructor
			// having created it. Entries beyond the new count keep whatever they held before.
			if (this.pages.Length < this.pageCount)
			{
				this.pages = new byte[this.pageCount][];
			}
			for (int i = 0; i < this.pageCount; i++)
			{
				this.pages[i] = (byte[])@in.readObject();
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			102,
			162,
			104,
			105,
			159,
			23,
			100,
			177,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setPageData(byte[] page, int index)
		{
			int num = this.pageCount;
			// Index 0 is refused because it holds the group tree, so valid indexes run from 1 to
			// pageCount - 1, the same range getPageData accepts.
			if (index >= num || index <= 0)
			{
				string u = "setPageData: " + index + " >= " + num;
				throw new java.lang.ArrayIndexOutOfBoundsException(u);
			}
			if (page == null)
			{
				string u2 = "page is null in setPageData";
				throw new java.lang.NullPointerException(u2);
			}
			this.pages[index] = page;
		}

		[LineNumberTable(new byte[]
		{
			159,
			110,
			66,
			109,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void clear()
		{
			// Nulls every slot, the group tree included, so getGroupTree returns null until
			// setGroupTree runs again.
			java.util.Arrays.fill(this.pages, null);
			// With a request of 1, the capacity changes only for arrays larger than 100000 slots,
			// which shrink to 2; smaller arrays keep their size.
			this.AdjustCapacity(1);
			this.pageCount = 1;
		}

		[LineNumberTable(new byte[]
		{
			159,
			95,
			130,
			106,
			104
		})]
		public override void setErrorData(byte[] error)
		{
			// Makes the error page 1 and cuts the count to 2, so getPageCount reports 1 and
			// getPageData(1) returns the error; slots beyond index 1 keep their old references.
			this.pages[1] = error;
			this.pageCount = 2;
		}

		[LineNumberTable(new byte[]
		{
			159,
			93,
			162,
			100,
			145,
			105,
			142,
			112,
			112,
			117,
			136,
			111,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void addFontData(byte[] fontData)
		{
			if (fontData == null)
			{
				string u = "font is null in addFontData";
				throw new java.lang.NullPointerException(u);
			}
			if (this.fonts == null)
			{
				this.fonts = new byte[10][];
			}
			// When this test holds, the existing fonts are copied into a new array with fontCount
			// + 10 slots before the store. Example: on the first call, fonts has 10 slots and
			// fontCount is 0, so a new 10-slot array replaces it.
			if (this.fonts.Length >= this.fontCount)
			{
				byte[][] array = new byte[this.fontCount + 10][];
				ByteCodeHelper.arraycopy(this.fonts, 0, array, 0, this.fontCount);
				this.fonts = array;
			}
			this.fonts[this.fontCount] = fontData;
			this.fontCount++;
		}

		[LineNumberTable(new byte[]
		{
			159,
			88,
			162,
			104,
			105,
			159,
			23,
			100,
			177,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setFontData(byte[] fontData, int index)
		{
			int num = this.fontCount;
			// Unlike pages, index 0 is a valid font index, so the range runs from 0 to fontCount -
			// 1.
			if (index >= num || index < 0)
			{
				string u = "setFontData: " + index + " >= " + num;
				throw new java.lang.ArrayIndexOutOfBoundsException(u);
			}
			if (fontData == null)
			{
				string u2 = "font is null in setFontData";
				throw new java.lang.NullPointerException(u2);
			}
			this.fonts[index] = fontData;
		}

		[LineNumberTable(new byte[]
		{
			159,
			84,
			162,
			104,
			105,
			138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override byte[] getFontData(int idx)
		{
			int num = this.fontCount;
			byte[] array;
			if (idx < num && idx >= 0)
			{
				array = this.fonts[idx];
			}
			else
			{
				string u = "FontData: " + idx + " >= " + num;
				throw new java.lang.ArrayIndexOutOfBoundsException(u);
			}
			return array;
		}

		[LineNumberTable(248)]
		public override int getFontCount()
		{
			return this.fontCount;
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			162,
			105,
			110,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MemoryDocumentOutput()
		{
			this.pages = new byte[10][];
			// Starts with ten slots and one used slot reserved for the group tree.
			this.pageCount = 1;
		}

		[LineNumberTable(new byte[]
		{
			159,
			126,
			66,
			106,
			136,
			107,
			104,
			117,
			136
		})]
		private void Resize(int pageCount)
		{
			// Shrinking below the used count drops the trailing pages, so only the slots that fit
			// are copied.
			if (pageCount < this.pageCount)
			{
				this.pageCount = pageCount;
			}
			if (pageCount != this.pages.Length)
			{
				byte[][] array = new byte[pageCount][];
				ByteCodeHelper.arraycopy(this.pages, 0, array, 0, this.pageCount);
				this.pages = array;
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			122,
			130,
			105,
			101,
			100,
			163,
			101,
			103,
			111,
			133,
			99,
			107,
			138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AdjustCapacity(int i)
		{
			// Growth doubles from the current length until it covers i, and a zero length starts
			// from 1 so that doubling makes progress. Example: length 10 and i = 11 give 20.
			int num = this.pages.Length;
			if (i > num)
			{
				if (num == 0)
				{
					num = 1;
				}
				do
				{
					num <<= 1;
				}
				while (num < i);
			}
			else
			{
				// Only arrays larger than 100000 slots are shrunk, to twice the request, and only
				// when they are more than twice that size.
				if (num > 100000)
				{
					if (num > i << 1)
					{
						num = i << 1;
					}
				}
			}
			int j = num;
			if (j != this.pages.Length)
			{
				this.Resize(j);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			98,
			104,
			105,
			138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override byte[] getPageData(int idx)
		{
			int num = this.pageCount;
			byte[] array;
			// Slot 0 is refused here too; getGroupTree is the way to read it.
			if (idx < num && idx > 0)
			{
				array = this.pages[idx];
			}
			else
			{
				string u = "PageData: " + idx + " >= " + num;
				throw new java.lang.ArrayIndexOutOfBoundsException(u);
			}
			return array;
		}

		[LineNumberTable(54)]
		public override byte[] getGroupTree()
		{
			return this.pages[0];
		}

		[LineNumberTable(new byte[]
		{
			159,
			116,
			66,
			100,
			145,
			112,
			143,
			111,
			111,
			127,
			8
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void addPage(byte[] page)
		{
			if (page == null)
			{
				string u = "page is null in addPage";
				throw new java.lang.NullPointerException(u);
			}
			// Grows the array by doubling before the store, so the slot at pageCount exists.
			if (this.pageCount >= this.pages.Length)
			{
				this.AdjustCapacity(this.pageCount + 1);
			}
			this.pages[this.pageCount] = page;
			this.pageCount++;
			// Logs the new count with slot 0 included, so the first page logs 2.
			BaseUtils.debug("addPage:" + this.pageCount);
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[LineNumberTable(new byte[]
		{
			159,
			98,
			162,
			100,
			145,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setGroupTree(byte[] data)
		{
			if (data == null)
			{
				string u = "cache data is null";
				throw new java.lang.NullPointerException(u);
			}
			// Overwrites slot 0 without touching pageCount, because pageCount already reserves
			// that slot.
			this.pages[0] = data;
		}

		[HideFromJava]
		protected MemoryDocumentOutput(SerializationInfo info, StreamingContext context) : this()
		{
			// The chained constructor first sets up the ten-slot array and a count of 1, then the
			// helper restores the stored fields.
			Serialization.readObject(this, info);
		}
	}
}
