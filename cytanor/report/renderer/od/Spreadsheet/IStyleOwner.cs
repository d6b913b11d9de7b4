using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.od.Spreadsheet
{
	/// <summary>
	/// Base of the named styles in the spreadsheet's style parts (cell, column, row, table, text,
	/// paragraph, graphic, number and date styles, font faces, gradients, fills). A style is
	/// registered by value in an <see cref="IdRegistry"/>: equal styles share one entry, and the
	/// entry gets its name from the number the registry hands out. By default the style is written as
	/// a style:style element with its name and family; subclasses add their properties inside it.
	/// </summary>
	internal abstract class IStyleOwner : OdsElement
	{
		private string name;

		private readonly string family;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal IStyleOwner(OdsWriter writer, string family)
			: base(writer)
		{
			this.family = family;
		}

		internal virtual string getName()
		{
			return name;
		}

		internal virtual void setName(string name)
		{
			this.name = name;
		}

		/// <summary>Gives the style its name from the number its registry hands out.</summary>
		internal abstract void SetNumberedName(int i);

		/// <summary>Opens style:style with the name and family; subclasses write their properties after.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteOpen()
		{
			OdsWriter writer = GetWriter();
			writer.StartElement("style:style");
			writer.WriteAttribute("style:name", getName());
			writer.WriteAttribute("style:family", family);
		}

		/// <summary>Closes the element <see cref="WriteOpen"/> opened.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteAttributes()
		{
			GetWriter().EndElement();
		}

		/// <summary>The name is handed out after registration, so only the family counts here.</summary>
		public override int hashCode()
		{
			return 31 + ((family != null) ? global::java.lang.String.instancehelper_hashCode(family) : 0);
		}

		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			IStyleOwner other = (IStyleOwner)obj;
			return (family == null) ? other.family == null : global::java.lang.String.instancehelper_equals(family, other.family);
		}
	}
}
