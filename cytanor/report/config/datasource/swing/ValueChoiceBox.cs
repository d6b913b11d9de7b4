namespace cytanor.report.config.datasource.swing
{
	/// <summary>
	/// Combo box for a driver property with a fixed set of choices: it lists the display names
	/// of the choices and reads and writes their stored values. A value that is no choice (such
	/// as a catalog name) is listed as it is.
	/// </summary>
	[System.Serializable]
	public class ValueChoiceBox : javax.swing.JComboBox
	{
		/// <summary>Stored value to display name, in the order of the choices.</summary>
		private java.util.Map choices = new java.util.LinkedHashMap();

		public ValueChoiceBox()
		{
		}

		/// <summary>
		/// Sets the choices (stored value to display name) and lists their display names.
		/// </summary>
		public virtual void setChoices(java.util.Map valueChoice)
		{
			choices = new java.util.LinkedHashMap(valueChoice);
			removeAllItems();
			java.util.Iterator iterator = choices.values().iterator();
			while (iterator.hasNext())
			{
				addItem(iterator.next());
			}
		}

		/// <summary>Selects the choice stored under the value, or the value itself.</summary>
		public virtual void setValue(string value)
		{
			object item = choices.containsKey(value) ? choices.get(value) : value;
			if (item != null && !"".Equals(item) && !ContainsItem(item))
			{
				addItem(item);
			}
			setSelectedItem(item);
		}

		/// <summary>
		/// The stored value of the selected choice, the selected text where it is no choice, or ""
		/// with nothing selected.
		/// </summary>
		public virtual string getValue()
		{
			object selected = getSelectedItem();
			if (selected == null)
			{
				return "";
			}
			java.util.Iterator iterator = choices.entrySet().iterator();
			while (iterator.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
				if (selected.Equals(entry.getValue()))
				{
					return (string)entry.getKey();
				}
			}
			return selected.ToString().Trim();
		}

		private bool ContainsItem(object item)
		{
			for (int i = 0; i < getItemCount(); i++)
			{
				if (item.Equals(getItemAt(i)))
				{
					return true;
				}
			}
			return false;
		}
	}
}
