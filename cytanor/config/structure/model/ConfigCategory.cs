/*
 * Describes a configuration category: the SortID base holds its sort position, key and label, and
 * this class adds a help key. The help key is set once in the constructor and read back through
 * getHelpKey. Ordering is left entirely to SortID, and every compareTo entry point here forwards
 * to it.
 */
using System;

namespace cytanor.config.structure.model
{
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	[global::cytanor.annotations.JsonDataAttribute(new object[] { (byte)64, "Lcom/solrivik/annotations/JsonData;" })]
	public class ConfigCategory : global::cytanor.config.structure.model.SortID
	{
		// Not checked or defaulted, so a null passed to the constructor is exactly what getHelpKey
		// returns.
		private string helpKey;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 136, 66, 108, 105 })]
		public ConfigCategory(int sortid, [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string key, string label, string helpKey) : base(sortid, key, label)
		{
			this.helpKey = helpKey;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(34)]
		public virtual string getHelpKey()
		{
			return helpKey;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)4161)]
		[global::IKVM.Attributes.LineNumberTableAttribute(10)]
		public override int compareTo(global::cytanor.config.structure.model.SortID sid)
		{
			return base.compareTo(sid);
		}

		[global::IKVM.Attributes.HideFromJavaAttribute]
		[global::IKVM.Attributes.NameSigAttribute("compareTo", "(Lcytanor.config.structure.model.SortID;)I")]
		public int compareToBridge(global::cytanor.config.structure.model.LocalizedKey other)
		{
			return compareTo((global::cytanor.config.structure.model.SortID)other);
		}

		[global::IKVM.Attributes.HideFromJavaAttribute((global::IKVM.Attributes.HideFromJavaFlags)14)]
		[global::IKVM.Attributes.NameSigAttribute("<accessstub>1|compareTo", "(Ljava.lang.Object;)I")]
		public int compareToBridge(object other)
		{
			return compareTo(other);
		}

		[global::IKVM.Attributes.HideFromJavaAttribute]
		protected internal int baseCompareTo(object other)
		{
			return base.compareTo(other);
		}
	}
}
