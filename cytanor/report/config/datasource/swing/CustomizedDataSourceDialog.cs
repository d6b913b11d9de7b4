/*
 * Shows a modal Swing dialog for editing one data source configuration, with its fields laid out
 * from a DriverStyleSheet. Each driver property whose type is not 9 becomes an input component on
 * a tab for its group. propertyComponents maps group to property name to component, and later
 * steps read the entered values back through it. ShowDialog builds the dialog, blocks on
 * setVisible and returns the configuration only when save succeeded. save checks the name and the
 * database class, handles renames through DataSourceConfigurationManager, copies the widget values
 * with ApplyProperties and stores the result. Connection checks and catalog lookups use a
 * throwaway configuration that is created, used and removed again in storage 4.
 */
using System;
using System.Runtime.Serialization;
using cytanor.lib.list;
using cytanor.lib.swing;
using cytanor.report.config.datasource.widget;

namespace cytanor.report.config.datasource.swing
{
  /// <summary>
  /// Modal dialog class; it is also the ActionListener for its own four buttons, which
  /// actionPerformed tells apart by event source.
  /// </summary>
  [Serializable]
  public class CustomizedDataSourceDialog : javax.swing.JDialog, java.awt.@event.ActionListener
  {
    /// <summary>
    /// Set to true only at the end of a successful save; ShowDialog reads it after the dialog
    /// closes to decide between returning the configuration and null.
    /// </summary>
    private bool saved;
    /// <summary>
    /// Localized message and icon source for the default locale, used for every label, title and
    /// notice and handed to the nested listeners through GetMessages.
    /// </summary>
    private DialogUtils messages;
    private javax.swing.JButton okButton;
    private javax.swing.JButton cancelButton;
    private javax.swing.JButton helpButton;
    private javax.swing.JButton checkConnectionButton;
    private javax.swing.JTextField configNameField;
    /// <summary>
    /// Maximum tooltip line length passed to WrapHtml; 100 is set in both constructors.
    /// </summary>
    private int tooltipLineLength;
    /// <summary>
    /// Two-level map: group name to a HashMap of property name to the Swing component that edits
    /// it. It is filled by BuildUi and read by ApplyProperties, GetPropertyValue and
    /// CheckConnection.
    /// </summary>
    private java.util.HashMap propertyComponents;
    /// <summary>
    /// Storage selector passed unchanged to DataSourceConfigurationManager and configuration.save
    /// when the real configuration is checked, created, removed or saved.
    /// </summary>
    private int storage;
    private DriverStyleSheet driverStyleSheet;
    /// <summary>
    /// When false the title gets a read-only suffix and the OK button is disabled, so save cannot
    /// be reached from the OK button.
    /// </summary>
    private bool editable;
    /// <summary>
    /// Configuration that exists only while a connection check or catalog load runs;
    /// RemoveTempConfiguration clears it again.
    /// </summary>
    private DataSourceConfiguration tempConfiguration;
    /// <summary>
    /// Configuration being edited; save replaces it with a newly created one when the name is
    /// changed.
    /// </summary>
    private DataSourceConfiguration configuration;
    /// <summary>
    /// url and the two class names are copied from the configuration in Init, and ApplyProperties
    /// writes these copies back into every configuration it fills.
    /// </summary>
    private string url;
    private string databaseClassName;
    private string driverClassName;
    /// <summary>
    /// Holds the open connection only while LoadCatalogs reads catalog names; it is closed and set
    /// back to null on success.
    /// </summary>
    private java.sql.Connection connection;
    /// <summary>
    /// Created lazily by GetCallerId and shared by every newInstance call in this class.
    /// </summary>
    private static ikvm.@internal.CallerID callerId;

    /// <summary>
    /// Picks the constructor that matches the owner's type, so the owner must be a Dialog or a
    /// Frame. Because the dialog is modal, setVisible blocks until it is disposed. The return value
    /// is the saved configuration, which after a rename is a different object from dsc, or null
    /// after Cancel, Escape or window close.
    /// </summary>
    public static DataSourceConfiguration ShowDialog(java.awt.Window owner, DataSourceConfiguration dsc, int storage,
      DriverStyleSheet driverSheet, bool editable)
    {
      CustomizedDataSourceDialog dialog;
      if (owner is java.awt.Dialog)
        dialog = new CustomizedDataSourceDialog((java.awt.Dialog) owner, dsc, storage, driverSheet, editable);
      else
        dialog = new CustomizedDataSourceDialog((java.awt.Frame) owner, dsc, storage, driverSheet, editable);
      dialog.setVisible(true);
      if (dialog.saved)
        return dialog.configuration;
      return null;
    }

    /// <summary>
    /// Accessor used by ClassNameDocumentListener to reach the private button.
    /// </summary>
    internal static javax.swing.JButton GetCheckConnectionButton(CustomizedDataSourceDialog dialog)
    {
      return dialog.checkConnectionButton;
    }

    /// <summary>
    /// Both constructors do the same work for a different owner type: they create the localized
    /// buttons and the empty component map before Init, because Init calls BuildUi, which uses
    /// them.
    /// </summary>
    private CustomizedDataSourceDialog(java.awt.Dialog d, DataSourceConfiguration dsc,
      int storage, DriverStyleSheet dss, bool editable)
      : base(d, true)
    {
      this.saved = false;
      this.messages = DialogUtils.getInstance(java.util.Locale.getDefault());
      this.okButton = new javax.swing.JButton(this.messages.getMsg("ok", new object[0]));
      this.cancelButton = new javax.swing.JButton(this.messages.getMsg("cancel", new object[0]));
      this.helpButton = new javax.swing.JButton(this.messages.getMsg("help", new object[0]));
      this.checkConnectionButton = new javax.swing.JButton(this.messages.getMsg("dsc.checkConnection", new object[0]));
      this.tooltipLineLength = 100;
      this.propertyComponents = new java.util.HashMap();
      this.Init(dsc, storage, dss, editable);
    }

