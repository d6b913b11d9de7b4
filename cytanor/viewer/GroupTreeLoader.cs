/*
 * Reads a group tree from the page's report data on a background thread and passes the resulting
 * ViewState array to the page. StartLoading stores the reload flag and starts a thread running
 * run, which resets offset and nodes before reading. Token 90 opens a counted list of entries,
 * each one token 91, a size and one node record.
 */
namespace cytanor.viewer
{
    using global::java.lang;

	internal class GroupTreeLoader : TokenReader, java.lang.Runnable
	{
		public static RenderData CreateSubreportData(ViewState node, RenderData rd)
		{
			RenderData renderData = rd.getCopy();
			if (renderData == null)
			{
				return null;
			}
			string value = new StringBuilder().append("type=3&instance=").append(node.GetCode()).append(node.GetName()).toString();
			renderData.setReportProperty("subreport", value);
			renderData.setReportTitle(node.GetTitle());
			return renderData;
		}
		
		private IReportPage page;
		private ViewState[] nodes;
		private bool reload = false;
		
		public GroupTreeLoader(ReportView rv, IReportPage reportPage)
		{
			page = reportPage;
		}
		
		public virtual void StartLoading(bool reloadTree)
		{
			reload = reloadTree;
			new Thread(this).start();
		}
		
		public override void run()
		{
			RenderData reportData = page.getReportData();
			offset = 0;
			nodes = null;
			try
			{
				data = reportData.getGroupTree();
				if (data != null)
				{
					readTokens();
				}
			}
			catch (global::System.Exception exception)
			{
				// Exceptions with no Java counterpart are rethrown and so skip LoadSections; an
				// interrupted thread shows no error.
				Exception cause = global::ikvm.runtime.Util.mapException(exception) as Exception;
				if (cause == null)
				{
					throw;
				}
				if (!Thread.currentThread().isInterrupted())
				{
					ViewerException viewerException = ViewerException.createViewerExceptionWithMessage(i18n.Messages.getMsg("error.grouptree.data_could_not_be_read"), cause);
					Throwable.instancehelper_initCause(viewerException, cause);
					page.showError(viewerException);
				}
			}
			// nodes may be null here, or only partly filled after an error.
			page.LoadSections(nodes, reload);
		}
		
		private void ReadNode(int index)
		{
			// Cut to a signed byte, then passed on as an unsigned byte, so a read value of 300
			// ends up as 44.
			int level = (sbyte)readInt();
			int kind = (sbyte)readInt();
			int number = readInt();
			string name = readString();
			string title = readString();
			if (String.instancehelper_length(title) == 0)
			{
				title = "    ";
			}
			int x = readInt();
			int y = readInt();
			int width = readInt();
			int height = readInt();
			ViewState node = new ViewState();
			node.SetHeader((byte)level, (byte)kind, number, name, title);
			node.SetBounds(x, y, width, height);
			nodes[index] = node;
		}
		
        protected internal override bool load(int maintoken)
		{
			if (maintoken == 90)
			{
				int count = readInt();
				nodes = new ViewState[count];
				int index = 0;
				while (true)
				{
					// Slots not reached before the data runs out stay null.
					if (index >= count || offset >= data.Length)
					{
						break;
					}
					int token = readInt();
					if (token != 91)
					{
						string text = i18n.Messages.getMsg("error.grouptree.grouptreenode_expected");
						throw new ViewerException(text);
					}
					tokenSize = readInt();
					oldOffset = offset;
					ReadNode(index);
					// Skips to the entry's declared end, so a record longer than ReadNode reads
					// does not misalign the next token.
					offset = oldOffset + tokenSize;
					index++;
				}
			}
			else
			{
				return base.load(maintoken);
			}
			return true;
		}
	}
}
