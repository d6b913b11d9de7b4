using java.lang;

namespace cytanor.search.command
{
	/// <summary>
	/// Cuts a free-text search phrase for TextSearchCommandBuilder. next() reads the next token and
	/// tells its kind: 0 at the end, 1 for the text before a colon (it ends with the name of a
	/// tag, possibly after the value of the previous tag), 2 for plain text up to the end, 3 for
	/// text in double quotes (taken as it is). getToken() gives the text of the token just read.
	/// </summary>
	internal sealed class SearchPhraseLexer : Object
	{
		private readonly string text;
		private int pos;
		private string token;

		internal SearchPhraseLexer(string text)
		{
			this.text = (text == null) ? "" : text;
		}

		internal int next()
		{
			while (pos < text.Length && Character.isWhitespace(text[pos]))
			{
				pos++;
			}
			if (pos >= text.Length)
			{
				token = null;
				return 0;
			}
			if (text[pos] == '"')
			{
				int close = text.IndexOf('"', pos + 1);
				int end = (close < 0) ? text.Length : close;
				token = text.Substring(pos + 1, end - pos - 1);
				pos = (close < 0) ? text.Length : close + 1;
				return 3;
			}
			int start = pos;
			while (pos < text.Length && text[pos] != ':' && text[pos] != '"')
			{
				pos++;
			}
			token = String.instancehelper_trim(text.Substring(start, pos - start));
			if (pos < text.Length && text[pos] == ':')
			{
				pos++;
				return 1;
			}
			return 2;
		}

		internal string getToken()
		{
			return token;
		}
	}
}
