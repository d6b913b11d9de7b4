/*
 * Builds datasets of fixed, made-up numbers, one static factory per chart shape. The shapes are
 * category sets for bars and lines, a pie, XYZ bubbles, Gantt tasks, polar series, stock
 * intervals, sine and cosine curves and a seeded scatter. No state is shared between calls: each
 * factory creates a new dataset, fills it and returns it. Year labels and Gantt offsets all come
 * from GetReportDate, and the sine time series start from the current Day, so labels follow the
 * clock they run under. Many category factories take a descending flag that adds years newest
 * first; several also exchange values between series, so the two orders are not always mirror
 * images.
 */
using cytanor.jfree.data.category;
using cytanor.jfree.data.xy;
using cytanor.report;
using java.text;
using java.util;
using cytanor.jfree.data.time;
using cytanor.jfree.data.general;
using cytanor.jfree.data.gantt;
using cytanor.jfree.chart.axis;
using cytanor.jfree.chart.block;
using cytanor.jfree.chart.renderer.xy;
using cytanor.jfree.chart.renderer.category;
using cytanor.jfree.chart;
using cytanor.jfree.data;
using System;


namespace cytanor.report.chart {
  /// <summary>
  /// All members are static and the class keeps no state besides reportDate. The factories can
  /// therefore be called in any order, each returning a new dataset that no other call touches.
  /// </summary>
  public class SampleDataFactory {
    /// <summary>
    /// Never assigned in the code shown, so GetReportDate always returns a fresh current date;
    /// every year label and Gantt offset is relative to that moment.
    /// </summary>
    private static Date reportDate;
    /// <summary>
    /// Each year label and Gantt offset starts from this date. With a report year Y the five-year
    /// sets run from Y−4 or Y−5 up to Y, and every label changes once the clock passes into a new
    /// year.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static Date GetReportDate() =>
    reportDate ?? new Date();


    /// <summary>
    /// One series, six yearly values from five years back to the report year. Serie 1 holds 87 five
    /// years back and 67 in the report year in either order, so a descending chart shows the same
    /// bars mirrored.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateSingleSeriesByYear(bool descending) {
      // 1 means newest first. The category and row order of a DefaultCategoryDataset follows the
      // order in which keys are first added, so only the sequence of addValue calls decides what
      // the chart shows left to right.
      int order = (descending ? 1 : 0);
      string series = "Serie 1";
      // Calendar.getInstance uses the default time zone, so near the turn of a year two machines
      // may read different years from the same instant.
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      // Field 1 of java.util.Calendar is YEAR; with a current year of 2000 the labels below run
      // from "1995" to "2000".
      int year = calendar.get(Calendar.YEAR);
      // DefaultCategoryDataset.addValue replaces the value of a row-column pair that already
      // exists, so each year is added once per series.
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      // Ascending: oldest year first. Both branches hold the same value for each year, so only the
      // category order differs.
      if (order == 0) {
        dataset.addValue(87d, series, java.lang.String.valueOf(year - 5));
        dataset.addValue(60d, series, java.lang.String.valueOf(year - 4));
        dataset.addValue(12d, series, java.lang.String.valueOf(year - 3));
        dataset.addValue(48d, series, java.lang.String.valueOf(year - 2));
        dataset.addValue(25d, series, java.lang.String.valueOf(year - 1));
        dataset.addValue(67d, series, java.lang.String.valueOf(year));
      } else {
        // Descending adds the report year first, so it becomes column 0 and the year five back the
        // last column.
        dataset.addValue(67d, series, java.lang.String.valueOf(year));
        dataset.addValue(25d, series, java.lang.String.valueOf(year - 1));
        dataset.addValue(48d, series, java.lang.String.valueOf(year - 2));
        dataset.addValue(12d, series, java.lang.String.valueOf(year - 3));
        dataset.addValue(60d, series, java.lang.String.valueOf(year - 4));
        dataset.addValue(87d, series, java.lang.String.valueOf(year - 5));
      }
      return dataset;
    }


