/*
 * Keeps one process-wide logger whose static level filters messages from CRITICAL (0) up to DEBUG
 * (4), and counts criticals, errors and warnings even when their text is filtered out. Every
 * logging call first runs checkFrame, which may lazily open a Swing window ("Logger AUX") when
 * showFrame is on. Opening that window redirects both output streams into a FrameStream that
 * appends colored text to the window's text pane. The window's combo box, checkbox and button
 * change the shared static state (level, timestamp flag, pane text) through the nested listener
 * and action classes.
 */
using System;
using System.Runtime.Serialization;

using IKVM.Attributes;
using java.awt;
using java.awt.@event;
using java.io;
using java.lang;
using java.text;
using java.util;
using javax.swing;
using javax.swing.text;
using Object = java.lang.Object;
using String = java.lang.String;
using StringBuilder = java.lang.StringBuilder;

namespace cytanor.html.utils
{
  /// <summary>
  /// All members are static, so the level, counters, streams and window are shared by every caller
  /// in the process.
  /// </summary>
  public class Logger : Object
  {
    public const int SILENT = -1;
    public const int CRITICAL = 0;
    public const int ERROR = 1;
    public const int WARNING = 2;
    public const int INFO = 3;
    public const int DEBUG = 4;
    /// <summary>
    /// Messages whose level number is above this value are dropped; -1 (SILENT) drops everything,
    /// including criticals.
    /// </summary>
    private static int logLevel;
    private static int errors;
    private static int criticals;
    private static int warnings;
    private static JFrame auxDisplay;
    private static JTextPane console;
    private static bool showTime;
    private static bool showFrame;
    private static PrintStream errStream;
    private static PrintStream outStream;
    private const string CRITICAL_PREFIX = "[CRITICAL] ";
    private const string ERROR_PREFIX = "[ERROR   ] ";
    private const string WARNING_PREFIX = "[WARNING ] ";
    private const string INFO_PREFIX = "[info    ] ";
    private const string DEBUG_PREFIX = "[debug   ] ";

    /// <summary>
    /// Defaults to ERROR (1), so criticals and errors print while warnings, info and debug do not.
    /// A SecurityException from reading system properties is swallowed and leaves these defaults in
    /// place.
    /// </summary>
    static Logger()
    {
      Logger.logLevel = 1;
      Logger.errors = 0;
      Logger.criticals = 0;
      Logger.warnings = 0;
      Logger.showFrame = false;
      Logger.errStream = java.lang.System.err;
      Logger.outStream = java.lang.System.@out;
      string str;
      try
      {
        // The value must equal "true", ignoring case; any other value leaves the level unchanged.
        str = java.lang.System.getProperty("jwebengine.debug");
        if (str != null && String.instancehelper_equalsIgnoreCase("true", Object.instancehelper_toString(str)))
          Logger.logLevel = 4;
        str = java.lang.System.getProperty("showLogFrame");
        if (str != null && String.instancehelper_equalsIgnoreCase("true", Object.instancehelper_toString(str)))
          Logger.showFrame = true;
      }
      catch (SecurityException)
      {
      }
    }

    /// <summary>
    /// For example, with the default level 1, doesLog(ERROR) is true and doesLog(WARNING) is false.
    /// </summary>
    public static bool doesLog(int level)
    {
      return level <= Logger.logLevel;
    }

    /// <summary>
    /// The counter is incremented even when the message is suppressed, so getWarnings reflects
    /// every call, not just the printed ones.
    /// </summary>
    public static void warning(string msg)
    {
      Logger.checkFrame();
      if (Logger.logLevel >= 2)
        Logger.outStream.println(new StringBuilder().append("[WARNING ] ").append(msg).toString());
      ++Logger.warnings;
    }

    /// <summary>
    /// Prints a fixed header line and then the full stack trace to outStream.
    /// </summary>
    public static void error(System.Exception t)
    {
      Logger.checkFrame();
      if (Logger.logLevel >= 1)
      {
        Logger.outStream.println("[ERROR   ] EXCEPTION");
        Throwable.instancehelper_printStackTrace(t, Logger.outStream);
      }
      ++Logger.errors;
    }