    private CustomizedDataSourceDialog(java.awt.Frame f, DataSourceConfiguration dsc,
      int storage, DriverStyleSheet dss, bool editable)
      : base(f, true)
    {
      this.saved = false;
      this.messages = DialogUtils.getInstance(java.util.Locale.getDefault());
      this.okButton = new javax.swing.JButton(this.messages.getMsg("ok", new object[0]));
      this.cancelButton = new javax.swing.JButton(this.messages.getMsg("cancel", new object[0]));
      this.helpButton = new javax.swing.JButton(this.messages.getMsg("help", new object[0]));
      this.checkConnectionButton = new javax.swing.JButton(this.messages.getMsg("dsc.checkConnection", new object[0]));
      this.tooltipLineLength = 100;
      this.propertyComponents = new java.util.HashMap();
      this.Init(dsc, storage, dss, editable);
    }

    /// <summary>
    /// Copies the arguments into fields and caches url and the class names before BuildUi runs,
    /// since BuildUi reads the configuration and those cached names to set up the widgets.
    /// </summary>
    private void Init(DataSourceConfiguration configuration, int storage,
      DriverStyleSheet driverStyleSheet, bool editable)
    {
      this.storage = storage;
      this.configuration = configuration;
      this.driverStyleSheet = driverStyleSheet;
      this.editable = editable;
      this.url = this.configuration.getUrl();
      this.databaseClassName = this.configuration.getDatabaseClassname();
      this.driverClassName = this.configuration.getDriverClassname();
      this.BuildUi();
    }

    /// <summary>
    /// Wraps text in html tags and, when maxLen is not -1 and the text is longer, inserts
    /// "&lt;br&gt;" at the first space found from position maxLen+1 onward. Example with maxLen 10
    /// and "abcdefghijk lmno" (16 chars): the space is found at 11, so "abcdefghijk" plus
    /// "&lt;br&gt;" is emitted, length drops to 5 and the loop ends. The rest " lmno" is appended,
    /// giving "&lt;html&gt;abcdefghijk&lt;br&gt; lmno&lt;/html&gt;". With no space at all, the
    /// whole text is emitted followed by "&lt;br&gt;".
    /// </summary>
    private string WrapHtml(string str, int maxLen)
    {
      if (maxLen != -1 && str.Length > maxLen)
      {
        java.lang.StringBuffer stringBuffer1 = new java.lang.StringBuffer(str);
        java.lang.StringBuffer stringBuffer2 = new java.lang.StringBuffer();
        int index1 = 0;
        int index2 = maxLen + 1;
        int length = str.Length;
        // length counts the characters still left in stringBuffer1, which is consumed from the
        // front on each pass.
        while (length > maxLen)
        {
          index2 = stringBuffer1.indexOf(" ", index2);
          if (index2 == -1)
            index2 = length;
          length -= index2;
          stringBuffer2.append(stringBuffer1.substring(index1, index2));
          stringBuffer2.append("<br>");
          stringBuffer1.delete(index1, index2);
        }
        stringBuffer2.append(stringBuffer1);
        str = stringBuffer2.toString();
      }
      return "<html>" + str + "</html>";
    }

