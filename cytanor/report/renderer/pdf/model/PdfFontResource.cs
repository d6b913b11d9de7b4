/*
 * Abstract base for PDF font resources. It holds the byte length, style, key, base name and a set
 * of lowercase aliases. Subclasses decide which strings they can handle, build layouts, encode
 * text and supply the details that follow the subtype key. The constructor records the base name
 * as the first alias, and HasAlias compares a candidate case-insensitively against the set.
 * WriteBody writes the shared /Type and /Subtype keys, lets the subclass finish the subtype entry,
 * then hands over to the base resource-map body.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.font.layout;
using cytanor.shared.utils;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using Console = System.Console;
namespace cytanor.report.renderer.pdf.model;

[SourceFile("SourceFile")]
public abstract class PdfFontResource : ResourceMap
{
	private long byteLength;

	private int style;

	private string key;

	[Signature("Ljava/util/Set<Ljava/lang/String;>;")]
	private Set aliases;

	private bool primaryFlag;

	private bool secondaryFlag;

	private string baseName;

	public abstract bool CanHandle(string str);

	public abstract int getType();

	public abstract FontMetrics CreateLayout([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string str, int i);

	public abstract void WriteText(string str, MemoryStream ms);

	protected internal abstract void WriteSubtypeDetails([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] MemoryStream ms);

	[LineNumberTable(new byte[]
	{
		159, 83, 98, 151, 104, 131, 168, 168
	})]
	public virtual void SetFlag(int flag)
	{
		// Only 1, 2 and 3 have any effect, and 3 sets both flags. Any other value is ignored, and
		// no call ever clears a flag once it is set.
		switch (flag)
		{
		case 1:
			primaryFlag = true;
			return;
		case 2:
			secondaryFlag = true;
			return;
		case 3:
			primaryFlag = true;
			secondaryFlag = true;
			return;
		}
	}

	[LineNumberTable(229)]
	public virtual PdfFontResource CreateVariant(string str, int i)
	{
		// The base class offers no variants and returns null, so callers must handle null unless a
		// subclass overrides this.
		return null;
	}

	[LineNumberTable(100)]
	public virtual long GetByteLength()
	{
		return byteLength;
	}

	[LineNumberTable(271)]
	public virtual string GetBaseName()
	{
		return baseName;
	}

	[LineNumberTable(new byte[]
	{
		159, 113, 66, 115
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void AddAlias([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string str)
	{
		aliases.add(java.lang.String.instancehelper_toLowerCase(str));
	}

	[LineNumberTable(new byte[] { 159, 107, 98, 104 })]
	public virtual void SetKey(string str)
	{
		key = str;
	}

	[LineNumberTable(149)]
	public virtual string getKey()
	{
		return key;
	}

	[LineNumberTable(175)]
	public virtual int getStyle()
	{
		return style;
	}

	[LineNumberTable(new byte[] { 159, 111, 130, 104, 117, 109, 106, 131, 99 })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual bool HasAlias(string str, bool b)
	{
		// Lowercasing the query lets it match the lowercase stored aliases, e.g. "Arial" finds an
		// alias added as "ARIAL". An empty set gives false.
		string text = java.lang.String.instancehelper_toLowerCase(str);
		Iterator iterator = aliases.iterator();
		while (true)
		{
			if (!iterator.hasNext())
			{
				break;
			}
			string text2 = (string)iterator.next();
			if (java.lang.String.instancehelper_equals(text2, text))
			{
				return true;
			}
		}
		return false;
	}

	[LineNumberTable(202)]
	public virtual bool GetPrimaryFlag()
	{
		return primaryFlag;
	}

	[LineNumberTable(211)]
	public virtual bool GetSecondaryFlag()
	{
		return secondaryFlag;
	}

	[LineNumberTable(219)]
	public virtual bool isEmbedded()
	{
		return false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 122, 98, 239, 45, 236, 84, 104, 104, 105,
		105
	})]
	protected internal PdfFontResource(PdfContext context, long byteLength, int style, string baseName)
		: base(context, PdfObject.ObjectKind.IndirectFoot)
	{
		// Must be created before the AddAlias call below, which adds to this set.
		aliases = new HashSet();
		this.byteLength = byteLength;
		this.style = style;
		AddAlias(baseName);
		this.baseName = baseName;
	}

	[LineNumberTable(new byte[]
	{
		159, 103, 98, 108, 108, 104, 105, 106
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal override void WriteBody(MemoryStream ms)
	{
		ms.write(PdfSyntax.FontTypeKeyData);
		ms.write(PdfSyntax.SubtypeKeyData);
		// The subtype key ends in "/", so the subclass's first bytes become the subtype name. The
		// space written next separates it from the entries the base body writes.
		WriteSubtypeDetails(ms);
		ms.write(32);
		base.WriteBody(ms);
	}
}