    /// <summary>
    /// Serie 1 repeats the single-series values, from 87 five years back to 67 in the report year,
    /// and Serie 2 adds values from 15 to 45. A given series and year hold the same value in both
    /// orders, so only the layout differs.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateTwoSeriesByYear(bool descending) {
      // 1 reverses both the year order and the order in which the two series are first added.
      int order = (descending ? 1 : 0);
      string series1 = "Serie 1";
      string series2 = "Serie 2";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      // Serie 1 is added in full before Serie 2, so Serie 1 is row 0 and the columns run oldest
      // year first.
      if (order == 0) {
        dataset.addValue(87d, series1, java.lang.String.valueOf(year - 5));
        dataset.addValue(60d, series1, java.lang.String.valueOf(year - 4));
        dataset.addValue(12d, series1, java.lang.String.valueOf(year - 3));
        dataset.addValue(48d, series1, java.lang.String.valueOf(year - 2));
        dataset.addValue(25d, series1, java.lang.String.valueOf(year - 1));
        dataset.addValue(67d, series1, java.lang.String.valueOf(year));
        dataset.addValue(15d, series2, java.lang.String.valueOf(year - 5));
        dataset.addValue(20d, series2, java.lang.String.valueOf(year - 4));
        dataset.addValue(45d, series2, java.lang.String.valueOf(year - 3));
        dataset.addValue(80d, series2, java.lang.String.valueOf(year - 2));
        dataset.addValue(25d, series2, java.lang.String.valueOf(year - 1));
        dataset.addValue(45d, series2, java.lang.String.valueOf(year));
      } else {
        // In descending order Serie 2 is added first, so it becomes the first row key; the
        // per-series values themselves stay the same.
        dataset.addValue(45d, series2, java.lang.String.valueOf(year));
        dataset.addValue(25d, series2, java.lang.String.valueOf(year - 1));
        dataset.addValue(80d, series2, java.lang.String.valueOf(year - 2));
        dataset.addValue(45d, series2, java.lang.String.valueOf(year - 3));
        dataset.addValue(20d, series2, java.lang.String.valueOf(year - 4));
        dataset.addValue(15d, series2, java.lang.String.valueOf(year - 5));
        dataset.addValue(67d, series1, java.lang.String.valueOf(year));
        dataset.addValue(25d, series1, java.lang.String.valueOf(year - 1));
        dataset.addValue(48d, series1, java.lang.String.valueOf(year - 2));
        dataset.addValue(12d, series1, java.lang.String.valueOf(year - 3));
        dataset.addValue(60d, series1, java.lang.String.valueOf(year - 4));
        dataset.addValue(87d, series1, java.lang.String.valueOf(year - 5));
      }
      return dataset;
    }

    /// <summary>
    /// Two series that take turns within each year. Every year's two values add up to 150 (39 +
    /// 111, 95 + 55, down to 46 + 104), so a stacked total is equal for all years. One year back
    /// both values are 75, the only year the descending exchange leaves unchanged.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateTwoSeriesAlternatingByYear(bool descending) {
      // 1 selects the newest-first order.
      int order = (descending ? 1 : 0);
      string series1 = "Serie 1";
      string series2 = "Serie 2";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      if (order == 0) {
        // The two series alternate within each year, so both series and years are registered in
        // the order they are first seen: Serie 1, Serie 2; oldest year first.
        dataset.addValue(39d, series1, java.lang.String.valueOf(year - 5));
        dataset.addValue(111d, series2, java.lang.String.valueOf(year - 5));
        dataset.addValue(95d, series1, java.lang.String.valueOf(year - 4));
        dataset.addValue(55d, series2, java.lang.String.valueOf(year - 4));
        dataset.addValue(28d, series1, java.lang.String.valueOf(year - 3));
        dataset.addValue(122d, series2, java.lang.String.valueOf(year - 3));
        dataset.addValue(59d, series1, java.lang.String.valueOf(year - 2));
        dataset.addValue(91d, series2, java.lang.String.valueOf(year - 2));
        dataset.addValue(75d, series1, java.lang.String.valueOf(year - 1));
        dataset.addValue(75d, series2, java.lang.String.valueOf(year - 1));
        dataset.addValue(46d, series1, java.lang.String.valueOf(year));
        dataset.addValue(104d, series2, java.lang.String.valueOf(year));
      } else {
        // In descending order the two series swap values per year, so Serie 1 carries what Serie 2
        // had in ascending order (104 instead of 46 for the current year); this is not just a
        // reversal of insertion order.
        dataset.addValue(104d, series1, java.lang.String.valueOf(year));
        dataset.addValue(46d, series2, java.lang.String.valueOf(year));
        dataset.addValue(75d, series1, java.lang.String.valueOf(year - 1));
        dataset.addValue(75d, series2, java.lang.String.valueOf(year - 1));
        dataset.addValue(91d, series1, java.lang.String.valueOf(year - 2));
        dataset.addValue(59d, series2, java.lang.String.valueOf(year - 2));
        dataset.addValue(122d, series1, java.lang.String.valueOf(year - 3));
        dataset.addValue(28d, series2, java.lang.String.valueOf(year - 3));
        dataset.addValue(55d, series1, java.lang.String.valueOf(year - 4));
        dataset.addValue(95d, series2, java.lang.String.valueOf(year - 4));
        dataset.addValue(111d, series1, java.lang.String.valueOf(year - 5));
        dataset.addValue(39d, series2, java.lang.String.valueOf(year - 5));
      }
      return dataset;
    }

    /// <summary>
    /// Three series over only the three latest years, each year formatted once into a local string
    /// and reused for all three series. Ascending, Serie 1 ends highest at 102 in the report year
    /// while Serie 2 falls from 60 to 30.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateThreeSeriesRecentYears(bool descending) {
      // 1 selects newest-first years, with series values exchanged as noted below.
      int order = (descending ? 1 : 0);
      string series1 = "Serie 1";
      string series2 = "Serie 2";
      string series3 = "Serie 3";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      // Category keys are compared by value, so a freshly formatted string with the same year
      // would land in the same column as these reused ones.
      string yearMinus2 = java.lang.String.valueOf(year - 2);
      string yearMinus1 = java.lang.String.valueOf(year - 1);
      string currentYear = java.lang.String.valueOf(year);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      // Serie 2 is added before Serie 3 and Serie 1, so the row order is Serie 2, Serie 3, Serie
      // 1, not numeric.
      if (order == 0) {
        dataset.addValue(60d, series2, yearMinus2);
        dataset.addValue(42d, series2, yearMinus1);
        dataset.addValue(30d, series2, currentYear);
        dataset.addValue(12d, series3, yearMinus2);
        dataset.addValue(30d, series3, yearMinus1);
        dataset.addValue(65d, series3, currentYear);
        dataset.addValue(87d, series1, yearMinus2);
        dataset.addValue(52d, series1, yearMinus1);
        dataset.addValue(102d, series1, currentYear);
      } else {
        // In descending order the values of Serie 1 move to Serie 2 and those of Serie 2 move to
        // Serie 1, while Serie 3 keeps its own; the result is a different dataset, not only a
        // reversed one.
        dataset.addValue(102d, series2, currentYear);
        dataset.addValue(52d, series2, yearMinus1);
        dataset.addValue(87d, series2, yearMinus2);
        dataset.addValue(65d, series3, currentYear);
        dataset.addValue(30d, series3, yearMinus1);
        dataset.addValue(12d, series3, yearMinus2);
        dataset.addValue(30d, series1, currentYear);
        dataset.addValue(42d, series1, yearMinus1);
        dataset.addValue(60d, series1, yearMinus2);
      }
      return dataset;
    }

    /// <summary>
    /// No descending flag. The series are added Serie 3, Serie 2, Serie 1, which is also their row
    /// order, and all values lie between 2 and 13. Serie 1 and Serie 3 rise every year (Serie 3: 2,
    /// 3, 5, 8, 12), while Serie 2 dips once, from 9 to 7 one year back.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateThreeSeriesFiveYearSample() {
      string series1 = "Serie 1";
      string series2 = "Serie 2";
      string series3 = "Serie 3";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      string yearMinus4 = java.lang.String.valueOf(year - 4);
      string yearMinus3 = java.lang.String.valueOf(year - 3);
      string yearMinus2 = java.lang.String.valueOf(year - 2);
      string yearMinus1 = java.lang.String.valueOf(year - 1);
      string currentYear = java.lang.String.valueOf(year);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      dataset.addValue(2d, series3, yearMinus4);
      dataset.addValue(3d, series3, yearMinus3);
      dataset.addValue(5d, series3, yearMinus2);
      dataset.addValue(8d, series3, yearMinus1);
      dataset.addValue(12d, series3, currentYear);
      dataset.addValue(6d, series2, yearMinus4);
      dataset.addValue(8d, series2, yearMinus3);
      dataset.addValue(9d, series2, yearMinus2);
      dataset.addValue(7d, series2, yearMinus1);
      dataset.addValue(13d, series2, currentYear);
      dataset.addValue(4d, series1, yearMinus4);
      dataset.addValue(5d, series1, yearMinus3);
      dataset.addValue(7d, series1, yearMinus2);
      dataset.addValue(10d, series1, yearMinus1);
      dataset.addValue(11d, series1, currentYear);
      return dataset;
    }

    /// <summary>
    /// Values are added year by year with the three series in turn, so rows stay Serie 1, Serie 2,
    /// Serie 3 in both orders and only the columns flip. Ascending, the year two back holds 101, 73
    /// and 26.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateThreeSeriesSpreadYears(bool descending) {
      // 1 selects newest-first years and also swaps the values of Serie 1 and Serie 3.
      int order = (descending ? 1 : 0);
      string series1 = "Serie 1";
      string series2 = "Serie 2";
      string series3 = "Serie 3";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      string yearMinus2 = java.lang.String.valueOf(year - 2);
      string yearMinus1 = java.lang.String.valueOf(year - 1);
      string currentYear = java.lang.String.valueOf(year);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      if (order == 0) {
        dataset.addValue(101d, series1, yearMinus2);
        dataset.addValue(73d, series2, yearMinus2);
        dataset.addValue(26d, series3, yearMinus2);
        dataset.addValue(78d, series1, yearMinus1);
        dataset.addValue(67d, series2, yearMinus1);
        dataset.addValue(55d, series3, yearMinus1);
        dataset.addValue(105d, series1, currentYear);
        dataset.addValue(30d, series2, currentYear);
        dataset.addValue(65d, series3, currentYear);
      } else {
        // In descending order the values of Serie 1 and Serie 3 are exchanged for each year, with
        // Serie 2 unchanged, e.g. the current year gets 65 for Serie 1 and 105 for Serie 3.
        dataset.addValue(65d, series1, currentYear);
        dataset.addValue(30d, series2, currentYear);
        dataset.addValue(105d, series3, currentYear);
        dataset.addValue(55d, series1, yearMinus1);
        dataset.addValue(67d, series2, yearMinus1);
        dataset.addValue(78d, series3, yearMinus1);
        dataset.addValue(26d, series1, yearMinus2);
        dataset.addValue(73d, series2, yearMinus2);
        dataset.addValue(101d, series3, yearMinus2);
      }
      return dataset;
    }

    /// <summary>
    /// Same year-to-value pairs as CreateSingleSeriesByYear with rows and columns exchanged: the
    /// result has six rows, one per year, and a single column.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateSumPerYearDataset(bool descending) {
      int order = (descending ? 1 : 0);
      // Here the years are the row (series) keys and this single label is the only column, so each
      // year is its own bar within one category.
      string category = "sum per year";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      // Ascending adds the oldest year series first; both orders give each year the same value.
      if (order == 0) {
        dataset.addValue(87d, java.lang.String.valueOf(year - 5), category);
        dataset.addValue(60d, java.lang.String.valueOf(year - 4), category);
        dataset.addValue(12d, java.lang.String.valueOf(year - 3), category);
        dataset.addValue(48d, java.lang.String.valueOf(year - 2), category);
        dataset.addValue(25d, java.lang.String.valueOf(year - 1), category);
        dataset.addValue(67d, java.lang.String.valueOf(year), category);
      } else {
        dataset.addValue(67d, java.lang.String.valueOf(year), category);
        dataset.addValue(25d, java.lang.String.valueOf(year - 1), category);
        dataset.addValue(48d, java.lang.String.valueOf(year - 2), category);
        dataset.addValue(12d, java.lang.String.valueOf(year - 3), category);
        dataset.addValue(60d, java.lang.String.valueOf(year - 4), category);
        dataset.addValue(87d, java.lang.String.valueOf(year - 5), category);
      }
      return dataset;
    }

    /// <summary>
    /// No ordering flag: six year rows, oldest first, across two columns. Category 2 holds the
    /// single-series values from 87 to 67. Category 1 climbs from 12 with one dip, from 32 to 28
    /// two years back, so both columns end at 67 in the report year.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateTwoCategoriesByYear() {
      string category1 = "category 1";
      string category2 = "category 2";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      dataset.addValue(12d, java.lang.String.valueOf(year - 5), category1);
      dataset.addValue(25d, java.lang.String.valueOf(year - 4), category1);
      dataset.addValue(32d, java.lang.String.valueOf(year - 3), category1);
      dataset.addValue(28d, java.lang.String.valueOf(year - 2), category1);
      dataset.addValue(50d, java.lang.String.valueOf(year - 1), category1);
      dataset.addValue(67d, java.lang.String.valueOf(year), category1);
      dataset.addValue(87d, java.lang.String.valueOf(year - 5), category2);
      dataset.addValue(60d, java.lang.String.valueOf(year - 4), category2);
      dataset.addValue(12d, java.lang.String.valueOf(year - 3), category2);
      dataset.addValue(48d, java.lang.String.valueOf(year - 2), category2);
      dataset.addValue(25d, java.lang.String.valueOf(year - 1), category2);
      dataset.addValue(67d, java.lang.String.valueOf(year), category2);
      return dataset;
    }

    /// <summary>
    /// Two year rows over two columns that hold identical numbers, so the columns differ only by
    /// key.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateRatioCategoryDataset(bool descending) {
      // 1 reverses both the column order (empty before blank) and the year series order.
      int order = (descending ? 1 : 0);
      // Blank and empty are distinct keys, so they form two separate columns that show no visible
      // label.
      string blankCategory = " ";
      string emptyCategory = "";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      if (order == 0) {
        // The earlier year is 0.52 against 1.0 for the current year, so the current year is the
        // full reference bar.
        dataset.addValue(0.52, java.lang.String.valueOf(year - 1), blankCategory);
        dataset.addValue(1.0, java.lang.String.valueOf(year), blankCategory);
        dataset.addValue(0.52, java.lang.String.valueOf(year - 1), emptyCategory);
        dataset.addValue(1.0, java.lang.String.valueOf(year), emptyCategory);
      } else {
        dataset.addValue(1.0, java.lang.String.valueOf(year), emptyCategory);
        dataset.addValue(0.52, java.lang.String.valueOf(year - 1), emptyCategory);
        dataset.addValue(1.0, java.lang.String.valueOf(year), blankCategory);
        dataset.addValue(0.52, java.lang.String.valueOf(year - 1), blankCategory);
      }
      return dataset;
    }

    /// <summary>
    /// Three series over ten years, each added in full before the next, so ascending rows run Serie
    /// 1, Serie 2, Serie 3 and columns from nine years back to the report year. Serie 2 sinks to 4
    /// six years back and climbs to 110 one year back; Serie 3 peaks at 105 five years back.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateThreeSeriesTenYears(bool descending) {
      // 1 reverses the years and swaps the values of Serie 1 and Serie 3.
      int order = (descending ? 1 : 0);
      string series1 = "Serie 1";
      string series2 = "Serie 2";
      string series3 = "Serie 3";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      string yearMinus9 = java.lang.String.valueOf(year - 9);
      string yearMinus8 = java.lang.String.valueOf(year - 8);
      string yearMinus7 = java.lang.String.valueOf(year - 7);
      string yearMinus6 = java.lang.String.valueOf(year - 6);
      string yearMinus5 = java.lang.String.valueOf(year - 5);
      string yearMinus4 = java.lang.String.valueOf(year - 4);
      string yearMinus3 = java.lang.String.valueOf(year - 3);
      string yearMinus2 = java.lang.String.valueOf(year - 2);
      string yearMinus1 = java.lang.String.valueOf(year - 1);
      string currentYear = java.lang.String.valueOf(year);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      // Serie 1's ten years go in first, which fixes the column order from nine years back to the
      // report year before the other series are added.
      if (order == 0) {
        dataset.addValue(87d, series1, yearMinus9);
        dataset.addValue(52d, series1, yearMinus8);
        dataset.addValue(102d, series1, yearMinus7);
        dataset.addValue(34d, series1, yearMinus6);
        dataset.addValue(48d, series1, yearMinus5);
        dataset.addValue(79d, series1, yearMinus4);
        dataset.addValue(99d, series1, yearMinus3);
        dataset.addValue(102d, series1, yearMinus2);
        dataset.addValue(65d, series1, yearMinus1);
        dataset.addValue(17d, series1, currentYear);
        dataset.addValue(60d, series2, yearMinus9);
        dataset.addValue(42d, series2, yearMinus8);
        dataset.addValue(20d, series2, yearMinus7);
        dataset.addValue(4d, series2, yearMinus6);
        dataset.addValue(8d, series2, yearMinus5);
        dataset.addValue(25d, series2, yearMinus4);
        dataset.addValue(58d, series2, yearMinus3);
        dataset.addValue(90d, series2, yearMinus2);
        dataset.addValue(110d, series2, yearMinus1);
        dataset.addValue(100d, series2, currentYear);
        dataset.addValue(12d, series3, yearMinus9);
        dataset.addValue(30d, series3, yearMinus8);
        dataset.addValue(65d, series3, yearMinus7);
        dataset.addValue(98d, series3, yearMinus6);
        dataset.addValue(105d, series3, yearMinus5);
        dataset.addValue(60d, series3, yearMinus4);
        dataset.addValue(40d, series3, yearMinus3);
        dataset.addValue(30d, series3, yearMinus2);
        dataset.addValue(20d, series3, yearMinus1);
        dataset.addValue(10d, series3, currentYear);
      } else {
        // In descending order Serie 1 takes the values of Serie 3 and Serie 3 takes those of Serie
        // 1, with Serie 2 unchanged, on top of the years being added newest first.
        dataset.addValue(10d, series1, currentYear);
        dataset.addValue(20d, series1, yearMinus1);
        dataset.addValue(30d, series1, yearMinus2);
        dataset.addValue(40d, series1, yearMinus3);
        dataset.addValue(60d, series1, yearMinus4);
        dataset.addValue(105d, series1, yearMinus5);
        dataset.addValue(98d, series1, yearMinus6);
        dataset.addValue(65d, series1, yearMinus7);
        dataset.addValue(30d, series1, yearMinus8);
        dataset.addValue(12d, series1, yearMinus9);
        dataset.addValue(100d, series2, currentYear);
        dataset.addValue(110d, series2, yearMinus1);
        dataset.addValue(90d, series2, yearMinus2);
        dataset.addValue(58d, series2, yearMinus3);
        dataset.addValue(25d, series2, yearMinus4);
        dataset.addValue(8d, series2, yearMinus5);
        dataset.addValue(4d, series2, yearMinus6);
        dataset.addValue(20d, series2, yearMinus7);
        dataset.addValue(42d, series2, yearMinus8);
        dataset.addValue(60d, series2, yearMinus9);
        dataset.addValue(17d, series3, currentYear);
        dataset.addValue(65d, series3, yearMinus1);
        dataset.addValue(102d, series3, yearMinus2);
        dataset.addValue(99d, series3, yearMinus3);
        dataset.addValue(79d, series3, yearMinus4);
        dataset.addValue(48d, series3, yearMinus5);
        dataset.addValue(34d, series3, yearMinus6);
        dataset.addValue(102d, series3, yearMinus7);
        dataset.addValue(52d, series3, yearMinus8);
        dataset.addValue(87d, series3, yearMinus9);
      }
      return dataset;
    }

    /// <summary>
    /// Same layout and same Serie 1 values as CreateThreeSeriesTenYears, from 87 nine years back to
    /// 17 in the report year. Serie 2 and Serie 3 carry larger numbers, reaching 120 and 147.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateThreeSeriesTenYearsWide(bool descending) {
      // 1 reverses the years and swaps the values of Serie 1 and Serie 3.
      int order = (descending ? 1 : 0);
      string series1 = "Serie 1";
      string series2 = "Serie 2";
      string series3 = "Serie 3";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      string yearMinus9 = java.lang.String.valueOf(year - 9);
      string yearMinus8 = java.lang.String.valueOf(year - 8);
      string yearMinus7 = java.lang.String.valueOf(year - 7);
      string yearMinus6 = java.lang.String.valueOf(year - 6);
      string yearMinus5 = java.lang.String.valueOf(year - 5);
      string yearMinus4 = java.lang.String.valueOf(year - 4);
      string yearMinus3 = java.lang.String.valueOf(year - 3);
      string yearMinus2 = java.lang.String.valueOf(year - 2);
      string yearMinus1 = java.lang.String.valueOf(year - 1);
      string currentYear = java.lang.String.valueOf(year);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      if (order == 0) {
        dataset.addValue(87d, series1, yearMinus9);
        dataset.addValue(52d, series1, yearMinus8);
        dataset.addValue(102d, series1, yearMinus7);
        dataset.addValue(34d, series1, yearMinus6);
        dataset.addValue(48d, series1, yearMinus5);
        dataset.addValue(79d, series1, yearMinus4);
        dataset.addValue(99d, series1, yearMinus3);
        dataset.addValue(102d, series1, yearMinus2);
        dataset.addValue(65d, series1, yearMinus1);
        dataset.addValue(17d, series1, currentYear);
        dataset.addValue(80d, series2, yearMinus9);
        dataset.addValue(92d, series2, yearMinus8);
        dataset.addValue(50d, series2, yearMinus7);
        dataset.addValue(69d, series2, yearMinus6);
        dataset.addValue(57d, series2, yearMinus5);
        dataset.addValue(55d, series2, yearMinus4);
        dataset.addValue(88d, series2, yearMinus3);
        dataset.addValue(100d, series2, yearMinus2);
        dataset.addValue(120d, series2, yearMinus1);
        dataset.addValue(110d, series2, currentYear);
        dataset.addValue(83d, series3, yearMinus9);
        dataset.addValue(106d, series3, yearMinus8);
        dataset.addValue(98d, series3, yearMinus7);
        dataset.addValue(147d, series3, yearMinus6);
        dataset.addValue(145d, series3, yearMinus5);
        dataset.addValue(116d, series3, yearMinus4);
        dataset.addValue(63d, series3, yearMinus3);
        dataset.addValue(48d, series3, yearMinus2);
        dataset.addValue(65d, series3, yearMinus1);
        dataset.addValue(123d, series3, currentYear);
      } else {
        // In descending order Serie 1 takes the ascending values of Serie 3 and Serie 3 takes
        // those of Serie 1; Serie 2 keeps its values and only reverses the year order.
        dataset.addValue(123d, series1, currentYear);
        dataset.addValue(65d, series1, yearMinus1);
        dataset.addValue(48d, series1, yearMinus2);
        dataset.addValue(63d, series1, yearMinus3);
        dataset.addValue(116d, series1, yearMinus4);
        dataset.addValue(145d, series1, yearMinus5);
        dataset.addValue(147d, series1, yearMinus6);
        dataset.addValue(98d, series1, yearMinus7);
        dataset.addValue(106d, series1, yearMinus8);
        dataset.addValue(83d, series1, yearMinus9);
        dataset.addValue(110d, series2, currentYear);
        dataset.addValue(120d, series2, yearMinus1);
        dataset.addValue(100d, series2, yearMinus2);
        dataset.addValue(88d, series2, yearMinus3);
        dataset.addValue(55d, series2, yearMinus4);
        dataset.addValue(57d, series2, yearMinus5);
        dataset.addValue(69d, series2, yearMinus6);
        dataset.addValue(50d, series2, yearMinus7);
        dataset.addValue(92d, series2, yearMinus8);
        dataset.addValue(80d, series2, yearMinus9);
        dataset.addValue(17d, series3, currentYear);
        dataset.addValue(65d, series3, yearMinus1);
        dataset.addValue(102d, series3, yearMinus2);
        dataset.addValue(99d, series3, yearMinus3);
        dataset.addValue(79d, series3, yearMinus4);
        dataset.addValue(48d, series3, yearMinus5);
        dataset.addValue(34d, series3, yearMinus6);
        dataset.addValue(102d, series3, yearMinus7);
        dataset.addValue(52d, series3, yearMinus8);
        dataset.addValue(87d, series3, yearMinus9);
      }
      return dataset;
    }

    /// <summary>
    /// In every ascending year the three values rise from Serie 1 to Serie 3, e.g. 27, 35, 50 six
    /// years back and 2, 55, 60 in the report year. After the descending exchange Serie 1 is the
    /// largest instead.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateThreeSeriesSevenYears(bool descending) {
      // 1 reverses the years and swaps the values of Serie 1 and Serie 3.
      int order = (descending ? 1 : 0);
      string series1 = "Serie 1";
      string series2 = "Serie 2";
      string series3 = "Serie 3";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      string yearMinus6 = java.lang.String.valueOf(year - 6);
      string yearMinus5 = java.lang.String.valueOf(year - 5);
      string yearMinus4 = java.lang.String.valueOf(year - 4);
      string yearMinus3 = java.lang.String.valueOf(year - 3);
      string yearMinus2 = java.lang.String.valueOf(year - 2);
      string yearMinus1 = java.lang.String.valueOf(year - 1);
      string currentYear = java.lang.String.valueOf(year);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      if (order == 0) {
        dataset.addValue(27d, series1, yearMinus6);
        dataset.addValue(12d, series1, yearMinus5);
        dataset.addValue(14d, series1, yearMinus4);
        dataset.addValue(5d, series1, yearMinus3);
        dataset.addValue(8d, series1, yearMinus2);
        dataset.addValue(19d, series1, yearMinus1);
        dataset.addValue(2d, series1, currentYear);
        dataset.addValue(35d, series2, yearMinus6);
        dataset.addValue(42d, series2, yearMinus5);
        dataset.addValue(50d, series2, yearMinus4);
        dataset.addValue(30d, series2, yearMinus3);
        dataset.addValue(35d, series2, yearMinus2);
        dataset.addValue(50d, series2, yearMinus1);
        dataset.addValue(55d, series2, currentYear);
        dataset.addValue(50d, series3, yearMinus6);
        dataset.addValue(70d, series3, yearMinus5);
        dataset.addValue(65d, series3, yearMinus4);
        dataset.addValue(77d, series3, yearMinus3);
        dataset.addValue(80d, series3, yearMinus2);
        dataset.addValue(65d, series3, yearMinus1);
        dataset.addValue(60d, series3, currentYear);
      } else {
        // In descending order the values of Serie 1 and Serie 3 are exchanged as well as the year
        // order being reversed.
        dataset.addValue(60d, series1, currentYear);
        dataset.addValue(65d, series1, yearMinus1);
        dataset.addValue(80d, series1, yearMinus2);
        dataset.addValue(77d, series1, yearMinus3);
        dataset.addValue(65d, series1, yearMinus4);
        dataset.addValue(70d, series1, yearMinus5);
        dataset.addValue(50d, series1, yearMinus6);
        dataset.addValue(55d, series2, currentYear);
        dataset.addValue(50d, series2, yearMinus1);
        dataset.addValue(35d, series2, yearMinus2);
        dataset.addValue(30d, series2, yearMinus3);
        dataset.addValue(50d, series2, yearMinus4);
        dataset.addValue(42d, series2, yearMinus5);
        dataset.addValue(35d, series2, yearMinus6);
        dataset.addValue(2d, series3, currentYear);
        dataset.addValue(19d, series3, yearMinus1);
        dataset.addValue(8d, series3, yearMinus2);
        dataset.addValue(5d, series3, yearMinus3);
        dataset.addValue(14d, series3, yearMinus4);
        dataset.addValue(12d, series3, yearMinus5);
        dataset.addValue(27d, series3, yearMinus6);
      }
      return dataset;
    }

    /// <summary>
    /// Keys and years match CreateThreeSeriesSevenYears. Serie 1's ratios keep the order of its
    /// absolute values year for year: lowest in the report year (0.04 against 2) and highest six
    /// years back (0.54 against 27). All values lie between 0.04 and 1.0.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateThreeSeriesSevenYearsRatio(bool descending) {
      // 1 reverses the years and swaps the values of Serie 1 and Serie 3.
      int order = (descending ? 1 : 0);
      string series1 = "Serie 1";
      string series2 = "Serie 2";
      string series3 = "Serie 3";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      string yearMinus6 = java.lang.String.valueOf(year - 6);
      string yearMinus5 = java.lang.String.valueOf(year - 5);
      string yearMinus4 = java.lang.String.valueOf(year - 4);
      string yearMinus3 = java.lang.String.valueOf(year - 3);
      string yearMinus2 = java.lang.String.valueOf(year - 2);
      string yearMinus1 = java.lang.String.valueOf(year - 1);
      string currentYear = java.lang.String.valueOf(year);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      if (order == 0) {
        // The values appear to be cumulative fractions: Serie 3 is always 1.0 and each earlier
        // series lies below the next, e.g. 0.54 < 0.67 < 1.0 for the oldest year.
        dataset.addValue(0.54, series1, yearMinus6);
        dataset.addValue(0.24, series1, yearMinus5);
        dataset.addValue(0.28, series1, yearMinus4);
        dataset.addValue(0.1, series1, yearMinus3);
        dataset.addValue(0.16, series1, yearMinus2);
        dataset.addValue(0.38, series1, yearMinus1);
        dataset.addValue(0.04, series1, currentYear);
        dataset.addValue(0.67, series2, yearMinus6);
        dataset.addValue(0.78, series2, yearMinus5);
        dataset.addValue(0.9, series2, yearMinus4);
        dataset.addValue(0.6, series2, yearMinus3);
        dataset.addValue(0.67, series2, yearMinus2);
        dataset.addValue(0.9, series2, yearMinus1);
        dataset.addValue(0.98, series2, currentYear);
        dataset.addValue(1.0, series3, yearMinus6);
        dataset.addValue(1.0, series3, yearMinus5);
        dataset.addValue(1.0, series3, yearMinus4);
        dataset.addValue(1.0, series3, yearMinus3);
        dataset.addValue(1.0, series3, yearMinus2);
        dataset.addValue(1.0, series3, yearMinus1);
        dataset.addValue(1.0, series3, currentYear);
      } else {
        // In descending order Serie 1 becomes the constant 1.0 series and Serie 3 takes the low
        // ratios, mirroring the swap in the absolute seven-year dataset.
        dataset.addValue(1.0, series1, currentYear);
        dataset.addValue(1.0, series1, yearMinus1);
        dataset.addValue(1.0, series1, yearMinus2);
        dataset.addValue(1.0, series1, yearMinus3);
        dataset.addValue(1.0, series1, yearMinus4);
        dataset.addValue(1.0, series1, yearMinus5);
        dataset.addValue(1.0, series1, yearMinus6);
        dataset.addValue(0.98, series2, currentYear);
        dataset.addValue(0.9, series2, yearMinus1);
        dataset.addValue(0.67, series2, yearMinus2);
        dataset.addValue(0.6, series2, yearMinus3);
        dataset.addValue(0.9, series2, yearMinus4);
        dataset.addValue(0.78, series2, yearMinus5);
        dataset.addValue(0.67, series2, yearMinus6);
        dataset.addValue(0.04, series3, currentYear);
        dataset.addValue(0.38, series3, yearMinus1);
        dataset.addValue(0.16, series3, yearMinus2);
        dataset.addValue(0.1, series3, yearMinus3);
        dataset.addValue(0.28, series3, yearMinus4);
        dataset.addValue(0.24, series3, yearMinus5);
        dataset.addValue(0.54, series3, yearMinus6);
      }
      return dataset;
    }

    /// <summary>
    /// Serie 1 and Serie 2 carry exactly the first two series of CreateThreeSeriesSevenYears, 27
    /// down to 2 and 35 up to 55.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateTwoSeriesSevenYears(bool descending) {
      // 1 reverses the years and swaps the two series' values.
      int order = (descending ? 1 : 0);
      string series1 = "Serie 1";
      string series2 = "Serie 2";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      string yearMinus6 = java.lang.String.valueOf(year - 6);
      string yearMinus5 = java.lang.String.valueOf(year - 5);
      string yearMinus4 = java.lang.String.valueOf(year - 4);
      string yearMinus3 = java.lang.String.valueOf(year - 3);
      string yearMinus2 = java.lang.String.valueOf(year - 2);
      string yearMinus1 = java.lang.String.valueOf(year - 1);
      string currentYear = java.lang.String.valueOf(year);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      if (order == 0) {
        dataset.addValue(27d, series1, yearMinus6);
        dataset.addValue(12d, series1, yearMinus5);
        dataset.addValue(14d, series1, yearMinus4);
        dataset.addValue(5d, series1, yearMinus3);
        dataset.addValue(8d, series1, yearMinus2);
        dataset.addValue(19d, series1, yearMinus1);
        dataset.addValue(2d, series1, currentYear);
        dataset.addValue(35d, series2, yearMinus6);
        dataset.addValue(42d, series2, yearMinus5);
        dataset.addValue(50d, series2, yearMinus4);
        dataset.addValue(30d, series2, yearMinus3);
        dataset.addValue(35d, series2, yearMinus2);
        dataset.addValue(50d, series2, yearMinus1);
        dataset.addValue(55d, series2, currentYear);
      } else {
        // In descending order the two series swap values besides the years being reversed.
        dataset.addValue(55d, series1, currentYear);
        dataset.addValue(50d, series1, yearMinus1);
        dataset.addValue(35d, series1, yearMinus2);
        dataset.addValue(30d, series1, yearMinus3);
        dataset.addValue(50d, series1, yearMinus4);
        dataset.addValue(42d, series1, yearMinus5);
        dataset.addValue(35d, series1, yearMinus6);
        dataset.addValue(2d, series2, currentYear);
        dataset.addValue(19d, series2, yearMinus1);
        dataset.addValue(8d, series2, yearMinus2);
        dataset.addValue(5d, series2, yearMinus3);
        dataset.addValue(14d, series2, yearMinus4);
        dataset.addValue(12d, series2, yearMinus5);
        dataset.addValue(27d, series2, yearMinus6);
      }
      return dataset;
    }

    /// <summary>
    /// Each Serie 1 ratio is 0.2 above the Serie 1 ratio of the three-series ratio set for the same
    /// year, e.g. 0.54 becomes 0.74 and 0.04 becomes 0.24.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateTwoSeriesSevenYearsRatio(bool descending) {
      // 1 reverses the years and swaps the two series' values.
      int order = (descending ? 1 : 0);
      string series1 = "Serie 1";
      string series2 = "Serie 2";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      string yearMinus6 = java.lang.String.valueOf(year - 6);
      string yearMinus5 = java.lang.String.valueOf(year - 5);
      string yearMinus4 = java.lang.String.valueOf(year - 4);
      string yearMinus3 = java.lang.String.valueOf(year - 3);
      string yearMinus2 = java.lang.String.valueOf(year - 2);
      string yearMinus1 = java.lang.String.valueOf(year - 1);
      string currentYear = java.lang.String.valueOf(year);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      if (order == 0) {
        // Serie 1 stays below Serie 2, which is fixed at 1.0 for every year, e.g. 0.74 against 1.0
        // for the oldest year.
        dataset.addValue(0.74, series1, yearMinus6);
        dataset.addValue(0.44, series1, yearMinus5);
        dataset.addValue(0.48, series1, yearMinus4);
        dataset.addValue(0.3, series1, yearMinus3);
        dataset.addValue(0.36, series1, yearMinus2);
        dataset.addValue(0.58, series1, yearMinus1);
        dataset.addValue(0.24, series1, currentYear);
        dataset.addValue(1.0, series2, yearMinus6);
        dataset.addValue(1.0, series2, yearMinus5);
        dataset.addValue(1.0, series2, yearMinus4);
        dataset.addValue(1.0, series2, yearMinus3);
        dataset.addValue(1.0, series2, yearMinus2);
        dataset.addValue(1.0, series2, yearMinus1);
        dataset.addValue(1.0, series2, currentYear);
      } else {
        // In descending order Serie 1 becomes the constant 1.0 series and Serie 2 carries the
        // ratios.
        dataset.addValue(1.0, series1, currentYear);
        dataset.addValue(1.0, series1, yearMinus1);
        dataset.addValue(1.0, series1, yearMinus2);
        dataset.addValue(1.0, series1, yearMinus3);
        dataset.addValue(1.0, series1, yearMinus4);
        dataset.addValue(1.0, series1, yearMinus5);
        dataset.addValue(1.0, series1, yearMinus6);
        dataset.addValue(0.24, series2, currentYear);
        dataset.addValue(0.58, series2, yearMinus1);
        dataset.addValue(0.36, series2, yearMinus2);
        dataset.addValue(0.3, series2, yearMinus3);
        dataset.addValue(0.48, series2, yearMinus4);
        dataset.addValue(0.44, series2, yearMinus5);
        dataset.addValue(0.74, series2, yearMinus6);
      }
      return dataset;
    }

    /// <summary>
    /// No ordering flag; the series are added Serie 1, Serie 2, Serie 3 over five years, oldest
    /// first. One year back Serie 1 peaks at 120 while Serie 2 is at its lowest, 15.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static CategoryDataset CreateThreeSeriesFiveYears() {
      string series1 = "Serie 1";
      string series2 = "Serie 2";
      string series3 = "Serie 3";
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      string yearMinus4 = java.lang.String.valueOf(year - 4);
      string yearMinus3 = java.lang.String.valueOf(year - 3);
      string yearMinus2 = java.lang.String.valueOf(year - 2);
      string yearMinus1 = java.lang.String.valueOf(year - 1);
      string currentYear = java.lang.String.valueOf(year);
      DefaultCategoryDataset dataset = new DefaultCategoryDataset();
      dataset.addValue(87d, series1, yearMinus4);
      dataset.addValue(52d, series1, yearMinus3);
      dataset.addValue(89d, series1, yearMinus2);
      dataset.addValue(120d, series1, yearMinus1);
      dataset.addValue(98d, series1, currentYear);
      dataset.addValue(60d, series2, yearMinus4);
      dataset.addValue(42d, series2, yearMinus3);
      dataset.addValue(25d, series2, yearMinus2);
      dataset.addValue(15d, series2, yearMinus1);
      dataset.addValue(35d, series2, currentYear);
      dataset.addValue(12d, series3, yearMinus4);
      dataset.addValue(30d, series3, yearMinus3);
      dataset.addValue(65d, series3, yearMinus2);
      dataset.addValue(57d, series3, yearMinus1);
      dataset.addValue(48d, series3, currentYear);
      return dataset;
    }

    /// <summary>
    /// Five slices keyed by year, oldest first. The values total 371, so the largest slice, 110 one
    /// year back, is about 29.6 % of the pie.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static PieDataset CreatePieDataset() {
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      string yearMinus4 = java.lang.String.valueOf(year - 4);
      string yearMinus3 = java.lang.String.valueOf(year - 3);
      string yearMinus2 = java.lang.String.valueOf(year - 2);
      string yearMinus1 = java.lang.String.valueOf(year - 1);
      string currentYear = java.lang.String.valueOf(year);
      DefaultPieDataset dataset = new DefaultPieDataset();
      // setValue replaces the value of an existing key, which cannot happen here because the five
      // year strings differ; slices keep the order of their first setValue.
      dataset.setValue(yearMinus4, 90d);
      dataset.setValue(yearMinus3, 66d);
      dataset.setValue(yearMinus2, 50d);
      dataset.setValue(yearMinus1, 110d);
      dataset.setValue(currentYear, 55d);
      return dataset;
    }

    /// <summary>
    /// Five XYZ series keyed by year, each holding one point built from a three-row array. The z
    /// values run from 1.0 one year back to 4.0 four years back.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static XYZDataset CreateBubbleDataset() {
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      BubbleXYZDataset dataset = new BubbleXYZDataset();
      // Index 0 holds x, 1 holds y and 2 holds z (bubble size) for the single point; all three
      // inner arrays must keep equal lengths because the loops index them together.
      double[][] currentYearValues = new double[3][]
        {
          new double[1] { 2.0 },
          new double[1] { 8.0 },
          new double[1] { 1.8 }
        };
      double[][] yearMinus1Values = new double[3][]
        {
          new double[1] { 6.0 },
          new double[1] { 6.0 },
          new double[1] { 1.0 }
        };
      double[][] yearMinus2Values = new double[3][]
        {
          new double[1] { 7.0 },
          new double[1] { 2.0 },
          new double[1] { 2.5 }
        };
      double[][] yearMinus3Values = new double[3][]
        {
          new double[1] { 3.0 },
          new double[1] { 3.5 },
          new double[1] { 3.2 }
        };
      double[][] yearMinus4Values = new double[3][]
        {
          new double[1] { 8.5 },
          new double[1] { 7.0 },
          new double[1] { 4.0 }
        };
      // The series are added oldest first, so series index 0 is four years back and index 4 the
      // report year, although the arrays above are declared newest first.
      XYZSeries yearMinus4Series = new XYZSeries(java.lang.String.valueOf(year - 4));
      // Inner arrays have length 1, so each loop adds exactly one point.
      for (int index = 0; index < yearMinus4Values[0].Length; index++)
        yearMinus4Series.add(yearMinus4Values[0][index], yearMinus4Values[1][index], yearMinus4Values[2][index]);
      dataset.addSeries(yearMinus4Series);
      XYZSeries yearMinus3Series = new XYZSeries(java.lang.String.valueOf(year - 3));
      for (int index = 0; index < yearMinus3Values[0].Length; index++)
        yearMinus3Series.add(yearMinus3Values[0][index], yearMinus3Values[1][index], yearMinus3Values[2][index]);
      dataset.addSeries(yearMinus3Series);
      XYZSeries yearMinus2Series = new XYZSeries(java.lang.String.valueOf(year - 2));
      for (int index = 0; index < yearMinus2Values[0].Length; index++)
        yearMinus2Series.add(yearMinus2Values[0][index], yearMinus2Values[1][index], yearMinus2Values[2][index]);
      dataset.addSeries(yearMinus2Series);
      XYZSeries yearMinus1Series = new XYZSeries(java.lang.String.valueOf(year - 1));
      for (int index = 0; index < yearMinus1Values[0].Length; index++)
        yearMinus1Series.add(yearMinus1Values[0][index], yearMinus1Values[1][index], yearMinus1Values[2][index]);
      dataset.addSeries(yearMinus1Series);
      XYZSeries currentYearSeries = new XYZSeries(java.lang.String.valueOf(year));
      for (int index = 0; index < currentYearValues[0].Length; index++)
        currentYearSeries.add(currentYearValues[0][index], currentYearValues[1][index], currentYearValues[2][index]);
      dataset.addSeries(currentYearSeries);
      return dataset;
    }

    /// <summary>
    /// Three task series across the year before the report date. In both orders Scheduled is the
    /// only series with all five tasks, and it is added to the collection first.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static GanttCategoryDataset CreateGanttDataset(bool descending) {
      int order = (descending ? 1 : 0);
      // getTime gives milliseconds as a long, and the offsets multiply with long literals such as
      // 365L. That keeps 365 × 86,400,000 = 31,536,000,000 exact, where the same product in int
      // arithmetic would overflow.
      long now = GetReportDate().getTime();
      // Milliseconds per day: 24 × 60 × 60 × 1000 = 86,400,000.
      long day = 86400000L;
      // Series are added to the collection as scheduled, actual, optimal; this fixes their order
      // regardless of the descending flag.
      TaskSeries scheduled = new TaskSeries("Scheduled");
      TaskSeries actual = new TaskSeries("Actual");
      TaskSeries optimal = new TaskSeries("Optimal");

      // Tasks are added oldest first; Task 1 starting 365 days back becomes the first category.
      if (order == 0) {
        // Each task ends where the next begins, e.g. Task 1 covers −365 to −305 days and Task 2
        // covers −305 to −285.
        scheduled.add(new Task("Task 1", new SimpleTimePeriod(new Date(now - 365L * day), new Date(now - 305L * day))));
        scheduled.add(new Task("Task 2", new SimpleTimePeriod(new Date(now - 305L * day), new Date(now - 285L * day))));
        scheduled.add(new Task("Task 3", new SimpleTimePeriod(new Date(now - 285L * day), new Date(now - 190L * day))));
        scheduled.add(new Task("Task 4", new SimpleTimePeriod(new Date(now - 190L * day), new Date(now - 30L * day))));
        scheduled.add(new Task("Task 5", new SimpleTimePeriod(new Date(now - 30L * day), new Date(now))));
        // Actual has no Task 5, and its Task 4 runs up to the report date, so this series leaves
        // that category empty.
        actual.add(new Task("Task 1", new SimpleTimePeriod(new Date(now - 365L * day), new Date(now - 285L * day))));
        actual.add(new Task("Task 2", new SimpleTimePeriod(new Date(now - 285L * day), new Date(now - 250L * day))));
        actual.add(new Task("Task 3", new SimpleTimePeriod(new Date(now - 250L * day), new Date(now - 165L * day))));
        actual.add(new Task("Task 4", new SimpleTimePeriod(new Date(now - 165L * day), new Date(now))));
        // Optimal ends 95 days before the report date, earlier than the other two series.
        optimal.add(new Task("Task 1", new SimpleTimePeriod(new Date(now - 365L * day), new Date(now - 305L * day))));
        optimal.add(new Task("Task 2", new SimpleTimePeriod(new Date(now - 305L * day), new Date(now - 275L * day))));
        optimal.add(new Task("Task 3", new SimpleTimePeriod(new Date(now - 275L * day), new Date(now - 185L * day))));
        optimal.add(new Task("Task 4", new SimpleTimePeriod(new Date(now - 185L * day), new Date(now - 125L * day))));
        optimal.add(new Task("Task 5", new SimpleTimePeriod(new Date(now - 125L * day), new Date(now - 95L * day))));
      } else {
        // Descending adds Task 5 first, so the newest task becomes the first category; the periods
        // are identical to the ascending branch.
        scheduled.add(new Task("Task 5", new SimpleTimePeriod(new Date(now - 30L * day), new Date(now))));
        scheduled.add(new Task("Task 4", new SimpleTimePeriod(new Date(now - 190L * day), new Date(now - 30L * day))));
        scheduled.add(new Task("Task 3", new SimpleTimePeriod(new Date(now - 285L * day), new Date(now - 190L * day))));
        scheduled.add(new Task("Task 2", new SimpleTimePeriod(new Date(now - 305L * day), new Date(now - 285L * day))));
        scheduled.add(new Task("Task 1", new SimpleTimePeriod(new Date(now - 365L * day), new Date(now - 305L * day))));
        // Without Task 5 in the actual series, Task 4 is the first task it adds here.
        actual.add(new Task("Task 4", new SimpleTimePeriod(new Date(now - 165L * day), new Date(now))));
        actual.add(new Task("Task 3", new SimpleTimePeriod(new Date(now - 250L * day), new Date(now - 165L * day))));
        actual.add(new Task("Task 2", new SimpleTimePeriod(new Date(now - 285L * day), new Date(now - 250L * day))));
        actual.add(new Task("Task 1", new SimpleTimePeriod(new Date(now - 365L * day), new Date(now - 285L * day))));
        // Optimal's Task 5 runs from 125 to 95 days back, so it lies inside the span of
        // Scheduled's Task 4, 190 to 30 days back.
        optimal.add(new Task("Task 5", new SimpleTimePeriod(new Date(now - 125L * day), new Date(now - 95L * day))));
        optimal.add(new Task("Task 4", new SimpleTimePeriod(new Date(now - 185L * day), new Date(now - 125L * day))));
        optimal.add(new Task("Task 3", new SimpleTimePeriod(new Date(now - 275L * day), new Date(now - 185L * day))));
        optimal.add(new Task("Task 2", new SimpleTimePeriod(new Date(now - 305L * day), new Date(now - 275L * day))));
        optimal.add(new Task("Task 1", new SimpleTimePeriod(new Date(now - 365L * day), new Date(now - 305L * day))));
      }
      TaskSeriesCollection collection = new TaskSeriesCollection();
      collection.add(scheduled);
      collection.add(actual);
      collection.add(optimal);
      return collection;
    }

    /// <summary>
    /// Each series places one point at each of the x values 72, 144, 216, 288 and 360, spaced 72
    /// apart. Every series reaches the top radius 11 at a different x: the report year at 360, one
    /// year back at 288, two years back at 72 and 216.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static PolarXYDataset CreatePolarDataset() {
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      string[] categories = new string[5]
        {
          java.lang.String.valueOf(year),
          java.lang.String.valueOf(year - 1),
          java.lang.String.valueOf(year - 2),
          java.lang.String.valueOf(year - 3),
          java.lang.String.valueOf(year - 4)
        };
      // false is the constructor flag that differs from the rotated variant, which passes true;
      // everything else but a few radii is the same.
      PolarXYDataset dataset = new PolarXYDataset(false);
      XYSeries currentSeries = new XYSeries(categories[0]);
      currentSeries.add(72d, 1.0);
      currentSeries.add(144d, 3.0);
      currentSeries.add(216d, 1.0);
      currentSeries.add(288d, 4.0);
      currentSeries.add(360d, 11.0);
      // Radii are on one 1 to 11 scale across all three series.
      XYSeries previousSeries = new XYSeries(categories[1]);
      previousSeries.add(72d, 3.0);
      previousSeries.add(144d, 10.0);
      previousSeries.add(216d, 2.0);
      previousSeries.add(288d, 11.0);
      previousSeries.add(360d, 1.0);
      XYSeries olderSeries = new XYSeries(categories[2]);
      olderSeries.add(72d, 11.0);
      olderSeries.add(144d, 2.0);
      olderSeries.add(216d, 11.0);
      olderSeries.add(288d, 3.0);
      olderSeries.add(360d, 5.0);
      // Series are added oldest first, so index 0 is two years back and index 2 the report year,
      // the reverse of the categories array.
      dataset.addSeries(olderSeries);
      dataset.addSeries(previousSeries);
      dataset.addSeries(currentSeries);
      // Only three series exist, but five year labels are set, and categories[0] is the current
      // year.
      dataset.setCategories(categories);
      return dataset;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static PolarXYDataset CreateRotatedPolarDataset() {
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      string[] categories = new string[5]
        {
          java.lang.String.valueOf(year),
          java.lang.String.valueOf(year - 1),
          java.lang.String.valueOf(year - 2),
          java.lang.String.valueOf(year - 3),
          java.lang.String.valueOf(year - 4)
        };
      // true is the only structural difference from CreatePolarDataset.
      PolarXYDataset dataset = new PolarXYDataset(true);
      XYSeries currentSeries = new XYSeries(categories[0]);
      currentSeries.add(72d, 1.0);
      currentSeries.add(144d, 3.0);
      currentSeries.add(216d, 1.0);
      currentSeries.add(288d, 4.0);
      currentSeries.add(360d, 11.0);
      XYSeries previousSeries = new XYSeries(categories[1]);
      previousSeries.add(72d, 3.0);
      previousSeries.add(144d, 5.0);
      previousSeries.add(216d, 2.0);
      previousSeries.add(288d, 6.0);
      previousSeries.add(360d, 1.0);
      XYSeries olderSeries = new XYSeries(categories[2]);
      olderSeries.add(72d, 10.0);
      olderSeries.add(144d, 2.0);
      olderSeries.add(216d, 7.0);
      olderSeries.add(288d, 3.0);
      olderSeries.add(360d, 5.0);
      dataset.addSeries(olderSeries);
      dataset.addSeries(previousSeries);
      dataset.addSeries(currentSeries);
      dataset.setCategories(categories);
      return dataset;
    }

    /// <summary>
    /// One series, "s1", over ten years. In every year the first array holds the smallest and the
    /// second the largest of the four numbers, with the third and fourth between them, e.g. 2, 13,
    /// 2, 11 eight years back. The descending arrays are the ascending ones reversed.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static IntervalCategoryDataset CreateStockCategoryTenYears(bool descending) {
      int order = (descending ? 1 : 0);
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      // The four arrays share the category order; for a given year each one holds the same number
      // in both branches, e.g. the oldest year has 10, 20, 12, 18.
      if (order == 0) {
        // The single key gives each double[][] one row, whose ten entries line up with the ten
        // categories in the same order.
        string[] seriesKeys = new string[1]
          {
            "s1"
          };
        string[] categories = new string[10]
          {
            java.lang.String.valueOf(year - 9),
            java.lang.String.valueOf(year - 8),
            java.lang.String.valueOf(year - 7),
            java.lang.String.valueOf(year - 6),
            java.lang.String.valueOf(year - 5),
            java.lang.String.valueOf(year - 4),
            java.lang.String.valueOf(year - 3),
            java.lang.String.valueOf(year - 2),
            java.lang.String.valueOf(year - 1),
            java.lang.String.valueOf(year)
          };
        double[][] firstValues = new double[1][]
          {
            new double[10] { 10.0, 2.0, 7.0, 15.0, 4.0, 5.0, 7.0, 10.0, 12.0, 7.0 }
          };
        double[][] secondValues = new double[1][]
          {
            new double[10] { 20.0, 13.0, 23.0, 18.0, 10.0, 16.0, 24.0, 19.0, 17.0, 13.0 }
          };
        double[][] thirdValues = new double[1][]
          {
            new double[10] { 12.0, 2.0, 10.0, 15.0, 5.0, 5.0, 9.0, 10.0, 13.0, 8.0 }
          };
        double[][] fourthValues = new double[1][]
          {
            new double[10] { 18.0, 11.0, 20.0, 18.0, 6.0, 10.0, 22.0, 19.0, 16.0, 12.0 }
          };
        // StockCategoryDataset receives fourthValues before thirdValues, so the third and fourth
        // arrays are swapped relative to their declaration order; keep this argument order if the
        // arrays are renamed or reordered.
        return new StockCategoryDataset(seriesKeys, categories, firstValues, secondValues, fourthValues, thirdValues);
      } else {
        string[] seriesKeys = new string[1]
          {
            "s1"
          };
        string[] categories = new string[10]
          {
            java.lang.String.valueOf(year),
            java.lang.String.valueOf(year - 1),
            java.lang.String.valueOf(year - 2),
            java.lang.String.valueOf(year - 3),
            java.lang.String.valueOf(year - 4),
            java.lang.String.valueOf(year - 5),
            java.lang.String.valueOf(year - 6),
            java.lang.String.valueOf(year - 7),
            java.lang.String.valueOf(year - 8),
            java.lang.String.valueOf(year - 9)
          };
        double[][] firstValues = new double[1][]
          {
            new double[10] { 7.0, 12.0, 10.0, 7.0, 5.0, 4.0, 15.0, 7.0, 2.0, 10.0 }
          };
        double[][] secondValues = new double[1][]
          {
            new double[10] { 13.0, 17.0, 19.0, 24.0, 16.0, 10.0, 18.0, 23.0, 13.0, 20.0 }
          };
        double[][] thirdValues = new double[1][]
          {
            new double[10] { 8.0, 13.0, 10.0, 9.0, 5.0, 5.0, 15.0, 10.0, 2.0, 12.0 }
          };
        double[][] fourthValues = new double[1][]
          {
            new double[10] { 12.0, 16.0, 19.0, 22.0, 10.0, 6.0, 18.0, 20.0, 11.0, 18.0 }
          };
        // The third and fourth arrays are passed swapped here as well, matching the ascending
        // branch; both branches must keep the same argument order or the two orders would render
        // different candles.
        return new StockCategoryDataset(seriesKeys, categories, firstValues, secondValues, fourthValues, thirdValues);
      }
    }

    /// <summary>
    /// Five-year cut of the stock data, with the same one-series shape and the same argument order
    /// as the ten-year set.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static IntervalCategoryDataset CreateStockCategoryFiveYears(bool descending) {
      int order = (descending ? 1 : 0);
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      // These values equal the first five of the ten-year dataset, which start nine years back
      // there but four years back here.
      if (order == 0) {
        string[] seriesKeys = new string[1]
          {
            "s1"
          };
        string[] categories = new string[5]
          {
            java.lang.String.valueOf(year - 4),
            java.lang.String.valueOf(year - 3),
            java.lang.String.valueOf(year - 2),
            java.lang.String.valueOf(year - 1),
            java.lang.String.valueOf(year)
          };
        double[][] firstValues = new double[1][]
          {
            new double[5] { 10.0, 2.0, 7.0, 15.0, 4.0 }
          };
        double[][] secondValues = new double[1][]
          {
            new double[5] { 20.0, 13.0, 23.0, 18.0, 10.0 }
          };
        double[][] thirdValues = new double[1][]
          {
            new double[5] { 12.0, 2.0, 10.0, 15.0, 5.0 }
          };
        double[][] fourthValues = new double[1][]
          {
            new double[5] { 18.0, 11.0, 20.0, 18.0, 6.0 }
          };
        // The fourth array goes in before the third, matching the ten-year stock dataset.
        return new StockCategoryDataset(seriesKeys, categories, firstValues, secondValues, fourthValues, thirdValues);
      } else {
        string[] seriesKeys = new string[1]
          {
            "s1"
          };
        string[] categories = new string[5]
          {
            java.lang.String.valueOf(year),
            java.lang.String.valueOf(year - 1),
            java.lang.String.valueOf(year - 2),
            java.lang.String.valueOf(year - 3),
            java.lang.String.valueOf(year - 4)
          };
        // Reversed copies of the ascending arrays, e.g. 10, 2, 7, 15, 4 becomes 4, 15, 7, 2, 10,
        // so each year keeps its four numbers.
        double[][] firstValues = new double[1][]
          {
            new double[5] { 4.0, 15.0, 7.0, 2.0, 10.0 }
          };
        double[][] secondValues = new double[1][]
          {
            new double[5] { 10.0, 18.0, 23.0, 13.0, 20.0 }
          };
        double[][] thirdValues = new double[1][]
          {
            new double[5] { 5.0, 15.0, 10.0, 2.0, 12.0 }
          };
        double[][] fourthValues = new double[1][]
          {
            new double[5] { 6.0, 18.0, 20.0, 11.0, 18.0 }
          };
        // Same swapped order of the third and fourth arrays as in the ascending branch.
        return new StockCategoryDataset(seriesKeys, categories, firstValues, secondValues, fourthValues, thirdValues);
      }
    }

    /// <summary>
    /// One sine curve over one full turn: the first point is (0, 0) and y stays within [−1, 1].
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static Dataset CreateSineXYDataset() {
      // Each point's interval is π/30 wide, the same as the spacing of the points, so neighbouring
      // intervals meet without gaps.
      XYSeriesCollection dataset = new XYSeriesCollection();
      XYSeries sine = new XYSeries("sin(x)");
      // Interval width and step are π/30, so the 0 ≤ x < 2π loop gives about 60 points, one per
      // step.
      dataset.setIntervalWidth(0.10471975511965977);
      double x = 0.0;
      // Floating-point accumulation of the step can land just below or above 2π, so the final
      // point count may be 60 or 61.
      while (x < 6.283185307179586) {
        double y = (double)java.lang.Math.sin(x);
        sine.add(x, y);
        // x grows by repeated addition, not as index × step, so later points sit slightly off
        // exact multiples of π/30.
        x += 0.10471975511965977;
      }
      dataset.addSeries(sine);
      return dataset;
    }


    /// <summary>
    /// Sine and cosine get each x in the same loop pass, so the two series have identical x values
    /// and equal point counts.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static Dataset CreateSineCosineXYDataset() {
      XYSeriesCollection dataset = new XYSeriesCollection();
      XYSeries sine = new XYSeries("sin(x)");
      XYSeries cosine = new XYSeries("cos(x)");
      // Uses the same π/30 step as the single sine dataset.
      dataset.setIntervalWidth(0.10471975511965977);
      double x = 0.0;
      while (x < 6.283185307179586) {
        double sineValue = (double)java.lang.Math.sin(x);
        sine.add(x, sineValue);
        double cosineValue = (double)java.lang.Math.cos(x);
        cosine.add(x, cosineValue);
        x += 0.10471975511965977;
      }
      dataset.addSeries(sine);
      dataset.addSeries(cosine);
      return dataset;
    }


    /// <summary>
    /// Plots the sine values against consecutive calendar days instead of an x value. Day.next
    /// moves across month and year ends, so a run near the end of a year spans two years.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static Dataset CreateSineTimeSeriesDataset() {
      TimeSeriesCollection dataset = new TimeSeriesCollection();
      TimeSeries sine = new TimeSeries("sin(x)");
      // new Day() is today's date, not the report date; one day per π/30 step means about 60
      // consecutive days.
      Day day = new Day();
      double x = 0.0;
      while (x < 6.283185307179586) {
        double y = (double)java.lang.Math.sin(x);
        // Adding a duplicate Day to a TimeSeries fails, so the day must move on every iteration.
        sine.add(day, y);
        // Advancing the day in step with x keeps one point per day.
        day = (Day)day.next();
        x += 0.10471975511965977;
      }
      dataset.addSeries(sine);
      return dataset;
    }


    /// <summary>
    /// Both time series receive the same days in the same order, so they hold the same number of
    /// periods.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static Dataset CreateSineCosineTimeSeriesDataset() {
      TimeSeriesCollection dataset = new TimeSeriesCollection();
      TimeSeries sine = new TimeSeries("sin(x)");
      TimeSeries cosine = new TimeSeries("cos(x)");
      // Both series share the same day for each x value, so the two lines line up.
      Day day = new Day();
      double x = 0.0;
      while (x < 6.283185307179586) {
        double sineValue = (double)java.lang.Math.sin(x);
        sine.add(day, sineValue);
        double cosineValue = (double)java.lang.Math.cos(x);
        cosine.add(day, cosineValue);
        day = (Day)day.next();
        x += 0.10471975511965977;
      }
      dataset.addSeries(sine);
      dataset.addSeries(cosine);
      return dataset;
    }

    /// <summary>
    /// Both series get their x values in the same loop pass, so they share exactly the same x set.
    /// The true flag of the XYSeries constructor keeps each series sorted by x.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static Dataset CreateSineCosineTableDataset() {
      DefaultTableXYDataset dataset = new DefaultTableXYDataset();
      // Duplicates are not allowed, and a DefaultTableXYDataset needs every series to share the
      // same x values.
      XYSeries sine = new XYSeries("sin(x)+1", true, false);
      XYSeries cosine = new XYSeries("cos(x)+1", true, false);
      double x = 0.0;
      while (x < 6.283185307179586) {
        // +1 shifts the range from [−1, 1] to [0, 2], keeping the values non-negative for stacked
        // or area rendering.
        double sineValue = (double)(java.lang.Math.sin(x) + 1.0);
        sine.add(x, sineValue);
        double cosineValue = (double)(java.lang.Math.cos(x) + 1.0);
        cosine.add(x, cosineValue);
        x += 0.10471975511965977;
      }
      dataset.addSeries(sine);
      dataset.addSeries(cosine);
      // Synchronises the x values across series after they have been added.
      dataset.updateXPoints();
      return dataset;
    }

    /// <summary>
    /// Single-series form of the table dataset, with the same +1 shift that keeps y between 0 and
    /// 2.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static Dataset CreateSinePlusOneTableDataset() {
      DefaultTableXYDataset dataset = new DefaultTableXYDataset();
      // Duplicates are disallowed, as required by the table dataset.
      XYSeries sine = new XYSeries("sin(x)+1", true, false);
      double x = 0.0;
      while (x < 6.283185307179586) {
        double y = (double)(java.lang.Math.sin(x) + 1.0);
        sine.add(x, y);
        x += 0.10471975511965977;
      }
      dataset.addSeries(sine);
      dataset.updateXPoints();
      return dataset;
    }

    /// <summary>
    /// The table is returned directly, with no addSeries step. The day moves on only after both
    /// adds of a pass, and the loop gives about 60 days, as in the other sine sets.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static Dataset CreateSineCosineTimeTableDataset() {
      // Each day gets one value per series key; the keys are the strings passed to add.
      TimeTableXYDataset dataset = new TimeTableXYDataset();
      Day day = new Day();
      double x = 0.0;
      while (x < 6.283185307179586) {
        double sineValue = (double)(java.lang.Math.sin(x) + 1.0);
        double cosineValue = (double)(java.lang.Math.cos(x) + 1.0);
        // Both values use the same day, so sine and cosine form one table row per day.
        dataset.add(day, sineValue, "sin(x)+1");
        dataset.add(day, cosineValue, "cos(x)+1");
        day = (Day)day.next();
        x += 0.10471975511965977;
      }
      return dataset;
    }

    /// <summary>
    /// Single-series form: one sin(x)+1 value per consecutive day, starting from the current Day.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static Dataset CreateSinePlusOneTimeTableDataset() {
      TimeTableXYDataset dataset = new TimeTableXYDataset();
      Day day = new Day();
      double x = 0.0;
      while (x < 6.283185307179586) {
        double y = (double)(java.lang.Math.sin(x) + 1.0);
        dataset.add(day, y, "sin(x)+1");
        day = (Day)day.next();
        x += 0.10471975511965977;
      }
      return dataset;
    }


    /// <summary>
    /// One series keyed by the report year, whose points follow y = x³ with a seeded random spread
    /// around it.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)
        ]
    public static Dataset CreateScatterDataset() {
      Calendar calendar = Calendar.getInstance();
      calendar.setTime(GetReportDate());
      int year = calendar.get(Calendar.YEAR);
      ScatterXYDataset dataset = new ScatterXYDataset();
      XYSeries series = new XYSeries(java.lang.String.valueOf(year));
      // The fixed seed makes the noise, and so the scatter, the same on every call.
      long seed = 1203952494756L;
      java.util.Random random = new java.util.Random(seed);
      // The sign flips before first use, so the first point uses +1 and the points then alternate.
      int sign = -1;
      double x = 0.15;
      // From 0.15 in steps of 0.015, about 57 points with x below 1.
      while (x < 1.0) {
        // The cube sets the curve: 0.003375 at the first x of 0.15 and about 0.970 at the last, x
        // ≈ 0.99.
        double cube = (double)java.lang.Math.pow(x, 3.0);
        double noise = (double)random.nextDouble();
        sign = -1 * sign;
        // y = x³ × (1 ∓ r/3) with r in [0,1), so each point lies within a third of the cube; at x
        // = 0.5 that means between 0.083 and 0.125.
        double y = (double)(cube - noise * cube / 3.0 * sign);
        // An XYSeries built with only a key sorts by x and accepts duplicates; x here only grows,
        // so the points stay in loop order.
        series.add(x, y);
        x += 0.015;
      }
      dataset.addSeries(series);
      return dataset;
    }
  }
}