    /// <summary>
    /// Builds the whole window: the header, the config-name row, one tab per property group, and
    /// the button row. It then wires the listeners and the Escape binding and sets the initial
    /// enabled states.
    /// </summary>
    private void BuildUi()
    {
      java.awt.Container contentPane = this.getContentPane();
      contentPane.setLayout(new java.awt.BorderLayout());
      string str = this.driverStyleSheet.getDisplayName();
      if (!this.editable)
        str = str + " (" + this.messages.getMsg("readonly", new object[0]) + ")";
      this.setTitle(str);
      javax.swing.JPanel jpanel = new javax.swing.JPanel(new java.awt.BorderLayout());
      jpanel.add(LaF.createNorthPanel(this.driverStyleSheet.getDisplayName(), this.driverStyleSheet.getDescription(), this.messages.getIcon("defaultDriver.png")), "North");
      javax.swing.JPanel panel1 = new javax.swing.JPanel(new java.awt.BorderLayout());
      panel1.setBorder(javax.swing.BorderFactory.createEmptyBorder(10, 10, 10, 10));
      javax.swing.JPanel panel2 = new javax.swing.JPanel(new java.awt.BorderLayout());
      panel2.setBorder(javax.swing.BorderFactory.createEmptyBorder(10, 0, 10, 0));
      javax.swing.JLabel jlabel = new javax.swing.JLabel(this.messages.getMsg("dsc.config_name", new object[0]));
      jlabel.setBorder(javax.swing.BorderFactory.createEmptyBorder(0, 0, 0, 10));
      this.configNameField = new javax.swing.JTextField();
      // The name field gets a NoSlashDocument built with 80 before its text is set, so the initial
      // name also passes through that document.
      this.configNameField.setDocument(new NoSlashDocument(80));
      this.configNameField.setText(this.configuration.getConfigurationName());
      this.configNameField.setName("dsc.configname");
      panel2.add(jlabel, "West");
      panel2.add(this.configNameField, "Center");
      javax.swing.JTabbedPane jtabbedPane = new javax.swing.JTabbedPane();
      jtabbedPane.setPreferredSize(new java.awt.Dimension(500, 260));
      panel1.add(panel2, "North");
      panel1.add(jtabbedPane, "Center");
      jpanel.add(panel1, "Center");
      javax.swing.JPanel jpanel1 = new javax.swing.JPanel();
      // FlowLayout alignment 2 right-aligns the buttons with 10-pixel gaps.
      jpanel1.setLayout(new java.awt.FlowLayout(2, 10, 10));
      jpanel1.setBorder(LaF.getBorder(1));
      this.checkConnectionButton.setName("dsc.checkconnection");
      this.okButton.setName("solrivik.lib.ok");
      this.cancelButton.setName("solrivik.lib.cancel");
      this.helpButton.setName("solrivik.lib.help");
      jpanel1.add(this.checkConnectionButton);
      jpanel1.add(this.okButton);
      jpanel1.add(this.cancelButton);
      jpanel1.add(this.helpButton);
      jpanel.add(jpanel1, "South");
      // Maps group name to the GridBag panel inside that group's tab, so properties of one group
      // land on the same tab.
      java.util.HashMap hashMap = new java.util.HashMap();
      // Row counter within the current tab; it is reset to 0 whenever a new group's tab is created
      // and advances only when a component is added.
      int index1 = 0;
      for (int index2 = 0; index2 < this.driverStyleSheet.getPropertyCount(); ++index2)
      {
        DriverProperty driverProperty1 = this.driverStyleSheet.getDriverProperty(index2);
        // Properties of type 9 get no tab, no label and no entry in propertyComponents;
        // CreatePropertyComponent would return null for them anyway.
        if (driverProperty1.getType() != 9)
        {
          string group = driverProperty1.getGroup();
          if (!hashMap.containsKey(group))
          {
            index1 = 0;
            string str1 = driverProperty1.getGroupDisplayName();
            // Tab title falls back from the group display name to the localized message for the
            // group key, and to an empty string when the group is null.
            if (str1 == null || str1.Length == 0)
              str1 = group != null ? this.messages.getMsg(group, new object[0]) : "";
            javax.swing.JPanel panel3 = new javax.swing.JPanel(new java.awt.GridBagLayout());
            // An empty filler panel sits at row getPropertyCount(), below any row a group can use,
            // and its weighty of 1.0 takes up the spare height so the property rows stay at the
            // top.
            panel3.add(new javax.swing.JPanel(), new java.awt.GridBagConstraints(0, this.driverStyleSheet.getPropertyCount(), 2, 1, 0.0, 1.0, 15, 1, new java.awt.Insets(5, 10, 5, 0), 0, 0));
            javax.swing.JScrollPane jscrollPane = new javax.swing.JScrollPane(panel3);
            jscrollPane.setBorder(javax.swing.BorderFactory.createEmptyBorder(10, 10, 10, 10));
            jscrollPane.getVerticalScrollBar().setUnitIncrement(5);
            // The title is HTML: the group name plus a second line holding a 2pt non-breaking
            // space.
            jtabbedPane.add(this.ToHtml(str1 + "<br><font style='font-size:2pt'>&nbsp;</font>"), jscrollPane);
            hashMap.put(group, panel3);
            // The inner map is created together with the tab, so the lookups further down always
            // find a map for this group.
            this.propertyComponents.put(group, new java.util.HashMap());
          }
          string name = driverProperty1.getName();
          string str2 = driverProperty1.getDisplayName();
          // The label falls back to the localized message keyed by the property name, and the help
          // text is wrapped into an HTML tooltip at tooltipLineLength characters.
          if (str2 == null || str2.Length == 0)
            str2 = this.messages.getMsg(name, new object[0]);
          javax.swing.JLabel label = new javax.swing.JLabel(this.ToHtml(str2));
          label.setToolTipText(this.WrapHtml(driverProperty1.getHelp(), this.tooltipLineLength));
          java.awt.Component c = this.CreatePropertyComponent(driverProperty1, this);
          if (c != null)
          {
            // The "class" property's field is cast to JTextField and watched, so the
            // check-connection button follows whether a class name is typed.
            if (driverProperty1.getName().Equals("class"))
            {
              javax.swing.JTextField classField = (javax.swing.JTextField) c;
              classField.getDocument().addDocumentListener(new ClassNameDocumentListener(this, classField));
            }
            ((javax.swing.JPanel) hashMap.get(group)).add(label, new java.awt.GridBagConstraints(0, index1, 1, 1, 0.0, 0.0, 18, 2, new java.awt.Insets(5, 10, 5, 0), 0, 0));
            ((javax.swing.JPanel) hashMap.get(group)).add(c, new java.awt.GridBagConstraints(1, index1, 1, 1, 1.0, 0.0, 18, 2, new java.awt.Insets(5, 10, 5, 10), 0, 0));
            ((java.util.HashMap) this.propertyComponents.get(group)).put(name, c);
            ++index1;
          }
        }
      }
      contentPane.add(jpanel, "Center");
      this.okButton.addActionListener(this);
      this.cancelButton.addActionListener(this);
      this.helpButton.addActionListener(this);
      this.checkConnectionButton.addActionListener(this);
      // Key code 27 with no modifiers is bound on the content panel for when any descendant has
      // focus, so Escape disposes the dialog without saving.
      javax.swing.KeyStroke escapeKey = javax.swing.KeyStroke.getKeyStroke(27, 0);
      javax.swing.InputMap inputMap = jpanel.getInputMap(1);
      inputMap.put(escapeKey, "escape");
      jpanel.getActionMap().put("escape", new CloseDialogAction(this));
      // Initial state of the check-connection button comes from the configuration's class names;
      // afterwards ClassNameDocumentListener updates it from the "class" field.
      bool hasClass = (this.driverClassName != null && this.driverClassName.Trim().Length > 0)
        || (this.databaseClassName != null && this.databaseClassName.Trim().Length > 0);
      this.checkConnectionButton.setEnabled(hasClass);
      this.okButton.setEnabled(this.editable);
      // Enter triggers OK, which runs save when OK is enabled.
      this.getRootPane().setDefaultButton(this.okButton);
      this.setDefaultCloseOperation(javax.swing.WindowConstants.DISPOSE_ON_CLOSE);
      LaF.center(this);
    }

