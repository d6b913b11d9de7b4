/*
 * Fills a read-only prompt editor for a Boolean prompt so that it offers true and false once each.
 * Incoming values are reduced to single values, with a range contributing its start value, and
 * each value is cast to Boolean.
 */
using System;

namespace cytanor.viewer
{
	[Serializable]
	public class PromptValueDialog : PromptPanel
	{
		public PromptValueDialog(javax.swing.JDialog jdialog, PromptData promptdata):base(jdialog, promptdata, false)
		{
			GetEditor().setEditable(false);
		}
		
		internal override void  ApplyValues(java.util.Vector vector)
		{
			bool flag = true;
			int i = 0;
			int j = 0;
			for (int ds = 0; ds < vector.size(); ds++)
			{
				SinglePromptValue singlepromptvalue;
				if (vector.elementAt(ds) is RangePromptValue)
				{
					singlepromptvalue = ((RangePromptValue) vector.elementAt(ds)).getStartValue();
				}
				else
				{
					singlepromptvalue = (SinglePromptValue) vector.elementAt(ds);
				}
				if (singlepromptvalue.getValue() != null)
				{
					// Only the first true and the first false value are added; i and j record that
					// each has been seen.
					if ((((java.lang.Boolean) singlepromptvalue.getValue()).booleanValue() == flag) && i == 0)
					{
						i = 1;
						Editor.AddValue(singlepromptvalue);
					}
					if ((!((java.lang.Boolean) singlepromptvalue.getValue()).booleanValue()) && j == 0)
					{
						j = 1;
						Editor.AddValue(singlepromptvalue);
					}
				}
				if (vector.size() > 0)
				{
					SinglePromptValue singlepromptvalue1;
					if (vector.elementAt(0) is RangePromptValue)
					{
						singlepromptvalue1 = ((RangePromptValue) vector.elementAt(0)).getStartValue();
					}
					else
					{
						singlepromptvalue1 = (SinglePromptValue) vector.elementAt(0);
					}
					Editor.SetValue(singlepromptvalue1);
				}
			}
			// A changeable prompt gets any missing choice added with an empty description, so both
			// false and true are offered.
			if (j == 0 && Prompt.isChangeable())
			{
				Editor.AddValue(new SinglePromptValue(java.lang.Boolean.FALSE, "", 8));
			}
			if (i == 0 && Prompt.isChangeable())
			{
				Editor.AddValue(new SinglePromptValue(java.lang.Boolean.TRUE, "", 8));
			}
		}
	}
}
