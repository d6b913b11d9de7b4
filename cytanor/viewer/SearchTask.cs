/*
 * Searches the report data and feeds the result to a navigation panel. run stores the returned
 * bytes in the inherited data field and reads them as tokens; load turns token 50 into an Open
 * call carrying its page text ranges and token 51 into a Select call, then hands every token to
 * the base reader.
 */
namespace cytanor.viewer
{
	internal class SearchTask : TokenReader
	{
		private INavigationPanel navigationPanel;
		internal string query;
		internal int startIndex;
		internal int maxResults;
		private bool canceled;

		public SearchTask(INavigationPanel navigationPanel, string query, int startIndex, int maxResults)
		{
			this.navigationPanel = navigationPanel;
			this.query = query;
			this.startIndex = startIndex;
			this.maxResults = maxResults;
		}

		public override void run()
		{
			RenderData reportData = this.navigationPanel.getReportData();
			this.data = reportData.search(this.query, this.startIndex, this.maxResults);
			this.readTokens();
		}

		protected internal override bool load(int token)
		{
			// Once cancel is set, every token gets false here and never reaches the base reader.
			if (this.canceled)
			{
				return false;
			}
			switch (token)
			{
			case 50:
			{
				int index = this.readInt();
				string str1 = this.readString();
				string str2 = this.readString();
				string str3 = this.readString();
				int num = this.readInt();
				PageTextRange[] array = new PageTextRange[num];
				int i = 0;
				// Ranges are read only within the token's bytes and below the declared count; a
				// short token leaves the remaining slots null.
				while (this.offset < this.oldOffset + this.tokenSize && i < num)
				{
					int value1 = this.readInt();
					int value2 = this.readInt();
					int value3 = this.readInt();
					int value4 = this.readInt();
					array[i] = new PageTextRange(value1, value2, value3, value4, index);
					i++;
				}
				this.navigationPanel.Open(str1, str2, str3, array);
				break;
			}
			case 51:
			{
				int number = this.readInt();
				long value = this.read8ByteLong();
				this.navigationPanel.Select(number, value);
				break;
			}
			}
			return base.load(token);
		}

		internal virtual void cancel()
		{
			this.canceled = true;
		}

		internal virtual bool isCanceled()
		{
			return this.canceled;
		}
	}
}