    public static void error(string msg)
    {
      Logger.checkFrame();
      if (Logger.logLevel >= 1)
        Logger.outStream.println(new StringBuilder().append("[ERROR   ] ").append(msg).toString());
      ++Logger.errors;
    }

    /// <summary>
    /// Debug and info messages are never counted; they are only printed or skipped.
    /// </summary>
    public static void debug(string msg)
    {
      Logger.checkFrame();
      if (Logger.logLevel < 4)
        return;
      Logger.outStream.println(new StringBuilder().append("[debug   ] ").append(msg).toString());
    }

    public static void info(string msg)
    {
      Logger.checkFrame();
      if (Logger.logLevel < 3)
        return;
      Logger.outStream.println(new StringBuilder().append("[info    ] ").append(msg).toString());
    }

    public static void warning(System.Exception t)
    {
      Logger.checkFrame();
      if (Logger.logLevel >= 2)
      {
        Logger.outStream.println("[WARNING ] EXCEPTION");
        Throwable.instancehelper_printStackTrace(t, Logger.outStream);
      }
      ++Logger.warnings;
    }

    public static int getLogLevel()
    {
      return Logger.logLevel;
    }

    public static void setLogLevel(int level)
    {
      Logger.logLevel = level;
    }

    /// <summary>
    /// Criticals are printed at every level except SILENT (-1).
    /// </summary>
    public static void critical(System.Exception t)
    {
      Logger.checkFrame();
      if (Logger.logLevel >= 0)
      {
        Logger.outStream.println("[CRITICAL] EXCEPTION");
        Throwable.instancehelper_printStackTrace(t, Logger.outStream);
      }
      ++Logger.criticals;
    }

    /// <summary>
    /// Unlike every other logging method, this one writes to errStream rather than outStream. The
    /// two are the same object once setLogStream or the aux window has been used.
    /// </summary>
    public static void critical(string msg)
    {
      Logger.checkFrame();
      if (Logger.logLevel >= 0)
        Logger.errStream.println(new StringBuilder().append("[CRITICAL] ").append(msg).toString());
      ++Logger.criticals;
    }

    /// <summary>
    /// The frame is created only once; after that auxDisplay is non-null and this returns early. It
    /// also returns early once the close listener has turned showFrame off.
    /// </summary>
    private static void checkFrame()
    {
      if (!Logger.showFrame || Logger.auxDisplay != null)
        return;
      Logger.setAuxConsoleMode(true);
    }

    /// <summary>
    /// Only the three counters are cleared; the level, streams and window are left as they are.
    /// </summary>
    public static void reset()
    {
      Logger.errors = 0;
      Logger.criticals = 0;
      Logger.warnings = 0;
    }

    public static int getCriticals()
    {
      return Logger.criticals;
    }

    public static int getErrors()
    {
      return Logger.errors;
    }

    public static int getWarnings()
    {
      return Logger.warnings;
    }

    /// <summary>
    /// Rejects null before assigning, so both streams stay valid. Activating the aux console later
    /// overwrites them, and deactivating it restores System.err and System.out, not this stream.
    /// </summary>
    public static void setLogStream(PrintStream stream)
    {
      Objects.requireNonNull(stream);
      Logger.errStream = stream;
      Logger.outStream = stream;
    }

    internal static bool setShowFrame(bool value)
    {
      Logger.showFrame = value;
      return value;
    }

    internal static bool setShowTime(bool value)
    {
      Logger.showTime = value;
      return value;
    }

    internal static bool isShowTime()
    {
      return Logger.showTime;
    }

    internal static JTextPane getConsole()
    {
      return Logger.console;
    }

    internal static JFrame getAuxDisplay()
    {
      return Logger.auxDisplay;
    }

    internal static JFrame setAuxDisplay(JFrame frame)
    {
      Logger.auxDisplay = frame;
      return frame;
    }

