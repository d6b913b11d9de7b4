/*
 * Collects per-day usage counters for report requests, rendering, pages, records, templates,
 * client languages and formats in static fields, and keeps long-run averages of them in a
 * hashtable that is serialized to a file in the user's home directory. Callers feed counters
 * through the public inc/count methods. incTotalRequest also drives the schedule: it folds the
 * day's counters into the averages and resets them after midnight, and otherwise writes an hourly
 * snapshot. The static constructor loads the file, restores the snapshot and registers a shutdown
 * hook that writes one more snapshot. All work on the hashtable and the file runs under the class
 * monitor.
 */
using System.Threading;

using cytanor.report.i18n;

namespace cytanor.report.statistic
{
	public class Accumulator : global::java.lang.Object
	{
		/// <summary>
		/// Target of save and load. Stays null if the file path could not be built, and then backup
		/// and save do nothing.
		/// </summary>
		private static global::java.io.File statisticFile;

		/// <summary>
		/// Keyed by statistic name. Plain names hold running averages as Double. Names ending in
		/// ".saved" hold the current day's raw values from the last backup. Two more keys hold the
		/// last-used language and format sets, and "Next Day" holds a Long. This is the only object
		/// written to the file.
		/// </summary>
		private static global::java.util.Hashtable statistics;

		/// <summary>
		/// Epoch millis of the next local midnight. Once a request arrives after it, CheckSchedule
		/// rolls the day over.
		/// </summary>
		private static long nextDay;

		/// <summary>
		/// Epoch millis one hour after the last ScheduleNext. Passing it triggers a snapshot
		/// backup.
		/// </summary>
		private static long nextBackup;

		private static int totalRequests;

		private static int reportRequests;

		private static int renderedReports;

		/// <summary>
		/// Volatile and followed by memory barriers so getCurrentRenderingReports sees recent
		/// values. The day rollover does not reset it or maxRenderingReports, so both cover the
		/// whole process lifetime.
		/// </summary>
		private static volatile int currentRenderingReports;

		private static volatile int maxRenderingReports;

		/// <summary>
		/// Sets hold distinct values, so each day counts distinct templates, languages and formats,
		/// not uses. The fallbacks in Load and GetSavedSet wrap these in synchronizedSet.
		/// </summary>
		private static global::java.util.Set reportTemplates;

		private static global::java.util.Set clientLanguages;

		private static global::java.util.Set reportFormats;

		/// <summary>
		/// Stored as double so that sums and averages share a type with the other Double entries.
		/// </summary>
		private static double totalPageCount;

		/// <summary>
		/// Number of incPageCount calls since the last rollover. It is the divisor for the average
		/// page count.
		/// </summary>
		private static int pageCountReports;

		private static int maxPageCount;

		private static double totalFetchedRecords;

		private static double totalDiscardedRecords;

		private static int maxFetchedRecords;

		private static int maxDiscardedRecords;

		/// <summary>
		/// Any format starting with "htm" is collapsed to "htm", so "html" and "htm" count as one
		/// format.
		/// </summary>
		public static void countReportFormats(string format)
		{
			string text = format;
			string text2 = text;
			if (global::java.lang.String.instancehelper_startsWith(text, "htm"))
			{
				text2 = "htm";
			}
			global::cytanor.report.statistic.Accumulator.reportFormats.add(text2);
		}

		/// <summary>
		/// A template is recorded by its URL hash code wrapped as an Integer. Templates whose URLs
		/// hash equally count once.
		/// </summary>
		public static void countReportTemplates(global::java.net.URL reportUrl)
		{
			global::java.util.Set set = global::cytanor.report.statistic.Accumulator.reportTemplates;
			set.add(new global::java.lang.Integer(reportUrl.hashCode()));
		}

		public static void decRenderedReports()
		{
			global::cytanor.report.statistic.Accumulator.currentRenderingReports--;
			Thread.MemoryBarrier();
		}

