/*
 * Abstract source of FontCache instances, with a process-wide instance set to a ThreadLocalCache
 * during class initialisation. GetInstance returns that object while holding a lock on the class
 * object, and subclasses supply CreateFontCache.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
namespace cytanor.font.cache
{
	[SourceFile("SourceFile")]
	public abstract class FontProvider2 : java.lang.Object
	{
		[DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		private static FontProvider2 instance;

		public abstract FontCache CreateFontCache();

		[LineNumberTable(new byte[]
		{
			159, 133, 65, 77
		})]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Synchronized)]
		public static FontProvider2 GetInstance()
		{
			// Locking the class object has the same effect as a Java static synchronized method.
			object classLock = ikvm.@internal.ClassLiteral<FontProvider2>.Value;
			lock (classLock)
			{
				return instance;
			}
		}

		[LineNumberTable(12)]
		static FontProvider2()
		{
			// Nothing shown reassigns this field, so every GetInstance call returns this same
			// object.
			instance = new ThreadLocalCache();
		}

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static void RunClassInit()
		{
		}

		[LineNumberTable(9)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontProvider2()
		{
		}
	}
}
