using cytanor.shared.utils;
using java.awt.color;

namespace cytanor.report.renderer.pdf.model
{
	/// <summary>
	///       A stream with the content of an ICC color profile with three color components.
	/// </summary>
	public class IccColorSpace : StreamObject
	{
		private ICC_Profile profile;

		public static void InitStatics()
		{
		}

		public IccColorSpace(PdfContext context, ICC_Profile iccp)
			: base(context, PdfObject.ObjectKind.Indirect)
		{
			profile = iccp;
		}

		protected internal override void WriteDictionaryEntries(MemoryStream ms)
		{
			base.WriteDictionaryEntries(ms);
			// The component count is always 3, so a profile with another number of components
			// would be described wrongly.
			ms.writeASCII("/N 3");
		}

		protected internal override byte[] GetData()
		{
			return profile.getData();
		}

		static IccColorSpace()
		{
			StreamObject.InitializeClass();
		}
	}
}
