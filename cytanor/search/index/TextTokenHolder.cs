namespace cytanor.search.index
{
	/// <summary>
	/// In-memory token index of a select field's value-to-text map: the tokens of each display
	/// text point to the value's key, so a query on the display text finds the keys to search
	/// for. TagIndex keeps one per distinct map.
	/// </summary>
	internal sealed class TextTokenHolder : java.lang.Object
	{
		private readonly LeafLayer tokens = new LeafLayer();

		internal TextTokenHolder()
		{
		}

		internal void addToken(System.IComparable key, string token)
		{
			tokens.add(key, token);
		}

		/// <summary>
		/// Adds to the holder the keys whose display text has a token matching the condition.
		/// </summary>
		internal bool search(object token, cytanor.search.command.SearchCondition condition, SearchResultHolder holder, string tag, string text)
		{
			return tokens.search(token, condition, holder, tag, text);
		}
	}
}
