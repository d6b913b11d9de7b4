/*
 * Represents a range value inside formulas: a lower and an upper bound, one inclusion flag for
 * each side, and an interval type string. Each constructor stores its arguments and then calls
 * normalizeLimits, which turns a marker string in the upper bound into a one-sided range.
 * getValueType checks that the bounds make sense together and maps them to an int type code.
 * toString and toSql render the range as display text and as SQL text. Evaluate and optimize both
 * hand back the same instance. Serialization is delegated to IKVM's internal writeObject and
 * readObject helpers.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.text;
using java.util;
using cytanor.report.i18n;

namespace cytanor.report
{
	[Implements(new string[] { "cytanor.report.formula.Evaluable", "java.io.Serializable" })]
	[SourceFile("SourceFile")]
	[System.Serializable]
	public class FormulaRange : Object, cytanor.report.formula.Evaluable, Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		[LineNumberTable(178)]
		public virtual object getFrom()
		{
			return this.from;
		}

		[LineNumberTable(194)]
		public virtual object getTo()
		{
			return this.to;
		}

		[LineNumberTable(67)]
		public bool isHighLimitIncluded()
		{
			return this.highLimitIncluded;
		}

		[LineNumberTable(51)]
		public bool isLowLimitIncluded()
		{
			return this.lowLimitIncluded;
		}

		[LineNumberTable(new byte[]
		{
			159,
			106,
			162,
			233,
			159,
			150,
			140,
			104,
			232,
			160,
			104,
			104,
			104,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormulaRange(object from, object to)
		{
			// The defaults are written first so that a null or partial argument set still leaves a
			// closed range with interval type "d".
			this.intervalType = "d";
			this.lowLimitIncluded = true;
			this.highLimitIncluded = true;
			this.from = from;
			this.to = to;
			// This runs last because it rereads from, to and both inclusion flags. Running it
			// before they are assigned would see nulls and do nothing.
			this.normalizeLimits();
		}

		// Validation happens before classification, so a range that passes the three checks always
		// reaches the type tests. For example, an Integer pair that IsCurrencyValue rejects
		// returns 134 from the Number test.
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159,
			85,
			98,
			113,
			104,
			146,
			113,
			104,
			146,
			113,
			121,
			104,
			123,
			210,
			123,
			135,
			123,
			135,
			123,
			135,
			123,
			104,
			146,
			123,
			135,
			123,
			135,
			159,
			22,
			135,
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getValueType(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
			// A missing bound is allowed only when that side is marked excluded. For example,
			// (null, 5) with lowLimitIncluded true throws here.
			if (this.from == null && this.isLowLimitIncluded())
			{
				object[] lowArgs = new object[0];
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fjh, lowArgs);
			}
			if (this.to == null && this.isHighLimitIncluded())
			{
				object[] highArgs = new object[0];
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fji, highArgs);
			}
			// Bounds of different classes are rejected unless either side is a Date, so Date mixed
			// with Timestamp passes.
			if (this.from != null && this.to != null && Object.instancehelper_getClass(this.from) != Object.instancehelper_getClass(this.to))
			{
				object[] classArgs = new object[0];
				if (!(this.from is Date) && !(this.to is Date))
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fjj, classArgs);
				}
			}
			// The checks run in order and the first match wins. Currency is tested before Number,
			// so a currency bound returns 135 even though it may also be a Number.
			if (cytanor.report.formula.number.FormulaNumber.IsCurrencyValue(this.from) || cytanor.report.formula.number.FormulaNumber.IsCurrencyValue(this.to))
			{
				return 135;
			}
			// Mismatched bound classes have already thrown unless a Date was involved. Past this
			// point, the bounds share a class, one of them is null, or one of them is a Date.
			if (this.from is Number || this.to is Number)
			{
				return 134;
			}
			if (this.from is string || this.to is string)
			{
				return 139;
			}
			if (this.from is Boolean || this.to is Boolean)
			{
				object[] booleanArgs = new object[0];
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fjk, booleanArgs);
			}
			// The java.sql subclasses are tested before the plain Date check so they get their own
			// type codes. Only a bare Date reaches 143.
			if (this.from is java.sql.Date || this.to is java.sql.Date)
			{
				return 137;
			}
			if (this.from is java.sql.Time || this.to is java.sql.Time)
			{
				return 138;
			}
			if (this.from is java.sql.Timestamp || this.to is java.sql.Timestamp || this.from is Date || this.to is Date)
			{
				return 143;
			}
			// This is reached when none of the branches above matched, for example when a bound's
			// class is not among the tested types.
			object[] unknownArgs = new object[0];
			throw ReportExceptionFactory.createReportException(ReportErrorCode.fjl, unknownArgs);
		}

		// Wraps str in single quotes and doubles each quote inside it. When a quote is found at
		// index, str is rebuilt from three parts: the prefix, one extra quote, and the rest of the
		// string starting at the original quote. For example, it's becomes it''s and then 'it''s'.
		// An empty string gives ''.
		[LineNumberTable(new byte[]
		{
			159,
			60,
			98,
			108,
			108,
			31,
			21,
			231,
			69,
			127,
			7
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string quoteString(string str)
		{
			int index = 0;
			for (;;)
			{
				if (index >= String.instancehelper_length(str))
				{
					break;
				}
				if (String.instancehelper_charAt(str, index) == '\'')
				{
					StringBuilder builder = new StringBuilder().append(String.instancehelper_substring(str, 0, index)).append("'");
					string source = str;
					int start = index;
					// The extra increment together with the one below skips the inserted quote.
					// Without it the doubled quote would be found again and doubled endlessly.
					index++;
					str = builder.append(String.instancehelper_substring(source, start)).toString();
				}
				index++;
			}
			return new StringBuilder().append("'").append(str).append("'").toString();
		}

		// Rewrites a marker string in to into a one-sided range. It reads from before clearing it,
		// so the old lower bound moves into to. The constructors call it after every field is
		// assigned.
		[LineNumberTable(new byte[]
		{
			159,
			122,
			130,
			127,
			2,
			147,
			109,
			104,
			141,
			115,
			109,
			104,
			138,
			147,
			104,
			138,
			115,
			104,
			168
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void normalizeLimits()
		{
			// Only a marker in to paired with a non-string from is rewritten. Two strings form an
			// ordinary text range, and any other string in to is kept as a literal bound.
			if (this.to is string && !(this.from is string))
			{
				if (Object.instancehelper_equals(this.to, ">"))
				{
					// (5, ">") becomes from null and to 5 with the upper side included. The "["
					// marker gives the same shape with the upper side excluded.
					this.to = this.from;
					this.highLimitIncluded = true;
					this.from = null;
				}
				else if (Object.instancehelper_equals(this.to, "["))
				{
					this.to = this.from;
					this.highLimitIncluded = false;
					this.from = null;
				}
				else if (Object.instancehelper_equals(this.to, "<"))
				{
					// (5, "<") keeps from as 5, clears to, and includes the lower side. The "]"
					// marker does the same but excludes the lower side.
					this.to = null;
					this.lowLimitIncluded = true;
				}
				else if (Object.instancehelper_equals(this.to, "]"))
				{
					this.to = null;
					this.lowLimitIncluded = false;
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			161,
			67,
			104
		})]
		public void setLowLimitIncluded(bool includeFrom)
		{
			this.lowLimitIncluded = includeFrom;
		}

		[LineNumberTable(new byte[]
		{
			159,
			124,
			161,
			67,
			104
		})]
		public void setHighLimitIncluded(bool includeTo)
		{
			this.highLimitIncluded = includeTo;
		}

		[LineNumberTable(new byte[]
		{
			159,
			114,
			129,
			70,
			233,
			159,
			183,
			140,
			104,
			232,
			160,
			71,
			104,
			104,
			104,
			104,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormulaRange(object from, object to, bool includeFrom, bool includeTo)
		{
			this.intervalType = "d";
			this.lowLimitIncluded = true;
			this.highLimitIncluded = true;
			// The defaults set just above are overwritten at once, but normalizeLimits may still
			// override these flags for marker strings.
			this.lowLimitIncluded = includeFrom;
			this.highLimitIncluded = includeTo;
			this.from = from;
			this.to = to;
			this.normalizeLimits();
		}

		[LineNumberTable(new byte[]
		{
			159,
			109,
			97,
			71,
			233,
			159,
			164,
			140,
			104,
			232,
			160,
			90,
			104,
			104,
			104,
			104,
			104,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormulaRange(object from, object to, string intervalType, bool includeFrom, bool includeTo)
		{
			this.intervalType = "d";
			this.lowLimitIncluded = true;
			this.highLimitIncluded = true;
			this.lowLimitIncluded = includeFrom;
			this.highLimitIncluded = includeTo;
			this.from = from;
			this.to = to;
			this.intervalType = intervalType;
			this.normalizeLimits();
		}

		[LineNumberTable(new byte[]
		{
			159,
			103,
			130,
			233,
			159,
			139,
			140,
			104,
			232,
			160,
			115,
			104,
			104,
			109,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormulaRange(object from, object to, object intervalType)
		{
			this.intervalType = "d";
			this.lowLimitIncluded = true;
			this.highLimitIncluded = true;
			this.from = from;
			this.to = to;
			// A non-string argument throws InvalidCastException at this cast.
			this.intervalType = (string)intervalType;
			this.normalizeLimits();
		}

		// Assigns without calling normalizeLimits. A marker such as ">" passed here therefore
		// stays a literal upper or lower bound.
		[LineNumberTable(new byte[]
		{
			159,
			100,
			162,
			104
		})]
		public virtual void setFrom(object from)
		{
			this.from = from;
		}

		[LineNumberTable(new byte[]
		{
			159,
			96,
			162,
			104
		})]
		public virtual void setTo(object to)
		{
			this.to = to;
		}

		[LineNumberTable(new byte[]
		{
			159,
			92,
			162,
			104
		})]
		public virtual void setIntervalType(string intervalType)
		{
			this.intervalType = intervalType;
		}

		// This is "d" unless a constructor or setter supplied a value. The string and object
		// constructors can also store null.
		[LineNumberTable(211)]
		public virtual string getIntervalType()
		{
			return this.intervalType;
		}

		// A range is already a finished value, so evaluating it returns this instance unchanged.
		[LineNumberTable(220)]
		public virtual object Evaluate(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
			return this;
		}

		// No checks are made here, so any context and formula type are accepted.
		[LineNumberTable(279)]
		public virtual void checkContext(cytanor.report.formula.IFormulaRuntimeContext formula, int formulaType)
		{
		}

		[LineNumberTable(286)]
		public virtual int getEvaluateTime(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
			return 0;
		}

		// The separator comes from the inclusion flags. Both sides included gives " to ", both
		// excluded gives " _to_ ", and a mixed pair gives " _to " or " to_ ". For example, ("a",
		// "b") with both sides included renders as 'a' to 'b'.
		[LineNumberTable(new byte[]
		{
			159,
			68,
			66,
			127,
			11,
			127,
			0,
			126,
			109,
			109,
			99,
			106,
			106,
			159,
			3,
			126,
			100,
			123,
			107,
			123,
			107,
			123,
			138,
			101,
			223,
			35
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			string text = new StringBuilder().append((!this.isLowLimitIncluded()) ? " _" : " ").append("to").append((!this.isHighLimitIncluded()) ? "_ " : " ").toString();
			if (this.from is string && this.to is string)
			{
				string text2 = (string)this.from;
				string text3 = (string)this.to;
				string obj = text;
				string obj2 = this.quoteString(text2);
				string obj3 = this.quoteString(text3);
				return new StringBuilder().append(obj2).append(obj).append(obj3).toString();
			}
			if (this.from is Date || this.to is Date)
			{
				DateFormat dateFormat = null;
				// Date formatting applies only when both sides share one java.sql type. Mixed or
				// plain Date bounds fall through to the default toString output.
				if (this.from is java.sql.Date && this.to is java.sql.Date)
				{
					dateFormat = DateFormat.getDateInstance(3);
				}
				else if (this.from is java.sql.Time && this.to is java.sql.Time)
				{
					dateFormat = DateFormat.getTimeInstance(2);
				}
				else if (this.from is java.sql.Timestamp && this.to is java.sql.Timestamp)
				{
					dateFormat = DateFormat.getDateTimeInstance(3, 3);
				}
				if (dateFormat != null)
				{
					return new StringBuilder().append(dateFormat.format((Date)this.from)).append(text).append(dateFormat.format((Date)this.to)).toString();
				}
			}
			// This is the fallback for all other cases. StringBuilder appends a null bound as
			// null, so (null, 5) with only the high side included renders as null _to 5.
			return new StringBuilder().append(this.from).append(text).append(this.to).toString();
		}

		// Each bound is turned into a SQL literal by ConstantNode.toSqlValue, and the two literals
		// are joined with AND.
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159,
			57,
			162,
			104,
			110,
			159,
			4
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toSql(cytanor.report.formula.IFormulaRuntimeContext formula, cytanor.report.database.sql.SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			// A java.sql.Date upper bound is replaced by a new Date 86400000 ms (one day) later,
			// for this output only. The stored to field is left unchanged.
			object obj = this.to;
			if (this.to is java.sql.Date)
			{
				obj = new java.sql.Date(((Date)this.to).getTime() + 86400000L);
			}
			// The inclusion flags and interval type do not change this output. The text is always
			// "from AND to".
			return new StringBuilder().append(cytanor.report.formula.ast.ConstantNode.toSqlValue(this.from, formula, syntax)).append(" AND ").append(cytanor.report.formula.ast.ConstantNode.toSqlValue(obj, formula, syntax)).toString();
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(355)]
		public virtual cytanor.report.formula.Evaluable optimize(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
			return this;
		}

		[LineNumberTable(365)]
		public virtual void setReferencing(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
		}

		// Compares to, from, both inclusion flags and intervalType, and treats two nulls as equal
		// on each field. Bounds are compared with their own equals. Any FormulaRange subclass
		// instance can compare equal.
		[LineNumberTable(new byte[]
		{
			159,
			49,
			66,
			105,
			131,
			104,
			127,
			7,
			131,
			127,
			7,
			131,
			159,
			18,
			114,
			131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (!(obj is FormulaRange))
			{
				return false;
			}
			FormulaRange formulaRange = (FormulaRange)obj;
			if (this.to != null)
			{
				if (!Object.instancehelper_equals(this.to, formulaRange.to))
				{
					return false;
				}
			}
			else if (formulaRange.to != null)
			{
				return false;
			}
			if (this.from != null)
			{
				if (!Object.instancehelper_equals(this.from, formulaRange.from))
				{
					return false;
				}
			}
			else if (formulaRange.from != null)
			{
				return false;
			}
			if (this.highLimitIncluded != formulaRange.highLimitIncluded || this.lowLimitIncluded != formulaRange.lowLimitIncluded)
			{
				return false;
			}
			if (this.intervalType != null)
			{
				if (!String.instancehelper_equals(this.intervalType, formulaRange.intervalType))
				{
					return false;
				}
			}
			else if (formulaRange.intervalType != null)
			{
				return false;
			}
			return true;
		}

		// Writes the fields through IKVM's internal writeObject. The protected constructor below
		// restores them with readObject.
		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		// This explicit interface member forwards to the protected virtual method, so a subclass
		// override is used here as well.
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected FormulaRange(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		// This field is public and writable directly. Writing it here, like calling setFrom or
		// setTo, skips normalizeLimits and is not validated until getValueType runs.
		public object from;

		public object to;

		private string intervalType;

		private bool lowLimitIncluded;

		private bool highLimitIncluded;
	}
}
