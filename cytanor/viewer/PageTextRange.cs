/*
 * Holds a line span, a character index span and a page number as plain fields, all set by the
 * constructor.
 */
namespace cytanor.viewer
{
	using global::java.lang;

	public class PageTextRange : Object
	{
		internal int FirstLine;

		internal int LastLine;

		internal int StartIndex;

		internal int EndIndex;

		internal int page;

		public PageTextRange(int firstLine, int lastLine, int startIndex, int endIndex, int pageNumber)
		{
			FirstLine = firstLine;
			LastLine = lastLine;
			StartIndex = startIndex;
			EndIndex = endIndex;
			page = pageNumber;
		}
	}
}
