/*
 * Brings a control into view as a search step. A two-or-more element array is read as a list plus
 * the value to select in it. A shorter array is read as a toggle button to click. Any other
 * element types surface as IllegalStateException.
 */
namespace cytanor.lib.search
{
	public class StepOpenControl : object, cytanor.lib.search.ShowStep
	{
		private object[] objects;

		public StepOpenControl(object[] activateObjects)
		{
			objects = activateObjects;
		}

		public virtual void performShowStep()
		{
			try
			{
				if (objects.Length > 1)
				{
					javax.swing.JList list = (javax.swing.JList)objects[0];
					// Acts only when the control is on screen, so hidden panels are left
					// untouched.
					if (list.isShowing())
					{
						list.setSelectedValue(objects[1], true);
					}
				}
				else
				{
					javax.swing.JToggleButton button = (javax.swing.JToggleButton)objects[0];
					if (button.isShowing())
					{
						button.doClick();
					}
				}
			}
			catch (System.InvalidCastException e)
			{
				throw new java.lang.IllegalStateException("Unknown activateObjects in ControlPanel", e);
			}
		}

		public virtual string getPathName()
		{
			try
			{
				if (objects.Length > 1)
				{
					return objects[1].ToString();
				}
				string text = ((javax.swing.JToggleButton)objects[0]).getText();
				// Buttons that show only an icon have empty text, so the tooltip is used as the
				// name instead.
				return text == "" ? ((javax.swing.JToggleButton)objects[0]).getToolTipText() : text;
			}
			catch (System.InvalidCastException e)
			{
				throw new java.lang.IllegalStateException("Unknown activateObjects in ControlPanel", e);
			}
		}
	}
}