		/// <summary>
		/// Counts the report as rendered and raises the concurrent-render gauge, then lifts the
		/// high-water mark. For example, with current 2 and max 2 the call sets current to 3 and
		/// max to max(2, 3) = 3. A matching decRenderedReports call lowers only current.
		/// </summary>
		public static void incRenderedReports()
		{
			global::cytanor.report.statistic.Accumulator.renderedReports++;
			int num = global::cytanor.report.statistic.Accumulator.maxRenderingReports;
			int num2 = global::cytanor.report.statistic.Accumulator.currentRenderingReports + 1;
			global::cytanor.report.statistic.Accumulator.currentRenderingReports = num2;
			Thread.MemoryBarrier();
			global::cytanor.report.statistic.Accumulator.maxRenderingReports = global::java.lang.Math.max(num, num2);
			Thread.MemoryBarrier();
		}

		public static void countClientLanguages(global::java.util.Locale locale)
		{
			global::cytanor.report.statistic.Accumulator.clientLanguages.add(locale.getLanguage());
		}

		/// <summary>
		/// Adds to the running page total and report count and tracks the largest single report.
		/// For example, 10 pages and then 30 pages give total 40, count 2 and max 30.
		/// </summary>
		public static void incPageCount(int pages)
		{
			global::cytanor.report.statistic.Accumulator.totalPageCount += pages;
			global::cytanor.report.statistic.Accumulator.pageCountReports++;
			global::cytanor.report.statistic.Accumulator.maxPageCount = global::java.lang.Math.max(global::cytanor.report.statistic.Accumulator.maxPageCount, pages);
		}

