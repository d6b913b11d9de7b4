/*
 * Describes one kind of group membership by a key and a display name that is produced on demand.
 * The constructor rejects a null key, a key that is blank after trimming and a null provider, then
 * stores the key lowercased. The display name is fetched from the provider on every call and is
 * never cached.
 */
using System;

namespace cytanor.usersandgroups.api.groups
{
	/// <summary>
	/// A membership kind identified by a lowercased key, with a display name supplied on demand.
	/// </summary>
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public sealed class MembershipType : global::java.lang.Object
	{
		[global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private)]
		private global::System.String key;

		[global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private)]
		[global::IKVM.Attributes.Signature("Ljava/util/function/Supplier<Ljava/lang/String;>;")]
		private global::java.util.function.Supplier displayNameProvider;

		[global::IKVM.Attributes.LineNumberTable(39)]
		public global::System.String getKey()
		{
			return this.key;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/util/function/Supplier<Ljava/lang/String;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 98, 105, 100, 145, 110, 145, 100, 145, 109, 104 })]
		public MembershipType(global::System.String key, global::java.util.function.Supplier displayNameProvider)
		{
			if (key == null)
			{
				global::System.String text = "key must not be null";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			// The trim is only used for this check and the stored key keeps its surrounding
			// spaces, so " Admin " passes and is kept as " admin ".
			if (global::java.lang.String.instancehelper_isEmpty(global::java.lang.String.instancehelper_trim(key)))
			{
				global::System.String text = "key must not be empty after trim";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			if (displayNameProvider == null)
			{
				global::System.String text = "display name provider must not be null";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			// Lowercasing here stores keys such as "Owner" and "OWNER" alike as "owner". The class
			// does not override equals, so two instances with the same key are still distinct
			// objects.
			this.key = global::java.lang.String.instancehelper_toLowerCase(key);
			this.displayNameProvider = displayNameProvider;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(46)]
		public global::System.String getDisplayName()
		{
			// Each call runs the supplier again, so the name can change between calls, and the
			// cast assumes the supplier yields a String.
			return (global::System.String)this.displayNameProvider.get();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(54)]
		public override global::System.String toString()
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			// Yields the simple class name with the key in parentheses, for example
			// MembershipType(owner).
			return stringBuilder.append(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.groups.MembershipType>.Value.getSimpleName()).append("(").append(this.key).append(")").toString();
		}
	}
}
