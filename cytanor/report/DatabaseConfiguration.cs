/*
 * Holds the options that steer SQL generation: SQL-92 join syntax, parenthesised joins, WHERE and
 * ORDER BY clauses, escaping every identifier, quoting lower-case names, the alias token and the
 * identifier quote string. Every option except quietMode has a companion ByUser flag, and every
 * setter takes an argument saying whether the caller is the user. IsProtected lets a value set by
 * the user survive later non-user setter calls, so user choices win whatever order the calls
 * arrive in. getDefault builds the usual starting instance, and the accessors read it back.
 * equals, toString, clone and the serialization members compare or copy the option values.
 */
namespace cytanor.report
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Implements(new string[] {
		"java.io.Serializable",
		"java.lang.Cloneable"})]
	public class DatabaseConfiguration : global::java.lang.Object, global::java.io.Serializable.__Interface, global::java.lang.Cloneable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		// Like every option below, this is paired with a ByUser flag. A true ByUser flag blocks
		// later setter calls whose own by-user argument is false.
		private bool escapeEverything;

		private bool escapeEverythingByUser;

		// Text placed before an alias; both the constructor and getDefault start it as a single
		// space.
		private string alias;

		private bool aliasByUser;

		// Neither the constructor nor getDefault assigns this, so it stays null until
		// setIdentifierQuoteString is called; equals and toString both cope with that null.
		private string quoteString;

		private bool quoteStringByUser;

		private bool sql92;

		private bool sql92ByUser;

		// Holds the by-configuration argument of the last accepted setUseSQL92syntax call. Unlike
		// the ByUser flags it never blocks an update, and only isUseSQL92syntax_setByConfiguration
		// reports it.
		private bool sql92ByConfiguration;

		private bool parenthesiseForJoin;

		private bool parenthesiseForJoinByUser;

		private bool whereClause;

		private bool whereClauseByUser;

		private bool orderBy;

		private bool orderByByUser;

		private bool quoteLowerCase;

		private bool quoteLowerCaseByUser;

		// Only suppresses the setters' debug messages; it has no ByUser flag and IsProtected never
		// looks at it.
		private bool quietMode;

		// Starts from the constructor's values, then switches on SQL-92 syntax, join parentheses,
		// WHERE and ORDER BY, and leaves escaping and lower-case quoting off. All ByUser flags
		// stay false, so any later setter call, whether from the user or not, can still change
		// these values.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			121,
			130,
			103,
			104,
			104,
			104,
			104,
			104,
			104,
			108
		})]
		public static global::cytanor.report.DatabaseConfiguration getDefault()
		{
			global::cytanor.report.DatabaseConfiguration databaseConfiguration = new global::cytanor.report.DatabaseConfiguration();
			databaseConfiguration.sql92 = true;
			databaseConfiguration.parenthesiseForJoin = true;
			databaseConfiguration.escapeEverything = false;
			databaseConfiguration.whereClause = true;
			databaseConfiguration.orderBy = true;
			databaseConfiguration.quoteLowerCase = false;
			databaseConfiguration.alias = " ";
			return databaseConfiguration;
		}

		// These accessors return the stored value whoever set it; the origin is only exposed for
		// SQL-92 through the two methods further down.
		[global::IKVM.Attributes.LineNumberTable(143)]
		public virtual bool isUseEscapeEverything()
		{
			return escapeEverything;
		}

		[global::IKVM.Attributes.LineNumberTable(329)]
		public virtual string getAliasToken()
		{
			return alias;
		}

		[global::IKVM.Attributes.LineNumberTable(304)]
		public virtual string getIdentifierQuoteString()
		{
			return quoteString;
		}

		[global::IKVM.Attributes.LineNumberTable(168)]
		public virtual bool isUseOrderBy()
		{
			return orderBy;
		}

		[global::IKVM.Attributes.LineNumberTable(193)]
		public virtual bool isUseParenthesiseForJoin()
		{
			return parenthesiseForJoin;
		}

		[global::IKVM.Attributes.LineNumberTable(218)]
		public virtual bool isUseQuoteLowerCase()
		{
			return quoteLowerCase;
		}

		[global::IKVM.Attributes.LineNumberTable(243)]
		public virtual bool isUseSQL92syntax()
		{
			return sql92;
		}

		[global::IKVM.Attributes.LineNumberTable(279)]
		public virtual bool isUseWhereClause()
		{
			return whereClause;
		}

		// When the alias was set by the user and this call is not, the whole method is skipped,
		// logging included. Otherwise it stores the token as given, null included, and replaces
		// aliasByUser with this call's flag.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			58,
			161,
			67,
			111,
			104,
			104,
			112,
			191,
			19
		})]
		public virtual void setAliasToken(string aliasToken, bool aliasToken_setByUser)
		{
			int num = (aliasToken_setByUser ? 1 : 0);
			if (!IsProtected(aliasByUser, num != 0))
			{
				alias = aliasToken;
				aliasByUser = num != 0;
				// The message is built only when quiet mode is off and BaseUtils.isDebug() returns
				// true. For a token "AS" set by the user it reads
				// "[DatabaseConfiguration]setAliasToken AS true".
				if (!quietMode && global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("[DatabaseConfiguration]setAliasToken ").append(aliasToken).append(" ")
						.append(num != 0)
						.toString());
				}
			}
		}

		// Uses the same guard as setAliasToken. A user-set quote string survives calls whose flag
		// is false, but a second user call still replaces it, because any accepted call overwrites
		// quoteStringByUser.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			64,
			129,
			67,
			111,
			104,
			104,
			112,
			191,
			19
		})]
		public virtual void setIdentifierQuoteString(string identifierQuoteString, bool identifierQuoteString_setByUser)
		{
			int num = (identifierQuoteString_setByUser ? 1 : 0);
			if (!IsProtected(quoteStringByUser, num != 0))
			{
				quoteString = identifierQuoteString;
				quoteStringByUser = num != 0;
				if (!quietMode && global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("[DatabaseConfiguration]setIdentifierQuoteString ").append(identifierQuoteString).append(" ")
						.append(num != 0)
						.toString());
				}
			}
		}

		// Worked case: setUseEscapeEverything(true, true) stores true with escapeEverythingByUser
		// true. A following setUseEscapeEverything(false, false) hits IsProtected(true, false),
		// which is true, so it is ignored. A following setUseEscapeEverything(false, true) is
		// accepted.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			104,
			97,
			69,
			111,
			104,
			104,
			112,
			191,
			19
		})]
		public virtual void setUseEscapeEverything(bool useEscapeEverything, bool useEscapeEverything_setByUser)
		{
			int num = (useEscapeEverything_setByUser ? 1 : 0);
			int num2 = (useEscapeEverything ? 1 : 0);
			if (!IsProtected(escapeEverythingByUser, num != 0))
			{
				escapeEverything = num2 != 0;
				escapeEverythingByUser = num != 0;
				if (!quietMode && global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("[DatabaseConfiguration]setUseEscapeEverything ").append(num2 != 0).append(" ")
						.append(num != 0)
						.toString());
				}
			}
		}

		// The value and orderByByUser change together, so the flag always describes who set the
		// value currently stored.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			98,
			129,
			69,
			111,
			104,
			104,
			112,
			191,
			19
		})]
		public virtual void setUseOrderBy(bool useOrderBy, bool useOrderBy_setByUser)
		{
			int num = (useOrderBy_setByUser ? 1 : 0);
			int num2 = (useOrderBy ? 1 : 0);
			if (!IsProtected(orderByByUser, num != 0))
			{
				orderBy = num2 != 0;
				orderByByUser = num != 0;
				if (!quietMode && global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("[DatabaseConfiguration]setUseOrderBy ").append(num2 != 0).append(" ")
						.append(num != 0)
						.toString());
				}
			}
		}

		// Same guarded update as the other setters, applied to join parenthesising.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			92,
			161,
			69,
			111,
			104,
			104,
			112,
			191,
			19
		})]
		public virtual void setUseParenthesiseForJoin(bool useParenthesiseForJoin, bool useParenthesiseForJoin_setByUser)
		{
			int num = (useParenthesiseForJoin_setByUser ? 1 : 0);
			int num2 = (useParenthesiseForJoin ? 1 : 0);
			if (!IsProtected(parenthesiseForJoinByUser, num != 0))
			{
				parenthesiseForJoin = num2 != 0;
				parenthesiseForJoinByUser = num != 0;
				if (!quietMode && global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("[DatabaseConfiguration]setUseParenthesiseForJoin ").append(num2 != 0).append(" ")
						.append(num != 0)
						.toString());
				}
			}
		}

		// Same guarded update, applied to lower-case quoting.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			85,
			65,
			69,
			111,
			104,
			104,
			112,
			191,
			19
		})]
		public virtual void setUseQuoteLowerCase(bool useQuoteLowerCase, bool useQuoteLowerCase_setByUser)
		{
			int num = (useQuoteLowerCase_setByUser ? 1 : 0);
			int num2 = (useQuoteLowerCase ? 1 : 0);
			if (!IsProtected(quoteLowerCaseByUser, num != 0))
			{
				quoteLowerCase = num2 != 0;
				quoteLowerCaseByUser = num != 0;
				if (!quietMode && global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("[DatabaseConfiguration]setUseQuoteLowerCase ").append(num2 != 0).append(" ")
						.append(num != 0)
						.toString());
				}
			}
		}

		// Only the by-user argument decides protection; the by-configuration argument is stored
		// but never checked. Example: after (false, true, false) the state is sql92 false,
		// byConfiguration true, byUser false. A call (true, false, false) then gives
		// IsProtected(false, false), which is false, so it is accepted and sets sql92 true and
		// byConfiguration false.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			79,
			129,
			71,
			114,
			104,
			104,
			104,
			112,
			191,
			35
		})]
		public virtual void setUseSQL92syntax(bool useSQL92syntax, bool useSQL92syntax_setByConfiguration, bool useSQL92syntax_setByUser)
		{
			int num = (useSQL92syntax_setByUser ? 1 : 0);
			int num2 = (useSQL92syntax ? 1 : 0);
			int num3 = (useSQL92syntax_setByConfiguration ? 1 : 0);
			if (!IsProtected(sql92ByUser, num != 0))
			{
				sql92 = num2 != 0;
				sql92ByConfiguration = num3 != 0;
				sql92ByUser = num != 0;
				// Logs the three arguments in parameter order: the value, then by-configuration,
				// then by-user.
				if (!quietMode && global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("[DatabaseConfiguration]setUseSQL92syntax ").append(num2 != 0).append(" ")
						.append(num3 != 0)
						.append(" ")
						.append(num != 0)
						.toString());
				}
			}
		}

		// Same guarded update, applied to emitting a WHERE clause.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			70,
			97,
			69,
			111,
			104,
			104,
			112,
			191,
			19
		})]
		public virtual void setUseWhereClause(bool useWhereClause, bool useWhereClause_setByUser)
		{
			int num = (useWhereClause_setByUser ? 1 : 0);
			int num2 = (useWhereClause ? 1 : 0);
			if (!IsProtected(whereClauseByUser, num != 0))
			{
				whereClause = num2 != 0;
				whereClauseByUser = num != 0;
				if (!quietMode && global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("[DatabaseConfiguration]setUseWhereClause ").append(num2 != 0).append(" ")
						.append(num != 0)
						.toString());
				}
			}
		}

		// Returns a shallow field-by-field copy made by java.lang.Object.clone, which this class
		// permits by implementing Cloneable. The only shared references are strings, so later
		// setter calls on the copy leave the original unchanged.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			45,
			162,
			125,
			130
		})]
		public override object clone()
		{
			try
			{
				return base.clone();
			}
			catch (global::java.lang.CloneNotSupportedException)
			{
				return this;
			}
		}

		// Takes effect immediately, even on a user-protected instance, and only changes the debug
		// output of setter calls made after it.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			40,
			65,
			67,
			104
		})]
		public virtual void setQuiet(bool quiet)
		{
			int num = (quiet ? 1 : 0);
			quietMode = num != 0;
		}

		// Assigns only escapeEverything, its flag, alias and quietMode. The other booleans keep
		// false and quoteString keeps null, so a bare instance has SQL-92, WHERE and ORDER BY
		// switched off, unlike getDefault.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			201,
			104,
			200,
			108,
			232,
			105
		})]
		public DatabaseConfiguration()
		{
			escapeEverything = false;
			escapeEverythingByUser = false;
			alias = " ";
			aliasByUser = false;
			quietMode = false;
		}

		// Here b1 is the stored ByUser flag and b2 is the incoming by-user argument. The method
		// returns true only for (true, false); the cases (false, false), (false, true) and (true,
		// true) all let the update through.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			109,
			129,
			69
		})]
		private static bool IsProtected(bool b1, bool b2)
		{
			int num = (b2 ? 1 : 0);
			int num2 = (b1 ? 1 : 0);
			return ((num == 0 && num2 != 0) ? 1 : 0) != 0;
		}

		// Compares the six boolean options and the two strings. The ByUser flags,
		// sql92ByConfiguration and quietMode are left out, so instances with equal values but
		// different origins compare equal.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			117,
			130,
			105,
			131,
			104,
			255,
			89,
			70,
			127,
			13,
			236,
			57
		})]
		public override bool equals(object o)
		{
			if (!(o is global::cytanor.report.DatabaseConfiguration))
			{
				return false;
			}
			global::cytanor.report.DatabaseConfiguration databaseConfiguration = (global::cytanor.report.DatabaseConfiguration)o;
			// Two quoteString values match when both are null or when they hold the same text.
			return ((sql92 == databaseConfiguration.sql92 && parenthesiseForJoin == databaseConfiguration.parenthesiseForJoin && escapeEverything == databaseConfiguration.escapeEverything && whereClause == databaseConfiguration.whereClause && orderBy == databaseConfiguration.orderBy && quoteLowerCase == databaseConfiguration.quoteLowerCase && alias != null && global::java.lang.String.instancehelper_equals(alias, databaseConfiguration.alias) && ((quoteString == null && databaseConfiguration.quoteString == null) || (quoteString != null && global::java.lang.String.instancehelper_equals(quoteString, databaseConfiguration.quoteString)))) ? 1 : 0) != 0;
		}

		// Writes one "name = value" line per option, each ending in a newline, into a buffer
		// presized to 200 characters. A null quoteString is printed as the text null.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			112,
			98,
			108,
			127,
			0,
			127,
			0,
			127,
			0,
			127,
			0,
			127,
			0,
			127,
			0,
			127,
			0,
			127,
			0
		})]
		public override string toString()
		{
			global::java.lang.StringBuffer stringBuffer = new global::java.lang.StringBuffer(200);
			stringBuffer.append("supportsSQL92syntax = ").append(sql92).append('\n');
			stringBuffer.append("supportsParenthesiseInJoin = ").append(parenthesiseForJoin).append('\n');
			stringBuffer.append("supportsWhere = ").append(whereClause).append('\n');
			stringBuffer.append("supportsOrderBy = ").append(orderBy).append('\n');
			stringBuffer.append("supportsParenthesiseInJoin = ").append(parenthesiseForJoin).append('\n');
			stringBuffer.append("quoteLowerCase = ").append(quoteLowerCase).append('\n');
			stringBuffer.append("alias = ").append(alias).append('\n');
			stringBuffer.append("identifierQuoteString = ").append(quoteString).append('\n');
			return stringBuffer.toString();
		}

		// Returns false on any instance whose setUseSQL92syntax has not yet been accepted.
		[global::IKVM.Attributes.LineNumberTable(270)]
		public virtual bool isUseSQL92syntax_setByConfiguration()
		{
			return sql92ByConfiguration;
		}

		// Returns true only when the last accepted setUseSQL92syntax call was made by the user.
		[global::IKVM.Attributes.LineNumberTable(375)]
		public virtual bool isUseSQL92syntax_setByUser()
		{
			return sql92ByUser;
		}

		// Wraps the same reference so an instance can be passed where the Java-side Serializable
		// type is expected; no copy is made.
		[global::IKVM.Attributes.HideFromJava]
		public static implicit operator global::java.io.Serializable(global::cytanor.report.DatabaseConfiguration databaseConfiguration)
		{
			global::java.io.Serializable result = default(global::java.io.Serializable);
			result.__ref__ = databaseConfiguration;
			return result;
		}

		// Wraps the reference in the same way for the Java-side Cloneable type.
		[global::IKVM.Attributes.HideFromJava]
		public static implicit operator global::java.lang.Cloneable(global::cytanor.report.DatabaseConfiguration o)
		{
			global::java.lang.Cloneable result = default(global::java.lang.Cloneable);
			result.__ref__ = o;
			return result;
		}

		// Hands all field writing to ikvm.internal.Serialization.writeObject. The explicit
		// ISerializable member below routes to this virtual method, so a subclass override is
		// honoured.
		[global::System.Security.SecurityCritical]
		[global::IKVM.Attributes.HideFromJava]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}

		// Pairs with GetObjectData and runs none of the default constructor's assignments; every
		// field value comes from readObject.
		[global::IKVM.Attributes.HideFromJava]
		protected DatabaseConfiguration(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
