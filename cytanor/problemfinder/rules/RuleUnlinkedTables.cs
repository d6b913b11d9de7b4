/*
 * Reports tables that are not connected through joins, and join graphs that form a cycle.
 * findErrors gathers every alias of every datasource into a map. It then walks the joins from the
 * first join's two ends, removing each alias it reaches, and reports an error if any alias
 * remains. check, the per-section hook, returns null, so all findings come from findErrors.
 */
namespace cytanor.problemfinder.rules
{
    using System;
    using global::java.awt.@event;
    using global::java.util;
    using global::cytanor.problemfinder;
    using global::cytanor.problemfinder.i18n;
    using global::cytanor.report;
    using global::javax.swing;

    public class RuleUnlinkedTables : AbstractRuleSection
    {
        /// <summary>
        /// Depth-first walk: the alias is removed before its joins are scanned, so a second visit
        /// finds nothing and returns, which ends the recursion on cyclic joins. An alias missing
        /// from the map also ends the walk. Joins are matched by Equals on their TableSource; for
        /// example, with joins A-B and C-D, starting at A removes A and B and leaves C and D.
        /// </summary>
        private void removeLinkedTables(string text, Map map, Vector vector)
        {
            TableSource tableSource = (TableSource) map.remove(text);
            if (tableSource == null)
            {
                return;
            }
            Iterator iterator = vector.iterator();
            while (iterator.hasNext())
            {
                Join join = (Join) iterator.next();
                if (join.getSourceTableSource().Equals(tableSource))
                {
                    this.removeLinkedTables(join.getTargetAlias(), map, vector);
                }
                if (join.getTargetTableSource().Equals(tableSource))
                {
                    this.removeLinkedTables(join.getSourceAlias(), map, vector);
                }
            }
        }
    
        public RuleUnlinkedTables()
        {
        }
    
        public override List findErrors(Engine engine)
        {
            LinkedList linkedList = new LinkedList();
            if (engine == null)
            {
                return linkedList;
            }
            // A ReportException stops the scan; errors already added are still returned, and the
            // exception is only logged in debug mode.
            try
            {
                DatabaseTables databaseTables = engine.getDatabaseTables();
                // An alias repeated in a later datasource overwrites the earlier entry, so it
                // counts once.
                HashMap hashMap = new HashMap(20);
                int num = 0;
                while (num < databaseTables.getDatasourceCount())
                {
                    Datasource datasource = databaseTables.getDatasource(num);
                    string[] aliasList = datasource.getAliasList();
                    int length = aliasList.Length;
                    int i = 0;
                    while (i < length)
                    {
                        string text = aliasList[i];
                        TableSource tableSource = datasource.getTableSource(text);
                        hashMap.put(text, tableSource);
                        i++;
                    }
                    num++;
                }
                Vector joinsEntries = databaseTables.getJoinsEntries();
                // With fewer than two aliases nothing is checked, not even for cycles.
                if (hashMap.size() < 2)
                {
                    return linkedList;
                }
                else if (joinsEntries.isEmpty())
                {
                    // With no joins at all, each alias gets its own error, and the HashMap's key
                    // order decides the order of these errors.
                    Iterator iterator = hashMap.keySet().iterator();
                    while (iterator.hasNext())
                    {
                        string text2 = (string) iterator.next();
                        string msg = Msg.getMsg("ProblemFinder.Rule.UnlinkedTables.warn", text2);
                        linkedList.add(new ProblemFinderWarningImpl(ProblemFinderWarning.Sources.DataTableInstance, ProblemFinderWarning.Type.ErrorInstance, this, msg, msg, new AbstractAction[0]));
                    }
                    return linkedList;
                }
                else
                {
                    Join join = (Join) joinsEntries.get(0);
                    this.removeLinkedTables(join.getSourceAlias(), hashMap, joinsEntries);
                    // The second call usually finds the target already removed, since the first
                    // walk reaches it through this same join.
                    this.removeLinkedTables(join.getTargetAlias(), hashMap, joinsEntries);
                    // Any remaining aliases give a single error that names none of them, and the
                    // cycle test runs regardless.
                    if (hashMap.size() > 0)
                    {
                        string msg2 = Msg.getMsg("ProblemFinder.Rule.UnlinkedTables.warn2");
                        linkedList.add(new ProblemFinderWarningImpl(ProblemFinderWarning.Sources.DatabaseInstance, ProblemFinderWarning.Type.ErrorInstance, this, msg2, msg2, new AbstractAction[0]));
                    }
                    if (databaseTables.joinsContainCycle())
                    {
                        string msg3 = Msg.getMsg("ProblemFinder.Rule.UnlinkedTables.warn3");
                        linkedList.add(new ProblemFinderWarningImpl(ProblemFinderWarning.Sources.DatabaseInstance, ProblemFinderWarning.Type.ErrorInstance, this, msg3, msg3, new AbstractAction[0]));
                    }
                }
            }
            catch (ReportException reportException)
            {
                ReportException reportException1 = reportException;
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug(reportException1);
                }
            }
            return linkedList;
        }
    
        public override string getRuleLabel()
        {
            return Msg.getMsg("ProblemFinder.Rule.UnlinkedTables.label");
        }
    
        public override ProblemFinderWarning check(Engine engine, Section section)
        {
            return null;
        }
    }
}