		/// <summary>
		/// Writes a snapshot of today's raw counters. StoreAverages fills a fresh table, so each
		/// Accumulate finds no previous value and stores the counter as is. Those ".saved" entries
		/// are then merged into statistics and written. Load reads them back so a restart mid-day
		/// does not lose the day's counts.
		/// </summary>
		public static void backup()
		{
			global::java.lang.Class @class = global::ikvm.@internal.ClassLiteral<global::cytanor.report.statistic.Accumulator>.Value;
			object obj = @class;
			Monitor.Enter(@class);
			try
			{
				if (global::cytanor.report.statistic.Accumulator.statisticFile != null)
				{
					global::java.util.Hashtable hashtable = new global::java.util.Hashtable();
					global::cytanor.report.statistic.Accumulator.StoreAverages(hashtable, ".saved");
					global::cytanor.report.statistic.Accumulator.statistics.putAll(hashtable);
					global::cytanor.report.statistic.Accumulator.save();
				}
			}
			finally
			{
				Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// Logs the stored averages through ConsolePrinter, framed by header and footer lines.
		/// </summary>
		public static void print()
		{
			BaseUtils.info("== Start Statistic Data ==========");
			BaseUtils.info("=== Average per Day ==============");
			global::cytanor.report.statistic.Accumulator.print(new global::cytanor.report.statistic.Accumulator.ConsolePrinter());
			BaseUtils.info("== End Statistic Data ============");
		}

		public static void incReportRequest()
		{
			global::cytanor.report.statistic.Accumulator.reportRequests++;
		}

		/// <summary>
		/// The schedule is checked before counting. After a rollover this request is the first one
		/// counted for the new day.
		/// </summary>
		public static void incTotalRequest()
		{
			global::cytanor.report.statistic.Accumulator.CheckSchedule();
			global::cytanor.report.statistic.Accumulator.totalRequests++;
		}

		/// <summary>
		/// Adds both counts to the day's totals and keeps the largest single value of each.
		/// Negative input is not rejected.
		/// </summary>
		public static void countRecords(int fetchedRecord, int discardedRecords)
		{
			global::cytanor.report.statistic.Accumulator.totalFetchedRecords += fetchedRecord;
			global::cytanor.report.statistic.Accumulator.totalDiscardedRecords += discardedRecords;
			global::cytanor.report.statistic.Accumulator.maxFetchedRecords = global::java.lang.Math.max(global::cytanor.report.statistic.Accumulator.maxFetchedRecords, fetchedRecord);
			global::cytanor.report.statistic.Accumulator.maxDiscardedRecords = global::java.lang.Math.max(global::cytanor.report.statistic.Accumulator.maxDiscardedRecords, discardedRecords);
		}

		/// <summary>
		/// Double-checked rollover. The cheap time comparison runs without a lock and is repeated
		/// under the class monitor, so concurrent callers roll over or back up only once. A day
		/// rollover takes precedence, and its save also pushes nextBackup forward, so no separate
		/// backup happens in that call.
		/// </summary>
		private static void CheckSchedule()
		{
			long currentTimeMillis = global::java.lang.System.currentTimeMillis();
			if (currentTimeMillis > global::cytanor.report.statistic.Accumulator.nextDay)
			{
				global::java.lang.Class @class;
				Monitor.Enter(@class = global::ikvm.@internal.ClassLiteral<global::cytanor.report.statistic.Accumulator>.Value);
				bool flag = false;
				try
				{
					// Order matters: the day's counters are folded into the averages and saved
					// before they are reset. save calls ScheduleNext, which moves nextDay to the
					// next midnight and stops the other threads from repeating this block.
					if (currentTimeMillis > global::cytanor.report.statistic.Accumulator.nextDay)
					{
						global::cytanor.report.statistic.Accumulator.StoreAverages(global::cytanor.report.statistic.Accumulator.statistics, "");
						global::cytanor.report.statistic.Accumulator.save();
						global::cytanor.report.statistic.Accumulator.totalRequests = 0;
						global::cytanor.report.statistic.Accumulator.reportRequests = 0;
						global::cytanor.report.statistic.Accumulator.renderedReports = 0;
						global::cytanor.report.statistic.Accumulator.totalPageCount = 0;
						global::cytanor.report.statistic.Accumulator.maxPageCount = 0;
						global::cytanor.report.statistic.Accumulator.pageCountReports = 0;
						global::cytanor.report.statistic.Accumulator.totalFetchedRecords = 0;
						global::cytanor.report.statistic.Accumulator.maxFetchedRecords = 0;
						global::cytanor.report.statistic.Accumulator.totalDiscardedRecords = 0;
						global::cytanor.report.statistic.Accumulator.maxDiscardedRecords = 0;
						global::cytanor.report.statistic.Accumulator.reportTemplates.clear();
						global::cytanor.report.statistic.Accumulator.clientLanguages.clear();
						global::cytanor.report.statistic.Accumulator.reportFormats.clear();
					}
					// The monitor is released here on normal exit, and the flag makes the finally
					// release it only when an exception skipped this line. That keeps Enter and
					// Exit paired.
					Monitor.Exit(@class);
					flag = true;
				}
				finally
				{
					if (!flag)
					{
						Monitor.Exit(@class);
					}
				}
			}
			else
			{
				if (currentTimeMillis > global::cytanor.report.statistic.Accumulator.nextBackup)
				{
					global::java.lang.Class class3;
					Monitor.Enter(class3 = global::ikvm.@internal.ClassLiteral<global::cytanor.report.statistic.Accumulator>.Value);
					try
					{
						if (currentTimeMillis > global::cytanor.report.statistic.Accumulator.nextBackup)
						{
							// backup re-enters the class monitor already held here. Monitor locks
							// are reentrant, so this does not block. Its save reschedules
							// nextBackup one hour ahead.
							global::cytanor.report.statistic.Accumulator.backup();
						}
					}
					finally
					{
						Monitor.Exit(class3);
					}
				}
			}
		}

		/// <summary>
		/// Builds the initial state. An empty table is assigned first so that statistics is never
		/// null, even if reading fails. On a successful read the day's counters are restored from
		/// the ".saved" snapshot.
		/// </summary>
		private static global::java.util.Hashtable Load()
		{
			global::java.util.Hashtable hashtable = (global::cytanor.report.statistic.Accumulator.statistics = new global::java.util.Hashtable());
			try
			{
				global::cytanor.report.statistic.Accumulator.statisticFile = new global::java.io.File(global::java.lang.System.getProperty("user.home"), ".cc.statistic");
				try
				{
					// StatisticInputStream accepts only the listed collection, number and string
					// classes. Any other class, a missing file or a corrupt file throws and lands
					// in the inner catch, which starts with empty sets.
					global::java.io.ObjectInputStream objectInputStream = new global::cytanor.report.statistic.Accumulator.StatisticInputStream(new global::java.io.FileInputStream(global::cytanor.report.statistic.Accumulator.statisticFile));
					hashtable = (global::java.util.Hashtable)objectInputStream.readObject();
					objectInputStream.close();
					if (hashtable != null)
					{
						global::cytanor.report.statistic.Accumulator.statistics = hashtable;
					}
					else
					{
						hashtable = global::cytanor.report.statistic.Accumulator.statistics;
					}
					global::cytanor.report.statistic.Accumulator.totalRequests = global::IKVM.Runtime.ByteCodeHelper.d2i(global::cytanor.report.statistic.Accumulator.GetSavedNumber("Total Requests"));
					global::cytanor.report.statistic.Accumulator.reportRequests = global::IKVM.Runtime.ByteCodeHelper.d2i(global::cytanor.report.statistic.Accumulator.GetSavedNumber("Report Requests"));
					global::cytanor.report.statistic.Accumulator.renderedReports = global::IKVM.Runtime.ByteCodeHelper.d2i(global::cytanor.report.statistic.Accumulator.GetSavedNumber("Rendered Reports"));
					global::cytanor.report.statistic.Accumulator.totalPageCount = global::cytanor.report.statistic.Accumulator.GetSavedNumber("Total Page Count");
					global::cytanor.report.statistic.Accumulator.maxPageCount = global::IKVM.Runtime.ByteCodeHelper.d2i(global::cytanor.report.statistic.Accumulator.GetSavedNumber("Maximal Page Count"));
					// pageCountReports is restored from the "Average Page Count.saved" entry.
					// StoreAverages fills that entry with pageCountReports itself when a suffix is
					// used.
					global::cytanor.report.statistic.Accumulator.pageCountReports = global::IKVM.Runtime.ByteCodeHelper.d2i(global::cytanor.report.statistic.Accumulator.GetSavedNumber("Average Page Count"));
					global::cytanor.report.statistic.Accumulator.totalFetchedRecords = global::cytanor.report.statistic.Accumulator.GetSavedNumber("Total fetched Records");
					global::cytanor.report.statistic.Accumulator.maxFetchedRecords = global::IKVM.Runtime.ByteCodeHelper.d2i(global::cytanor.report.statistic.Accumulator.GetSavedNumber("Maximal fetched Records"));
					global::cytanor.report.statistic.Accumulator.totalDiscardedRecords = global::cytanor.report.statistic.Accumulator.GetSavedNumber("Total discarded Records");
					global::cytanor.report.statistic.Accumulator.maxDiscardedRecords = global::IKVM.Runtime.ByteCodeHelper.d2i(global::cytanor.report.statistic.Accumulator.GetSavedNumber("Maximal discarded Records"));
					global::cytanor.report.statistic.Accumulator.reportTemplates = global::cytanor.report.statistic.Accumulator.GetSavedSet("Report Templates");
					global::cytanor.report.statistic.Accumulator.clientLanguages = global::cytanor.report.statistic.Accumulator.GetSavedSet("Client Languages");
					global::cytanor.report.statistic.Accumulator.reportFormats = global::cytanor.report.statistic.Accumulator.GetSavedSet("Report Formats");
					// If a saved midnight is present, the stored nextDay is applied and the
					// schedule checked. If the process was down across midnight, the restored
					// counters are folded into the averages and reset right away.
					global::java.lang.Long l = (global::java.lang.Long)hashtable.get("Next Day");
					if (l != null)
					{
						global::cytanor.report.statistic.Accumulator.ScheduleNext();
						global::cytanor.report.statistic.Accumulator.nextDay = l.longValue();
						global::cytanor.report.statistic.Accumulator.CheckSchedule();
					}
				}
				catch (global::System.Exception)
				{
					global::cytanor.report.statistic.Accumulator.statistics = hashtable;
					global::cytanor.report.statistic.Accumulator.reportTemplates = global::java.util.Collections.synchronizedSet(new global::java.util.HashSet());
					global::cytanor.report.statistic.Accumulator.clientLanguages = global::java.util.Collections.synchronizedSet(new global::java.util.HashSet());
					global::cytanor.report.statistic.Accumulator.reportFormats = global::java.util.Collections.synchronizedSet(new global::java.util.HashSet());
				}
				// Runs after the restore and sets nextDay to the coming midnight again. This
				// replaces the value taken from the file.
				global::cytanor.report.statistic.Accumulator.ScheduleNext();
			}
			catch (global::System.Exception exception)
			{
				// If this outer path is taken, ScheduleNext has not run, so nextDay and nextBackup
				// keep their default of zero. The first incTotalRequest then takes the rollover
				// path.
				BaseUtils.printStackTrace(exception);
				global::cytanor.report.statistic.Accumulator.reportTemplates = global::java.util.Collections.synchronizedSet(new global::java.util.HashSet());
				global::cytanor.report.statistic.Accumulator.clientLanguages = global::java.util.Collections.synchronizedSet(new global::java.util.HashSet());
				global::cytanor.report.statistic.Accumulator.reportFormats = global::java.util.Collections.synchronizedSet(new global::java.util.HashSet());
			}
			try
			{
				// The hook runs backup at shutdown so the current day's counters are written.
				// Failure to register the hook is ignored.
				global::java.lang.Runtime.getRuntime().addShutdownHook(new global::cytanor.report.statistic.Accumulator.ShutdownBackupThread());
			}
			catch (global::System.Exception)
			{
			}
			return hashtable;
		}

		/// <summary>
		/// Sets the next backup to one hour from now and the next rollover to local midnight
		/// starting tomorrow. The Date constructor is lenient, so day 32 rolls into the next month
		/// and month 12 into the next year.
		/// </summary>
		private static void ScheduleNext()
		{
			global::java.util.Date date = new global::java.util.Date();
			global::cytanor.report.statistic.Accumulator.nextBackup = date.getTime() + 3600000L;
			global::java.util.Date date2 = new global::java.util.Date(date.getYear(), date.getMonth(), date.getDate() + 1);
			global::cytanor.report.statistic.Accumulator.nextDay = date2.getTime();
		}

		/// <summary>
		/// Folds a value into an exponential moving average with weight 1/8 for the new value. For
		/// example, an old 80 and a new 160 give (160 + 7 × 80) / 8 = 90. A first value is stored
		/// unchanged. NaN or infinite input is treated as 0, for example the 0/0 average page count
		/// on a day with no page counts.
		/// </summary>
		private static void Accumulate(double d, global::java.util.Hashtable h, string str)
		{
			global::java.lang.Class @class = global::ikvm.@internal.ClassLiteral<global::cytanor.report.statistic.Accumulator>.Value;
			object obj = @class;
			Monitor.Enter(@class);
			try
			{
				global::java.lang.Double a = (global::java.lang.Double)h.get(str);
				if (global::java.lang.Double.isNaN(d) || global::java.lang.Double.isInfinite(d))
				{
					d = 0;
				}
				if (a == null)
				{
					h.put(str, new global::java.lang.Double(d));
				}
				else
				{
					double num = (d + 7d * a.doubleValue()) / 8d;
					h.put(str, new global::java.lang.Double(num));
				}
			}
			finally
			{
				Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// Looks up a statistic and hands a localized label, the value and a localized description
		/// to the printer. Message keys are "Accumulator_" plus the name with spaces turned to
		/// underscores, for example "Accumulator_Total_Requests" and
		/// "Accumulator_Total_Requests_description".
		/// </summary>
		private static void PrintEntry(string str, global::java.text.DecimalFormat df, global::cytanor.report.statistic.Accumulator.Printer ap)
		{
			object obj;
			if ((obj = global::cytanor.report.statistic.Accumulator.statistics.get(str)) == null)
			{
				obj = "";
			}
			// Numbers are shown with at most two decimals. Sets and missing entries (shown as "")
			// are printed through toString.
			if (obj is global::java.lang.Number && !global::java.lang.Double.isNaN(((global::java.lang.Number)obj).doubleValue()))
			{
				obj = df.format(obj);
			}
			string text = "Accumulator_" + global::java.lang.String.instancehelper_replaceAll(str, " ", "_");
			ap.print(Msg.getMsg(text, new object[0]), global::java.lang.Object.instancehelper_toString(obj), Msg.getMsg(text + "_description", new object[0]));
		}

		/// <summary>
		/// With an empty suffix this is the daily fold: every numeric counter and the set sizes go
		/// into moving averages, and the sets themselves are kept as the "Last used" entries. With
		/// a suffix, every numeric value is stored as a raw snapshot, because backup passes a fresh
		/// table. The sets and the page-count divisor are stored directly under suffixed keys.
		/// "Next Day" is written in both cases.
		/// </summary>
		private static void StoreAverages(global::java.util.Hashtable h, string str)
		{
			global::java.lang.Class @class = global::ikvm.@internal.ClassLiteral<global::cytanor.report.statistic.Accumulator>.Value;
			object obj = @class;
			Monitor.Enter(@class);
			try
			{
				global::cytanor.report.statistic.Accumulator.Accumulate((double)global::cytanor.report.statistic.Accumulator.totalRequests, h, "Total Requests" + str);
				global::cytanor.report.statistic.Accumulator.Accumulate((double)global::cytanor.report.statistic.Accumulator.reportRequests, h, "Report Requests" + str);
				global::cytanor.report.statistic.Accumulator.Accumulate((double)global::cytanor.report.statistic.Accumulator.renderedReports, h, "Rendered Reports" + str);
				global::cytanor.report.statistic.Accumulator.Accumulate(global::cytanor.report.statistic.Accumulator.totalPageCount, h, "Total Page Count" + str);
				global::cytanor.report.statistic.Accumulator.Accumulate((double)global::cytanor.report.statistic.Accumulator.maxPageCount, h, "Maximal Page Count" + str);
				global::cytanor.report.statistic.Accumulator.Accumulate(global::cytanor.report.statistic.Accumulator.totalFetchedRecords, h, "Total fetched Records" + str);
				global::cytanor.report.statistic.Accumulator.Accumulate((double)global::cytanor.report.statistic.Accumulator.maxFetchedRecords, h, "Maximal fetched Records" + str);
				global::cytanor.report.statistic.Accumulator.Accumulate(global::cytanor.report.statistic.Accumulator.totalDiscardedRecords, h, "Total discarded Records" + str);
				global::cytanor.report.statistic.Accumulator.Accumulate((double)global::cytanor.report.statistic.Accumulator.maxDiscardedRecords, h, "Maximal discarded Records" + str);
				if (global::java.lang.String.instancehelper_length(str) == 0)
				{
					global::cytanor.report.statistic.Accumulator.Accumulate(global::cytanor.report.statistic.Accumulator.reportTemplates.size(), h, "Report Templates");
					global::cytanor.report.statistic.Accumulator.Accumulate(global::cytanor.report.statistic.Accumulator.clientLanguages.size(), h, "Client Languages");
					// The live set object is stored, not a copy. rollover then calls clear on the
					// same object right after save, and that clear also empties this map entry.
					h.put("Last used Client Languages", global::cytanor.report.statistic.Accumulator.clientLanguages);
					global::cytanor.report.statistic.Accumulator.Accumulate(global::cytanor.report.statistic.Accumulator.reportFormats.size(), h, "Report Formats");
					h.put("Last used Report Formats", global::cytanor.report.statistic.Accumulator.reportFormats);
					global::cytanor.report.statistic.Accumulator.Accumulate(global::cytanor.report.statistic.Accumulator.totalPageCount / (double)global::cytanor.report.statistic.Accumulator.pageCountReports, h, "Average Page Count");
				}
				else
				{
					h.put("Report Templates" + str, global::cytanor.report.statistic.Accumulator.reportTemplates);
					h.put("Client Languages" + str, global::cytanor.report.statistic.Accumulator.clientLanguages);
					h.put("Report Formats" + str, global::cytanor.report.statistic.Accumulator.reportFormats);
					global::java.util.Hashtable hashtable = h;
					string text = "Average Page Count" + str;
					hashtable.put(text, new global::java.lang.Double((double)global::cytanor.report.statistic.Accumulator.pageCountReports));
				}
				global::java.util.Hashtable hashtable2 = h;
				string text2 = "Next Day";
				hashtable2.put(text2, new global::java.lang.Long(global::cytanor.report.statistic.Accumulator.nextDay));
			}
			finally
			{
				Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// Reads a backup snapshot value and returns 0 when none was saved. Casting a non-Number
		/// value under that key throws, and Load's catch handles that.
		/// </summary>
		private static double GetSavedNumber(string str)
		{
			global::java.lang.Number number = (global::java.lang.Number)global::cytanor.report.statistic.Accumulator.statistics.get(str + ".saved");
			if (number != null)
			{
				return number.doubleValue();
			}
			return 0;
		}

		/// <summary>
		/// Returns the saved set itself, so new counts continue into the restored object. With no
		/// snapshot it returns an empty synchronized set.
		/// </summary>
		private static global::java.util.Set GetSavedSet(string str)
		{
			global::java.util.Set set = (global::java.util.Set)global::cytanor.report.statistic.Accumulator.statistics.get(str + ".saved");
			if (set != null)
			{
				return set;
			}
			return global::java.util.Collections.synchronizedSet(new global::java.util.HashSet());
		}

		public static void print(global::cytanor.report.statistic.Accumulator.Printer printer)
		{
			// The "#.##" pattern drops trailing zeros, so 90.0 prints as "90" and 12.345 as
			// "12.35".
			global::java.text.DecimalFormat df = new global::java.text.DecimalFormat("#.##");
			global::cytanor.report.statistic.Accumulator.PrintEntry("Total Requests", df, printer);
			global::cytanor.report.statistic.Accumulator.PrintEntry("Report Requests", df, printer);
			global::cytanor.report.statistic.Accumulator.PrintEntry("Rendered Reports", df, printer);
			global::cytanor.report.statistic.Accumulator.PrintEntry("Report Templates", df, printer);
			global::cytanor.report.statistic.Accumulator.PrintEntry("Client Languages", df, printer);
			global::cytanor.report.statistic.Accumulator.PrintEntry("Last used Client Languages", df, printer);
			global::cytanor.report.statistic.Accumulator.PrintEntry("Report Formats", df, printer);
			global::cytanor.report.statistic.Accumulator.PrintEntry("Last used Report Formats", df, printer);
			global::cytanor.report.statistic.Accumulator.PrintEntry("Total Page Count", df, printer);
			global::cytanor.report.statistic.Accumulator.PrintEntry("Maximal Page Count", df, printer);
			global::cytanor.report.statistic.Accumulator.PrintEntry("Average Page Count", df, printer);
			global::cytanor.report.statistic.Accumulator.PrintEntry("Total fetched Records", df, printer);
			global::cytanor.report.statistic.Accumulator.PrintEntry("Maximal fetched Records", df, printer);
			global::cytanor.report.statistic.Accumulator.PrintEntry("Total discarded Records", df, printer);
			global::cytanor.report.statistic.Accumulator.PrintEntry("Maximal discarded Records", df, printer);
		}

		/// <summary>
		/// Writes the whole statistics table, replacing the file. It also reschedules both the next
		/// backup and the next midnight, so each save delays the following hourly backup. Write
		/// errors are swallowed, and the in-memory statistics stay unchanged.
		/// </summary>
		private static void save()
		{
			global::java.lang.Class @class = global::ikvm.@internal.ClassLiteral<global::cytanor.report.statistic.Accumulator>.Value;
			object obj = @class;
			Monitor.Enter(@class);
			try
			{
				if (global::cytanor.report.statistic.Accumulator.statisticFile != null)
				{
					global::cytanor.report.statistic.Accumulator.ScheduleNext();
					try
					{
						global::java.io.ObjectOutputStream objectOutputStream = new global::java.io.ObjectOutputStream(new global::java.io.FileOutputStream(global::cytanor.report.statistic.Accumulator.statisticFile));
						objectOutputStream.writeObject(global::cytanor.report.statistic.Accumulator.statistics);
						objectOutputStream.close();
					}
					catch (global::System.Exception)
					{
					}
				}
			}
			finally
			{
				Monitor.Exit(obj);
			}
		}

		private Accumulator()
		{
		}

		public static int getCurrentRenderingReports()
		{
			return global::cytanor.report.statistic.Accumulator.currentRenderingReports;
		}

		public static int getMaxRenderingReports()
		{
			return global::cytanor.report.statistic.Accumulator.maxRenderingReports;
		}

		/// <summary>
		/// Loading happens once, when the class is first used, so the first counter call pays for
		/// reading the file.
		/// </summary>
		static Accumulator()
		{
			global::cytanor.report.statistic.Accumulator.statistics = global::cytanor.report.statistic.Accumulator.Load();
		}

		internal sealed class ShutdownBackupThread : global::java.lang.Thread
		{
			internal ShutdownBackupThread()
			{
			}

			public override void run()
			{
				global::cytanor.report.statistic.Accumulator.backup();
			}
		}

		internal sealed class ConsolePrinter : global::java.lang.Object, global::cytanor.report.statistic.Accumulator.Printer
		{
			internal ConsolePrinter()
			{
			}

			/// <summary>
			/// Logs only the key and value separated by a tab. The description is not printed.
			/// </summary>
			public void print(string key, string value, string description)
			{
				BaseUtils.info(key + ":\t" + value);
			}
		}

		private sealed class StatisticInputStream : global::java.io.ObjectInputStream
		{
			private static readonly string[] AllowedClasses = new string[]
			{
				"java.util.Hashtable",
				"java.util.HashSet",
				"java.util.Collections$SynchronizedSet",
				"java.util.Collections$SynchronizedCollection",
				"java.lang.Number",
				"java.lang.Double",
				"java.lang.Long",
				"java.lang.Integer",
				"java.lang.String"
			};

			internal StatisticInputStream(global::java.io.InputStream input) : base(input)
			{
			}

			/// <summary>
			/// Class names are matched exactly against the list. Any other class stops
			/// deserialization with InvalidClassException before that class is resolved.
			/// </summary>
			protected override global::java.lang.Class resolveClass(global::java.io.ObjectStreamClass desc)
			{
				if (global::System.Array.IndexOf(AllowedClasses, desc.getName()) < 0)
				{
					throw new global::java.io.InvalidClassException(desc.getName(), "Unexpected class in statistic data");
				}
				return base.resolveClass(desc);
			}
		}

		/// <summary>
		/// Receives one statistic at a time: its localized label, its formatted value and its
		/// localized description, in that order.
		/// </summary>
		public interface Printer
		{
			void print(string str1, string str2, string str3);
		}
	}
}
