/*
 * Base of the PDF object model: each object keeps its context, its kind and, once numbered, its
 * reference bytes. The constructor registers indirect kinds with the shared resources, and
 * SetObjectNumber turns a number into the reference. After that, WriteTo emits only the reference
 * and WriteIndirect emits the full numbered definition; objects without a number are written
 * inline by WriteTo. AddReference and AddReferences walk the object graph through
 * CollectReferences to gather the indirect objects.
 */
using cytanor.shared.utils;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using ikvm.@internal;

#nullable disable
namespace cytanor.report.renderer.pdf.model
{
  [SourceFile("SourceFile")]
  public abstract class PdfObject : Object, IPdfStreamWriter
  {
    private PdfContext context;
    private int objectNumber;
    /// <summary>
    /// Null until SetObjectNumber runs. Whether it is set, not the kind, decides whether WriteTo
    /// inlines the body and whether WriteIndirect and Serialize can run.
    /// </summary>
    private byte[] reference;
    private PdfObject.ObjectKind kind;

    /// <summary>
    /// Subclasses write their full body here; it serves both inline output and the inside of an
    /// indirect definition.
    /// </summary>
    protected internal abstract void WriteFlags(MemoryStream ms);

    [LineNumberTable(new byte[] {159, 117, 98, 105, 159, 27, 104, 109, 108, 104, 108})]
    public int WriteIndirect(MemoryStream ms)
    {
      // Throws for any object that was never given a number, whatever its kind, so SetObjectNumber
      // must come first.
      if (this.reference == null)
        throw new IllegalStateException(new StringBuilder().append("Object of type ").append(Object.instancehelper_getClass(this).getName()).append(" cannot be written indirectly because it is a direct object!").toString());
      // The result is the stream length after writing minus the length before; for example, 100
      // before and 160 after returns 60.
      int length = ms.getLength();
      ms.writeIntAsString(this.objectNumber);
      ms.write(PdfSyntax.ObjectStartData);
      this.WriteFlags(ms);
      ms.write(PdfSyntax.ObjectEndData);
      return ms.getLength() - length;
    }

    [LineNumberTable(159)]
    public int GetObjectNumber() => this.objectNumber;

    [LineNumberTable(221)]
    public virtual void SetSignaturePage(int i1, int i2)
    {
    }

    [LineNumberTable(91)]
    public virtual PdfContext GetContext() => this.context;