    /// <summary>
    /// Fills dsc from the widgets: url and the class names come from the cached fields, and every
    /// other property comes from its component. The save-password flag is set from the checkbox of
    /// a panel registered under "password", and is forced to false when there is no such checkbox.
    /// </summary>
    private void ApplyProperties(DataSourceConfiguration dsc)
    {
      dsc.setUrl(this.url);
      dsc.setDriverClassname(this.driverClassName);
      dsc.setDatabaseClassname(this.databaseClassName);
      bool flag = false;
      // Keys are copied to arrays first and each component is looked up again by group and name.
      object[] array1 = this.propertyComponents.keySet().toArray();
      for (int index1 = 0; index1 < array1.Length; ++index1)
      {
        object[] array2 = ((java.util.HashMap) this.propertyComponents.get(array1[index1])).keySet().toArray();
        for (int index2 = 0; index2 < array2.Length; ++index2)
        {
          object obj = ((java.util.HashMap) this.propertyComponents.get(array1[index1])).get(array2[index2]);
          string str = array2[index2].ToString();
          // A JPasswordField is also a JTextField, so the password field inside its panel is read
          // by the JPanel branch below.
          if (obj is javax.swing.JTextField)
            dsc.addProperty(str, ((javax.swing.JTextField) obj).getText().Trim());
          else if (obj is ValueChoiceBox)
          {
            dsc.addProperty(str, ((ValueChoiceBox) obj).getValue());
          }
          else
          {
            if (obj is javax.swing.JComboBox)
              dsc.addProperty(str, ((javax.swing.JComboBox) obj).getSelectedItem().ToString().Trim());
            else if (obj is javax.swing.JPanel)
            {
              javax.swing.JPanel jpanel = (javax.swing.JPanel) obj;
              for (int index3 = 0; index3 < jpanel.getComponentCount(); ++index3)
              {
                if (jpanel.getComponent(index3) is javax.swing.JTextField)
                  dsc.addProperty(str, ((javax.swing.JTextField) jpanel.getComponent(index3)).getText());
                if (jpanel.getComponent(index3) is javax.swing.JCheckBox && str.Equals("password"))
                {
                  dsc.setSavePassword(((javax.swing.JCheckBox) jpanel.getComponent(index3)).isSelected());
                  flag = true;
                }
              }
            }
          }
        }
      }
      if (!flag)
        dsc.setSavePassword(false);
    }

    /// <summary>
    /// Same HTML wrapping as WrapHtml without line breaks: maxLen -1 skips the wrapping loop.
    /// </summary>
    private string ToHtml(string inString)
    {
      return this.WrapHtml(inString, -1);
    }

