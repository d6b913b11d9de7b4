/*
 * Handles parser callbacks that turn report XML into the Engine's model. parseElement runs per
 * start tag and either returns a NodeParser for the element's content or null. parseEndElement
 * runs per end tag and finishes what the matching start tag began. The two share engineCache,
 * which holds the current report field, the current datasource, a pending datasource configuration
 * and an attached flag. So a datasource start tag must come before its property and table tags,
 * and its end tag must come after them. When the outermost tag closes, the cache is released.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report;
using cytanor.report.config.datasource;
using cytanor.report.formula;
using cytanor.report.formula.userfunctions;
using cytanor.report.i18n;
using cytanor.report.parser;
using cytanor.report.renderer.@base;
using cytanor.report.util;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;
using org.xml.sax;
using cytanor.lib.util;

namespace cytanor.report
{
	public partial class Engine
	{
		/// <summary>
		/// Maps the tag name to an XMLTag. Field tags, which are picked by their type attribute,
		/// get their own branch. All other tags use TagOrdinals. A ReportException from any branch
		/// is printed and the method returns null.
		/// </summary>
		[Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
		[LineNumberTable(new byte[]
		{
			154, 249, 130, 104, 105, 168, 108, 109, 104, 103,
			110, 100, 104, 143, byte.MaxValue, 73, 75, 244, 70, 159,
			30, 127, 20, 106, 111, 169, 115, 106, 110, 120,
			105, 169, 115, 106, 122, 105, 169, 159, 21, 111,
			169, 110, 106, 127, 9, 111, 169, 115, 106, 127,
			9, 111, 169, 110, 106, 127, 9, 111, 169, 110,
			106, 127, 9, 111, 169, 115, 106, 115, 110, 233,
			69, 127, 1, 232, 69, 107, 168, 132, byte.MaxValue, 34,
			70, 174, 109, 141, 110, 120, 110, 152, 110, 101,
			106, 106, 105, 140, 159, 3, 147, 110, 101, 152,
			114, 134, 110, 110, 110, 110, 110, 110, 110, 174,
			106, 111, 143, 196, 136, 127, 1, 110, 111, 138,
			101, 149, 198, 110, 106, 122, 147, 107, 107, 111,
			110, 106, 110, 143, 134, 145, 110, 142, 106, 106,
			111, 138, 117, 110, 166, 110, 110, 110, 121, 151,
			155, 110, 110, 110, 121, 116, 137, 166, 114, 110,
			230, 69, 105, 159, 22, 110, 106, 114, 195, 176,
			131, 105, 140, 139, 127, 48, 99, 104
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.parser.FatalParserException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			try
			{
				XMLTag xmlTag = XMLTag.getValueOf(tag);
				// This tag kind yields no child parser, so its content is skipped.
				if (xmlTag == XMLTag.etv)
				{
					return null;
				}
				if (xmlTag == XMLTag.Field)
				{
					string typeName = atts.getValue("type");
					// If the type name matches no field kind, the else branch reports that no type
					// was given.
					Engine.FieldType fieldType = Engine.FieldType.FindByName(typeName);
					if (fieldType != null)
					{
						string valueTypeText = atts.getValue("valueType");
						// Stays -1 when the attribute is absent or its remainder is not one of the
						// listed codes.
						int valueType = -1;
						if (valueTypeText != null)
						{
							// Java's % keeps the sign of the dividend. For example, 134 gives 6,
							// which is kept, and -10 gives -10, which is kept. 200 gives 72, which
							// is not listed, so valueType stays -1.
							int remainder = Integer.parseInt(valueTypeText) % 128;
							switch (remainder)
							{
							case -10:
							case 6:
							case 7:
							case 8:
							case 9:
							case 10:
							case 11:
							case 14:
							case 15:
							case 1024:
								valueType = remainder;
								break;
							}
						}
						// The field kind's ordinal is translated through FieldKindOrdinals, and
						// that result picks the case.
						switch (Engine.EnumSwitchMaps.FieldKindOrdinals[fieldType.ordinal()])
						{
						case 1:
						{
							// Registers the field under a temporary name built from the identity
							// hash of the type string, with empty formula text. It is stored as
							// the current report field so that the end tag can raise a refresh for
							// it.
							FormulaField formula = this.getFields().addFormulaField("temp" + Integer.toString(java.lang.System.identityHashCode(typeName)), "", 0);
							formula.setValueType(valueType);
							Engine.EngineCache.SetReportField(this.engineCache, formula);
							return formula;
						}
						case 2:
						{
							// Replaces the model's primary formula. The cache then stores whatever
							// the model hands back from GetPrimaryFormula, not necessarily the
							// local object.
							FormulaField.InitializeFormulaFieldStatics();
							FormulaField formula = new FormulaField(this.ReportModel);
							formula.setValueType(valueType);
							this.ReportModel.SetPrimaryFormula(formula);
							Engine.EngineCache.SetReportField(this.engineCache, this.ReportModel.GetPrimaryFormula());
							formula.setFormulaType(1);
							return formula;
						}
						case 3:
						{
							FormulaField.InitializeFormulaFieldStatics();
							FormulaField formula = new FormulaField(this.ReportModel);
							formula.setValueType(valueType);
							// Stores the value returned by SetSecondaryFormula as the current
							// field.
							Engine.EngineCache.SetReportField(this.engineCache, this.ReportModel.SetSecondaryFormula(formula));
							formula.setFormulaType(2);
							return formula;
						}
						case 4:
						{
							PromptField prompt = this.getFields().addPromptField("temp" + Integer.toString(java.lang.System.identityHashCode(typeName)), "", valueType);
							Engine.EngineCache.SetReportField(this.engineCache, prompt);
							return prompt;
						}
						case 5:
						{
							SQLField sqlField = new SQLField(this.ReportModel);
							sqlField.setValueType(valueType);
							// AppendField returns an array, which is cast back and reassigned. The
							// same pattern is used for summary, sort and group fields below.
							this.ReportModel.sqlFields = (SQLField[])Fields.AppendField(this.ReportModel.sqlFields, sqlField);
							Engine.EngineCache.SetReportField(this.engineCache, sqlField);
							return sqlField;
						}
						case 6:
						{
							SummaryField.InitializeType();
							SummaryField summary = new SummaryField(this.ReportModel);
							summary.setValueType(valueType);
							this.ReportModel.summaryFields = (SummaryField[])Fields.AppendField(this.ReportModel.summaryFields, summary);
							Engine.EngineCache.SetReportField(this.engineCache, summary);
							return summary;
						}
						case 7:
						{
							SortField sort = new SortField(this.ReportModel);
							sort.setValueType(valueType);
							this.ReportModel.sortFields = (SortField[])Fields.AppendField(this.ReportModel.sortFields, sort);
							Engine.EngineCache.SetReportField(this.engineCache, sort);
							return sort;
						}
						case 8:
						{
							GroupField groupField = new GroupField(this.ReportModel);
							groupField.setValueType(valueType);
							this.ReportModel.groupFields = (GroupField[])Fields.AppendField(this.ReportModel.groupFields, groupField);
							Engine.EngineCache.SetReportField(this.engineCache, groupField);
							return groupField;
						}
						case 9:
						{
							FormulaUserFunction function = new FormulaUserFunction(this.ReportModel.userFunctions);
							function.setValueType(valueType);
							this.ReportModel.userFunctions.AddFunction(function);
							// User functions leave the current report field null, so the end-tag
							// refresh receives null.
							Engine.EngineCache.SetReportField(this.engineCache, null);
							return function;
						}
						default:
							BaseUtils.error("unknown Field type: " + fieldType);
							return null;
						}
					}
					else
					{
						BaseUtils.error("No type given for <Field> Tag! ");
						return null;
					}
				}
				// Stays null for tags that have no case below, so those tags return no child
				// parser.
				object result = null;
				switch (Engine.EnumSwitchMaps.TagOrdinals[xmlTag.ordinal()])
				{
				case 1:
				{
					Fields fields = this.ReportModel.getFields();
					// Starts the field collections fresh for the report being loaded.
					fields.elements = new ArrayList();
					fields.groupFields = new ArrayList();
					string majorVersion = atts.getValue("major_version");
					// The major and minor versions are required: Integer.parseInt throws
					// NumberFormatException when an attribute is absent.
					this.ReportModel.getReportProperties().SetMajorVersion(Integer.parseInt(majorVersion));
					string minorVersion = atts.getValue("minor_version");
					this.ReportModel.getReportProperties().SetMinorVersion(Integer.parseInt(minorVersion));
					string majorXmlVersion = atts.getValue("major_xml_version");
					if (majorXmlVersion != null)
					{
						int xmlVersion = Integer.parseInt(majorXmlVersion);
						// A file written with a newer XML major version than this engine does not
						// stop loading. An error is added to the lazily created Errors list, and
						// the version is still stored.
						if (xmlVersion > getMajorVersion())
						{
							if (this.Errors == null)
							{
								this.Errors = new ArrayList();
							}
							this.Errors.add(ReportExceptionFactory.createReportException(ReportErrorCode.ffa, new object[] { majorXmlVersion }));
						}
						this.ReportModel.getReportProperties().SetXmlMajorVersion(xmlVersion);
					}
					string minorXmlVersion = atts.getValue("minor_xml_version");
					if (minorXmlVersion != null)
					{
						this.ReportModel.getReportProperties().SetXmlMinorVersion(Integer.parseInt(minorXmlVersion));
					}
					this.ReportModel.getReportProperties().SetLoadedFromXml(true);
					break;
				}
				case 2:
				{
					string dll = atts.getValue("dll");
					string host = atts.getValue("host");
					string schema = atts.getValue("schema");
					string catalog = atts.getValue("catalog");
					string user = atts.getValue("user");
					string encryptedPassword = atts.getValue("password");
					string url = atts.getValue("url");
					string properties = atts.getValue("properties");
					// If decryption yields null or an empty string, the password becomes null and
					// saving the password stays off.
					string password = Encryption.decrypt(encryptedPassword);
					if (password != null && password.Length > 0)
					{
						this.getDatabaseTables().setSavePassword(true);
					}
					else
					{
						password = null;
					}
					// Without a host, no datasource is created and the current datasource is left
					// unchanged.
					if (host != null)
					{
						Datasource datasource = Engine.EngineCache.SetDataSource(this.engineCache, new Datasource(dll, host, schema, catalog, user, password, this));
						this.getDatabaseTables().AddDatasource(datasource);
						if (url != null && url.Length > 0)
						{
							datasource.setUrl(url);
						}
						if (properties != null)
						{
							ReportLoaderHelper.ApplyConnectionString(properties, datasource, this.ReportModel.reportUrl);
						}
					}
					break;
				}
				case 3:
				{
					string name = atts.getValue("name");
					// A named configuration that already exists is used directly. Clearing the
					// pending config makes later property tags for this datasource be ignored.
					if (DataSourceConfigurationManager.exists(name))
					{
						Engine.EngineCache.SetDataSource(this.engineCache, this.getDatabaseTables().createDatasource(name));
						Engine.EngineCache.SetDataSourceConfig(this.engineCache, null);
					}
					else
					{
						// Otherwise a new configuration is created and kept pending, marked not
						// attached until a property tag adds something to it.
						Datasource datasource = new Datasource(name, this);
						DataSourceConfiguration configuration = new DataSourceConfiguration(name, 0);
						Engine.EngineCache.SetDataSourceConfig(this.engineCache, configuration);
						Engine.EngineCache.SetAttached(this.engineCache, false);
						datasource.setDataSourceConfiguration(configuration);
						this.getDatabaseTables().AddDatasource(datasource);
						Engine.EngineCache.SetDataSource(this.engineCache, datasource);
					}
					break;
				}
				case 4:
					// Properties apply only while a configuration is pending. Values named
					// password are decrypted before being stored.
					if (Engine.EngineCache.GetDataSourceConfig(this.engineCache) != null)
					{
						string propertyName = DataSourceConfigurationXMLFileStore.xmlDecode(atts.getValue("name"));
						string propertyValue = DataSourceConfigurationXMLFileStore.xmlDecode(atts.getValue("value"));
						if (propertyName.Equals("password"))
						{
							propertyValue = Encryption.decrypt(propertyValue);
						}
						Engine.EngineCache.GetDataSourceConfig(this.engineCache).addProperty(propertyName, propertyValue);
						Engine.EngineCache.SetAttached(this.engineCache, true);
					}
					break;
				case 5:
				{
					string alias = atts.getValue("alias");
					string databaseIdentifier = atts.getValue("databaseIdentifier");
					// A table tag with no current datasource gets an empty one, which later tables
					// reuse until a datasource end tag clears it.
					if (Engine.EngineCache.GetDataSource(this.engineCache) == null)
					{
						Engine.EngineCache.SetDataSource(this.engineCache, new Datasource(null, null, null, null, null, null, this));
						this.getDatabaseTables().AddDatasource(Engine.EngineCache.GetDataSource(this.engineCache));
					}
					// The table source found or created for this identifier and alias parses the
					// element's content.
					return Engine.EngineCache.GetDataSource(this.engineCache).GetOrCreateTableSource(databaseIdentifier, alias);
				}
				case 6:
				{
					string from = atts.getValue("from");
					string to = atts.getValue("to");
					string joinType = atts.getValue("type");
					// The join type text is parsed into the join type passed to the constructor.
					// The join is appended to the model's join list and also parses the element's
					// content.
					Join join = new Join(this.ReportModel, DatabaseTables.ParseJoinType(joinType), from, to);
					this.getDatabaseTables().GetJoins().add(join);
					return join;
				}
				case 7:
					// Accepted with no effect and no child parser.
					break;
				case 8:
					// Paper orientation is reset to these values before the report properties
					// object takes over parsing this element.
					this.getReportProperties().setPaperOrient(1, 256);
					result = this.ReportModel.getReportProperties();
					break;
				case 9:
				{
					// Type 30 also reads its numeric id attribute and passes it to the
					// constructor. Types 24, 27 and 33 are built without it. Any other type leaves
					// result null.
					int componentType = ReportLoaderHelper.ReadType(atts);
					switch (componentType)
					{
					case 30:
					{
						string id = atts.getValue("id");
						int references = Integer.parseInt(id);
						result = new GroupComponent(componentType, this.ReportModel, references);
						break;
					}
					case 24:
					case 27:
					case 33:
						result = new GroupComponent(componentType, this.ReportModel);
						break;
					}
					break;
				}
				case 10:
					// Errors is created first so that it exists when the subtree parser is given
					// this engine.
					if (this.Errors == null)
					{
						this.Errors = new ArrayList();
					}
					return new SubtreeParser(this, null);
				}
				return (NodeParser)result;
			}
			catch (ReportException exception)
			{
				// The error is only printed, and the caller receives null as if the tag had no
				// content.
				BaseUtils.printStackTrace(exception);
			}
			return null;
		}

		/// <summary>
		/// Text between tags is ignored.
		/// </summary>
		[Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[LineNumberTable(4960)]
		public virtual void parseText(string text, Map parserMap)
		{
		}

		/// <summary>
		/// Closes what parseElement opened, using the same tag kinds. On kind 1 it links groups to
		/// sections and drops the cache. On kind 2 it clears the current datasource. On kind 3 it
		/// attaches the pending configuration. On kind 11 it raises a refresh for the current
		/// report field and clears it. A ReportException is printed.
		/// </summary>
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.parser.FatalParserException"
		})]
		[Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[LineNumberTable(new byte[]
		{
			154, 180, 162, 136, 159, 20, 110, 134, 120, 110,
			230, 70, 114, 135, 104, 131, 174, 174, 190, byte.MaxValue,
			20, 71, 3, 98, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void parseEndElement(XMLTag group, string tag, Map parserMap)
		{
			try
			{
				XMLTag xmlTag = XMLTag.getValueOf(tag);
				int tagKind = Engine.EnumSwitchMaps.TagOrdinals[xmlTag.ordinal()];
				if (tagKind != 1)
				{
					if (tagKind != 2)
					{
						if (tagKind != 3)
						{
							if (tagKind == 11)
							{
								this.getFields().RaiseRefreshEvent(Engine.EngineCache.GetReportField(this.engineCache), 0);
								Engine.EngineCache.SetReportField(this.engineCache, null);
							}
						}
						else
						{
							if (Engine.EngineCache.GetDataSourceConfig(this.engineCache) != null)
							{
								// Attached is true only if at least one property tag was read.
								// Then the whole configuration object is set; otherwise only its
								// name is kept.
								if (Engine.EngineCache.IsAttached(this.engineCache))
								{
									Engine.EngineCache.GetDataSource(this.engineCache).setDataSourceConfiguration(Engine.EngineCache.GetDataSourceConfig(this.engineCache));
								}
								else
								{
									Engine.EngineCache.GetDataSource(this.engineCache).setDataSourceConfigurationName(Engine.EngineCache.GetDataSourceConfig(this.engineCache).getConfigurationName());
								}
							}
						}
					}
					else
					{
						Engine.EngineCache.SetDataSource(this.engineCache, null);
					}
				}
				else
				{
					// Runs after every field and section of the report has been read, so links can
					// resolve.
					Fields fields = this.ReportModel.getEngine().getFields();
					fields.LinkGroupsAndSections();
					// Later callbacks that use the cache would find it null after this point.
					this.engineCache = null;
				}
			}
			catch (ReportException exception)
			{
				BaseUtils.printStackTrace(exception);
			}
		}

		/// <summary>
		/// Returning false means this object is fed by the streaming callbacks above rather than
		/// parseDOM.
		/// </summary>
		[LineNumberTable(5019)]
		public virtual bool isDOMParser()
		{
			return false;
		}

		/// <summary>
		/// Does nothing, which matches isDOMParser returning false.
		/// </summary>
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.parser.FatalParserException"
		})]
		[LineNumberTable(5030)]
		[Signature("(Lorg/w3c/dom/Node;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		public virtual void parseDOM(Node node, Map parserMap)
		{
		}

		[LineNumberTable(5176)]
		public virtual Properties getMetaProperties()
		{
			return this.MetaProperties;
		}

		/// <summary>
		/// Returns the subreport id held by the model.
		/// </summary>
		[LineNumberTable(5206)]
		public virtual int getReportID()
		{
			return this.ReportModel.subreportId;
		}

		/// <summary>
		/// Creates the trigger on first call and attaches it to the model if one exists. If
		/// ReportModel is null at that first call, later calls return the same trigger without
		/// attaching it.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			154, 118, 98, 105, 108, 105, 178
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Trigger getTrigger()
		{
			if (this.pendingTrigger == null)
			{
				this.pendingTrigger = new Trigger();
				if (this.ReportModel != null)
				{
					this.ReportModel.SetTrigger(this.pendingTrigger);
				}
			}
			return this.pendingTrigger;
		}

		/// <summary>
		/// Statistics come from EventHub.
		/// </summary>
		[LineNumberTable(5236)]
		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual EngineStatistics getStatistics()
		{
			return this.EventHub;
		}

		/// <summary>
		/// A WeakHashMap holds its keys weakly, so an entry can disappear once its key is no longer
		/// referenced. The synchronized wrapper serializes calls on the map.
		/// </summary>
		[LineNumberTable(355)]
		static Engine()
		{
			Engine.instances = Collections.synchronizedMap(new WeakHashMap());
		}

		/// <summary>
		/// Creates the provider on first use and returns the same instance after that.
		/// </summary>
		[HideFromJava]
		internal static CallerID GetCallerId()
		{
			if (Engine.callerId == null)
			{
				Engine.callerId = new Engine.CallerIdProvider();
			}
			return Engine.callerId;
		}

		[SpecialName]
		[EnclosingMethod(null, null, null)]
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[Modifiers(Modifiers.Super | Modifiers.Synthetic)]
		internal partial class EnumSwitchMaps
		{
			/// <summary>
			/// Indexed by a field kind's ordinal, giving the case numbers used in parseElement.
			/// </summary>
			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			internal static int[] FieldKindOrdinals;

			/// <summary>
			/// Indexed by an XMLTag ordinal, giving the case numbers used in both parseElement and
			/// parseEndElement.
			/// </summary>
			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			internal static int[] TagOrdinals;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void Initialize()
			{
			}
		}

		/// <summary>
		/// Serialization is handed to Serialization.writeObject. The explicit interface method
		/// below forwards here, so subclasses can override this one.
		/// </summary>
		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		[HideFromJava]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		/// <summary>
		/// Restores state through Serialization.readObject instead of running the normal
		/// constructor.
		/// </summary>
		[HideFromJava]
		protected Engine(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