    public static void setAuxConsoleMode(bool activate)
    {
      if (activate)
      {
        // An existing frame is simply made visible again; its streams and widgets are reused.
        if (Logger.auxDisplay != null)
        {
          ((Window) Logger.auxDisplay).setVisible(true);
          return;
        }
        Logger.auxDisplay = new JFrame("Logger AUX");
        ((Container) Logger.auxDisplay).setLayout((LayoutManager) new BorderLayout());
        ((Window) Logger.auxDisplay).addWindowListener((WindowListener) new Logger.FrameCloseListener());
        Logger.console = new JTextPane();
        ((JTextComponent) Logger.console).setEditable(false);
        ((Container) Logger.auxDisplay).add((Component) new JScrollPane((Component) Logger.console), (object) "Center");
        // This panel along the bottom edge holds the timestamp checkbox, the level selector and
        // the Clear button.
        JPanel jpanel = new JPanel(new FlowLayout(FlowLayout.RIGHT));
        ((Container) Logger.auxDisplay).add((Component) jpanel, (object) "South");
        JCheckBox jcheckBox = new JCheckBox((javax.swing.Action) new Logger.ShowTimeAction((string) "Show Time"));
        ((AbstractButton) jcheckBox).setSelected(Logger.showTime);
        ((Container) jpanel).add((Component) jcheckBox);
        // The item index is the level plus one: "Silent" at index 0 maps to -1, and "Debug" at
        // index 5 maps to 4.
        JComboBox jcomboBox = new JComboBox(new object[6]
        {
           "Silent",
           "Critical",
           "Error",
           "Warning",
           "Info",
           "Debug"
        });
        ((Container) jpanel).add((Component) jcomboBox);
        jcomboBox.addActionListener(new Logger.LogLevelListener(jcomboBox));
        // The listener is attached first, so this call fires it once. It sets the level to the
        // same value (for example, level 1 selects index 2, "Error", which maps back to 1).
        jcomboBox.setSelectedIndex(Logger.getLogLevel() + 1);
        JPanel panel = jpanel;
        ((Container) panel).add((Component) new JButton((javax.swing.Action) new Logger.ClearAction((string) "Clear")));
        // Both streams share one FrameStream, so every message, including criticals, lands in the
        // same pane.
        Logger.errStream = new PrintStream(new Logger.FrameStream());
        Logger.outStream = Logger.errStream;
        // Sizing and showing are queued on the Swing event thread rather than done from the
        // caller's thread.
        SwingUtilities.invokeLater(new Logger.ShowFrameTask());
      }
      else
      {
        if (Logger.auxDisplay == null)
          return;
        Logger.errStream = java.lang.System.err;
        Logger.outStream = java.lang.System.@out;
        // The frame is hidden, disposed and dropped on the event thread, after the streams already
        // point back to the console.
        SwingUtilities.invokeLater(new Logger.CloseFrameTask());
      }
    }

    internal sealed class CloseFrameTask : Object, Runnable
    {
      internal CloseFrameTask()
      {
      }

      public void run()
      {
        ((Window) Logger.getAuxDisplay()).setVisible(false);
        ((Window) Logger.getAuxDisplay()).dispose();
        // Clearing the field lets a later setAuxConsoleMode(true) build a fresh frame.
        Logger.setAuxDisplay(null);
      }
    }

    /// <summary>
    /// Turns bytes written by PrintStream into styled text appended to the end of the console
    /// pane's document.
    /// </summary>
    private class FrameStream : OutputStream
    {
      private DateFormat format;

