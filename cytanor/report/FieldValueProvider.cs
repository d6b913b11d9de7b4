/*
 * Builds the SQL that lists the grouped values of one table column, optionally paired with a
 * description column from the same table. The constructor or the setters store the values field,
 * an optional description field and a sort type, and ValidateFields keeps both fields on one table
 * source of the stored datasource, refusing a table source defined by its own SQL query.
 * BuildQuery turns that state into either a hand-built SELECT … GROUP BY … ORDER BY string or a
 * call into the datasource's select builder; getSQL is the unfiltered, non-distinct form.
 * parseElement fills the same state from XML elements and sets the datasource before the field
 * setters, so their checks have something to compare against.
 */
#pragma warning disable 109, 1591
namespace cytanor.report {
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	[global::IKVM.Attributes.ImplementsAttribute(new string[] {"cytanor.report.CascadingSource"})]
	[global::System.Serializable]
	public  class FieldValueProvider : global::cytanor.report.SQLValueProvider, global::cytanor.report.CascadingSource {
		 // Datasource both fields must belong to; ValidateFields compares the description field's
		 // datasource with this value, so it has to be set before a description is validated.
		 global::cytanor.report.Datasource datasource;
		 // 0 sorts ascending, 1 descending and 2 leaves out ORDER BY; ValidateSortType rejects
		 // every other value.
		 int sortType;
		 // Optional second column; when null, the query selects and groups by the values column
		 // alone.
		 global::cytanor.report.DatabaseField descriptions;
		 // Column whose values are listed; setValues and the public constructor reject null.
		 global::cytanor.report.DatabaseField values;
		// The order of steps matters: setValues runs while descriptions is still null, so its
		// check only rejects a query-based table source. After datasource is taken from the values
		// field, the final ValidateFields can compare the description field's datasource and table
		// source with it. Throws IllegalArgumentException for a null values field, a sort type
		// outside 0 to 2, or mismatched fields.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 128, 130, 105, 100, 145, 104, 104, 104, 104, 114, 107 })]
		public  FieldValueProvider(global::cytanor.report.DatabaseField values, global::cytanor.report.DatabaseField descriptions, int sortType) {
			if (values == null) {
				string text = "values database field is not allowed to be null";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			this.ValidateSortType(sortType);
			{
				this.setValues(values);
				this.descriptions = descriptions;
				this.sortType = sortType;
				this.datasource = values.tableSource.getDatasource();
				this.ValidateFields(values, descriptions);
			}
		}
		[global::IKVM.Attributes.LineNumberTableAttribute(220)]
		public virtual global::cytanor.report.DatabaseField getDescriptions() {
			return this.descriptions;
		}
		[global::IKVM.Attributes.LineNumberTableAttribute(197)]
		public virtual int getSortType() {
			return this.sortType;
		}
		[global::IKVM.Attributes.LineNumberTableAttribute(242)]
		public virtual global::cytanor.report.DatabaseField getValues() {
			return this.values;
		}
		// Leaves datasource and both fields null and sortType at 0, to be filled in afterwards;
		// parseElement copes with this by setting datasource itself when it is still null.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 124, 98, 105 })]
		internal FieldValueProvider() {
		}
		// df1 is the values field and df2 the optional description field; with df2 null only the
		// SQL-query rule is checked. df1 is dereferenced without a null check, so the callers
		// reject a null values field first.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 122, 130, 106, 115, 145, 112, 104, 145, 110, 145 })]
		 void ValidateFields(global::cytanor.report.DatabaseField df1, global::cytanor.report.DatabaseField df2) {
			// The comparison is against the stored datasource, not df1's, so a datasource set
			// through setDatasource governs which description fields are accepted.
			if (df2 != null && !df2.tableSource.getDatasource().equals(this.datasource)) {
				string text = "database fields do not come from the same data source!";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			if (df2 != null && !df2.tableSource.equals(df1.tableSource)) {
				string text2 = "database fields do not come from the same table source!";
				throw new global::java.lang.IllegalArgumentException(text2);
			}
			// A table source carrying its own SQL text is refused even when no description field
			// is given.
			if (df1.tableSource.getSql() != null) {
				string text3 = "database field comes from an SQL Query, this is not allowed!";
				throw new global::java.lang.IllegalArgumentException(text3);
			}
		}
		// str is a condition without the WHERE keyword, or null for none; b2 adds DISTINCT and b1
		// hands the parts to the datasource's select builder instead of joining them here. Throws
		// ReportException when the datasource's data factory is not JdbcData.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 116, 129, 69, 109, 109, 104, 105, 105, 106, 146, 106, 143, 123, 132, 119, 107, 105, 123, 149, 104, 107, 105, 181, 100, 120, 104, 107, 105, 112, 106, 174, 100, 109, 159, 9, 104, 110, 125, 110, 127, 2, 100, 110, 138, 110, 125, 101, 110, 157 })]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] {"cytanor.report.ReportException", "java.sql.SQLException"})]
		protected internal virtual string BuildQuery(string str, bool b1, bool b2) {
			int num = (b2 ? 1 : 0);
			int num2 = (b1 ? 1 : 0);
			// Re-checks the stored sort type before it picks the ORDER BY direction.
			this.ValidateSortType(this.sortType);
			global::cytanor.report.TableSource tableSource = this.getValues().tableSource;
			global::cytanor.report.Datasource datasource = tableSource.getDatasource();
			global::cytanor.report.Engine engine = datasource.getEngine();
			global::cytanor.report.database.DataFactory database = datasource.getDataFactory();
			if (!(database is global::cytanor.report.database.JdbcData)) {
				string text = "Not an SQL-based database";
				int num3 = 0;
				throw new global::cytanor.report.ReportException(text, num3);
			}
			global::cytanor.report.database.JdbcData jdbcData = (global::cytanor.report.database.JdbcData)database;
			global::cytanor.report.database.fetch.DataFetcher dataFetcher = new global::cytanor.report.database.fetch.DataFetcher(engine.GetReportDocument());
			// Column names go through the JDBC factory's SQL syntax conversion before they are
			// placed in the text.
			string text2 = jdbcData.getSqlSyntax().convertIdentifier(datasource, this.getValues().getName());
			string text3 = null;
			// The select list and the GROUP BY list built below hold the same columns, so every
			// selected column is also grouped; only the select list gets DISTINCT.
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder((num == 0) ? "" : "DISTINCT ");
			stringBuilder.append(text2);
			if (this.descriptions != null) {
				text3 = jdbcData.getSqlSyntax().convertIdentifier(datasource, this.descriptions.getName());
				stringBuilder.append(", ").append(text3);
			}
			global::java.lang.StringBuilder stringBuilder2 = new global::java.lang.StringBuilder();
			stringBuilder2.append(text2);
			if (this.descriptions != null) {
				stringBuilder2.append(", ").append(text3);
			}
			global::java.lang.StringBuilder stringBuilder3 = null;
			// ORDER BY uses only the values column and is left out for sort type 2 or when the
			// data factory's configuration turns ORDER BY off; stringBuilder3 then stays null.
			if (this.sortType != 2 && database.getConfiguration().isUseOrderBy()) {
				stringBuilder3 = new global::java.lang.StringBuilder();
				stringBuilder3.append(text2);
				if (this.sortType == 0) {
					stringBuilder3.append(" ASC");
				}
				else if (this.sortType == 1) {
					stringBuilder3.append(" DESC");
				}
			}
			// The builder receives the select list, condition, group list and order list (null
			// when no ordering) as separate strings; dataFetcher is used only on this path.
			if (num2 != 0) {
				global::cytanor.report.SqlSelectBuilder selectBuilder = dataFetcher.BuildSingleQuery(jdbcData, datasource);
				return selectBuilder.BuildSelect(stringBuilder.toString(), str, stringBuilder2.toString(), (stringBuilder3 != null) ? stringBuilder3.toString() : null);
			}
			// Example: converted names CITY and NAME, str "x > 1", sort type 1 with ORDER BY
			// enabled gives SELECT CITY, NAME FROM <source> <alias> WHERE x > 1 GROUP BY CITY,
			// NAME ORDER BY CITY DESC.
			global::java.lang.StringBuffer stringBuffer = new global::java.lang.StringBuffer();
			stringBuffer.append("SELECT ");
			stringBuffer.append(stringBuilder.toString());
			stringBuffer.append(" FROM ");
			stringBuffer.append(tableSource.GetFromClauseSource()).append(' ').append(tableSource.getAlias());
			// With a null condition the WHERE part is left out entirely.
			if (str != null) {
				stringBuffer.append(" WHERE ");
				stringBuffer.append(str);
			}
			stringBuffer.append(" GROUP BY ");
			stringBuffer.append(stringBuilder2.toString());
			if (stringBuilder3 != null) {
				stringBuffer.append(" ORDER BY ");
				stringBuffer.append(stringBuilder3.toString());
			}
			return stringBuffer.toString();
		}
		// Accepts only 0, 1 and 2; any other value, for instance 3 or -1, throws
		// IllegalArgumentException naming the value.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 98, 130, 213, 131, 159, 17 })]
		 void ValidateSortType(int i) {
			switch (i) {
			case 0:
			case 1:
			case 2:
			{
				break;
			}
			default:
			{
				string text = new global::java.lang.StringBuilder().append("sort type ").append(i).append(" is not a valid sort type.").toString();
				throw new global::java.lang.IllegalArgumentException(text);
			}
			}
		}
		// A null description is accepted and removes the second column. Validation uses the
		// current values field, so the values field must already be set.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 85, 162, 142, 104 })]
		public virtual void setDescriptions(global::cytanor.report.DatabaseField descriptions) {
			this.ValidateFields(this.getValues(), descriptions);
			this.descriptions = descriptions;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 90, 98, 104, 104 })]
		public virtual void setSortType(int sortType) {
			// Validated first, so an invalid sort type leaves the previous one in place.
			this.ValidateSortType(sortType);
			this.sortType = sortType;
		}
		// The new field is checked against the current description field, so switching to a column
		// of another table source fails while a description is set.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 79, 162, 100, 145, 110, 104 })]
		public virtual void setValues(global::cytanor.report.DatabaseField values) {
			if (values == null) {
				string text = "values field was null";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			// Validation runs before assignment, so a rejected field leaves the old values field
			// unchanged.
			this.ValidateFields(values, this.descriptions);
			this.values = values;
		}
		// Example: values column CITY, no description, sort type 0 and ORDER BY enabled gives
		// SELECT CITY FROM <source> <alias> GROUP BY CITY ORDER BY CITY ASC.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(170)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] {"cytanor.report.ReportException", "java.sql.SQLException"})]
		public override string getSQL() {
			return this.BuildQuery(null, false, false);
		}
		[global::IKVM.Attributes.LineNumberTableAttribute(267)]
		public override global::cytanor.report.Datasource getDatasource() {
			return this.datasource;
		}
		// Replaces the stored datasource without re-checking the fields already held.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 73, 98, 100, 145, 104 })]
		public virtual void setDatasource(global::cytanor.report.Datasource datasource) {
			if (datasource == null) {
				string text = "datasource was null";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			this.datasource = datasource;
		}
		// Returns the values column name converted through the data factory's identifier
		// conversion.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 70, 66, 109, 104, 104, 109 })]
		public virtual string getFieldRefName() {
			global::cytanor.report.TableSource tableSource = this.getValues().tableSource;
			global::cytanor.report.Datasource datasource = tableSource.getDatasource();
			global::cytanor.report.Engine engine = datasource.getEngine();
			global::cytanor.report.Database database = (global::cytanor.report.Database)(object)datasource.getDataFactory();
			return database.convertIdentifier(datasource, this.getValues().getName());
		}
		// Reads one element into this provider and always returns null, so no nested parser is
		// used. The current engine comes from parserMap under the CurrentEngine key name. Any
		// failure inside the try, such as an unknown tag, a non-numeric sort value or a rejected
		// field, is printed and dropped, leaving the state as far as it was set.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] {"cytanor.report.parser.FatalParserException"})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 65, 66, 152, 159, 10, 109, 109, 111, 100, 137, 105, 151, 110, 111, 110, 207, 110, 255, 6, 69, 3, 99, 136 })]
		[global::IKVM.Attributes.SignatureAttribute("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
		public override global::cytanor.report.parser.NodeParser parseElement(global::cytanor.report.parser.XMLTag group, string tag, global::org.xml.sax.Attributes atts, global::java.util.Map parserMap) {
			global::cytanor.report.Engine engine = (global::cytanor.report.Engine)parserMap.@get(global::cytanor.report.PromptField.ParserKey.CurrentEngine.name());
			try {
				// The tag is turned into a ValueMode and mapped through EnumOrdinalMap: "SortType"
				// has ordinal 0, and Ordinals[0] is 2; "Reference" has ordinal 1, and Ordinals[1]
				// is 1.
				switch (global::cytanor.report.FieldValueProvider.EnumOrdinalMap.Ordinals[global::cytanor.report.FieldValueProvider.ValueMode.valueOf(tag).ordinal()]) {
				case 1:
				{
					string text = atts.getValue("name");
					string text2 = atts.getValue("value");
					// The value attribute names a report field; when no field is found, nothing is
					// set and the element is ignored.
					global::cytanor.report.Field field = engine.ReportModel.FindField(false, text2);
					if (field == null) {
						global::cytanor.report.parser.NodeParser result = null;
						return result;
					}
					// Sets datasource from the referenced field before either setter runs, since
					// ValidateFields compares against it.
					if (this.datasource == null) {
						this.datasource = ((global::cytanor.report.DatabaseField)field).getTableSource().getDatasource();
					}
					// Only these two name attributes are used; a reference with any other name
					// changes nothing beyond the datasource set above.
					if ("dynamic value field".Equals(text)) {
						this.setValues((global::cytanor.report.DatabaseField)field);
						break;
					}
					if (!"dynamic description field".Equals(text)) {
						break;
					}
					this.setDescriptions((global::cytanor.report.DatabaseField)field);
					break;
				}
				case 2:
				{
					string text2 = atts.getValue("value");
					// The value attribute must be an integer from 0 to 2; other text fails in
					// parsing or in setSortType.
					this.setSortType(global::java.lang.Integer.parseInt(text2));
					break;
				}
				}
			}
			catch (global::System.Exception ex) {
				global::System.Exception ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				global::cytanor.report.BaseUtils.printStackTrace(ex2);
			}
			return null;
		}
		// Passes serialization data to the base class and adds nothing of its own.
		[global::IKVM.Attributes.HideFromJavaAttribute]
		protected FieldValueProvider(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}
		#pragma warning disable 1591
		// Element tags handled by parseElement; valueOf matches the constant names exactly.
		[global::System.Serializable]
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.InnerClassAttribute(null,global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/solrivik/report/FieldValueProvider$a;>;")]
		internal sealed class ValueMode : global::java.lang.Enum {
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.FieldValueProvider.ValueMode SortType;
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.FieldValueProvider.ValueMode Reference;
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			private static global::cytanor.report.FieldValueProvider.ValueMode[] allValues;
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 68, 162, 63, 2 })]
			static ValueMode() {
				FieldValueProvider.ValueMode.SortType = new global::cytanor.report.FieldValueProvider.ValueMode("SortType", 0);
				FieldValueProvider.ValueMode.Reference = new global::cytanor.report.FieldValueProvider.ValueMode("Reference", 1);
				// Declaration order sets the ordinals: SortType 0 and Reference 1.
				FieldValueProvider.ValueMode.allValues = new global::cytanor.report.FieldValueProvider.ValueMode[]{FieldValueProvider.ValueMode.SortType,FieldValueProvider.ValueMode.Reference};
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(298)]
			[global::IKVM.Attributes.SignatureAttribute("()V")]
			 ValueMode(string str, int i) : base(str, i) {
				global::System.GC.KeepAlive(this);
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(298)]
			public new static global::cytanor.report.FieldValueProvider.ValueMode[] values() {
				// Returns a copy, so callers cannot alter the shared array.
				return (global::cytanor.report.FieldValueProvider.ValueMode[])global::cytanor.report.FieldValueProvider.ValueMode.allValues.Clone();
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(298)]
			public new static global::cytanor.report.FieldValueProvider.ValueMode valueOf(string name) {
				// An unknown name throws IllegalArgumentException, which parseElement catches.
				return (global::cytanor.report.FieldValueProvider.ValueMode)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.report.FieldValueProvider.ValueMode>.Value, name);
			}
		}
		// Maps each ValueMode ordinal to the case numbers used in the parseElement switch.
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.InnerClassAttribute(null, global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.EnclosingMethodAttribute(null,null,null)]
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal class EnumOrdinalMap : global::java.lang.Object {
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static int[] Ordinals;
			[global::IKVM.Attributes.LineNumberTableAttribute(310)]
			static EnumOrdinalMap() {
				// Sized to the number of constants, two here; a slot left at 0 matches no case, so
				// its tag is ignored.
				global::cytanor.report.FieldValueProvider.EnumOrdinalMap.Ordinals = new int[global::cytanor.report.FieldValueProvider.ValueMode.values().Length];
				try
				{
					global::cytanor.report.FieldValueProvider.EnumOrdinalMap.Ordinals[global::cytanor.report.FieldValueProvider.ValueMode.Reference.ordinal()] = 1;
				}
				catch (global::System.Exception ex)
				{
					// A missing-constant error leaves the slot at 0 and is swallowed; every other
					// exception is rethrown.
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.FieldValueProvider.EnumOrdinalMap.Ordinals[global::cytanor.report.FieldValueProvider.ValueMode.SortType.ordinal()] = 2;
				}
				catch (global::System.Exception ex4)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex4, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
			}
			internal EnumOrdinalMap() {
			}
		}
		#pragma warning restore
	}
}
#pragma warning restore
