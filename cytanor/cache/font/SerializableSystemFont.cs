/*
 * Wraps an existing java.awt.Font, or a new one built from a name, style and size, so that it can
 * go through the cache's serialization via SolrivikSerializable. It keeps no font bytes or key of
 * its own; all its font state is what Font's copy constructor takes from the given font. Every
 * instance shares one SystemFontSerializer, created in the static constructor.
 */
#pragma warning disable 109, 1591
namespace cytanor.cache.font
{
	[global::IKVM.Attributes.SignatureAttribute("Ljava/awt/Font;Lcom/solrivik/cache/SolrivikSerializable<Lcom/solrivik/cache/font/SerializableSystemFont;Lcom/solrivik/cache/font/SystemFontSerializer;>;")]
	[global::IKVM.Attributes.Implements(new string[] { "cytanor.cache.SolrivikSerializable" })]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::System.Serializable]
	public class SerializableSystemFont : global::java.awt.Font, SolrivikSerializable
	{
		
		// Shared by all instances and assigned once in the static constructor.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static SystemFontSerializer serializer;
		
		// The body is empty, but calling it makes the runtime run the static constructor first, so
		// serializer is set.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ensureInitialized()
		{
		}
		
		[global::IKVM.Attributes.LineNumberTable(36)]
		public virtual global::cytanor.cache.font.SystemFontSerializer getSerializer()
		{
			return serializer;
		}
		
		// Copies the given font's state into this instance through Font's copy constructor; this
		// class stores no reference to the argument.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 135, 66, 106
		})]
		public SerializableSystemFont(global::java.awt.Font font) : 
				base(font)
		{
		}
		
		// Returns the shared serializer typed as SolrivikSerializer, for the interface method
		// below.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(10)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual global::cytanor.cache.SolrivikSerializer __ndc097e6ffc252341238c101c()
		{
			return getSerializer();
		}
		
		global::cytanor.cache.SolrivikSerializer SolrivikSerializable.getSerializer()
		{
			return __ndc097e6ffc252341238c101c();
		}
		
		// Font's static setup runs before the shared serializer is created.
		[global::IKVM.Attributes.LineNumberTable(12)]
		static SerializableSystemFont()
		{
			global::java.awt.Font.__clinit__();
			serializer = new global::cytanor.cache.font.SystemFontSerializer();
		}
		
		// Builds a temporary Font and copies it. For example, ("Serif", 1, 12) gives a bold
		// 12-point Serif font, since style 1 is Font.BOLD.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 137, 98, 113
		})]
		public SerializableSystemFont(string fontName, int style, int size) : 
				base(new global::java.awt.Font(fontName, style, size))
		{
		}
		
		// Hands the .NET serialization data to Font's constructor and adds no fields of its own.
		[global::IKVM.Attributes.HideFromJava]
		protected SerializableSystemFont(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
