/*
 * A report field whose value comes from a SQL expression run against one datasource. The field
 * tracks which prompt fields appear as placeholders in its expression. It validates the expression
 * by asking the datasource's database for the result column type over a live connection, and
 * caches the outcome. At run time it reads its value from the report's row processor through a
 * cached column index. setSQLExpression sets the order of work: drop old references, store the
 * text, validate, register references again, refresh dependent formula fields, then notify. XML
 * parsing sets the name and datasource through a nested enum of element names, parseText sets the
 * expression, and WriteContent writes both back out.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.error;
using cytanor.report.i18n;
using cytanor.report.parser;
using ikvm.@internal;
using ikvm.runtime;
using java.io;
using java.lang;
using java.sql;
using java.util;
using org.xml.sax;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;


namespace cytanor.report
{
	[SourceFile("SourceFile")]
	[ImplementsAttribute(new string[] {
		"cytanor.report.ReferenceHolder",
		"cytanor.report.Validatable"})]
	[System.Serializable]
	public class SQLField : Field, ReferenceHolder, Validatable
	{
		[LineNumberTable(new byte[]
		{
			159,
			95,
			162,
			131,
			99,
			104,
			99,
			135,
			143,
			109,
			143,
			138,
			112,
			111,
			159,
			0,
			118,
			233,
			75,
			139,
			191,
			2,
			3,
			99,
			136
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override void changeAliasName(string oldAlias, string newAlias)
		{
			// Rewrites occurrences of oldAlias that are directly followed by '.', matching
			// case-insensitively. The tokenizer walks the unchanged original while num tracks the
			// offset in the edited copy, and num advances by newAlias's length after a swap to
			// keep the two aligned. Example: "a.id = b.a" with oldAlias "A" and newAlias "t" gives
			// "t.id = b.a". The trailing "a" has no '.' after it, so it is left alone.
			// SqlExpression is only assigned after the loop, so an exception leaves it unchanged.
			try
			{
				int num = 0;
				string text = SqlExpression;
				StringTokenizer stringTokenizer = new StringTokenizer(text, "\"'{() \n;./}", true);
				while (stringTokenizer.hasMoreTokens())
				{
					string text3 = stringTokenizer.nextToken().ToUpper();
					int num2 = text3.Length;
					if (text3.Equals(oldAlias.ToUpper()) && num + num2 < text.Length && text[num + num2] == '.')
					{
						text = text.Substring(0, num) + newAlias + text.Substring(num + num2);
						num2 = newAlias.Length;
					}
					num += num2;
				}
				SqlExpression = text;
			}
			catch (System.Exception ex)
			{
				BaseUtils.warning(ex);
			}
		}

		// Binds the new field to the datasource at index 0 of the renderer's database tables.
		[LineNumberTable(new byte[]
		{
			159,
			132,
			130,
			118
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal SQLField(ReportRendererBase ren) : this(ren, ren.GetDatabaseTables().getDatasource(0))
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			62,
			98,
			108,
			109,
			103,
			107,
			127,
			11,
			99,
			117,
			236,
			60,
			234,
			72
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public void resetReferences()
		{
			// Calls removeReferenceHolder once for each occurrence of "{?name}" in the expression.
			// This mirrors setReferences, which adds once per occurrence of the prompt's
			// placeholder name. If there are no prompt fields (null), only the tracker is cleared.
			referenceHelper.resetReferences();
			PromptField[] promptingFields = Definition.GetPromptFields();
			if (promptingFields != null)
			{
				for (int i = 0; i < promptingFields.Length; i++)
				{
					string placeholder = "{?" + promptingFields[i].name + "}";
					int j = -1;
					// Starting each search at j + 1 counts every occurrence, including overlapping
					// ones.
					while ((j = SqlExpression.IndexOf(placeholder, j + 1, System.StringComparison.Ordinal)) != -1)
					{
						promptingFields[i].removeReferenceHolder(this);
					}
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			67,
			162,
			109,
			100,
			136,
			106,
			99,
			117,
			236,
			59,
			231,
			73
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public void setReferences()
		{
			PromptField[] promptingFields = Definition.GetPromptFields();
			if (promptingFields != null)
			{
				for (int i = 0; i < promptingFields.Length; i++)
				{
					string placeholder = promptingFields[i].getPlaceholderName();
					int j = -1;
					while ((j = SqlExpression.IndexOf(placeholder, j + 1, System.StringComparison.Ordinal)) != -1)
					{
						// Adds once per occurrence, so a placeholder used twice registers this
						// field twice.
						promptingFields[i].addReferenceHolder(this);
					}
				}
			}
		}

		[LineNumberTable(345), MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isUsed()
		{
			return base.isUsed();
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			66,
			233,
			41,
			236,
			70,
			237,
			82,
			100,
			145,
			105,
			104,
			104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal SQLField(ReportRendererBase ren, Datasource datasource)
		{
			// The expression starts empty and the tracker is created before the null check, so the
			// throw happens after both are set.
			this.SqlExpression = "";
			this.referenceHelper = new ReferenceTracker(this);
			if (datasource == null)
			{
				throw new IllegalArgumentException("Parameter 'datasource' is null");
			}
			this.type = 17;
			this.Definition = ren;
			this.datasource = datasource;
		}

		[LineNumberTable(new byte[]
		{
			159,
			101,
			66,
			104
		})]
		internal virtual void SetExpression(string str)
		{
			// Stores the text without validating it or updating prompt references.
			this.SqlExpression = str;
		}

		[LineNumberTable(100)]
		public virtual string getSQLExpression()
		{
			return this.SqlExpression;
		}

		[LineNumberTable(new byte[]
		{
			159,
			110,
			162,
			123,
			104,
			127,
			2,
			130,
			111,
			196,
			105,
			148,
			114,
			127,
			6,
			159,
			12,
			255,
			125,
			52,
			255,
			18,
			76,
			255,
			116,
			70,
			227,
			58,
			99,
			104,
			141,
			104,
			147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateExpression()
		{
			// An empty or all-whitespace expression never opens a connection. valueType becomes -1
			// and validity becomes an error.
			if (this.SqlExpression == null || this.SqlExpression.Trim().Length == 0)
			{
				this.valueType = -1;
				this.validity = new Validity(Validity.States.ErrorState, ReportExceptionFactory.createReportException(ReportErrorCode.emptySQLStatement, new object[0]));
				return;
			}
			try
			{
				Connection connection = this.datasource.getConnection();
				System.Exception primary = null;
				try
				{
					// With no connection, the state is recorded as unknown rather than as an
					// error.
					if (connection == null)
					{
						this.valueType = 11;
						this.validity = new Validity(Validity.States.UnknownState, null);
					}
					else
					{
						// The datasource's data factory must be a Database. Any other type makes
						// the cast throw, which the outer catch turns into an error state.
						this.valueType = ((Database)this.datasource.getDataFactory()).GetColumnType(this.Definition.GetDatabaseTables(), this.datasource, this.SqlExpression, connection);
						this.validity = new Validity(Validity.States.ValidState, null);
					}
				}
				catch (System.Exception ex2)
				{
					primary = ex2;
					throw;
				}
				finally
				{
					if (connection != null)
					{
						// If the body threw, a failure while closing is attached to the first
						// exception as suppressed instead of replacing it.
						if (primary == null)
						{
							connection.close();
						}
						else
						{
							try
							{
								connection.close();
							}
							catch (System.Exception ex3)
							{
								Throwable.instancehelper_addSuppressed(primary, ex3);
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				// Any failure, including one raised by close, marks the field invalid with
				// valueType -1. The exception text is logged only when warnings are enabled.
				if (BaseUtils.isWarning())
				{
					BaseUtils.warning(Throwable.instancehelper_toString(ex));
				}
				this.valueType = -1;
				this.validity = new Validity(Validity.States.ErrorState, ex);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			125,
			130,
			108,
			177,
			111,
			162,
			105,
			162,
			116,
			179,
			186,
			3,
			98,
			146
		}), MethodImpl(MethodImplOptions.NoInlining), ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override void setName(string name)
		{
			// Rejects null or empty names and returns silently when the name is unchanged. With no
			// Definition it also returns without renaming. A name already used among the report's
			// SQL fields throws a name-exists exception.
			if (name == null || name.Length == 0)
			{
				throw new IllegalArgumentException("The name of a SQL field can not be empty.");
			}
			if (name.Equals(this.name))
			{
				return;
			}
			if (this.Definition == null)
			{
				return;
			}
			if (Fields.ContainsFieldName(this.Definition.sqlFields, name))
			{
				throw ExceptionFactory.NameAlreadyExistsException("SQLField", name, null);
			}
			try
			{
				rename(name);
			}
			catch (ReportException ex)
			{
				// A ReportException from rename is rethrown as IllegalArgumentException, which is
				// what the retry loop in parseElement catches.
				throw new IllegalArgumentException("Name not allowed", ex);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			114,
			66,
			104,
			142,
			103,
			104,
			104,
			107,
			106,
			237,
			61,
			231,
			70,
			110,
			228,
			55,
			103,
			104,
			106,
			108,
			108,
			239,
			61,
			233,
			70,
			110,
			99
		}), MethodImpl(MethodImplOptions.NoInlining), ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public virtual void setSQLExpression(string formula)
		{
			// The finally block runs even when validation throws. References are therefore always
			// registered again and listeners always notified.
			try
			{
				this.resetReferences();
				this.SqlExpression = formula;
				this.ValidateExpression();
			}
			finally
			{
				this.setReferences();
				ReferenceHolder[] referenceHolders = base.getReferenceHolders();
				for (int i = 0; i < referenceHolders.Length; i++)
				{
					// Setting each dependent formula field's formula to its own current text makes
					// it re-evaluate against the new expression.
					if (referenceHolders[i] is FormulaField)
					{
						FormulaField formulaField = (FormulaField)referenceHolders[i];
						formulaField.setFormula(formulaField.getFormula());
					}
				}
				Fields.NotifyRefreshSafely(this.Definition, this, 3);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			59,
			162,
			103,
			105
		}), Modifiers(Modifiers.Private | Modifiers.Final), MethodImpl(MethodImplOptions.NoInlining)]
		private void updateReferences()
		{
			resetReferences();
			setReferences();
		}

		[LineNumberTable(172)]
		internal override Field[] GetChildren(int size)
		{
			// Lets the base class create arrays typed as SQLField.
			return new SQLField[size];
		}

		[LineNumberTable(new byte[]
		{
			159,
			84,
			130,
			104,
			135,
			255,
			19,
			70,
			157,
			106,
			138
		}), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void WriteContent(PrintWriter pw, int indent)
		{
			string indentString = BaseUtils.getIndent(indent);
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			stringBuilder.append(indentString + XmlHelper.FormatTextElement(this.SqlExpression) + "\n");
			// Writes the datasource under the element name Datasource, which parseElement reads
			// back through SqlFieldElement.
			XmlHelper.AppendProperty(stringBuilder, indent, SQLField.SqlFieldElement.Datasource.name(), this.datasource.getDataSourceConfigurationName());
			if (stringBuilder.length() > 0)
			{
				pw.print(stringBuilder);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			77,
			98,
			111
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public void addReferencedObject(ReferencedObject reference)
		{
			// The methods from here to removeReferencedObject only forward to the reference
			// tracker.
			this.referenceHelper.addReferencedObject(reference);
		}

		[LineNumberTable(270), MethodImpl(MethodImplOptions.NoInlining)]
		public ReferencedObject[] getReferencedObjects()
		{
			return this.referenceHelper.getReferencedObjects();
		}

		[LineNumberTable(279), MethodImpl(MethodImplOptions.NoInlining)]
		public int getRealReferencedObjectCount()
		{
			return this.referenceHelper.getRealReferencedObjectCount();
		}

		[LineNumberTable(286), MethodImpl(MethodImplOptions.NoInlining)]
		public int getReferencedObjectCount()
		{
			return this.referenceHelper.getReferencedObjectCount();
		}

		[LineNumberTable(new byte[]
		{
			159,
			69,
			130,
			111
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public void removeReferencedObject(ReferencedObject reference)
		{
			this.referenceHelper.removeReferencedObject(reference);
		}

		[LineNumberTable(new byte[]
		{
			159,
			53,
			162,
			109,
			191,
			8,
			247,
			82,
			255,
			18,
			47,
			99,
			200,
			159,
			10,
			127,
			34,
			127,
			1,
			227,
			60,
			236,
			72,
			137,
			191,
			12,
			186,
			131,
			100,
			117,
			101,
			223,
			3,
			99,
			99,
			136
		}), MethodImpl(MethodImplOptions.NoInlining), Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util" +
"/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;"), ThrowsAttribute(new string[]
		{
			"cytanor.report.parser.FatalParserException"
		})]
		public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			try
			{
				// valueOf throws for a tag that is not an enum name. The outer catch then logs it
				// and hands the tag to base.parseElement. Recognized tags return null.
				string value = atts.getValue("value");
				switch (SQLField.EnumOrdinalMap.OrdinalCaseMap[SQLField.SqlFieldElement.valueOf(tag).ordinal()])
				{
				case 1:
					try
					{
						this.setName(value);
					}
					catch (IllegalArgumentException ex)
					{
						BaseUtils.printStackTrace(ex);
						// On a name clash, tries "value (1)" up to "value (9999)" and keeps the
						// first one setName accepts.
						for (int num = 1; num < 10000; num++)
						{
							try
							{
								this.setName(value + " (" + num + ")");
							}
							catch (IllegalArgumentException)
							{
								continue;
							}
							break;
						}
						// Runs only if no name was ever set. The name is made unique with the
						// current nanoTime.
						if (this.getName() == null)
						{
							this.setName(value + " " + java.lang.System.nanoTime());
						}
					}
					break;
				// ShortName is accepted but ignored.
				case 2:
					break;
				case 3:
				{
					string str = value;
					// An unknown datasource name keeps the current datasource.
					Datasource datasource = this.Definition.GetDatabaseTables().getDatasource(str);
					if (datasource != null)
					{
						this.datasource = datasource;
					}
					break;
				}
				}
				return null;
			}
			catch (System.Exception ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			return base.parseElement(group, tag, atts, parserMap);
		}

		[LineNumberTable(new byte[]
		{
			159,
			40,
			66,
			106,
			138,
			218,
			3,
			98,
			135
		}), MethodImpl(MethodImplOptions.NoInlining), Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		public override void parseText(string text, Map parserMap)
		{
			try
			{
				// valueType -1 (unset or failed) sends the text through full validation and
				// reference updates. Any other value stores the text directly, without opening a
				// connection.
				if (this.valueType == -1)
				{
					this.setSQLExpression(text);
				}
				else
				{
					this.SetExpression(text);
				}
			}
			catch (ReportException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			36,
			66,
			127,
			27,
			98
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override Field duplicate(string copyName)
		{
			try
			{
				// The copy is created through the report's field collection with the same value
				// type, expression and datasource. A ReportException is rethrown as
				// IllegalArgumentException.
				return this.Definition.getFields().addSQLField(copyName, this.valueType, this.getSQLExpression(), this.datasource);
			}
			catch (ReportException ex)
			{
				throw new IllegalArgumentException("could not duplicate SQL field " + copyName, ex);
			}
		}

		[LineNumberTable(436)]
		public virtual Datasource getDatasource()
		{
			return this.datasource;
		}

		[LineNumberTable(new byte[]
		{
			159,
			31,
			66,
			105,
			135
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Validity validate()
		{
			// Validates lazily, only while validity is still null. setSQLExpression replaces it on
			// every change.
			if (this.validity == null)
			{
				this.ValidateExpression();
			}
			return this.validity;
		}

		[LineNumberTable(new byte[]
		{
			159,
			29,
			162,
			109,
			105,
			159,
			8,
			104,
			101,
			110,
			136
		}), MethodImpl(MethodImplOptions.NoInlining), ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		internal override object getValue()
		{
			ReportRowProcessor databaseAccessor = this.Definition.GetDataSource();
			if (databaseAccessor.GetRowSource() == null)
			{
				// Without a row source, the expression in parentheses stands in for the value. For
				// example, "price*2" gives "(price*2)".
				return "(" + this.SqlExpression + ")";
			}
			int num = this.GetSortIndex();
			// A negative sort index means the column position has not been looked up yet. It is
			// resolved once and cached.
			if (num < 0)
			{
				this.SetSortIndex(databaseAccessor.GetFieldIndex(this));
				num = this.GetSortIndex();
			}
			return databaseAccessor.getObject(num);
		}

		// Deserialization constructor. It only runs the base constructor and sets none of this
		// class's fields.
		[HideFromJava]
		protected SQLField(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		// Maps SqlFieldElement ordinals to the case numbers used by parseElement's switch.
		// Unmapped ordinals stay 0 and match no case.
		[SpecialName]
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[EnclosingMethod(null, null, null)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
		internal class EnumOrdinalMap : java.lang.Object
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Static | Modifiers.Final)]
			internal static int[] OrdinalCaseMap;

			[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
			public static void InitializeSwitchMap()
			{
			}

			[LineNumberTable(360)]
			static EnumOrdinalMap()
			{
				// Each assignment is guarded separately, so a missing constant leaves only its own
				// entry at 0.
				OrdinalCaseMap = new int[SQLField.SqlFieldElement.values().Length];
				try
				{
					OrdinalCaseMap[SQLField.SqlFieldElement.Name.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					OrdinalCaseMap[SQLField.SqlFieldElement.ShortName.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					OrdinalCaseMap[SQLField.SqlFieldElement.Datasource.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
			}

			internal EnumOrdinalMap()
			{
			}
		}

		// The XML element names that parseElement recognizes. valueOf matches names exactly and
		// throws on an unknown name.
		[InnerClass(null, Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[System.Serializable]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/report/SQLField$a;>;")]
		[Modifiers(Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
		internal sealed class SqlFieldElement : java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SQLField.SqlFieldElement Name;
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SQLField.SqlFieldElement ShortName;
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SQLField.SqlFieldElement Datasource;
			[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Static | Modifiers.Final)]
			private static SQLField.SqlFieldElement[] allValues;

			[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
			public static void InitializeEnumValues()
			{
			}

			[LineNumberTable(new byte[]
			{
				159,
				55,
				98,
				63,
				18
			})]
			static SqlFieldElement()
			{
				SQLField.SqlFieldElement.Name = new SQLField.SqlFieldElement("Name", 0);
				SQLField.SqlFieldElement.ShortName = new SQLField.SqlFieldElement("ShortName", 1);
				SQLField.SqlFieldElement.Datasource = new SQLField.SqlFieldElement("Datasource", 2);
				SQLField.SqlFieldElement.allValues = new SQLField.SqlFieldElement[]
				{
					SQLField.SqlFieldElement.Name,
					SQLField.SqlFieldElement.ShortName,
					SQLField.SqlFieldElement.Datasource
				};
			}

			[LineNumberTable(348), MethodImpl(MethodImplOptions.NoInlining)]
			public static SQLField.SqlFieldElement[] values()
			{
				// Returns a clone, so callers cannot change the shared array.
				return (SQLField.SqlFieldElement[])SQLField.SqlFieldElement.allValues.Clone();
			}

			[LineNumberTable(348), MethodImpl(MethodImplOptions.NoInlining)]
			public static SQLField.SqlFieldElement valueOf(string name)
			{
				return (SQLField.SqlFieldElement)java.lang.Enum.valueOf(ClassLiteral<SQLField.SqlFieldElement>.Value, name);
			}

			[LineNumberTable(348)]
			[MethodImpl(MethodImplOptions.NoInlining), Signature("()V")]
			private SqlFieldElement(string name, int ordinal) : base(name, ordinal)
			{
				System.GC.KeepAlive(this);
			}
		}

		// SQL text for the field. It starts as "" and setSQLExpression or SetExpression replaces
		// it.
		internal string SqlExpression;
		private Datasource datasource;
		// Null until the first validation. validate uses null to decide whether to run
		// ValidateExpression.
		private Validity validity;
		// Holds the objects this field refers to. resetReferences clears it.
		private ReferenceTracker referenceHelper;
	}
}
