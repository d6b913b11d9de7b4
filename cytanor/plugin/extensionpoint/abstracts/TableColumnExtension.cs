/*
 * Describes a table column contributed by an extension: the column definition class name, the
 * header text and the header image name. All three are fixed at construction and exposed through
 * read-only getters.
 */
namespace cytanor.plugin.extensionpoint.abstracts
{
	[global::cytanor.annotations.JsonData]
	public abstract class TableColumnExtension : global::cytanor.plugin.extensionpoint.abstracts.AbstractExtension
	{
		private string columnDefinitionClass;

		private string headerString;

		private string headerImageName;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 137, 162, 106,
			104, 104, 105
		})]
		public TableColumnExtension(string extensionID, string columnDefinitionClass, string headerString, string headerImageName)
			: base(extensionID)
		{
			this.columnDefinitionClass = columnDefinitionClass;
			this.headerString = headerString;
			this.headerImageName = headerImageName;
		}

		/// <summary>
		/// Returns the columnDefinitionClass constructor argument.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(35)]
		public virtual string getExtensionClass()
		{
			return this.columnDefinitionClass;
		}

		/// <summary>
		/// Returns the headerString constructor argument, the second string after the ID.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(43)]
		public virtual string getHeaderDisplayString()
		{
			return this.headerString;
		}

		/// <summary>
		/// Returns the headerImageName argument; it may be null if the caller passed none.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(51)]
		public virtual string getHeaderImageName()
		{
			return this.headerImageName;
		}
	}
}
