/*
 * Supplies a report picture element whose image bytes come either from a database column or from
 * the bound field's value. createPictureMetaData calls getDatabaseData. For a DatabaseField, that
 * method splits the field name into a table and a column, runs a quoted SELECT and returns the
 * bytes of the first row that yields any. getImage decodes bytes it is given, or falls back to
 * BoundField's value, and can return an error image instead of null. WriteElementXml and
 * parseElement write and read back the element's properties and its field reference.
 */
using System;
using System.Runtime.Serialization;
using cytanor.report.encode;
using cytanor.report.parser;
using IKVM.Attributes;
using java.awt;
using java.io;
using java.lang;
using java.sql;
using java.util;
using org.xml.sax;

namespace cytanor.report
{
	[Serializable]
	public class DatabasePicture : AbstractPictureElement
	{
		[HideFromJava]
		static DatabasePicture()
		{
			AbstractPictureElement.Initialize();
		}

		public static void InitStatics()
		{
		}

		internal DatabasePicture(ReportRendererBase reportBC, Section parentSection)
			: base(Element.DATABASE_PICTURE, reportBC, parentSection)
		{
		}

		[HideFromJava]
		protected DatabasePicture(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		internal override void WriteElementXml(PrintWriter @out, int indent)
		{
			// The same indent string opens and closes the tag, and indent is incremented so the
			// nested property blocks sit one level deeper.
			string value = BaseUtils.getIndent(indent);
			indent++;
			@out.print(new StringBuilder().append(value).append("<").append("Element").append(XmlHelper.FormatAttribute("type", getTypeAsString())).append(BuildPositionProperties()).append(">\n")
				.toString());
			if (BoundField != null)
			{
				// IsCompact is cleared before any property writing, so the field appended at the
				// end of the element is written with IsCompact false.
				BoundField.IsCompact = false;
			}
			WriteCommonProperties(@out, indent, Element.DefaultProperties);
			WriteBorderProperties(@out, indent, Element.DefaultProperties);
			WriteProperties(@out, indent);
			WriteHyperlinkProperties(@out, indent);
			if (BoundField != null)
			{
				StringBuilder sb = new StringBuilder();
				XmlHelper.AppendProperty(sb, indent, BoundField, "field");
				@out.print(sb);
			}
			@out.print(new StringBuilder().append(value).append("<").append("/").append("Element").append(">\n").toString());
		}

		private static string QuoteIdentifier(string identifier, string quote)
		{
			// A null or blank quote string leaves the identifier as is; otherwise embedded quote
			// characters are doubled, so my"col with quote " becomes "my""col".
			if (quote == null || quote.Trim().Length == 0)
			{
				return identifier;
			}
			return quote + identifier.Replace(quote, quote + quote) + quote;
		}

		[Throws(new string[] { "java.lang.Exception" })]
		private byte[] getDatabaseData()
		{
			Engine engine = getEngine();
			ResultSet resultSet = null;
			Field field = getField();
			if (!(field is DatabaseField))
			{
				// A field that is not a DatabaseField skips the query and uses the bound field's
				// current value as the bytes.
				return (byte[])BoundField.getValue();
			}
			// Only the first datasource, at index 0, is consulted.
			Datasource datasource = engine.getDatabaseTables().getDatasource(0);
			try
			{
				Connection connection = datasource.getConnection();
				if (connection == null)
				{
					return null;
				}
				try
				{
					string name = field.getName();
					// The name is split at its first dot, so Photos.Image gives table Photos and
					// column Image, and the query becomes SELECT Image FROM Photos WHERE Image IS
					// NOT NULL (identifiers quoted if supported).
					int num = java.lang.String.instancehelper_indexOf(name, 46);
					string text = java.lang.String.instancehelper_substring(name, 0, num);
					string text2 = java.lang.String.instancehelper_substring(name, num + 1);
					string identifierQuoteString = connection.getMetaData().getIdentifierQuoteString();
					string text3 = new StringBuilder().append("SELECT ").append(QuoteIdentifier(text2, identifierQuoteString)).append(" FROM ").append(QuoteIdentifier(text, identifierQuoteString)).append(" WHERE ")
						.append(QuoteIdentifier(text2, identifierQuoteString))
						.append(" IS NOT NULL")
						.toString();
					Statement statement = connection.createStatement();
					try
					{
						// The fetch size is only a hint; a driver that rejects it just logs a
						// warning and the query still runs.
						statement.setFetchSize(1);
					}
					catch (SQLException x)
					{
						BaseUtils.warning(x);
					}
					resultSet = statement.executeQuery(text3);
					ResultSetMetaData metaData = resultSet.getMetaData();
					// Rows are scanned until one of them yields bytes; rows whose value comes back
					// null are passed over.
					while (resultSet.next())
					{
						if (metaData.getColumnType(1) == Types.BLOB)
						{
							try
							{
								Blob blob = resultSet.getBlob(1);
								if (blob != null)
								{
									// Blob positions are 1-based, so this reads the whole blob; if
									// Blob access throws, the column is read again with getBytes.
									return blob.getBytes(1L, (int)blob.length());
								}
							}
							catch (System.Exception)
							{
								byte[] bytes = resultSet.getBytes(1);
								if (bytes != null)
								{
									return bytes;
								}
							}
						}
						else
						{
							object value = resultSet.getObject(1);
							if (value is byte[])
							{
								return (byte[])value;
							}
							// For Types.OTHER columns, a null from getObject gets a second try
							// through getBytes.
							if (value == null && metaData.getColumnType(1) == Types.OTHER)
							{
								return resultSet.getBytes(1);
							}
						}
					}
				}
				finally
				{
					connection.close();
				}
			}
			finally
			{
				if (resultSet != null)
				{
					try
					{
						resultSet.close();
					}
					catch (System.Exception)
					{
					}
				}
			}
			// Reached when no row produced bytes.
			return null;
		}

		public virtual Image getImage(byte[] data, bool errorImage)
		{
			int num = (errorImage ? 1 : 0);
			if (data == null)
			{
				try
				{
					// Exceptions here, such as a failed cast, are swallowed and leave data null.
					data = (byte[])BoundField.getValue();
				}
				catch (System.Exception)
				{
				}
			}
			if (data != null)
			{
				// A null decoder means the bytes match no known picture format.
				IPictureData decoder = DecoderFactory.getDecoder(data, 0, data.Length);
				if (decoder != null)
				{
					try
					{
						return CreateImage(decoder);
					}
					catch (System.Exception ex)
					{
						BaseUtils.printStackTrace(ex);
					}
				}
			}
			// Only an error-image request gets a placeholder sized from the element's width and
			// height; otherwise the result is null.
			if (num != 0)
			{
				return DecoderFactory.getErrorImage("", getWidth() / 15, getHeight() / 15);
			}
			return null;
		}

		public override double getWidthRenderingFactor()
		{
			return getWidthScalingFactor();
		}

		public override double getHeightRenderingFactor()
		{
			return getHeightScalingFactor();
		}

		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		[Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
		public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			if (group != null)
			{
				// Common, border and hyperlink property groups are parsed entirely by the base
				// class.
				if (group == XMLTag.CommonProperties || group == XMLTag.BorderProperties || group == XMLTag.HyperlinkProperties)
				{
					return base.parseElement(group, tag, atts, parserMap);
				}
				if (group == XMLTag.eug)
				{
					// Tags with a value attribute become properties by name; a formula tag without
					// one is parsed by the base class, stored and returned.
					string value = atts.getValue("value");
					if (value != null)
					{
						SetPropertyByName(tag, value);
					}
					else if (XMLTag.PropertyFormula.name().Equals(tag))
					{
						FormulaField formulaField = (FormulaField)base.parseElement(group, tag, atts, null);
						if (formulaField != null)
						{
							StoreFormulaField(formulaField);
							return formulaField;
						}
					}
					return null;
				}
			}
			if (XMLTag.getValueOf(tag) == XMLTag.Reference)
			{
				string value2 = atts.getValue("type");
				switch (XmlHelper.symbols.get(value2))
				{
				case 13:
				case 14:
				case 17:
				{
					// For these reference types a missing value is fatal, while failures parsing
					// the field are only logged and leave BoundField unchanged.
					string value3 = atts.getValue("value");
					if (value3 == null)
					{
						throw new FatalParserException(tag, atts, "Reference: value is empty ", 0);
					}
					try
					{
						Field field = Fields.ParseFieldFromRef(atts, Renderer);
						if (field != null)
						{
							BoundField = field;
						}
					}
					catch (System.Exception ex)
					{
						BaseUtils.error(ex);
					}
					break;
				}
				}
			}
			return null;
		}

		public override PictureMetaData createPictureMetaData()
		{
			byte[] array;
			try
			{
				array = getDatabaseData();
			}
			catch (System.Exception ex)
			{
				// Query failures and missing data are turned into ErrDecoder results instead of
				// being thrown.
				return new ErrDecoder(Throwable.instancehelper_getMessage(ex));
			}
			if (array == null)
			{
				return new ErrDecoder("Picture not found");
			}
			return DecoderFactory.getDecoder(array, 0, array.Length);
		}

		[Signature("()Ljava/util/List<+Lcom/solrivik/report/ReportComponent;>;")]
		public override java.util.List getSubComponents()
		{
			// The picture has no sub-components, and it reports null rather than an empty list.
			return null;
		}
	}
}
