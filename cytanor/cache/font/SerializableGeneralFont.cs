/*
 * Wraps a font parsed from raw TrueType bytes so that it can be cached and serialized: the
 * constructor parses the bytes into a java.awt.Font and keeps both the bytes and a PersistenceKey.
 * Java serialization never writes the Font itself; writeReplace substitutes a
 * SerilazitationReplacement holding only the bytes and the key's string, and readResolve on the
 * receiving side parses the bytes again into a new instance. Equality, hashing and the reported
 * memory size all rest on those same bytes and key. All instances share one GeneralFontSerializer,
 * set up by the static constructor and handed out through getSerializer.
 */
#pragma warning disable 109, 1591
namespace cytanor.cache.font
{
	[global::IKVM.Attributes.SignatureAttribute("Ljava/awt/Font;Lcom/solrivik/cache/SolrivikSerializable<Lcom/solrivik/cache/font/SerializableGeneralFont;Lcom/solrivik/cache/font/GeneralFontSerializer;>;Lcom/solrivik/cache/MemorySize;Ljava/io/Serializable;")]
	[global::IKVM.Attributes.Implements(new string[] { "cytanor.cache.SolrivikSerializable", "cytanor.cache.MemorySize", "java.io.Serializable" })]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::System.Serializable]
	public class SerializableGeneralFont : global::java.awt.Font, SolrivikSerializable, MemorySize, global::java.io.Serializable.__Interface
	{
		
		// One instance shared by every font of this class, assigned once in the static
		// constructor, so it is set before any instance method can run.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static GeneralFontSerializer serializer;
		
		// Raw font file bytes, stored as the same array given to the constructor; they are parsed
		// again on deserialization and drive equals, hashCode and getSizeInMemory.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private byte[] fontData;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private PersistenceKey persistenceKey;
		
		// The body is empty, but calling it makes the runtime run the static constructor first, so
		// serializer is assigned before the caller goes on.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ensureInitialized()
		{
		}
		
		[global::IKVM.Attributes.LineNumberTable(68)]
		public virtual global::cytanor.cache.font.GeneralFontSerializer getSerializer()
		{
			return serializer;
		}
		
		// Font.createFont with type 0 (TRUETYPE_FONT) parses the bytes before this object exists.
		// Malformed data throws FontFormatException and a failed read throws IOException, so no
		// instance is built. The parsed font is then copied into this one through Font's copy
		// constructor.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws("java.awt.FontFormatException", "java.io.IOException")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 134, 162, 117, 104, 104
		})]
		public SerializableGeneralFont(byte[] fontData, PersistenceKey persistenceKey) : 
				base(global::java.awt.Font.createFont(0, new global::java.io.ByteArrayInputStream(fontData)))
		{
			this.fontData = fontData;
			this.persistenceKey = persistenceKey;
		}
		
		[global::IKVM.Attributes.LineNumberTable(44)]
		public virtual byte[] getFontData()
		{
			return fontData;
		}
		
		[global::IKVM.Attributes.LineNumberTable(51)]
		public virtual PersistenceKey getPersistenceKey()
		{
			return persistenceKey;
		}
		
		// Builds a derived font from the attribute map, for example a size entry. It passes that
		// font on with this font's key, its original bytes and the same map, so the derived font
		// keeps what it needs to be rebuilt from the bytes.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(60)]
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/util/HashMap<Ljava/awt/font/TextAttribute;Ljava/lang/Object;>;)Lcom/solrivik/cache/font/SerializableDerivedFont;")]
		public virtual global::cytanor.cache.font.SerializableDerivedFont deriveSerializableFont(global::java.util.HashMap attributes)
		{
			global::cytanor.cache.font.SerializableDerivedFont.ensureInitialized();
			return new global::cytanor.cache.font.SerializableDerivedFont(deriveFont(attributes), persistenceKey, fontData, attributes);
		}
		
		// Two fonts are equal only if Font's own comparison agrees, both have exactly the same
		// runtime class, their byte arrays match element by element, and their keys are both null
		// or equal.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 120, 66, 101, 131, 106, 131, 111, 131, 104, 
			116, 131, 105, 105, 131, 116, 131
		})]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (!base.equals(obj))
			{
				return false;
			}
			// This is an exact class check, not a subtype check, so a subclass instance never
			// equals a plain instance even when the bytes and key match.
			if (GetType() != obj.GetType())
			{
				return false;
			}
			SerializableGeneralFont serializableGeneralFont = (SerializableGeneralFont)obj;
			// Compares contents, not references, so two separately loaded copies of the same file
			// compare equal.
			if (!global::java.util.Arrays.equals(fontData, serializableGeneralFont.fontData))
			{
				return false;
			}
			if (persistenceKey == null)
			{
				if (serializableGeneralFont.persistenceKey != null)
				{
					return false;
				}
			}
			else if (!persistenceKey.equals(serializableGeneralFont.persistenceKey))
			{
				return false;
			}
			return true;
		}
		
		// Mixes the same three parts that equals checks, so equal fonts give equal hashes. Trace:
		// a base hash of 1, a byte-array hash of 2 and a null key give (1*31 + 2)*31 + 0 = 1023.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 123, 66, 100, 104, 114, 125
		})]
		public override int hashCode()
		{
			int num = base.hashCode();
			int num2 = num * 31 + global::java.util.Arrays.hashCode(fontData);
			return num2 * 31 + ((persistenceKey != null) ? persistenceKey.hashCode() : 0);
		}
		
		// Java serialization calls this instead of writing the object itself, so only the bytes
		// and the key string are written.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(116)]
		private object writeReplace()
		{
			return new SerilazitationReplacement(this);
		}
		
		// Counts the font file bytes, so a 50000-byte font file reports 50000.
		[global::IKVM.Attributes.LineNumberTable(163)]
		public virtual long getSizeInMemory()
		{
			return fontData.Length;
		}
		
		// Returns the same shared serializer as getSerializer, typed as SolrivikSerializer so that
		// the interface method below can forward to it.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(21)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual global::cytanor.cache.SolrivikSerializer __ndc097e6ffc252341238c101c()
		{
			return getSerializer();
		}
		
		global::cytanor.cache.SolrivikSerializer SolrivikSerializable.getSerializer()
		{
			return __ndc097e6ffc252341238c101c();
		}
		
		// Font's static setup runs first, and then the single shared serializer is created.
		[global::IKVM.Attributes.LineNumberTable(23)]
		static SerializableGeneralFont()
		{
			global::java.awt.Font.__clinit__();
			serializer = new GeneralFontSerializer();
		}
		
		[global::IKVM.Attributes.HideFromJava]
		protected SerializableGeneralFont(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		
		// Lets an instance be passed wherever java.io.Serializable is expected, through
		// Serializable.Cast.
		[global::IKVM.Attributes.HideFromJava]
		public static implicit operator global::java.io.Serializable(SerializableGeneralFont f)
		{
			return global::java.io.Serializable.Cast(f);
		}
		
		// Serialized form of a SerializableGeneralFont: it holds just the font bytes and the key's
		// string value. It turns back into a font in readResolve, or in GetRealObject under .NET
		// serialization.
		[global::IKVM.Attributes.Implements(new string[] { "java.io.Serializable" })]
		[global::System.Serializable]
		public class SerilazitationReplacement : global::java.lang.Object, global::System.Runtime.Serialization.IObjectReference, global::System.Runtime.Serialization.ISerializable, global::java.io.Serializable.__Interface
		{
			// a holds the font bytes and b holds the string from the key's keyValue; the
			// font-taking constructor sets both.
			private byte[] a;
			
			private string b;
			
			// Takes the font's byte array as it is and reduces the key to a string. The key must
			// be non-null here, because keyValue is called on it.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 108, 130, 105, 109, 114
			})]
			public SerilazitationReplacement(SerializableGeneralFont font)
			{
				a = font.getFontData();
				b = font.getPersistenceKey().keyValue();
			}
			
			// Leaves both fields unset until deserialization fills them.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 110, 162, 105
			})]
			public SerilazitationReplacement()
			{
			}
			
			// Rebuilds the font by parsing the bytes again and recreating the key from its string
			// through PersistenceKey.create. Parse and read failures are rethrown as
			// StreamCorruptedException with the original message, because this method is declared
			// to throw only ObjectStreamException.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws("java.io.ObjectStreamException")]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 105, 162, 127, 31, 98
			})]
			public virtual object readResolve()
			{
				try
				{
					SerializableGeneralFont.ensureInitialized();
					return new SerializableGeneralFont(a, PersistenceKey.create(b));
				}
				catch (global::java.awt.FontFormatException ex)
				{
					global::java.awt.FontFormatException e = ex;
					string message = e.getMessage();
					global::java.lang.Throwable.__suppressFillInStackTrace__();
					throw new global::java.io.StreamCorruptedException(message);
				}
				catch (global::java.io.IOException ex2)
				{
					global::java.io.IOException e2 = ex2;
					string message2 = e2.getMessage();
					global::java.lang.Throwable.__suppressFillInStackTrace__();
					throw new global::java.io.StreamCorruptedException(message2);
				}
			}
			
			// Under .NET serialization the fields are written through the Java-style writeObject
			// routine, so both serialization paths carry the same bytes and string.
			[global::System.Security.SecurityCritical]
			[global::IKVM.Attributes.HideFromJava]
			protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			{
				ikvm.@internal.Serialization.writeObject(this, info);
			}
			
			// Counterpart of GetObjectData: it refills the fields from the .NET data through
			// readObject, after which GetRealObject turns this holder into a font.
			[global::IKVM.Attributes.HideFromJava]
			protected SerilazitationReplacement(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			{
				ikvm.@internal.Serialization.readObject(this, info);
			}
			
			void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			{
				GetObjectData(info, context);
			}
			// The .NET deserializer replaces this holder by the font, as Java's readResolve does.
			object global::System.Runtime.Serialization.IObjectReference.GetRealObject(global::System.Runtime.Serialization.StreamingContext context)
			{
				return readResolve();
			}
			
			[global::IKVM.Attributes.HideFromJava]
			public static implicit operator global::java.io.Serializable(SerilazitationReplacement s)
			{
				return global::java.io.Serializable.Cast(s);
			}
		}
	}
}