      public override void write(byte[] b, int off, int len)
      {
        Document document = ((JTextComponent) Logger.getConsole()).getDocument();
        try
        {
          string str = String.newhelper(b, off, len);
          SimpleAttributeSet attributes = null;
          // The prefixes are mutually distinct, so at most one branch sets the style. Info lines
          // have no matching branch and keep the default style (null attributes).
          if (String.instancehelper_startsWith(str, "[CRITICAL] "))
          {
            attributes = new SimpleAttributeSet();
            StyleConstants.setForeground(attributes, Color.RED);
            StyleConstants.setBold(attributes, true);
          }
          if (String.instancehelper_startsWith(str, "[ERROR   ] "))
          {
            attributes = new SimpleAttributeSet();
            StyleConstants.setForeground(attributes, Color.RED);
          }
          if (String.instancehelper_startsWith(str, "[WARNING ] "))
          {
            attributes = new SimpleAttributeSet();
            StyleConstants.setForeground(attributes, Color.ORANGE);
          }
          if (String.instancehelper_startsWith(str, "[debug   ] "))
          {
            attributes = new SimpleAttributeSet();
            StyleConstants.setForeground(attributes, Color.GRAY);
          }
          // The timestamp is added only for chunks longer than the 11-character prefix. This skips
          // short writes such as the line separator that println may emit on its own.
          if (Logger.isShowTime() && len > String.instancehelper_length("[CRITICAL] "))
            document.insertString(document.getLength(), this.format.format(new java.util.Date()), attributes);
          document.insertString(document.getLength(), str, attributes);
        }
        catch (BadLocationException ex)
        {
          Throwable.instancehelper_printStackTrace(ex);
        }
      }

      /// <summary>
      /// Single bytes are appended as one character each, with no styling and no timestamp.
      /// </summary>
      public override void write(int b)
      {
        Document document = ((JTextComponent) Logger.getConsole()).getDocument();
        try
        {
          string s = new string(new char[1]
          {
            (char) b
          });
          document.insertString(document.getLength(), s, null);
        }
        catch (BadLocationException ex)
        {
          Throwable.instancehelper_printStackTrace(ex);
        }
      }

      public override void write(byte[] b)
      {
        this.write(b, 0, b.Length);
      }

      internal FrameStream()
      {
        // Gives a locale-dependent medium time, such as hours, minutes and seconds, with no date.
        this.format = DateFormat.getTimeInstance(DateFormat.MEDIUM);
      }
    }

    internal sealed class ShowFrameTask : Object, Runnable
    {
      internal ShowFrameTask()
      {
      }

      public void run()
      {
        ((Window) Logger.getAuxDisplay()).setSize(400, 400);
        ((Window) Logger.getAuxDisplay()).setVisible(true);
      }
    }

    internal sealed class LogLevelListener : Object, ActionListener, EventListener
    {
      internal JComboBox comboBox;

      internal LogLevelListener(JComboBox jcb)
      {
        this.comboBox = jcb;
      }

      public void actionPerformed(ActionEvent e)
      {
        // This is the inverse of the +1 used when the combo box is populated; for example,
        // selecting index 3, "Warning", sets the level to 2.
        Logger.setLogLevel(this.comboBox.getSelectedIndex() - 1);
      }
    }

    internal sealed class FrameCloseListener : WindowAdapter
    {
      internal FrameCloseListener()
      {
      }

      /// <summary>
      /// Turning showFrame off stops checkFrame from opening the window again. The frame itself is
      /// not disposed here.
      /// </summary>
      public override void windowClosing(WindowEvent e)
      {
        Logger.setShowFrame(false);
      }
    }

    [Serializable]
    internal sealed class ClearAction : AbstractAction
    {
      internal ClearAction(string name)
        : base(name)
      {
      }

      /// <summary>
      /// Empties the pane; the counters are not affected.
      /// </summary>
      public override void actionPerformed(ActionEvent e)
      {
        ((JEditorPane) Logger.getConsole()).setText("");
      }

      /// <summary>
      /// Deserialization constructor that passes the serialization data to the base action.
      /// </summary>
      [HideFromJava]
      private ClearAction(SerializationInfo info, StreamingContext context)
        : base(info, context)
      {
      }
    }

    [Serializable]
    internal sealed class ShowTimeAction : AbstractAction
    {
      internal ShowTimeAction(string name)
        : base(name)
      {
      }

      /// <summary>
      /// Toggles the shared flag that FrameStream reads on each write, so the change applies to the
      /// next message.
      /// </summary>
      public override void actionPerformed(ActionEvent e)
      {
        Logger.setShowTime(!Logger.isShowTime());
      }

      [HideFromJava]
      private ShowTimeAction(SerializationInfo info, StreamingContext context)
        : base(info, context)
      {
      }
    }
  }
}
