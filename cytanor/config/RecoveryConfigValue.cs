/*
 * Declares a configuration value type that is built only from a key and hands that key to the
 * ConfigValue base with both of its two boolean flags set to true.
 */
using System;
namespace cytanor.config
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>Lcom/solrivik/config/ConfigValue<TT;>;")]
	public class RecoveryConfigValue : global::cytanor.config.ConfigValue
	{
		[global::IKVM.Attributes.Throws("java.lang.IllegalArgumentException")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 130, 108 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RecoveryConfigValue(global::cytanor.config.ConfigKey key) : base(key, true, true)
		{
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ape()
		{
		}

		[global::IKVM.Attributes.HideFromJava]
		static RecoveryConfigValue()
		{
			// The static constructor calls ConfigValue.ans() once, before any member of this class
			// is first used.
			global::cytanor.config.ConfigValue.ans();
		}
	}
}
