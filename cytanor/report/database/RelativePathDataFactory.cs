/*
 * Resolves a path or file name given for a data source into a list of candidate locations, for
 * subclasses of BaseDataFactory. An existing absolute file is returned as is. Otherwise the path
 * is resolved against the report's own URL, which is looked up through the report engine and
 * cached, or else parsed as a URL on its own. When nothing resolves, the raw path is kept and, in
 * designer mode, paths relative to recently opened files' folders are appended.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using cytanor.lib.util;
using cytanor.report.util;

namespace cytanor.report.database
{
	[Serializable]
	public abstract class RelativePathDataFactory : BaseDataFactory
	{
		/// <summary>
		/// Cached base URL of the report file; stays null until a lookup returns a URL with a
		/// non-empty path, so a failed lookup is tried again on the next call.
		/// </summary>
		private java.net.URL reportUrl;

		[LineNumberTable(22)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RelativePathDataFactory()
		{
		}

		[Signature("(Lcom/solrivik/report/Datasource;Ljava/lang/String;)Ljava/util/ArrayList<Ljava/lang/String;>;")]
		[LineNumberTable(new byte[]
		{
			159,
			133,
			162,
			103,
			104,
			113,
			142,
			137,
			109,
			110,
			218,
			3,
			99,
			168,
			140,
			116,
			116,
			145,
			223,
			4,
			3,
			131,
			195,
			105,
			191,
			4,
			3,
			195,
			108,
			105,
			107,
			114,
			111,
			123,
			108,
			114,
			101,
			111,
			112,
			107,
			234,
			58,
			236,
			77
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual java.util.ArrayList getPathNames([DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})] Datasource ds, [DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})] string pathOrFile)
		{
			java.util.ArrayList arrayList = new java.util.ArrayList();
			java.io.File theFile = new java.io.File(pathOrFile);
			if (theFile.isAbsolute() && theFile.exists())
			{
				arrayList.add(pathOrFile);
			}
			else
			{
				if (this.reportUrl == null)
				{
					try
					{
						java.net.URL url = ReportHelpers.getEngine(ds).getReportFile();
						if (!java.lang.String.instancehelper_isEmpty(url.getPath()))
						{
							this.reportUrl = url;
						}
					}
					catch (ReportException ex)
					{
						BaseUtils.printStackTrace(ex);
					}
				}
				if (this.reportUrl != null)
				{
					try
					{
						// Resolves relative to the report URL; e.g. base file:/r/a.rpt with
						// "data.csv" gives file:/r/data.csv, stored as a file name. Other
						// protocols keep the full URL text, and a malformed result adds nothing.
						java.net.URL url2 = new java.net.URL(this.reportUrl, pathOrFile);
						if (java.lang.String.instancehelper_equals("file", url2.getProtocol()))
						{
							arrayList.add(IOFunctions.getFileName(url2));
						}
						else
						{
							arrayList.add(url2.toString());
						}
					}
					catch (java.net.MalformedURLException)
					{
					}
				}
				else
				{
					try
					{
						java.net.URL url3 = new java.net.URL(pathOrFile);
						arrayList.add(url3.toString());
					}
					catch (java.net.MalformedURLException)
					{
					}
				}
				if (arrayList.size() == 0)
				{
					arrayList.add(pathOrFile);
					if (EngineUtils.isDesigner())
					{
						java.util.prefs.Preferences preferences = PreferencesUtils.userRoot().node("/com/solrivik/designer");
						java.util.prefs.Preferences preferences2 = preferences.node("lastOpened");
						int @int = preferences.node("prefs").getInt("mruSize", 10);
						// Reads recent-file entries keyed "0" to mruSize-1 (default 10) from the
						// highest key down, skipping missing keys and duplicates, so each distinct
						// folder-plus-path appears once after the raw path.
						for (int i = @int - 1; i >= 0; i--)
						{
							String @string = preferences2.get(java.lang.String.valueOf(i), null);
							if (@string != null)
							{
								java.io.File parentFile = new java.io.File(@string).getParentFile();
								String absolutePath = new java.io.File(parentFile, pathOrFile).getAbsolutePath();
								if (!arrayList.contains(absolutePath))
								{
									arrayList.add(absolutePath);
								}
							}
						}
					}
				}
			}
			return arrayList;
		}

		[HideFromJava]
		protected RelativePathDataFactory(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
