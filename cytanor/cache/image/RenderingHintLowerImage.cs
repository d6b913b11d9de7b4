/*
 * Defines a single rendering hint key, reachable through KEY, whose only accepted values are the
 * Integers 0 (DEFAULT) and 1 (IMPROVELOWERSCALING).
 */
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.image;
using java.lang;
using Object = java.lang.Object;

namespace cytanor.cache.image
{
	[SourceFile("SourceFile")]
	public class RenderingHintLowerImage : RenderingHints.Key
	{
		internal static RenderingHints.Key instance;

		public const int DEFAULT = 0;

		public const int IMPROVELOWERSCALING = 1;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int HASHCODE;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static RenderingHints.Key KEY
		{
			[HideFromJava]
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Private, so only the static instance exists; the base key constructor refuses a second
		/// key of this class with the same integer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 162, 110
		})]
		private RenderingHintLowerImage()
			: base(HASHCODE)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 162, 100, 131, 105, 109, 141
		})]
		public override bool isCompatibleValue(object val)
		{
			if (val == null)
			{
				return false;
			}
			// Only boxed Integer values are compatible, so other numeric types such as Long are
			// rejected even when they hold 0 or 1.
			if (val is Integer)
			{
				int num = ((Integer)val).intValue();
				return num == 0 || num == 1;
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 135, 112
		})]
		static RenderingHintLowerImage()
		{
			// HASHCODE must be assigned before the instance is built, because the constructor
			// passes it to the base key; in the reverse order the key would be built with 0.
			HASHCODE = java.lang.String.instancehelper_hashCode("TextImageScale");
			instance = new RenderingHintLowerImage();
		}
	}
}