    /// <summary>
    /// Looks up the current widget value for one property name across all groups and returns on the
    /// first match. It uses the same trimming rules as ApplyProperties and returns the first text
    /// field of a panel untrimmed. The result is null when the name is unknown or its component has
    /// no readable value.
    /// </summary>
    private string GetPropertyValue(string propName)
    {
      object[] objArray = this.propertyComponents.keySet().toArray();
      for (int index1 = 0; index1 < objArray.Length; ++index1)
      {
        object[] array = ((java.util.HashMap) this.propertyComponents.get(objArray[index1])).keySet().toArray();
        for (int index2 = 0; index2 < array.Length; ++index2)
        {
          object obj = ((java.util.HashMap) this.propertyComponents.get(objArray[index1])).get(array[index2]);
          string b = array[index2].ToString();
          if (b.Equals(propName))
          {
            if (obj is javax.swing.JTextField)
              return ((javax.swing.JTextField) obj).getText().Trim();
            if (obj is ValueChoiceBox)
              return ((ValueChoiceBox) obj).getValue();
            if (obj is javax.swing.JComboBox)
              return ((javax.swing.JComboBox) obj).getSelectedItem().ToString().Trim();
            if (obj is javax.swing.JPanel)
            {
              javax.swing.JPanel jpanel = (javax.swing.JPanel) obj;
              for (int index3 = 0; index3 < jpanel.getComponentCount(); ++index3)
              {
                if (jpanel.getComponent(index3) is javax.swing.JTextField)
                  return ((javax.swing.JTextField) jpanel.getComponent(index3)).getText();
              }
            }
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Opens a JDBC connection for dsc through its driver class. Every load, instantiation or
    /// connect failure is logged in debug mode and turned into null. When no driver class is set,
    /// the database class is only instantiated as a load check, and that branch also ends in null.
    /// </summary>
    private java.sql.Connection GetConnection(DataSourceConfiguration dsc)
    {
      string driverLibrary = dsc.getDriverLibrary();
      // A non-empty driver library is added to the updateable class loader before classForName, so
      // the driver class can be found there.
      if (driverLibrary.Length != 0)
      {
        cytanor.classloader.UpdateableClassLoader updateableClassLoader = (cytanor.classloader.UpdateableClassLoader) (object) cytanor.classloader.LoaderUtils.getUpdateableClassLoader();
        updateableClassLoader.addUrlOrPath(driverLibrary);
      }
      string driverClassname = dsc.getDriverClassname();
      if (driverClassname != null && driverClassname.Trim().Length != 0)
      {
        java.sql.Driver driver;
        try
        {
          driver = (java.sql.Driver) cytanor.classloader.LoaderUtils.classForName(driverClassname, this).newInstance(GetCallerId());
          // The instance is both registered with DriverManager and used directly for connect
          // below.
          java.sql.DriverManager.registerDriver(driver);
        }
        catch (java.sql.SQLException ex)
        {
          if (BaseUtils.isDebug())
            BaseUtils.debug("CustomizedDataSourceDialog#getConnection() - Can't locate driver: " + java.lang.Throwable.instancehelper_toString(ex));
          return null;
        }
        catch (java.lang.IllegalAccessException ex)
        {
          if (BaseUtils.isDebug())
            BaseUtils.debug("CustomizedDataSourceDialog#getConnection() - Can't locate driver: " + java.lang.Throwable.instancehelper_toString(ex));
          return null;
        }
        catch (java.lang.InstantiationException ex)
        {
          if (BaseUtils.isDebug())
            BaseUtils.debug("CustomizedDataSourceDialog#getConnection() - Can't locate driver: " + java.lang.Throwable.instancehelper_toString(ex));
          return null;
        }
        catch (java.lang.ClassNotFoundException ex)
        {
          if (BaseUtils.isDebug())
            BaseUtils.debug("CustomizedDataSourceDialog#getConnection() - Can't locate driver: " + java.lang.Throwable.instancehelper_toString(ex));
          return null;
        }
        java.util.Properties pi = dsc.getProperties();
        // The URL is adapted with the full property set before empty entries are removed, so
        // adaptUrl still sees keys whose values are empty.
        string adaptedUrl = DataSourceConfiguration.adaptUrl(dsc.getUrl(), pi);
        // Keys are copied into an array first so that entries can be removed from pi while looping
        // over them.
        string[] strArray = (string[]) pi.keySet().toArray(new string[pi.size()]);
        for (int index = 0; index < strArray.Length; ++index)
        {
          string propertyKey = pi.getProperty(strArray[index]);
          if (propertyKey == null || propertyKey.Length == 0)
            pi.remove(strArray[index]);
        }
        if (driver != null)
        {
          try
          {
            java.sql.Connection connection = driver.connect(adaptedUrl, pi);
            return connection;
          }
          catch (java.sql.SQLException ex)
          {
            if (BaseUtils.isDebug())
              BaseUtils.debug("CustomizedDataSourceDialog#getConnection() - Can't establish the database connection: " + java.lang.Throwable.instancehelper_toString(ex));
            return null;
          }
        }
      }
      else
      {
        string databaseClassname = dsc.getDatabaseClassname();
        try
        {
          cytanor.classloader.LoaderUtils.classForName(databaseClassname, this).newInstance(GetCallerId());
        }
        catch (java.lang.InstantiationException ex)
        {
          if (BaseUtils.isDebug())
            BaseUtils.debug("CustomizedDataSourceDialog#getConnection() - Can't find database class: " + java.lang.Throwable.instancehelper_toString(ex));
          return null;
        }
        catch (java.lang.IllegalAccessException ex)
        {
          if (BaseUtils.isDebug())
            BaseUtils.debug("CustomizedDataSourceDialog#getConnection() - Can't find database class: " + java.lang.Throwable.instancehelper_toString(ex));
          return null;
        }
        catch (java.lang.ClassNotFoundException ex)
        {
          if (BaseUtils.isDebug())
            BaseUtils.debug("CustomizedDataSourceDialog#getConnection() - Can't find database class: " + java.lang.Throwable.instancehelper_toString(ex));
          return null;
        }
      }
      return null;
    }

    /// <summary>
    /// A failed validation leaves saved false, so the dialog stays open for correction.
    /// </summary>
    private void OnOk()
    {
      this.save();
      if (!this.saved)
        return;
      this.dispose();
    }

    /// <summary>
    /// Maps a driver property type to its editor, always starting from the configuration's current
    /// value. Type 1 gives a read-only ValueChoiceBox when choices exist, otherwise a text field.
    /// Type 3 gives a true/false combo, types 4 and 8 a path field with a browse button, and type 6
    /// a box filled on popup. Type 7 gives a password panel, type 9 gives null, and any other type
    /// a plain text field.
    /// </summary>
    private java.awt.Component CreatePropertyComponent(DriverProperty dp,
      CustomizedDataSourceDialog dsd)
    {
      string name = dp.getName();
      int type = dp.getType();
      switch (type)
      {
        case 1:
          if (dp.hasValueChoice())
          {
            ValueChoiceBox choiceBox = new ValueChoiceBox();
            choiceBox.setChoices(dp.getValueChoice());
            choiceBox.setValue(this.configuration.getProperty(name));
            choiceBox.setEditable(false);
            return choiceBox;
          }
          return new javax.swing.JTextField(this.configuration.getProperty(name));
        case 3:
          javax.swing.JComboBox jcomboBox = new javax.swing.JComboBox(new string[2]
          {
                        "true",
                        "false"
          });
          // Only the exact string "true" selects index 0; null or any other value selects "false".
          if ("true".Equals(this.configuration.getProperty(name)))
            jcomboBox.setSelectedIndex(0);
          else
            jcomboBox.setSelectedIndex(1);
          return jcomboBox;
        case 4:
        case 8:
          javax.swing.JPanel jpanel = new javax.swing.JPanel(new java.awt.GridBagLayout());
          javax.swing.JTextField jtextField = new javax.swing.JTextField(this.configuration.getProperty(name));
          javax.swing.JButton jbutton = new javax.swing.JButton(this.messages.getIcon("openFile.gif"));
          jbutton.setMargin(new java.awt.Insets(0, 0, 0, 0));
          // The browse action gets the type so that type 8 chooses folders, while type 4 uses the
          // chooser's default selection mode.
          jbutton.addActionListener(new BrowseFileAction(this, jtextField, type, dsd));

          jpanel.add(jtextField, new java.awt.GridBagConstraints(0, 0, 1, 1, 1.0, 0.0, 10, 2, new java.awt.Insets(0, 0, 0, 0), 0, 0));
          jpanel.add(jbutton, new java.awt.GridBagConstraints(1, 0, 1, 1, 0.0, 0.0, 10, 2, new java.awt.Insets(0, 0, 0, 0), 0, 0));
          return jpanel;
        case 6:
          ValueChoiceBox catalogBox = new ValueChoiceBox();
          catalogBox.setValue(this.configuration.getProperty(name));
          // No choices are set here; the popup listener loads catalog names from a live connection
          // each time the list opens.
          catalogBox.addPopupMenuListener(new ComboBoxPopupListener(this, dsd));
          return catalogBox;
        case 7:
          javax.swing.JPanel jpanel1 = new javax.swing.JPanel(new java.awt.BorderLayout());
          // The panel layout puts the password field North and the save-password checkbox South;
          // ApplyProperties and GetPropertyValue find them by component type.
          javax.swing.JPasswordField jpasswordField = new javax.swing.JPasswordField(this.configuration.getProperty(name));
          javax.swing.JCheckBox jcheckBox = new javax.swing.JCheckBox(this.messages.getMsg("savingpassword", new object[0]));
          jcheckBox.setSelected(this.configuration.isSavePassword());
          jpanel1.add(jpasswordField, "North");
          jpanel1.add(jcheckBox, "South");
          return jpanel1;
        case 9:
          return null;
        default:
          return new javax.swing.JTextField(this.configuration.getProperty(name));
      }
    }

    /// <summary>
    /// Validates and persists the edits, stopping early with a notice when the name is blank, the
    /// named database class does not extend DataFactory, or a new name already exists. Only when
    /// every check passes does it apply the widget values, save to storage and set saved.
    /// </summary>
    private void save()
    {
      string str1 = this.configNameField.getText().Trim();
      if (str1.Length == 0)
      {
        this.messages.showInfo(this, "dsc.enterConfigName", new object[0]);
        this.configNameField.requestFocus();
        return;
      }
      string databaseClass = this.GetPropertyValue("databaseClassName");
      // A database class that cannot be found only produces a notice; the method goes on with
      // saving.
      if (databaseClass != null && databaseClass.Trim().Length > 0)
      {
        try
        {
          java.lang.Class dbClass = cytanor.classloader.LoaderUtils.classForName(databaseClass, this);
          java.lang.Class factoryClass = cytanor.classloader.LoaderUtils.classForName("cytanor.report.database.DataFactory", this);
          if (!factoryClass.isAssignableFrom(dbClass))
          {
            this.messages.showInfo(this, "dsc.classIsNoDatabase", new object[0]);
            return;
          }
        }
        catch (java.lang.ClassNotFoundException)
        {
          this.messages.showInfo(this, "dsc.databaseClassNotFound", new object[1]
          {
            databaseClass
          });
        }
      }
      // A rename is done as remove-then-create: for example, changing "A" to "B" first checks that
      // "B" does not exist, then removes "A" and creates a fresh "B" into which the widget values
      // are applied. A configuration with an empty name has nothing removed.
      if (!str1.Equals(this.configuration.getConfigurationName()))
      {
        if (DataSourceConfigurationManager.exists(str1, this.storage))
        {
          this.messages.showInfo(this, "dsc.configNameAlreadyExists", new object[0]);
          this.configNameField.requestFocus();
          return;
        }
        string configurationName = this.configuration.getConfigurationName();
        if (configurationName != null && configurationName.Length > 0)
          DataSourceConfigurationManager.removeDatasourceConfiguration(configurationName, this.storage);
        this.configuration = DataSourceConfigurationManager.createDataSourceConfiguration(str1, this.storage);
      }
      this.ApplyProperties(this.configuration);
      this.configuration.save(this.storage);
      this.saved = true;
    }

    /// <summary>
    /// Validates a connection built from the current widget values without touching the real
    /// configuration. Any exception is shown as an error dialog, and the temporary configuration is
    /// removed on every exit path.
    /// </summary>
    private void CheckConnection()
    {
      this.tempConfiguration = this.CreateTempConfiguration();
      try
      {
        string password = this.tempConfiguration.getPassword();
        bool hasPasswordField = false;
        // Detects whether any group has a component registered under "password", that is, whether
        // the user could have typed one.
        java.util.Iterator iterator = this.propertyComponents.keySet().iterator();
        while (iterator.hasNext())
        {
          object key = iterator.next();
          object components = this.propertyComponents.get(key);
          if (components is java.util.HashMap && ((java.util.HashMap) components).containsKey("password"))
          {
            hasPasswordField = true;
            break;
          }
        }
        // The password prompt appears only when the password is empty, the save-password flag is
        // off, a password field exists and the configuration needs a password. Cancelling the
        // prompt returns null and ends the check.
        if ((password == null || password.Equals("")) && !this.tempConfiguration.isSavePassword() && hasPasswordField && this.tempConfiguration.isNeedPassword())
        {
          string pass = PasswordDialog.execute(this, this.configuration.getConfigurationName());
          if (pass == null)
          {
            // RemoveTempConfiguration sets tempConfiguration to null, so the finally block below
            // skips a second removal.
            this.RemoveTempConfiguration();
            return;
          }
          this.tempConfiguration.setPassword(pass);
        }
        this.tempConfiguration.validate();
        string str = this.messages.getMsg("dsc.connectionValid", new object[0]);
        this.messages.showInfo(this, str, new object[0]);
      }
      catch (System.Exception ex)
      {
        this.messages.showError(this, ex);
      }
      finally
      {
        if (this.tempConfiguration != null)
          this.RemoveTempConfiguration();
      }
    }

    /// <summary>
    /// Deletes the temporary configuration from storage 4, the storage CreateTempConfiguration
    /// uses, and clears the field so the next check starts fresh.
    /// </summary>
    private void RemoveTempConfiguration()
    {
      DataSourceConfigurationManager.removeDatasourceConfiguration(this.tempConfiguration.getConfigurationName(), 4);
      this.tempConfiguration = null;
    }

    /// <summary>
    /// Any previous temporary configuration is removed first, so at most one exists at a time. Its
    /// name joins the current time in milliseconds and a random int, both in hex, to avoid clashing
    /// with existing names.
    /// </summary>
    private DataSourceConfiguration CreateTempConfiguration()
    {
      if (this.tempConfiguration != null)
        this.RemoveTempConfiguration();
      string str = java.lang.Long.toHexString(java.lang.System.currentTimeMillis()) + java.lang.Integer.toHexString(new java.util.Random().nextInt());
      this.tempConfiguration = DataSourceConfigurationManager.createDataSourceConfiguration(str, 4);
      this.ApplyProperties(this.tempConfiguration);
      this.tempConfiguration.save();
      return this.tempConfiguration;
    }

    /// <summary>
    /// Returns the database's catalog names from column 1 of getCatalogs, using a temporary
    /// configuration built from the current widgets. On an SQLException or a null connection the
    /// list is empty or partial, and the temporary configuration is removed in every case.
    /// </summary>
    private cytanor.lib.list.StringList LoadCatalogs()
    {
      this.CreateTempConfiguration();
      cytanor.lib.list.StringList stringList = new cytanor.lib.list.StringList();
      try
      {
        this.connection = this.GetConnection(this.tempConfiguration);
        if (this.connection != null)
        {
          java.sql.ResultSet resultSet = this.connection.getMetaData().getCatalogs();
          while (resultSet.next())
            stringList.addElement(resultSet.getString(1));
          this.connection.close();
          this.connection = null;
        }
      }
      catch (java.sql.SQLException ex)
      {
        if (BaseUtils.isDebug())
          BaseUtils.debug(java.lang.Throwable.instancehelper_getMessage(ex));
      }
      finally
      {
        this.RemoveTempConfiguration();
      }
      return stringList;
    }

    /// <summary>
    /// Returns the style sheet's help when it is non-empty. Otherwise it builds an HTML table with
    /// a heading and a column header per group and one row per property, stores it with addHelp and
    /// returns it. Unlike BuildUi, type-9 properties are included here.
    /// </summary>
    private string BuildHelpText()
    {
      if (this.driverStyleSheet.getHelp().Length > 0)
        return this.driverStyleSheet.getHelp();
      string header = "<html>\n  <head>\n    <style type=\"text/css\">\n      <!--\n        body { font-family: Arial, Verdana; }\n      -->\n    </style>\n  </head>\n  <body>\n    <table cellspacing=\"0\" cellpadding=\"4\">\n";
      string footer = "    </table>  </body>\n</html>\n";
      java.lang.StringBuffer html = new java.lang.StringBuffer();
      html.append(header);
      string group = null;
      for (int index = 0; index < this.driverStyleSheet.getPropertyCount(); ++index)
      {
        DriverProperty driverProperty = this.driverStyleSheet.getDriverProperty(index);
        string name = driverProperty.getName();
        string displayName = driverProperty.getDisplayName();
        if (displayName == null || displayName.Length == 0)
          displayName = this.messages.getMsg(name, new object[0]);
        // Group change is detected by reference comparison, so a new heading starts whenever the
        // group object differs from the previous property's. A spacer row is added before every
        // heading except the first.
        if (group != (object) driverProperty.getGroup())
        {
          if (group != null)
            html.append("      <tr><td colspan=\"2\">&nbsp;</td></tr>");
          group = driverProperty.getGroup();
          string groupName = driverProperty.getGroupDisplayName();
          if (groupName == null || groupName.Length == 0)
            groupName = this.messages.getMsg(group, new object[0]);
          html.append("      <tr><td colspan=\"2\">").append("        <h3>").append(groupName).append("</h3>\n").append("      </td></tr>");
          html.append("      <tr><td><b>").append(this.messages.getMsg("property_name", new object[0])).append("</b></td>").append("        <td><b>").append(this.messages.getMsg("property_descr", new object[0])).append("</b></td>").append("      </tr>");
        }
        html.append("      <tr>").append("        <td valign=\"top\"><nobr>").append(displayName).append("</nobr></td>").append("        <td valign=\"top\">").append(driverProperty.getHelp()).append("</td>").append("      </tr>");
      }
      html.append(footer);
      string help = html.toString();
      this.driverStyleSheet.addHelp(help);
      return help;
    }

    /// <summary>
    /// Dispatches by event source: Cancel disposes without saving, OK runs OnOk, Help opens a help
    /// window and check-connection runs CheckConnection. Events from any other source are ignored.
    /// </summary>
    public virtual void actionPerformed(java.awt.@event.ActionEvent ev)
    {
      object source = ev.getSource();
      if (source == this.cancelButton)
        this.dispose();
      else if (source == this.okButton)
        this.OnOk();
      else if (source == this.helpButton)
      {
        // This help dialog is created with only an owner and a title, so it is non-modal and the
        // editing dialog stays usable.
        javax.swing.JDialog jdialog = new javax.swing.JDialog(this, this.messages.getMsg("help", new object[0]) + " - " + this.driverStyleSheet.getDisplayName());
        jdialog.getContentPane().setLayout(new java.awt.BorderLayout());
        javax.swing.JScrollPane jscrollPane = new javax.swing.JScrollPane();
        javax.swing.JEditorPane jeditorPane = new javax.swing.JEditorPane();
        jeditorPane.setContentType("text/html");
        jeditorPane.setFont(jeditorPane.getFont().deriveFont(java.awt.Font.BOLD));
        jeditorPane.setText(this.BuildHelpText());
        jeditorPane.setEditable(false);
        jeditorPane.setPreferredSize(new java.awt.Dimension(680, 600));
        jeditorPane.setMinimumSize(new java.awt.Dimension(680, 600));
        // Caret position 0 makes the scroll pane open at the top of the help text.
        jeditorPane.setCaretPosition(0);
        jscrollPane.setViewportView(jeditorPane);
        jdialog.getContentPane().add(jscrollPane, "Center");
        jdialog.pack();
        jdialog.setVisible(true);
      }
      else
      {
        if (source != this.checkConnectionButton)
          return;
        this.CheckConnection();
      }
    }

    internal static DialogUtils GetMessages(CustomizedDataSourceDialog dialog)
    {
      return dialog.messages;
    }

    /// <summary>
    /// Entry point for ComboBoxPopupListener; each call opens and closes a new database connection.
    /// </summary>
    internal static cytanor.lib.list.StringList GetCatalogs(CustomizedDataSourceDialog dialog)
    {
      return dialog.LoadCatalogs();
    }

    /// <summary>
    /// Lazily creates the single CallerIdProvider on first use and returns it on every later call.
    /// </summary>
    internal static ikvm.@internal.CallerID GetCallerId()
    {
      if (callerId == null)
        callerId = new CallerIdProvider();
      return callerId;
    }

    protected CustomizedDataSourceDialog(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Keeps the check-connection button enabled exactly while the "class" field holds non-blank
    /// text; all three document events do the same update.
    /// </summary>
    internal class ClassNameDocumentListener : java.lang.Object, javax.swing.@event.DocumentListener
    {
      internal javax.swing.JTextField nameField;
      internal CustomizedDataSourceDialog dialog;

      private void UpdateCheckButton()
      {
        CustomizedDataSourceDialog.GetCheckConnectionButton(this.dialog).setEnabled(this.nameField.getText().Trim().Length > 0);
      }

      internal ClassNameDocumentListener(CustomizedDataSourceDialog dialog, javax.swing.JTextField nameField)
      {
        this.dialog = dialog;
        this.nameField = nameField;
      }

      public virtual void changedUpdate(javax.swing.@event.DocumentEvent e)
      {
        this.UpdateCheckButton();
      }

      public virtual void insertUpdate(javax.swing.@event.DocumentEvent e)
      {
        this.UpdateCheckButton();
      }

      public virtual void removeUpdate(javax.swing.@event.DocumentEvent e)
      {
        this.UpdateCheckButton();
      }
    }

    /// <summary>
    /// Bound to Escape in BuildUi; disposing leaves saved false, so ShowDialog returns null.
    /// </summary>
    [Serializable]
    internal class CloseDialogAction : javax.swing.AbstractAction
    {
      internal CustomizedDataSourceDialog dialog;

      internal CloseDialogAction(CustomizedDataSourceDialog dialog)
      {
        this.dialog = dialog;
      }

      public override void actionPerformed(java.awt.@event.ActionEvent e)
      {
        this.dialog.dispose();
      }

      protected CloseDialogAction(SerializationInfo info, StreamingContext context)
        : base(info, context)
      {
      }
    }

    /// <summary>
    /// Opens a file chooser seeded with the field's current text and writes the chosen absolute
    /// path back only when the user approves. Mode 8 switches to directories only, with a folder
    /// title and start directory.
    /// </summary>
    internal class BrowseFileAction : java.lang.Object, java.awt.@event.ActionListener
    {
      internal javax.swing.JTextField textField;
      internal int selectionMode;
      internal CustomizedDataSourceDialog parentWindow;
      internal CustomizedDataSourceDialog dialog;

      internal BrowseFileAction(CustomizedDataSourceDialog dialog, javax.swing.JTextField textField, int mode, CustomizedDataSourceDialog parent)
      {
        this.dialog = dialog;
        this.textField = textField;
        this.selectionMode = mode;
        this.parentWindow = parent;
      }

      public virtual void actionPerformed(java.awt.@event.ActionEvent e)
      {
        javax.swing.JFileChooser jfileChooser = new javax.swing.JFileChooser();
        jfileChooser.setSelectedFile(new java.io.File(this.textField.getText()));
        jfileChooser.setMultiSelectionEnabled(false);
        if (8 == this.selectionMode)
        {
          jfileChooser.setFileSelectionMode(1);
          jfileChooser.setDialogTitle(CustomizedDataSourceDialog.GetMessages(this.dialog).getMsg("dsc.selectfolder", new object[0]));
          jfileChooser.setCurrentDirectory(new java.io.File(this.textField.getText()));
        }
        // 0 is JFileChooser's approve result; cancel or error leaves the text unchanged.
        if (0 != jfileChooser.showOpenDialog(this.parentWindow))
          return;
        this.textField.setText(jfileChooser.getSelectedFile().getAbsolutePath());
      }
    }

    /// <summary>
    /// Refills the catalog combo box each time its popup is about to open.
    /// </summary>
    internal class ComboBoxPopupListener : java.lang.Object, javax.swing.@event.PopupMenuListener
    {
      private bool showingPopup;
      internal CustomizedDataSourceDialog sourceDialog;
      internal CustomizedDataSourceDialog dialog;

      internal ComboBoxPopupListener(CustomizedDataSourceDialog dialog, CustomizedDataSourceDialog source)
      {
        this.dialog = dialog;
        this.sourceDialog = source;
      }

      public virtual void popupMenuCanceled(javax.swing.@event.PopupMenuEvent e)
      {
      }

      public virtual void popupMenuWillBecomeInvisible(javax.swing.@event.PopupMenuEvent e)
      {
      }

      /// <summary>
      /// Replacing the model and then re-showing the popup fires this callback again. showingPopup
      /// makes that nested call return at once, so catalogs are loaded only once per open, and the
      /// finally block resets it even if showing the popup fails.
      /// </summary>
      public virtual void popupMenuWillBecomeVisible(javax.swing.@event.PopupMenuEvent ev)
      {
        if (this.showingPopup)
          return;
        javax.swing.JComboBox jComboBox = (javax.swing.JComboBox) ev.getSource();
        object selectedItem = jComboBox.getSelectedItem();
        jComboBox.setModel(new javax.swing.DefaultComboBoxModel(CustomizedDataSourceDialog.GetCatalogs(this.sourceDialog).toArray()));
        // The previous selection is set again after the model swap so the current value survives
        // the reload.
        jComboBox.setSelectedItem(selectedItem);
        this.showingPopup = true;
        try
        {
          jComboBox.getUI().setPopupVisible(jComboBox, true);
        }
        finally
        {
          this.showingPopup = false;
        }
      }
    }

    /// <summary>
    /// Trivial CallerID subtype, created only by GetCallerId.
    /// </summary>
    private sealed class CallerIdProvider : ikvm.@internal.CallerID
    {
      internal CallerIdProvider()
      {
      }
    }
  }
}
