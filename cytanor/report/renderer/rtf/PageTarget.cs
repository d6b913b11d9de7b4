using cytanor.shared.utils;

namespace cytanor.report.renderer.rtf
{
	/// <summary>
	/// Places a frame (positioned paragraph) on the RTF page: page-relative position and size in
	/// twips, as the \phpg\pvpg\posx\posy\absw\absh control words.
	/// </summary>
	internal class PageTarget : java.lang.Object
	{
		private static readonly byte[] ExactHeightSign = BaseUtils.getBytes("-");

		private static readonly byte[] WrapAround = BaseUtils.getBytes("\\wraparound");

		private static readonly byte[] NoWrap = BaseUtils.getBytes("\\nowrap");

		private readonly RtfDocumentWriter document;

		internal PageTarget(RtfDocumentWriter document)
		{
			this.document = document;
		}

		/// <summary>
		/// Writes the frame position. exactHeight fixes the height (otherwise it is a minimum);
		/// wrap lets text flow around the frame.
		/// </summary>
		internal virtual void WriteShapePosition(MemoryStream ms, int left, int top, int width, int height, bool exactHeight, bool wrap)
		{
			ms.write(RtfWriter.HorizPosPage);
			ms.write(RtfWriter.VertPosPage);
			ms.write(RtfTokens.PosXToken);
			ms.writeIntAsString(left);
			ms.write(RtfTokens.PosYToken);
			ms.writeIntAsString(top);
			ms.write(RtfTokens.AbsWidthToken);
			ms.writeIntAsString(width);
			ms.write(RtfTokens.AbsHeightToken);
			if (exactHeight)
			{
				ms.write(ExactHeightSign);
			}
			ms.writeIntAsString(height);
			ms.write(wrap ? WrapAround : NoWrap);
		}
	}
}
