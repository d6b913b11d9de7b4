/*
 * Converts data source configurations to and from XML on streams. writeListToOutputStream builds a
 * Datasources document with one Scope element each for system, user and temp, holding a Datasource
 * element with a name and a driver for every configuration in that scope. readListFromInputStream
 * reads the same shape back into DatasourceModel objects. writeDatasourceToOutputStream writes the
 * exported form of one configuration chosen by a "scope/name" string, and ParseScope maps scope
 * names to the codes 1, 2 and 4 passed to DataSourceConfigurationManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using cytanor.classloader;
using cytanor.lib.io;
using cytanor.lib.util;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.xml.parsers;
using javax.xml.transform;
using javax.xml.transform.dom;
using javax.xml.transform.stream;
using org.w3c.dom;
using org.xml.sax;

namespace cytanor.report.config.datasource
{
	[SourceFile("SourceFile")]
	public class DatasourceSerializer : global::java.lang.Object
	{
		/// <summary>
		/// Created by the static constructor; setInstance can replace it, and getInstance returns
		/// whichever instance was stored last.
		/// </summary>
		private static global::cytanor.report.config.datasource.DatasourceSerializer instance;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 98, 105 })]
		internal DatasourceSerializer()
			: base()
		{
		}

		[LineNumberTable(44)]
		static DatasourceSerializer()
		{
			instance = new global::cytanor.report.config.datasource.DatasourceSerializer();
		}

		[LineNumberTable(new byte[] { 159, 110, 66, 104, 113, 110, 116, 116, 234, 60,
			231, 70 })]
		private void AppendDatasources(global::org.w3c.dom.Document document0, global::org.w3c.dom.Element element1, int i2)
		{
			// The scope code selects which configurations are listed, and each becomes one child
			// of element1 in the order of the returned array.
			global::cytanor.report.config.datasource.DataSourceConfiguration[] array = global::cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfigurations(i2);
			global::cytanor.report.config.datasource.DataSourceConfiguration[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration = array2[i];
				global::org.w3c.dom.Element element = document0.createElement("Datasource");
				element.setAttribute("name", dataSourceConfiguration.getConfigurationName());
				element.setAttribute("driver", dataSourceConfiguration.getDriverClassname());
				element1.appendChild(element);
			}
		}

		[LineNumberTable(new byte[] { 159, 99, 162, 99, 115, 101, 115, 101, 115, 133,
			159, 1 })]
		private int ParseScope(string str)
		{
			// Stays 0 when the name is not recognised, after the error has been reported.
			int result = 0;
			// Case is ignored because the input is lowercased before each comparison; e.g. "User"
			// matches "user" and gives 2.
			if (global::java.lang.String.instancehelper_equals(global::java.lang.String.instancehelper_toLowerCase(str), "temp"))
			{
				result = 4;
			}
			else if (global::java.lang.String.instancehelper_equals(global::java.lang.String.instancehelper_toLowerCase(str), "user"))
			{
				result = 2;
			}
			else if (global::java.lang.String.instancehelper_equals(global::java.lang.String.instancehelper_toLowerCase(str), "system"))
			{
				result = 1;
			}
			else
			{
				global::cytanor.report.BaseUtils.error(new global::java.lang.StringBuilder().append("illegal scope name for getdatasource POST request: ").append(str).toString());
			}
			return result;
		}

		[LineNumberTable(57)]
		public static global::cytanor.report.config.datasource.DatasourceSerializer getInstance()
		{
			return instance;
		}

		[LineNumberTable(new byte[] { 159, 126, 98, 103 })]
		public static void setInstance(global::cytanor.report.config.datasource.DatasourceSerializer datasourceSerializer)
		{
			// Every later getInstance call returns this object, including null if null is passed.
			instance = datasourceSerializer;
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 98, 131, 190, 3, 98, 135, 104, 110,
			138, 110, 114, 107, 139, 110, 114, 107, 139, 110,
			114, 107, 139, 168, 106, 105, 105, 106, 255, 15,
			69, 227, 60, 99, 168, 3, 99, 136
		})]
		public virtual void writeListToOutputStream(global::java.io.OutputStream outputStream0)
		{
			DocumentBuilder documentBuilder = null;
			try
			{
				documentBuilder = global::cytanor.classloader.LoaderUtils.newDocumentBuilderFactory().newDocumentBuilder();
			}
			catch (global::javax.xml.parsers.ParserConfigurationException e)
			{
				global::cytanor.report.BaseUtils.printStackTrace(e);
			}
			global::org.w3c.dom.Document document = documentBuilder.newDocument();
			global::org.w3c.dom.Element element = document.createElement("Datasources");
			document.appendChild(element);
			// Scopes are written in the fixed order system, user, temp, with the same codes that
			// ParseScope returns for those names.
			global::org.w3c.dom.Element element2 = document.createElement("Scope");
			element2.setAttribute("name", "system");
			AppendDatasources(document, element2, 1);
			element.appendChild(element2);
			global::org.w3c.dom.Element element3 = document.createElement("Scope");
			element3.setAttribute("name", "user");
			AppendDatasources(document, element3, 2);
			element.appendChild(element3);
			global::org.w3c.dom.Element element4 = document.createElement("Scope");
			element4.setAttribute("name", "temp");
			AppendDatasources(document, element4, 4);
			element.appendChild(element4);
			global::javax.xml.transform.TransformerFactory transformerFactory = global::javax.xml.transform.TransformerFactory.newInstance();
			try
			{
				global::javax.xml.transform.Transformer transformer = transformerFactory.newTransformer();
				// Output goes through a UTF-8 writer, as readListFromInputStream decodes its input.
				global::cytanor.lib.io.UTF8StreamWriter uTF8StreamWriter = new global::cytanor.lib.io.UTF8StreamWriter(outputStream0);
				global::javax.xml.transform.dom.DOMSource source = new global::javax.xml.transform.dom.DOMSource(document);
				global::javax.xml.transform.stream.StreamResult result = new global::javax.xml.transform.stream.StreamResult(uTF8StreamWriter);
				// Transformer errors are only printed, so the stream may be left with partial
				// output or none.
				transformer.transform(source, result);
			}
			catch (global::javax.xml.transform.TransformerConfigurationException e2)
			{
				global::cytanor.report.BaseUtils.printStackTrace(e2);
			}
			catch (global::javax.xml.transform.TransformerException e3)
			{
				global::cytanor.report.BaseUtils.printStackTrace(e3);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 66, 109, 102, 159, 6, 101, 101, 105,
			170, 114, 104, 147, 106, 106, 104, 191, 3, 3,
			99, 200
		})]
		public virtual void writeDatasourceToOutputStream(global::java.io.OutputStream outputStream0, string str)
		{
			// Java's split drops trailing empty strings, so "user/Sales" gives scope "user" and
			// name "Sales", while "user/" and "a/b/c" both fail the length check and nothing is
			// written.
			string[] array = global::java.lang.String.instancehelper_split(str, "/");
			if (array.Length != 2)
			{
				global::cytanor.report.BaseUtils.error(new global::java.lang.StringBuilder().append("illegal parameter for getdatasource POST request: ").append(str).toString());
			}
			else
			{
				string str2 = array[0];
				string configurationName = array[1];
				// An unknown scope name gives 0, and the lookup still runs with that code.
				int scope = ParseScope(str2);
				global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration = global::cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfiguration(configurationName, scope);
				try
				{
					// The single configuration is exported to a temporary file whose bytes are
					// then copied to the output, so the response has the same format as a file
					// export; the file is removed when the runtime exits.
					global::java.io.File file = global::java.io.File.createTempFile("tmp", ".xml");
					file.deleteOnExit();
					global::cytanor.report.config.datasource.DataSourceConfigurationManager.exportDataSourceConfigurations(new global::cytanor.report.config.datasource.DataSourceConfiguration[] { dataSourceConfiguration }, file);
					global::java.io.FileInputStream fileInputStream = new global::java.io.FileInputStream(file);
					byte[] array2 = global::cytanor.lib.util.IOFunctions.readBytes(fileInputStream);
					fileInputStream.close();
					outputStream0.write(array2);
				}
				catch (global::System.Exception ex)
				{
					// Java exceptions are printed and swallowed, and any other exception is
					// rethrown.
					global::java.lang.Exception ex2 = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (ex2 == null)
					{
						throw;
					}
					global::java.lang.Exception ex3 = ex2;
					global::cytanor.report.BaseUtils.printStackTrace(ex3);
				}
			}
		}

		[Signature("(Ljava/io/InputStream;)Ljava/util/List<Lcom/solrivik/report/config/datasource/DatasourceModel;>;")]
		[LineNumberTable(new byte[]
		{
			159, 93, 66, 103, 108, 120, 109, 113, 107, 110,
			106, 117, 106, 114, 108, 107, 106, 111, 111, 243,
			58, 236, 58, 236, 81, 127, 26, 99, 232, 69,
			227, 60, 99, 168, 3, 99, 136
		})]
		public virtual global::java.util.List readListFromInputStream(global::java.io.InputStream input)
		{
			try
			{
				global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
				DocumentBuilderFactory documentBuilderFactory = global::cytanor.classloader.LoaderUtils.newDocumentBuilderFactory();
				// Turns off external general and parameter entities and entity expansion, so the
				// parsed document cannot draw in content from outside the stream.
				documentBuilderFactory.setFeature("http://xml.org/sax/features/external-general-entities", false);
				documentBuilderFactory.setFeature("http://xml.org/sax/features/external-parameter-entities", false);
				documentBuilderFactory.setExpandEntityReferences(false);
				DocumentBuilder documentBuilder = documentBuilderFactory.newDocumentBuilder();
				// The input is decoded as UTF-8 whatever the XML declaration says, which matches
				// the UTF-8 writer used for output.
				global::org.w3c.dom.Document document = documentBuilder.parse(new InputSource(new global::java.io.InputStreamReader(input, "UTF-8")));
				global::org.w3c.dom.NodeList childNodes = document.getDocumentElement().getChildNodes();
				for (int i = 0; i < childNodes.getLength(); i++)
				{
					global::org.w3c.dom.Node node = childNodes.item(i);
					// Type 1 is ELEMENT_NODE, so whitespace text and comments between scope
					// elements are skipped.
					if (node.getNodeType() != 1)
					{
						continue;
					}
					global::org.w3c.dom.Element element = (global::org.w3c.dom.Element)node;
					// Every child element of the root is treated as a scope whatever its tag, and
					// its name attribute gives the code; e.g. "temp" gives 4.
					int scope = ParseScope(element.getAttribute("name"));
					global::org.w3c.dom.NodeList childNodes2 = element.getChildNodes();
					for (int j = 0; j < childNodes2.getLength(); j++)
					{
						global::org.w3c.dom.Node node2 = childNodes2.item(j);
						// Inside a scope, every child element becomes one model, again whatever
						// its tag.
						if (node2.getNodeType() == 1)
						{
							global::org.w3c.dom.Element element2 = (global::org.w3c.dom.Element)node2;
							string connectionName = element2.getAttribute("name");
							string databaseDriverClassName = element2.getAttribute("driver");
							arrayList.add(new global::cytanor.report.config.datasource.DatasourceModel(scope, connectionName, databaseDriverClassName));
						}
					}
				}
				// The list is empty when no scope element has element children.
				return arrayList;
			}
			catch (global::org.xml.sax.SAXException e)
			{
				global::cytanor.report.BaseUtils.printStackTrace(e);
			}
			catch (global::java.io.IOException e2)
			{
				global::cytanor.report.BaseUtils.printStackTrace(e2);
			}
			catch (global::javax.xml.parsers.ParserConfigurationException e3)
			{
				global::cytanor.report.BaseUtils.printStackTrace(e3);
			}
			// Null rather than an empty list signals a read, parse or configuration failure, so
			// callers must check for it.
			return null;
		}
	}
}
