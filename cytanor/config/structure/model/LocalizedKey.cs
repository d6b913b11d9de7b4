/*
 * Pairs a string key, annotated non-null, with an optional display label and exposes both through
 * the DisplayableKey interface. Identity rests on the key alone: equals and hashCode ignore the
 * label. Equals also requires the exact same runtime class, so a subclass instance never equals an
 * instance of another class with the same key. Both fields stay mutable through their setters.
 */
using System;

namespace cytanor.config.structure.model
{
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Object;Lcom/solrivik/lib/i18n/DisplayableKey<Ljava/lang/String;>;")]
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	[global::cytanor.annotations.JsonDataAttribute(new object[] { (byte)64, "Lcom/solrivik/annotations/JsonData;" })]
	public class LocalizedKey : global::java.lang.Object, global::cytanor.lib.i18n.DisplayableKey
	{
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		private string key;

		private string label;

		[global::IKVM.Attributes.LineNumberTableAttribute(44)]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual string getKey()
		{
			return key;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 134, 66, 105, 104, 104 })]
		public LocalizedKey([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string key, [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] string label)
		{
			this.key = key;
			this.label = label;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(61)]
		public virtual string getDisplayName()
		{
			return label;
		}

		// Leaves key and label null until setKey and setLabel assign them.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 137, 162, 137 })]
		private LocalizedKey()
		{
		}

		// Changing the key changes both equality and the hash code, so this must not be called
		// while the instance sits in a hash-based set or serves as a map key.
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 129, 98, 104 })]
		public virtual void setKey(string key)
		{
			this.key = key;
		}

		// Kept only as an alias and returns exactly what getDisplayName returns.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		[global::IKVM.Attributes.LineNumberTableAttribute(73)]
		[global::java.lang.DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		public virtual string getLabel()
		{
			return getDisplayName();
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 122, 130, 104 })]
		public virtual void setLabel([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] string label)
		{
			this.label = label;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 120, 130, 114, 131 })]
		public override bool equals(object obj)
		{
			// Compares runtime types exactly, so a ConfigCategory and a ConfigProperty that both
			// have the key "port" are unequal even though both are LocalizedKey instances.
			if (obj == null || obj.GetType() != (object)GetType())
			{
				return false;
			}
			// The label and subclass fields such as a property's value play no part in equality.
			return global::java.lang.String.instancehelper_equals(key, ((global::cytanor.config.structure.model.LocalizedKey)obj).key);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(101)]
		public override int hashCode()
		{
			// Hashes the key only, which keeps equal objects on equal hash codes.
			return global::java.lang.String.instancehelper_hashCode(key);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(110)]
		public override string toString()
		{
			// Joins key and label with a bar; for example, key "port" and label "Port" give
			// "port|Port".
			return new global::java.lang.StringBuilder().append(key).append('|').append(label).toString();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)4161)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTableAttribute(12)]
		[global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual global::System.IComparable getKeyAsComparable()
		{
			// Returns the same key string, typed as IComparable.
			return getKey();
		}

		// Explicit interface member: callers that see only DisplayableKey receive the key through
		// getKeyAsComparable rather than through the string-typed getKey.
		global::System.IComparable global::cytanor.lib.i18n.DisplayableKey.getKey()
		{
			return getKeyAsComparable();
		}
	}
}
