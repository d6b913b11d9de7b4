/*
 * Reads a token stream and turns token 5 into a ViewerSettings object, which it passes to the
 * scroll pane. load returns false after it handles token 5 and true for every other token.
 */
namespace cytanor.viewer
{
	public class TokenProcessor : TokenReader
	{
		internal ReportScrollPane handler;

		public TokenProcessor(ReportScrollPane handler)
		{
			this.handler = handler;
		}

		public virtual void ProcessTokens()
		{
			readTokens();
		}

		protected internal override bool load(int token)
		{
			if (token == 5)
			{
				ViewerSettings settings = new ViewerSettings();
				// The fields are read in a fixed order: flag mask, item count, that many strings,
				// caption, then location. Each of nine mask bits sets one option; for example,
				// flags 65 sets C (bit 1) and B (bit 64).
				int flags = readInt();
				settings.IsOptionC = (flags & 1) > 0;
				settings.IsOptionD = (flags & 2) > 0;
				settings.IsOptionE = (flags & 4) > 0;
				settings.IsOptionF = (flags & 8) > 0;
				settings.IsOptionG = (flags & 16) > 0;
				settings.IsOptionH = (flags & 32) > 0;
				settings.IsOptionB = (flags & 64) > 0;
				settings.IsOptionA = (flags & 128) > 0;
				settings.IsOptionI = (flags & 256) > 0;
				int count = readInt();
				settings.Items = new global::java.util.ArrayList();
				for (int i = 0; i < count; i++)
				{
					settings.Items.add(readString());
				}
				settings.Caption = readString();
				settings.Location = readString();
				this.handler.ApplyRenderState(settings);
				return false;
			}
			return true;
		}
	}
}
