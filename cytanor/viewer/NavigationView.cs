namespace cytanor.viewer
{
	/// <summary>
	/// The navigation side panel of a report view: a set of named tabs that can be added, found by
	/// name, shown and removed; it hides itself when it has no tabs.
	/// </summary>
	public interface NavigationView
	{
		int getNavigationTabIndex(string name);

		int getNavigationTabsCount();

		void addNavigationTab(string title, NavigationTab tab);

		void showNavigationTab(int tabIndex);

		void removeNavigationTab(int index);

		bool isVisible();

		void setVisible(bool visible);
	}
}
