/*
 * Holds per-document state that PDF model objects reach through their context. That state is the
 * object factory, the font manager, the renderer options, an optional encryptor, an optional
 * structure writer and a map of named objects. The factory and the font manager receive this
 * context in their constructors so they can call back into it. The encryptor and the structure
 * writer stay null until their setters run, which is why GetStructureRoot is marked Nullable.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.renderer.pdf.model
{
	[SourceFile("SourceFile")]
	public class PdfContext : global::java.lang.Object
	{
		private PdfObjectFactory objectFactory;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private cytanor.report.renderer.pdf.PdfFontManager writerState;

		private cytanor.report.renderer.pdf.sec.IPdfEncryptor encryption;

		[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/solrivik/report/renderer/pdf/model/y;>;")]
		private global::java.util.Map namedObjects;

		private cytanor.report.renderer.pdf.PdfFontOptions options;

		private cytanor.report.renderer.pdf.model.structure.StructureWriter structureWriter;

		[LineNumberTable(new byte[] { 159, 134, 162, 233, 47, 237, 70, 236, 76, 104, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PdfContext(cytanor.report.renderer.pdf.PdfFontOptions fontOptions)
		{
			objectFactory = new PdfObjectFactory(this);
			namedObjects = new global::java.util.HashMap();
			options = fontOptions;
			// The font manager is created after options is assigned, so GetRenderer already
			// returns the options while the font manager is being constructed.
			writerState = new cytanor.report.renderer.pdf.PdfFontManager(this);
		}

		[LineNumberTable(87)]
		public virtual cytanor.report.renderer.pdf.PdfFontOptions GetRenderer()
		{
			return options;
		}

		[LineNumberTable(46)]
		public virtual PdfObjectFactory GetResources()
		{
			return objectFactory;
		}

		[LineNumberTable(70)]
		public virtual cytanor.report.renderer.pdf.sec.IPdfEncryptor GetEncryption()
		{
			return encryption;
		}

		[LineNumberTable(new byte[] { 159, 127, 130, 104 })]
		public virtual void SetEncryption(cytanor.report.renderer.pdf.sec.IPdfEncryptor encryptor)
		{
			// Only streams written after this call are encrypted, because StreamObject reads the
			// encryptor each time it writes.
			encryption = encryptor;
		}

		[LineNumberTable(96)]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		public virtual cytanor.report.renderer.pdf.model.structure.StructureWriter GetStructureRoot()
		{
			return structureWriter;
		}

		[LineNumberTable(54)]
		public virtual cytanor.report.renderer.pdf.PdfFontManager GetWriterState()
		{
			return writerState;
		}

		[LineNumberTable(new byte[] { 159, 116, 66, 104 })]
		public virtual void SetStructureRoot(cytanor.report.renderer.pdf.model.structure.StructureWriter writer)
		{
			structureWriter = writer;
		}

		[Signature("()Ljava/util/Map<Ljava/lang/String;Lcom/solrivik/report/renderer/pdf/model/y;>;")]
		[LineNumberTable(78)]
		public virtual global::java.util.Map GetNamedObjects()
		{
			return namedObjects;
		}
	}
}
