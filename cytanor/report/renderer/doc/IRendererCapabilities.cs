/*
 * Declares what a document renderer must answer about its drawing abilities, on top of the font
 * metrics it inherits from FontMetricsProvider. Callers query boolean feature flags, measure
 * characters and text, and ask for the renderer's ElementKind. CreateTextRenderer hands out a
 * RotatedTextRenderer, and CreateElement builds a SessionFontFlyweight. ElementKind is a
 * Java-style enum whose five constants are created once by its static constructor and then only
 * read through properties, values() and valueOf().
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.font.layout;
using cytanor.graphics.buffered;
using ikvm.@internal;
using java.util;
using IKVM.Attributes;
namespace cytanor.report.renderer.doc
{
	[Implements(new string[]
	{
		"cytanor.graphics.buffered.FontMetricsProvider"
	})]
	[SourceFile("SourceFile")]
	public interface IRendererCapabilities : FontMetricsProvider
	{
		// Each constant is a single shared instance, so constants can be compared by reference.
		// The ordinal given to the base constructor matches the numeric value of the same name in
		// __Enum.
		[InnerClass(null, Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/report/renderer/doc/y$a;>;")]
		[Serializable]
		public sealed class ElementKind : java.lang.Enum
		{
			[Serializable]
			[HideFromJava]
			public enum __Enum : int
			{
				None = 0,
				Pixel = 1,
				ResetGroupIndentation = 2,
				Text = 3,
				Image = 4
			}
			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static IRendererCapabilities.ElementKind None2;
			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static IRendererCapabilities.ElementKind Pixel2;
			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static IRendererCapabilities.ElementKind ResetGroupIndentation2;
			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static IRendererCapabilities.ElementKind Text2;
			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static IRendererCapabilities.ElementKind Image2;
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
			private static IRendererCapabilities.ElementKind[] valuesArray;
			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static ElementKind None
			{
				[HideFromJava]
				get
				{
					return IRendererCapabilities.ElementKind.None2;
				}
			}
			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static ElementKind Pixel
			{
				[HideFromJava]
				get
				{
					return IRendererCapabilities.ElementKind.Pixel2;
				}
			}
			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static ElementKind ResetGroupIndentation
			{
				[HideFromJava]
				get
				{
					return IRendererCapabilities.ElementKind.ResetGroupIndentation2;
				}
			}
			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static ElementKind Text
			{
				[HideFromJava]
				get
				{
					return IRendererCapabilities.ElementKind.Text2;
				}
			}
			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static ElementKind Image
			{
				[HideFromJava]
				get
				{
					return IRendererCapabilities.ElementKind.Image2;
				}
			}
			/// <summary>
			/// The body is empty. Calling it touches the type, so C# runs the static constructor
			/// first and the five constants are in place afterwards.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void InitializeType()
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("()V")]
			[LineNumberTable(103)]
			private ElementKind(string str, int i) : base(str, i)
			{
				GC.KeepAlive(this);
			}
			[LineNumberTable(103)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ElementKind[] values()
			{
				// Each call returns a new five-element array, so values()[0] is None and
				// values()[4] is Image, and changing the copy leaves valuesArray untouched.
				return (ElementKind[])IRendererCapabilities.ElementKind.valuesArray.Clone();
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(103)]
			public static ElementKind valueOf(string name)
			{
				// The name must match a constant name exactly, so "Text" returns Text. Java's
				// Enum.valueOf throws IllegalArgumentException for an unknown name.
				return (ElementKind)java.lang.Enum.valueOf(ClassLiteral<ElementKind>.Value, name);
			}
			[LineNumberTable(new byte[]
			{
				159,
				116,
				66,
				223,
				2,
				113,
				113,
				241,
				57
			})]
			static ElementKind()
			{
				// The order of construction fixes the ordinals 0 to 4, and the public properties
				// return these fields.
				IRendererCapabilities.ElementKind.None2 = new IRendererCapabilities.ElementKind("None", 0);
				IRendererCapabilities.ElementKind.Pixel2 = new IRendererCapabilities.ElementKind("Pixel", 1);
				IRendererCapabilities.ElementKind.ResetGroupIndentation2 = new IRendererCapabilities.ElementKind("ResetGroupIndentation", 2);
				IRendererCapabilities.ElementKind.Text2 = new IRendererCapabilities.ElementKind("Text", 3);
				IRendererCapabilities.ElementKind.Image2 = new IRendererCapabilities.ElementKind("Image", 4);
				// The array must list the constants in ordinal order, because values() exposes
				// this order to callers.
				IRendererCapabilities.ElementKind.valuesArray = new IRendererCapabilities.ElementKind[]
				{
					IRendererCapabilities.ElementKind.None2,
					IRendererCapabilities.ElementKind.Pixel2,
					IRendererCapabilities.ElementKind.ResetGroupIndentation2,
					IRendererCapabilities.ElementKind.Text2,
					IRendererCapabilities.ElementKind.Image2
				};
			}
		}
		bool IsRotationSupported();
		bool IsBoldSupported();
		int MeasureChar(int i, bool b);
		bool SupportsTransparency();
		// Creation can fail with ReportException, so callers must handle or propagate it.
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		SessionFontFlyweight CreateElement(string str1, int i1, int i2, string str2);
		bool SupportsClipping();
		bool SupportsGradients();
		bool SupportsImages();
		bool SupportsPatterns();
		// Marked non-null, so callers can switch on the result without a null check.
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		ElementKind GetElementKind();
		bool SupportsUnicode();
		bool SupportsRotatedText();
		bool SupportsShapes();
		bool SupportsAlpha();
		int MeasureTextWidth(int i1, int i2, string[] strarr, FontLayout font);
		// Marked non-null. The renderer returned still needs SetRotation before rotated text
		// advances correctly.
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		RotatedTextRenderer CreateTextRenderer();
		bool SupportsMetadata();
		// The set holds Paint classes and is marked nullable, so callers must handle a null
		// result.
		[Signature("()Ljava/util/Set<Ljava/lang/Class<+Ljava/awt/Paint;>;>;")]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nullable;"
		})]
		Set GetSupportedPaintTypes();
	}
}
