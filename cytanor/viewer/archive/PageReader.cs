namespace cytanor.viewer.archive
{
	/// <summary>
	/// Reads a page packet for what an archive needs to know about it: the server version that
	/// made it (token 0), a render error it carries (token 1), whether it asks for prompts (token
	/// 80), and the highest embedded font number its text runs name (token 10), so the archive can
	/// store fonts 1 to that number. Unlike the viewer's readers it keeps these instead of throwing.
	/// </summary>
	internal sealed class PageReader : TokenReader
	{
		private string ccVersion;

		private ViewerException error;

		private bool needsPrompts;

		private int highestFontId = -1;

		internal PageReader(byte[] data)
		{
			this.data = data;
		}

		protected internal override void readTokens()
		{
			base.readTokens();
		}

		internal string getCCVersion()
		{
			return ccVersion;
		}

		/// <summary>The render error of the page, or null.</summary>
		internal ViewerException getError()
		{
			return error;
		}

		/// <summary>Whether the page is a prompt request instead of a page.</summary>
		internal bool isPromptRequest()
		{
			return needsPrompts;
		}

		/// <summary>The highest embedded font number on the page, or -1 when it embeds none.</summary>
		internal int getHighestFontId()
		{
			return highestFontId;
		}

		protected internal override bool load(int token)
		{
			switch (token)
			{
			case 0:
				ccVersion = readString();
				return true;
			case 1:
				error = readError();
				return true;
			case 80:
				needsPrompts = readPrompts() != null;
				return true;
			case 10:
				// Each run record: a tag, its length, then name, style, size, font number and glyph count.
				while (offset < oldOffset + tokenSize)
				{
					readInt();
					int length = readInt();
					int start = offset;
					readString();
					readInt();
					readInt();
					int fontId = readInt();
					if (fontId > highestFontId)
					{
						highestFontId = fontId;
					}
					offset = start + length;
				}
				return true;
			default:
				return true;
			}
		}
	}
}
