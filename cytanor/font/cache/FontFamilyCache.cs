/*
 * Keeps a static, process-wide list of font families in which families that compare equal share
 * one slot, with the extra families hung off it as a chain through setNext and getNext. refresh
 * must run first, because the list starts null. Register is then called per family and counts each
 * call in LEVEL. RebuildFamilies flattens the chains into separate entries, cuts every link, drops
 * problematic families and sorts by name. GetFamilies hands out copies of the result.
 */
using System;

namespace cytanor.font.cache
{
    public class FontFamilyCache : global::java.lang.Object
    {
        private static global::java.util.List fonts;
        /// <summary>
        /// Counts Register calls since the last rebuild, including calls that only merge into an
        /// existing slot. Zero means the list is already rebuilt, and RebuildFamilies then returns
        /// at once.
        /// </summary>
        private static int LEVEL;

        public static void RebuildFamilies()
        {
            if (LEVEL == 0)
            {
                return;
            }
            // Created only when a chain is found. It is filled during the loop but added to the
            // list afterwards, because adding to the list while its iterator is live would break
            // the iteration.
            global::java.util.ArrayList collectedToBeAdded = null;
            global::java.util.Iterator iter = fonts.iterator();
            while (iter.hasNext())
            {
                global::cytanor.font.FontFamily ff = (global::cytanor.font.FontFamily)iter.next();
                if (ff.isPlain())
                {
                    // Plain families that are not embedded are only logged and are left in the
                    // list; the final pass below cuts their chains.
                    if (!ff.isEmbedded())
                    {
                        // The check skips building the message string when debug logging is off.
                        if (global::cytanor.logging.LogManager.getApplicationLogger().isDebug())
                        {
                            global::cytanor.logging.LogManager.getApplicationLogger().debug(new global::java.lang.StringBuilder().append((object)"Not emb"
                            + "edded font family object found: ").append(ff.getName())
                            .toString());
                        }
                        continue;
                    }
                    // An embedded plain family drops whatever chain Register attached to it.
                    ff.setNext(null);
                }
                else
                {
                    global::cytanor.font.FontFamily faceFF = ff.getNext();
                    if (faceFF != null)
                    {
                        // A styled head with a chain is switched to its face name, along with
                        // every family behind it. The chained families are queued to become list
                        // entries of their own.
                        ff.switchToFaceName();
                        if (collectedToBeAdded == null)
                        {
                            collectedToBeAdded = new global::java.util.ArrayList();
                        }
                        while (true)
                        {
                            faceFF.switchToFaceName();
                            collectedToBeAdded.add(faceFF);
                            global::cytanor.font.FontFamily next = faceFF.getNext();
                            faceFF = next;
                            if (next == null)
                                break;
                        }
                    }
                    else
                    {
                        // A styled family standing alone gets the alias of its style-specific
                        // normalized name copied onto its plain-style name (style 0), in both the
                        // alias table and the font factory.
                        string name = global::cytanor.font.cache.FontNameNormalizer.NormalizeFontName(ff.getName(), ff.getStyle());
                        string namePlain = global::cytanor.font.cache.FontNameNormalizer.NormalizeFontName(ff.getName(), 0);
                        global::cytanor.font.cache.FontAliasTable.CopyAlias(name, namePlain);
                        global::cytanor.font.truetype.FontFactory.AddAlias(name, namePlain);
                    }
                }
            }
            if (collectedToBeAdded != null)
            {
                fonts.addAll(collectedToBeAdded);
            }
            // Clears every remaining link, including those of the skipped plain families and of
            // the newly added entries, so no chain outlives the rebuild.
            global::java.util.Iterator iter2 = fonts.iterator();
            while (iter2.hasNext())
            {
                global::cytanor.font.FontFamily ff = (global::cytanor.font.FontFamily)iter2.next();
                ff.setNext(null);
            }
            // Problematic families are dropped and the rest are sorted by name. The field is then
            // pointed at this new list rather than changed in place, and later Register calls work
            // on it.
            global::java.util.List sortedFonts = (global::java.util.List)fonts.stream().filter((global::java.util.function.Predicate)(object)new global::cytanor.font.cache.FontFamilyCache.UsablePredicate()).sorted((global::java.util.Comparator)(object)new global::cytanor.font.cache.FontFamilyCache.NameComparer()).collect(global::java.util.stream.Collectors.toList());
            fonts = sortedFonts;
            LEVEL = 0;
        }

