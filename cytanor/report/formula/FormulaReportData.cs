/*
 * Connects formula evaluation to a running report. Most overrides forward to the renderer passed
 * to the constructor, or to its engine, fields or summary info. The engine can therefore read
 * locale, currency, report date, page counters, field values and user settings from that renderer.
 * SetFormulaData extends the base setup by collecting the types of the fields and groups a formula
 * references into a set, which GetFieldIndexes returns. GetField wraps the renderer's field lookup
 * with a second search that matches database fields by table alias and column label.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;


namespace cytanor.report.formula
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class FormulaReportData : FormulaEngine
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 60, 98, 136, 108, 
			104, 104, 111, 108, 116, 
			106, 158, 106, 244, 59, 
			233, 73, 99, 136
		})]
		public override void SetFormulaData(IFormulaData formulaData)
		{
			// The base call runs before GetFormulaField is read, so the reference scan below sees
			// the data just supplied.
			base.SetFormulaData(formulaData);
			if (this.GetFormulaField() != null)
			{
				FormulaField formulaField = this.GetFormulaField();
				ReferenceHolder[] referenceHolders = formulaField.getReferenceHolders();
				// When the formula field has no reference holders, the earlier referenceTypes
				// value is left in place; only the branch with no formula field clears it.
				if (referenceHolders != null && referenceHolders.Length > 0)
				{
					// A fresh set is built on each call and repeated types collapse. For example,
					// two Field holders of type 3 plus one Group holder give {3, 12}.
					this.referenceTypes = new java.util.HashSet();
					ReferenceHolder[] array = referenceHolders;
					int i = 0;
					int num = array.Length;
					while (i < num)
					{
						ReferenceHolder referenceHolder = array[i];
						// The two type checks are independent: a holder that is neither a Field
						// nor a Group adds nothing.
						if (referenceHolder is Field)
						{
							this.referenceTypes.add(java.lang.Integer.valueOf(((Field)referenceHolder).getType()));
						}
						if (referenceHolder is Group)
						{
							this.referenceTypes.add(java.lang.Integer.valueOf(12));
						}
						i++;
					}
				}
			}
			else
			{
				// Without a formula field, GetFieldIndexes will return null.
				this.referenceTypes = null;
			}
		}

		[Signature("(Ljava/util/Set<Ljava/lang/Integer;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 62, 98, 104
		})]
		public virtual void SetReferenceTypes(java.util.Set set)
		{
			this.referenceTypes = set;
		}

		[Signature("()Ljava/util/Set<Ljava/lang/Integer;>;")]
		[LineNumberTable(312)]
		public override java.util.Set GetFieldIndexes()
		{
			// Returns the stored set object itself, which may be null, or whatever set
			// SetReferenceTypes supplied.
			return this.referenceTypes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(104)]
		public override IGroupedRows GetFieldKind()
		{
			// This data source is what GetFieldValue reads field values from.
			return this.renderer.GetDataSource();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/report/formula/h;Lcom/solrivik/report/bc<*>;Lcom/solrivik/report/formula/ast/a;Lcom/solrivik/report/formula/parser/e;Ljava/lang/Object;Lcom/solrivik/report/Field;)V")]
		[LineNumberTable(new byte[]
		{
			159, 129, 162, 113, 104
		})]
		public FormulaReportData(IFormulaCompileContext iParser, ReportRendererBase prtObject, ast.FormulaBuiltins iFormulaSyntaxLayer, parser.FormulaNodeBuilder af, object formula, Field fld) : base(iParser, iFormulaSyntaxLayer, af, formula, fld)
		{
			this.renderer = prtObject;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(64)]
		public override java.util.Currency GetCurrency()
		{
			return this.renderer.GetCurrency();
		}

		[LineNumberTable(72)]
		public override java.util.Locale GetLocale()
		{
			return this.renderer.defaultLocale;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(80)]
		public override java.util.Date GetDateValue()
		{
			// When the renderer has no report date, each call returns a new Date holding the
			// current time.
			return (this.renderer.GetReportDate() == null) ? new java.util.Date() : this.renderer.GetReportDate();
		}

		[LineNumberTable(88)]
		public override int GetCurrentIndex()
		{
			// GetCurrentIndex reports the renderer's printWidth, and GetRowCount below reports its
			// printHeight.
			return this.renderer.printWidth;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(96)]
		public override double GetNumericValue()
		{
			return this.renderer.GetRelativeHeight();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 114, 66, 109, 100, 
			138
		})]
		public override string GetSourceName()
		{
			// Null when the renderer has no secondary formula field; otherwise that field's
			// formula text.
			FormulaField formulaField = this.renderer.GetSecondaryFormula();
			if (formulaField != null)
			{
				return formulaField.getFormula();
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(125)]
		public override string GetGroupName()
		{
			return this.renderer.GetPageOfText();
		}

		[LineNumberTable(133)]
		public override int GetRowCount()
		{
			return this.renderer.printHeight;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 107, 98, 109, 100, 
			138
		})]
		public override string GetTableName()
		{
			// Same pattern as GetSourceName, but for the renderer's primary formula field.
			FormulaField formulaField = this.renderer.GetPrimaryFormula();
			if (formulaField != null)
			{
				return formulaField.getFormula();
			}
			return null;
		}

		[LineNumberTable(154)]
		public override java.util.Locale GetFallbackLocale()
		{
			return this.renderer.currentLocale;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(162)]
		public override SpecialField getSpecialField(int type)
		{
			return this.renderer.getFields().getSpecialField(type);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(170)]
		public override SummaryInfo getSummaryInfo()
		{
			return this.renderer.getSummaryInfo();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(178)]
		public override bool IsGrouped()
		{
			// IsGrouped reports whether the renderer is currently processing.
			return this.renderer.IsProcessing();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 96, 129, 67
		})]
		public override object GetFieldValue(bool b2, Field field)
		{
			int num = b2 ? 1 : 0;
			// The flag is passed through unchanged to the data source lookup.
			return this.GetFieldKind().GetFieldValue(num != 0, field);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 94, 129, 67, 99, 
			131, 255, 2, 70, 227, 
			59, 99, 116, 137, 132, 
			148, 110, 111, 108, 127, 
			41, 228, 61, 236, 71, 
			103, 136
		})]
		public override Field GetField(bool b2, string name, bool b3)
		{
			// Lookup runs in three stages: ask the renderer, then search database fields by
			// "alias.label", and only then report any held error.
			int num = b2 ? 1 : 0;
			ReportException ex = null;
			Field field = null;
			try
			{
				field = this.renderer.FindField(num != 0, name);
			}
			catch (ReportException exception)
			{
				var mex = ByteCodeHelper.MapException<ReportException>(exception, ByteCodeHelper.MapFlags.NoRemapping);
				ReportException ex2 = mex;
				// Only an exception carrying the flf error code is held back for a later retry.
				// Any other ReportException propagates at once.
				if (ex2.getErrorCode() != cytanor.report.i18n.ReportErrorCode.flf.getErrorCodeNumber())
				{
					throw;
				}
				ex = ex2;
			}
			// The second search runs only when no field was found, whether the lookup returned
			// null or threw the held exception, and only when the renderer classifies the name as
			// kind 14.
			if (field == null && ReportRendererBase.GetFieldKind(name) == 14)
			{
				Fields fields = this.renderer.getFields();
				for (int i = 0; i < fields.getDatabaseFieldsCount(); i++)
				{
					DatabaseField databaseField = fields.getDatabaseField(i);
					// Only fields with a column label take part, and the label is trimmed but the
					// name is not. For example, alias "T" and label " Total " match the name
					// "T.Total". The first match in index order wins, and it is returned even when
					// an exception was held.
					if (databaseField.hasColumnLabel() && name.Equals(databaseField.getTableSource().getAlias() + "." + java.lang.String.instancehelper_trim(databaseField.getColumnLabel())))
					{
						return databaseField;
					}
				}
			}
			// The held exception surfaces only if the second search also failed. A plain null from
			// the renderer is returned as null.
			if (field == null && ex != null)
			{
				throw ex;
			}
			return field;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 86, 97, 67
		})]
		public override Field CreateField(bool b, int num1, string text, string text2, string text3, int num2, int num3)
		{
			int num4 = b ? 1 : 0;
			// All seven arguments go to the renderer's FindSummaryField unchanged.
			return this.renderer.FindSummaryField(num4 != 0, num1, text, text2, text3, num2, num3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(233)]
		public override int GetRecordNumber()
		{
			// The record number is the renderer's current page.
			return this.renderer.GetCurrentPage();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(241)]
		public override java.net.URL getReportFile()
		{
			return this.renderer.getEngine().getReportFile();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(249)]
		public sealed override string GetCurrentValue()
		{
			return this.renderer.GetEngineId();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 78, 66, 120, 131
		})]
		public override string GetSpecialFieldName(int num)
		{
			// With no datasources this returns null; otherwise num selects the datasource whose
			// user name is returned.
			if (this.renderer.getEngine().getDatabaseTables().getDatasourceCount() == 0)
			{
				return null;
			}
			return this.renderer.getEngine().getDatabaseTables().getDatasource(num).getUsername();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(267)]
		public override bool isAfterLast()
		{
			return this.renderer.isAfterLast();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(275)]
		public override java.util.ResourceBundle GetResourceBundle(java.util.Locale locale)
		{
			return ReportRuntimeSupport.GetBundleForLocale(this.renderer, locale);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 72, 162, 114, 100, 
			148
		})]
		public override string GetAliasName()
		{
			// Reads the "http_server" user property. The same fixed default is returned when the
			// property is missing or the engine has no user properties.
			java.util.Properties userProperties = this.renderer.getEngine().getUserProperties();
			if (userProperties != null)
			{
				return userProperties.getProperty("http_server", "http://localhost");
			}
			return "http://localhost";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 68, 66, 116
		})]
		public override void SetFieldName(string str)
		{
			// Passes str to the engine's stop call.
			this.renderer.getEngine().stop(str);
			return;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(304)]
		public override bool IsDeterminate()
		{
			return ReportRuntimeSupport.IsTopLevelEngine(this.renderer.getEngine());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Map<Ljava/lang/Class<*>;Ljava/lang/Object;>;")]
		[LineNumberTable(new byte[]
		{
			159, 52, 162, 103, 152, 
			114, 191, 5, 3, 162
		})]
		public override java.util.Map GetCache()
		{
			// A new map, keyed by class, is built on every call. The engine entry is always
			// present.
			java.util.HashMap hashMap = new java.util.HashMap();
			hashMap.put(ikvm.@internal.ClassLiteral<Engine>.Value, this.renderer.getEngine());
			try
			{
				// Any exception while reading the session or the request is swallowed. The map may
				// then hold only the engine, or the engine and the session when only the request
				// lookup failed.
				hashMap.put(ikvm.@internal.ClassLiteral<javax.servlet.http.HttpSession>.Value, cytanor.http.servlet.SessionStore.getHttpSession());
				hashMap.put(ikvm.@internal.ClassLiteral<javax.servlet.http.HttpServletRequest>.Value, cytanor.http.servlet.SessionStore.getHttpServletRequest());
			}
			catch (System.Exception)
			{
			}
			return hashMap;
		}

		[LineNumberTable(379)]
		public override bool IsErrorHandled()
		{
			// False until SetDebugMode(true) is called.
			return this.debugMode;
		}

		[LineNumberTable(new byte[]
		{
			159, 46, 161, 67, 104
		})]
		public override void SetDebugMode(bool z)
		{
			int num = z ? 1 : 0;
			this.debugMode = num != 0;
		}

		[HideFromJava]
		protected FormulaReportData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Set only by the public constructor; every forwarding method dereferences it.
		/// </summary>
		[Signature("Lcom/solrivik/report/bc<*>;")]
		private ReportRendererBase renderer;

		/// <summary>
		/// Shared between SetFormulaData, SetReferenceTypes and GetFieldIndexes; it may be null.
		/// </summary>
		[Signature("Ljava/util/Set<Ljava/lang/Integer;>;")]
		private java.util.Set referenceTypes;

		private bool debugMode;
	}
}
