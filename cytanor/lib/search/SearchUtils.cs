using java.awt;
using java.util;
using javax.swing;

namespace cytanor.lib.search
{
    /// <summary>
    /// Builds the search entries of a component tree for the "find a setting" search: one entry
    /// per visible text (labels, buttons, titled borders, tab titles), each showing its component
    /// highlighted. A Searchable below the root gives its own entries; the texts of a tab or an
    /// expandable part also get the step that opens it, added after the inner steps, so it runs
    /// first when the entry is shown.
    /// </summary>
    public class SearchUtils : java.lang.Object
    {
        private Set ignoreMatches = new TreeSet();

        public SearchUtils()
        {
        }

        /// <summary>
        /// Texts in this set make no entry.
        /// </summary>
        public virtual void setIgnoreMatchesList(Set ignore)
        {
            ignoreMatches = (ignore != null) ? ignore : new TreeSet();
        }

        public virtual List getSearchEntries(Component root)
        {
            List result = new ArrayList();
            if (root != null)
            {
                collect(root, result, true);
            }
            return result;
        }

        private void collect(Component c, List result, bool isRoot)
        {
            if (!isRoot && c is Searchable)
            {
                result.addAll(((Searchable)c).getSearchEntries(this));
                return;
            }
            if (c is JComponent)
            {
                JComponent jc = (JComponent)c;
                if (jc.getBorder() is javax.swing.border.TitledBorder)
                {
                    add(((javax.swing.border.TitledBorder)jc.getBorder()).getTitle(), jc, result);
                }
                if (c is JLabel)
                {
                    add(((JLabel)c).getText(), jc, result);
                }
                else if (c is AbstractButton)
                {
                    add(((AbstractButton)c).getText(), jc, result);
                }
            }
            if (c is JTabbedPane)
            {
                JTabbedPane tabs = (JTabbedPane)c;
                for (int i = 0; i < tabs.getTabCount(); i++)
                {
                    List inner = new ArrayList();
                    add(tabs.getTitleAt(i), tabs, inner);
                    Component tab = tabs.getComponentAt(i);
                    if (tab != null)
                    {
                        collect(tab, inner, false);
                    }
                    StepOpenTab step = new StepOpenTab(tabs, i);
                    Iterator it = inner.iterator();
                    while (it.hasNext())
                    {
                        SearchEntry entry = (SearchEntry)it.next();
                        entry.addShowStep(step);
                        entry.addPathName(tabs.getTitleAt(i));
                    }
                    result.addAll(inner);
                }
                return;
            }
            if (c is Container)
            {
                Component[] children = ((Container)c).getComponents();
                for (int i = 0; i < children.Length; i++)
                {
                    collect(children[i], result, false);
                }
            }
        }

        private void add(string text, JComponent component, List result)
        {
            if (text == null)
            {
                return;
            }
            // HTML texts are searched by their words, without the tags.
            text = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_replaceAll(text, "<[^>]*>", " "));
            if (text.Length == 0 || ignoreMatches.contains(text))
            {
                return;
            }
            SearchEntry entry = new SearchEntry(text, component);
            entry.addShowStep(new StepHighlight(component));
            result.add(entry);
        }
    }
}