        public static global::java.util.List GetFamilies()
        {
            // Returns a shallow copy: callers may change the list without touching the cache, but
            // the family objects are shared.
            return (global::java.util.List)(object)new global::java.util.ArrayList(fonts);
        }

        public static void refresh()
        {
            // Discards everything registered so far. LEVEL is not reset, so a pending rebuild
            // still runs.
            fonts = new global::java.util.ArrayList();
        }

        public static void Register(global::cytanor.font.FontFamily ff)
        {
            LEVEL++;
            // A linear scan with equals, so equal families end up in at most one slot. A family
            // that matches nothing is appended at the end.
            for (int i = 0; i < fonts.size(); i++)
            {
                global::cytanor.font.FontFamily cachedFF = (global::cytanor.font.FontFamily)fonts.get(i);
                if (cachedFF.equals(ff))
                {
                    // A plain family always takes over the slot. It inherits the chain of a cached
                    // plain family, or puts a cached styled family behind itself as the chain's
                    // first link.
                    if (ff.isPlain())
                    {
                        if (cachedFF.isPlain())
                        {
                            ff.setNext(cachedFF.getNext());
                        }
                        else
                        {
                            ff.setNext(cachedFF);
                        }
                        fonts.set(i, ff);
                    }
                    else
                    {
                        // A styled family never displaces a plain one; it is merged into the plain
                        // family with addOrReplace.
                        if (cachedFF.isPlain())
                        {
                            cachedFF.addOrReplace(ff);
                        }
                        else
                        {
                            // Between two styled families, the same style replaces the slot and
                            // keeps its chain, while a different style is merged into the cached
                            // one.
                            if (ff.getStyle() == cachedFF.getStyle())
                            {
                                ff.setNext(cachedFF.getNext());
                                fonts.set(i, ff);
                            }
                            else
                            {
                                cachedFF.addOrReplace(ff);
                            }
                        }
                    }
                    return;
                }
            }
            fonts.add(ff);
        }

        private static int CompareByName(global::cytanor.font.FontFamily ff1, global::cytanor.font.FontFamily ff2)
        {
            // Compares names case-sensitively. The stream sort is stable, so families with equal
            // names keep their list order.
            return global::java.lang.String.instancehelper_compareTo(ff1.getName(), ff2.getName());
        }

        private static bool IsUsable(global::cytanor.font.FontFamily ff)
        {
            return (ff).getIsProblematic() ? false : true;
        }

        internal FontFamilyCache() { }

        /// <summary>
        /// Adapts IsUsable for the stream filter; the other members forward to the interface's
        /// default implementations.
        /// </summary>
        private sealed class UsablePredicate : global::java.util.function.Predicate
        {
            internal UsablePredicate() {}

            public bool test(object ff) { return global::cytanor.font.cache.FontFamilyCache.IsUsable((global::cytanor.font.FontFamily)ff); }
            public global::java.util.function.Predicate and(global::java.util.function.Predicate other) { return global::java.util.function.Predicate.__DefaultMethods.and(this, other); }
            public global::java.util.function.Predicate negate() { return global::java.util.function.Predicate.__DefaultMethods.negate(this); }
            public global::java.util.function.Predicate or(global::java.util.function.Predicate other) { return global::java.util.function.Predicate.__DefaultMethods.or(this, other); }
        }

        /// <summary>
        /// Adapts CompareByName for the stream sort; the other members forward to the interface's
        /// default implementations.
        /// </summary>
        private sealed class NameComparer : global::java.util.Comparator
        {
            internal NameComparer() {}

            public int compare(object ff1, object ff2) { return global::cytanor.font.cache.FontFamilyCache.CompareByName((global::cytanor.font.FontFamily)ff1, (global::cytanor.font.FontFamily)ff2); }
            public global::java.util.Comparator thenComparing(global::java.util.Comparator other) { return global::java.util.Comparator.__DefaultMethods.thenComparing(this, other); }
            public bool equals(object obj) { return global::java.lang.Object.instancehelper_equals(this, obj); }
            public global::java.util.Comparator reversed() { return global::java.util.Comparator.__DefaultMethods.reversed(this); }
            public global::java.util.Comparator thenComparing(global::java.util.function.Function keyExtractor, global::java.util.Comparator keyComparator) { return global::java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator); }
            public global::java.util.Comparator thenComparing(global::java.util.function.Function keyExtractor) { return global::java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor); }
            public global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction keyExtractor) { return global::java.util.Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor); }
            public global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction keyExtractor) { return global::java.util.Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor); }
            public global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction keyExtractor) { return global::java.util.Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor); }
        }
    }
}
