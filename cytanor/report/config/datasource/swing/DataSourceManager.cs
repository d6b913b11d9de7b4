/*
 * Builds a settings panel holding one DataSourceEditor tab for each storage level that
 * DataSourceConfigurationManager reports as readable, and preselects the tab whose editor accepts
 * a given configuration. The constructor stores the configuration and the description texts, and
 * the tab layout is built once, by the first init() call, either at once or later. Each editor
 * reports back through actionPerformed, which asks that editor to edit its selected entry. The
 * description gets an extra sentence when the class was loaded from a jar fetched over http or
 * https.
 */
namespace cytanor.report.config.datasource.swing
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using System.ComponentModel;
	using cytanor.config;
	using cytanor.lib.swing;
	using cytanor.lib.swing.control;
	using ikvm.lang;
	using ikvm.runtime;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using java.awt.@event;
	
	[SourceFile("SourceFile")]
	[Implements(new string[]{"java.awt.event.ActionListener"})]
	[Serializable]
	public class DataSourceManager : cytanor.lib.swing.control.InitializableControlPanel, java.awt.@event.ActionListener, java.util.EventListener
	{
		// Shared by all instances and set by the static constructor; the constructor's base call
		// reads it, so it must exist before any instance is built.
		private static DialogUtils dialogUtils;
		
		private string description;

		private string webDescription;
		
		private javax.swing.JTabbedPane tabs;
		
		private DataSourceConfiguration selectedConfiguration;

		[LineNumberTable(new byte[] { 159, 128, 162, 105, 103, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public override void init()
		{
			// init is synchronized and setInit runs before recintit, so the layout is built only
			// once, even if a nested call on the same thread reaches init again.
			if (isInit()) return;
			setInit();
			recintit();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 117, 98, 105, 130, 105, 104, 116, 127, 76, 106})]
		private void addEditorTab(string str, int i)
		{
			// Unreadable levels get no tab, so the pane may end up with anywhere from zero to
			// three tabs.
			if (!DataSourceConfigurationManager.isReadable(i))
			{
				return;
			}
			DataSourceEditor dataSourceEditor = new DataSourceEditor(i, false);
			dataSourceEditor.setName(str);
			dataSourceEditor.setBorder(javax.swing.BorderFactory.createEmptyBorder(10, 10, 10, 10));
			// Only the tab for level 2 has the current OS user name appended in parentheses to its
			// localized title.
			tabs.add(dialogUtils.getMsg(str, new object[]{}) + ((i != 2) ? "" : (" (" + java.lang.System.getProperty("user.name") + ")")), dataSourceEditor);
			// Editor actions come back to actionPerformed, which opens the editor's selected
			// configuration.
			dataSourceEditor.addActionListener(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 125, 98, 172, 108, 113, 109, 109, 141, 121, 242, 69, 105, 115, 115, 111, 109, 227, 60, 231, 73})]
		private void recintit()
		{
			this.setLayout(new java.awt.BorderLayout());
			tabs = new javax.swing.JTabbedPane();
			tabs.setName("dsm.tabs");
			addEditorTab("dsm.systemtab", 1);
			addEditorTab("dsm.usertab", 2);
			addEditorTab("dsm.temptab", 4);
			tabs.setBorder(javax.swing.BorderFactory.createEmptyBorder(10, 10, 10, 10));
			add(tabs, "Center");
			// The loop runs from the last tab to the first and stops at the first editor that
			// accepts the configuration. For example, if the tabs for levels 2 and 4 both hold it,
			// the level 4 tab is chosen. If no editor accepts it, the pane keeps its default tab.
			// The cast holds because addEditorTab is the only code here that adds tabs.
			if (selectedConfiguration != null)
			{
				for (int i = tabs.getTabCount() - 1; i >= 0; i--)
				{
					DataSourceEditor dataSourceEditor = (DataSourceEditor)tabs.getComponentAt(i);
					if (!dataSourceEditor.selectConfiguration(selectedConfiguration))
					{
						continue;
					}
					tabs.setSelectedComponent(dataSourceEditor);
					break;
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 102, 162, 103, 159, 8, 131, 186, 3, 163, 105, 131, 105, 106, 116, 131})]
		private bool isLoadedFromWeb()
		{
			java.lang.Class clazz = ikvm.@internal.ClassLiteral<DataSourceManager>.Value;
			// This is the URL of this class's own .class file. It is a jar: URL when the class was
			// loaded from a jar.
			java.net.URL resource = clazz.getResource(clazz.getSimpleName() + ".class");
			java.net.URLConnection uRLConnection = null;
			try
			{
				uRLConnection = resource.openConnection();
			}
			catch (java.io.IOException)
			{
			}
			// This also covers an IOException from openConnection, since the connection then stays
			// null and the test fails.
			if (!(uRLConnection is java.net.JarURLConnection))
			{
				return false;
			}
			java.net.JarURLConnection jarURLConnection = (java.net.JarURLConnection)uRLConnection;
			java.net.URL jarFileURL = jarURLConnection.getJarFileURL();
			// A prefix test, so both http and https jar locations count as loaded from the web.
			if (!java.lang.String.instancehelper_startsWith(jarFileURL.getProtocol(), "http"))
			{
				return false;
			}
			return true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 113, 66, 104, 137, 104, 137})]
		public virtual void actionPerformed(java.awt.@event.ActionEvent e)
		{
			object source = e.getSource();
			// Events from any source other than a DataSourceEditor are ignored.
			if (!(source is DataSourceEditor))
			{
				return;
			}
			DataSourceEditor dataSourceEditor = (DataSourceEditor)source;
			dataSourceEditor.EditSelectedConfiguration();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 110, 98, 114, 110})]
		public override javax.swing.Icon getIcon()
		{
			// The icon is looked up as an absolute classpath resource; if it is missing, no icon
			// is returned.
			java.net.URL resource = java.lang.Object.instancehelper_getClass(this).getResource("/com/solrivik/report/config/icons/datasource_32.png");
			return resource == null ? null : new javax.swing.ImageIcon(resource);
		}
		
		[LineNumberTable(139)]
		public override cytanor.lib.swing.control.Message verify(bool onCommit)
		{
			return null;
		}
		
		[LineNumberTable(148)]
		public override void commit()
		{
		}
		
		[LineNumberTable(155)]
		public override string help()
		{
			return ("DatabaseConfiguration");
		}
		
		[LineNumberTable(new byte[]{159, 95, 66, 105, 159, 15})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getDescription()
		{
			// isLoadedFromWeb is worked out again on every call, and the two texts are joined with
			// one space.
			if (isLoadedFromWeb())
			{
				return this.description + " " + this.webDescription;
			}
			return this.description;
		}
		
		/// <summary>Class initialisation hook its users call before creating instances.</summary>
		public static void InitializeClass()
		{
		}

		[LineNumberTable(33)]
		static DataSourceManager()
		{
			// The helper is taken for the default locale when the class loads, so later locale
			// changes do not reach this panel.
			dialogUtils = DialogUtils.getInstance(java.util.Locale.getDefault());
		}
		
		/// <summary>
		/// The manager with the given configuration preselected; built at once when initNow is
		/// set, else on the first init().
		/// </summary>
		public DataSourceManager(DataSourceConfiguration selected, bool initNow) : base(dialogUtils.getMsg("dsm.title"))
		{
			this.selectedConfiguration = selected;
			this.description = dialogUtils.getMsg("dsm.description");
			this.webDescription = dialogUtils.getMsg("dsm.webdescription");
			// With initNow false, the tabs are not built until a caller invokes init().
			if (initNow)
			{
				init();
			}
		}

		[HideFromJava]
		protected DataSourceManager(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
		}
	}
}