    [Signature("(Ljava/util/Set<Lcom/solrivik/report/renderer/pdf/model/ad;>;Lcom/solrivik/report/renderer/pdf/model/ad;)V")]
    [LineNumberTable(new byte[] {159, 96, 162, 109, 105, 137, 138})]
    public static void AddReference(Set s, [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})] PdfObject obj)
    {
      // The set also serves as the visited guard for indirect objects. Direct objects are never
      // added, so they are descended into each time they are reached, and only indirect ones end
      // up in the result.
      if (obj != null && !s.contains(obj))
      {
        if (obj.IsIndirect())
          s.add(obj);
        obj.CollectReferences(s);
      }
    }

    /// <summary>
    /// Both Indirect and IndirectFoot count as indirect.
    /// </summary>
    [LineNumberTable(83)]
    public virtual bool IsIndirect() => this.kind != PdfObject.ObjectKind.Direct;

    /// <summary>
    /// The default adds nothing, so the walk stops at this object.
    /// </summary>
    [Signature("(Ljava/util/Set<Lcom/solrivik/report/renderer/pdf/model/ad;>;)V")]
    [LineNumberTable(179)]
    public virtual void CollectReferences(Set s)
    {
    }

    [LineNumberTable(new byte[] {159, 127, 130, 105, 104, 104, 159, 3, 131, 109, 131, 207})]
    protected internal PdfObject(PdfContext context, ObjectKind kind)
    {
      this.context = context;
      this.kind = kind;
      // Registration depends on the kind: Direct objects are never registered, Indirect ones go to
      // AddPrimaryItem and IndirectFoot ones to AddSecondaryItem on the shared resources.
      switch (PdfObject.ObjectKindMap.kindCases[kind.ordinal()])
      {
        case 1:
          break;
        case 2:
          context.GetResources().AddPrimaryItem(this);
          break;
        case 3:
          context.GetResources().AddSecondaryItem(this);
          break;
      }
    }

    [LineNumberTable(new byte[] {159, 113, 162, 105, 138, 143})]
    public void WriteTo(MemoryStream ms)
    {
      // Objects without a number are written inline in full; numbered ones are written only as
      // their reference, and their body goes out through WriteIndirect.
      if (this.reference == null)
        this.WriteFlags(ms);
      else
        ms.write(this.reference);
    }

    [LineNumberTable(new byte[] {159, 109, 98, 105, 145, 143})]
    public virtual void Serialize(MemoryStream ms)
    {
      if (this.reference == null)
        throw new IllegalStateException("Not an indirect object");
      ms.write(this.reference);
    }

    [LineNumberTable(151)]
    public byte[] GetReference() => this.reference;

    [LineNumberTable(new byte[] {159, 101, 162, 104, 105, 104, 108, 109})]
    public virtual void SetObjectNumber(int i)
    {
      this.objectNumber = i;
      // The reference is the decimal number followed by ReferenceSpacedData, built once here and
      // reused by every WriteTo and Serialize.
      MemoryStream ms = new MemoryStream(15);
      ms.writeIntAsString(i);
      ms.write(PdfSyntax.ReferenceSpacedData);
      this.reference = ms.toByteArray();
    }

    [Signature("(Ljava/util/Set<Lcom/solrivik/report/renderer/pdf/model/ad;>;Ljava/util/Collection<*>;)V")]
    [LineNumberTable(new byte[] {159, 92, 98, 100, 130, 119, 114, 104, 105, 137, 136, 99})]
    public static void AddReferences(Set s, [DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nullable;"})] Collection c)
    {
      // A null collection adds nothing, and entries that are not PdfObject instances are skipped.
      if (c == null)
        return;
      Iterator iterator = c.iterator();
      while (iterator.hasNext())
      {
        object entry = iterator.next();
        if (entry is PdfObject && !s.contains(entry))
        {
          PdfObject pdfObject = (PdfObject) entry;
          if (pdfObject.IsIndirect())
            s.add(pdfObject);
          pdfObject.CollectReferences(s);
        }
      }
    }

    /// <summary>
    /// Maps each kind's ordinal to the case number used in the constructor's switch. A slot left at
    /// 0 matches no case, so such an object would be registered nowhere.
    /// </summary>
    [EnclosingMethod(null, null, null)]
    [InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
    [Modifiers(Modifiers.Synthetic | Modifiers.Super)]
    internal class ObjectKindMap : Object
    {
      [Modifiers(Modifiers.Synthetic | Modifiers.Static | Modifiers.Final)]
      internal static int[] kindCases;

      [LineNumberTable(65)]
      static ObjectKindMap()
      {
        // As an example, Indirect has ordinal 2 and gets case 2, leading to AddPrimaryItem.
        // IndirectFoot has ordinal 1 and gets case 3, leading to AddSecondaryItem. Direct has
        // ordinal 0 and gets case 1, which registers nothing.
        PdfObject.ObjectKindMap.kindCases = new int[PdfObject.ObjectKind.values().Length];
        try
        {
          PdfObject.ObjectKindMap.kindCases[PdfObject.ObjectKind.Direct.ordinal()] = 1;
        }
        catch (NoSuchFieldError ex)
        {
        }
        try
        {
          PdfObject.ObjectKindMap.kindCases[PdfObject.ObjectKind.Indirect.ordinal()] = 2;
        }
        catch (NoSuchFieldError ex)
        {
        }
        try
        {
          PdfObject.ObjectKindMap.kindCases[PdfObject.ObjectKind.IndirectFoot.ordinal()] = 3;
        }
        catch (NoSuchFieldError ex)
        {
        }
      }

      [LineNumberTable(1233)]
      [ModifiersAttribute(Modifiers.Synthetic | Modifiers.Static)]
      internal ObjectKindMap()
        : base()
      {
      }
    }

    /// <summary>
    /// Says how an object is written: Direct is written inline, while IndirectFoot and Indirect are
    /// written by reference and are registered through different resource lists.
    /// </summary>
    [System.Serializable]
    [InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
    [Signature("Ljava/lang/Enum<Lcom/solrivik/report/renderer/pdf/model/ad$a;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
    public sealed class ObjectKind : Enum
    {
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
      internal static PdfObject.ObjectKind Direct;
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
      internal static PdfObject.ObjectKind IndirectFoot;
      [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
      internal static PdfObject.ObjectKind Indirect;
      [Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
      private static PdfObject.ObjectKind[] allKinds;

      [LineNumberTable(new byte[] {159, 134, 162, 241, 69, 209, 241, 53})]
      static ObjectKind()
      {
        PdfObject.ObjectKind.Direct = new PdfObject.ObjectKind("DIRECT", 0);
        PdfObject.ObjectKind.IndirectFoot = new PdfObject.ObjectKind("INDIRECT_FOOT", 1);
        PdfObject.ObjectKind.Indirect = new PdfObject.ObjectKind("INDIRECT", 2);
        PdfObject.ObjectKind.allKinds = new PdfObject.ObjectKind[3]
        {
          PdfObject.ObjectKind.Direct,
          PdfObject.ObjectKind.IndirectFoot,
          PdfObject.ObjectKind.Indirect
        };
      }

      /// <summary>
      /// Returns a copy, so callers cannot change the shared array.
      /// </summary>
      [LineNumberTable(33)]
      public static PdfObject.ObjectKind[] values() => (PdfObject.ObjectKind[]) PdfObject.ObjectKind.allKinds.Clone();

      [Signature("()V")]
      [LineNumberTable(33)]
      private ObjectKind(string str, int i)
        : base(str, i)
      {
      }

      /// <summary>
      /// Looks up by the declared names DIRECT, INDIRECT_FOOT and INDIRECT, not by the C# field
      /// names.
      /// </summary>
      [LineNumberTable(33)]
      public static PdfObject.ObjectKind valueOf(string name)
      {
        return (PdfObject.ObjectKind) Enum.valueOf(ClassLiteral<PdfObject.ObjectKind>.Value, name);
      }
    }
  }
}
