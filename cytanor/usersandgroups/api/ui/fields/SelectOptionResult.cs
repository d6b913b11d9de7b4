/*
 * Holds one page of select options together with the total number of options that matched the
 * request. The total also counts entries outside the returned page, so a caller can tell how many
 * more exist. ParentIdGroupFieldDefinition.getOptions builds it this way.
 */
using System;

namespace cytanor.usersandgroups.api.ui.fields
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::cytanor.annotations.JsonData]
	public class SelectOptionResult : global::java.lang.Object
	{
		/// <summary>
		/// The list reference is stored as given, so later changes to that list show through
		/// getOptions.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.Signature("(ILjava/util/List<Lcom/solrivik/usersandgroups/api/ui/fields/SelectOption;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 137, 98, 105, 104,
			104
		})]
		public SelectOptionResult(int totalCount, global::java.util.List options)
		{
			this.totalCount = totalCount;
			this.options = options;
		}

		[global::IKVM.Attributes.LineNumberTable(31)]
		public virtual int getTotalCount()
		{
			return totalCount;
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/List<Lcom/solrivik/usersandgroups/api/ui/fields/SelectOption;>;")]
		[global::IKVM.Attributes.LineNumberTable(39)]
		public virtual global::java.util.List getOptions()
		{
			return options;
		}

		private int totalCount;

		[global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/usersandgroups/api/ui/fields/SelectOption;>;")]
		private global::java.util.List options;
	}
}
