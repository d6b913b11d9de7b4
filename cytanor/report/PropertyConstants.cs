using cytanor.lib.list;

namespace cytanor.report
{
	/// <summary>
	/// The properties a property formula can be bound to: the token each model class binds its
	/// formula with (BindFormula), the property name written as the formula's propertyType in the
	/// report XML, and the value type the formula has to return (Field.BOOLEAN, NUMBER, STRING; +128
	/// for an array). The default of a property formula is the fixed value of the property.
	/// </summary>
	public class PropertyConstants : java.lang.Object
	{
		private static readonly java.util.HashMap tokensByName = new java.util.HashMap();

		private static readonly IntObjectMap namesByToken = new IntObjectMap();

		private static readonly IntObjectMap valueTypesByToken = new IntObjectMap();

		static PropertyConstants()
		{
			Add(270, "group name formula", 11);
			Add(448, "showGrid", 8);
			Add(449, "suppressColumnGrandTotals", 8);
			Add(450, "suppressRowGrandTotals", 8);
			Add(451, "suppressGroupLabel", 8);
			Add(452, "suppressGroupTotal", 8);
			Add(453, "repeatRowLabels", 8);
			Add(454, "suppressEmptyColumns", 8);
			Add(455, "suppressEmptyRows", 8);
			Add(465, "rowTotalOnLeft", 8);
			Add(466, "columnTotalOnTop", 8);
			Add(1001, "suppress", 8);
			Add(1002, "suppress if duplicated", 8);
			Add(1003, "horizontal align", 6);
			Add(1004, "can grow", 8);
			Add(1006, "keep together", 8);
			Add(1007, "close border on page break", 8);
			Add(1008, "quick info text", 11);
			Add(1009, "text rotation", 6);
			Add(1011, "font size", 6);
			Add(1012, "font name", 11);
			Add(1013, "font style", 6);
			Add(1014, "font color", 6);
			Add(1015, "strikeout", 8);
			Add(1016, "underline", 8);
			Add(1061, "text interpretation", 6);
			Add(1062, "indent first line", 6);
			Add(1063, "left indent", 6);
			Add(1064, "right indent", 6);
			Add(1069, "left border", 6);
			Add(1070, "right border", 6);
			Add(1071, "top border", 6);
			Add(1072, "bottom border", 6);
			Add(1073, "background color", 6);
			Add(1074, "border color", 6);
			Add(1075, "eng horizontal", 6);
			Add(1076, "drop shadow", 8);
			Add(1084, "on demand tab label", 11);
			Add(1088, "new page before", 8);
			Add(1089, "new page after", 8);
			Add(1090, "reset pagenumber after", 8);
			Add(1091, "print at bottom of page", 8);
			Add(1092, "drill down", 8);
			Add(1097, "target", 11);
			Add(1110, "glyph orientation", 6);
			Add(1200, "on demand link label", 11);
			Add(1400, "form field items", 139);
			Add(1810, "image location", 11);
			Add(121212, "line spacing relative", 6);
			Add(121213, "line spacing absolute", 6);
			Add(121214, "base url", 11);
			AbstractValueElement.RegisterPropertyTokens(Add);
		}

		private static void Add(int token, string name, int valueType)
		{
			tokensByName.put(name, java.lang.Integer.valueOf(token));
			namesByToken.put(token, name);
			valueTypesByToken.put(token, java.lang.Integer.valueOf(valueType));
		}

		/// <summary>The token of a property name, or -1 when the name is no bindable property.</summary>
		public static int toToken(string name)
		{
			java.lang.Integer token = name == null ? null : (java.lang.Integer)tokensByName.get(name);
			return token == null ? -1 : token.intValue();
		}

		/// <summary>The property name of a token, or the token as text when it has no name.</summary>
		public static string propertyTypeToString(int token)
		{
			string name = (string)namesByToken.get(token);
			return name != null ? name : java.lang.Integer.toString(token);
		}

		/// <summary>The value type a formula of this property returns, or -1 when the token is unknown.</summary>
		public static int getValueTypeForToken(int token)
		{
			java.lang.Integer valueType = (java.lang.Integer)valueTypesByToken.get(token);
			return valueType == null ? -1 : valueType.intValue();
		}

		/// <summary>The value type the formula has to return (-1: any).</summary>
		public static int getRequiredValueType(FormulaField ff)
		{
			return ff.ComputeValueType();
		}

		/// <summary>The default value of a property formula: the fixed value of its property.</summary>
		public static object getPropertyDefault(FormulaField ff)
		{
			return ff.getDefaultAttribute();
		}

		/// <summary>Gives the formula (when there is one) the property's fixed value as its default; returns the formula.</summary>
		public static FormulaField setPropertyDefault(FormulaField ff, object defaultValue)
		{
			if (ff != null)
			{
				ff.SetDefaultAttribute(defaultValue);
			}
			return ff;
		}

		public static FormulaField setPropertyDefault(FormulaField ff, bool defaultValue)
		{
			return setPropertyDefault(ff, java.lang.Boolean.valueOf(defaultValue));
		}

		public static FormulaField setPropertyDefault(FormulaField ff, int defaultValue)
		{
			return setPropertyDefault(ff, java.lang.Integer.valueOf(defaultValue));
		}

		public static FormulaField setPropertyDefault(FormulaField ff, long defaultValue)
		{
			return setPropertyDefault(ff, java.lang.Long.valueOf(defaultValue));
		}

		public static FormulaField setPropertyDefault(FormulaField ff, double defaultValue)
		{
			return setPropertyDefault(ff, java.lang.Double.valueOf(defaultValue));
		}

		/// <summary>As setPropertyDefault, for a property the table does not name: the value type comes with it.</summary>
		public static FormulaField setPropertyDefault(FormulaField ff, object defaultValue, int valueType)
		{
			if (ff != null)
			{
				ff.SetDefaultAttribute(defaultValue);
				ff.SetFallbackValueType(valueType);
			}
			return ff;
		}
	}
}
