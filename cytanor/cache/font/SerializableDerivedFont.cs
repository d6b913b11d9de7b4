/*
 * Wraps a derived AWT font together with what is needed to describe its origin: the raw bytes of
 * the general font it came from, and a SerializableDerivedFontData holding that font's persistence
 * key and the text attributes. The font state itself is copied from the given derived font through
 * the base constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.cache;
using IKVM.Attributes;
using java.awt;
using java.util;

namespace cytanor.cache.font
{
	/// <summary>
	/// Derived version of a font which is serializable.
	/// </summary>
	[Serializable]
	[SourceFile("SerializableDerivedFont.java")]
	public class SerializableDerivedFont : Font
	{
		/// <summary>Runs this class's static initialisation (the trigger subclasses call).</summary>
		[global::IKVM.Attributes.HideFromJava]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ensureInitialized()
		{
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private readonly SerializableDerivedFontData derivedFontData;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private readonly byte[] generalFontData;

		[LineNumberTable(new byte[] { 159, 137, 162, 106, 104, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/awt/Font;Lcom/solrivik/cache/PersistenceKey;[BLjava/util/HashMap<Ljava/awt/font/TextAttribute;Ljava/lang/Object;>;)V")]
		public SerializableDerivedFont(Font derivedFont, PersistenceKey generalFontKey, byte[] generalFontData, HashMap attributes) : base(derivedFont)
		{
			// The array is stored by reference, not copied, so getGeneralFontData returns the same
			// instance the caller passed in.
			this.generalFontData = generalFontData;
			// The key and the attribute map are handed over as given and bundled into one data
			// object, which getDerivedFontData returns.
			this.derivedFontData = new SerializableDerivedFontData(generalFontKey, attributes);
		}

		[LineNumberTable(32)]
		public virtual byte[] getGeneralFontData()
		{
			return this.generalFontData;
		}

		[LineNumberTable(39)]
		public virtual SerializableDerivedFontData getDerivedFontData()
		{
			return this.derivedFontData;
		}

		/// <summary>
		/// This deserialization constructor only restores the base font state and assigns neither
		/// field.
		/// </summary>
		[HideFromJava]
		protected SerializableDerivedFont(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
