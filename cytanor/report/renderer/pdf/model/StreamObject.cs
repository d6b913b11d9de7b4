/*
 * Base for PDF objects that carry a stream. WriteFlags writes the dictionary, then the bytes from
 * GetData: Flate-compressed when IsCompressed says so, then encrypted when the context has an
 * encryptor. Subclasses supply GetData, may add keys through WriteDictionaryEntries and may
 * override IsCompressed, as the image classes do. The /Length value equals the number of bytes
 * actually written between the stream keywords.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.shared.utils;
using cytanor.report.renderer.pdf.model.font;
using cytanor.report.renderer.pdf.writers;

namespace cytanor.report.renderer.pdf.model
{
	[SourceFile("SourceFile")]
	public abstract class StreamObject : PdfObject
	{
		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		internal static bool AssertionsDisabled;

		protected internal abstract byte[] GetData();

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		protected internal static void InitializeClass()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(79)]
		protected internal virtual bool IsCompressed()
		{
			// By default this follows the renderer's IsFlagSixSet option; JpegImage and FlateImage
			// return false instead.
			return this.GetContext().GetRenderer().IsFlagSixSet();
		}

		[LineNumberTable(88)]
		protected internal virtual void WriteDictionaryEntries(MemoryStream ms)
		{
		}

		[LineNumberTable(new byte[] { 159, 136, 162, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal StreamObject(PdfContext context, PdfObject.ObjectKind kind)
			: base(context, kind)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 162, 127, 1, 108, 104, 105, 108, 168,
			118, 120, 152, 108, 101, 146, 169, 105, 104, 105,
			177, 105, 104, 140, 108, 101, 142, 136, 110
		})]
		protected internal override void WriteFlags(MemoryStream ms)
		{
			if (!AssertionsDisabled && this.GetContext() == null)
			{
				throw new global::java.lang.AssertionError((object)"Stream muss immer indirekt sein!");
			}
			ms.write(cytanor.report.renderer.pdf.model.PdfSyntax.DictStartData);
			byte[] array = GetData();
			// Compression runs before encryption, so the encryptor receives the deflated bytes and
			// /Length reflects the final result.
			if (IsCompressed())
			{
				ms.write(cytanor.report.renderer.pdf.model.PdfSyntax.FlateFilterKeyData);
				array = FlateCompressor.Compress(array);
			}
			// Encryption is skipped when GetObjectNumber() is 0, and then the bytes are written as they are.
			if (this.GetContext().GetEncryption() != null && GetObjectNumber() != 0)
			{
				// The object id is set on the shared encryptor immediately before each Encrypt,
				// because a single encryptor serves every stream in the document.
				this.GetContext().GetEncryption().SetObjectId(GetObjectNumber(), 0);
				array = this.GetContext().GetEncryption().Encrypt(array).toByteArray();
			}
			ms.write(cytanor.report.renderer.pdf.model.PdfSyntax.LengthKeyData);
			// An empty stream is written as the InUseFlagData bytes, so /Length is their length
			// rather than 0 and still matches what follows the stream keyword.
			if (array.Length == 0)
			{
				ms.writeIntAsString(array.Length + cytanor.report.renderer.pdf.model.PdfSyntax.InUseFlagData.Length);
			}
			else
			{
				ms.writeIntAsString(array.Length);
			}
			if (this is EmbeddedFontFile)
			{
				EmbeddedFontFile fontFile = (EmbeddedFontFile)this;
				if (fontFile.isType1())
				{
					ms.write(global::java.lang.String.instancehelper_getBytes(" /Subtype/CIDFontType0C"));
				}
			}
			// Subclass entries go after this newline and before the dictionary end, so they land
			// in the same dictionary as /Length and any /Subtype.
			ms.write(10);
			WriteDictionaryEntries(ms);
			ms.write(cytanor.report.renderer.pdf.model.PdfSyntax.DictEndData);
			ms.write(cytanor.report.renderer.pdf.model.PdfSyntax.StreamStartData);
			if (array.Length == 0)
			{
				ms.write(cytanor.report.renderer.pdf.model.PdfSyntax.InUseFlagData);
			}
			else
			{
				ms.write(array);
			}
			ms.write(cytanor.report.renderer.pdf.model.PdfSyntax.StreamEndData);
		}

		[LineNumberTable(19)]
		static StreamObject()
		{
			AssertionsDisabled = !ikvm.@internal.ClassLiteral<StreamObject>.Value.desiredAssertionStatus();
		}
	}
}
