/*
 * Turns CSS and HTML length strings into a number plus a type (absolute pixels, relative fraction,
 * em or rem, or auto), then resolves them to pixels in calculateValue. Absolute units are turned
 * into pixels while parsing, using the static UNITS table of pixels-per-unit factors. That table
 * is built from logicalInch by setSystemDPI, which the static constructor calls once. The HTML
 * parser accepts a smaller set of forms than the CSS parser: only integers, percentages and "*".
 */
using System;
using cytanor.html.utils;
using cytanor.html.views;
using java.awt;
namespace cytanor.html.parser.converter
{
	
	public class LengthUnit:HtmlAttribute
	{
        internal static LengthUnit PARSER = new LengthUnit();

		/// <summary>
		/// Stored in type and makes calculateValue return 0.
		/// </summary>
		public const int AUTO = - 1;
		
		public const int ABSOLUTE = 0;
		public const int REALTIVE = 1;
		public const int EM = 2;
		public const int EX = 3;
		// since CSS 3 - relative to the font-size of the root element
		public const int REM = 4;
		
		/// <summary>
		/// Pixels for ABSOLUTE, a fraction for REALTIVE (for example 50% gives 0.5), and a
		/// font-size multiplier for EM or REM.
		/// </summary>
		private float value;
		private int type;
		
		/// <summary>
		/// Marks the "*" form, which is stored as REALTIVE with value 1.
		/// </summary>
		private bool asterisk;
		
        private static System.Collections.Hashtable UNITS;
		
		// depends of the current screen/printer dpi (normaly 96)
		private static float logicalInch;

		/// <summary>
		/// Starts at 96. The toolkit's screen resolution is used only when os.name contains
		/// "windows". A headless toolkit or a security exception keeps the earlier value.
		/// </summary>
		static LengthUnit()
		{
            UNITS = new System.Collections.Hashtable();
			float defaultScreenResolution = 96;
			try {
                defaultScreenResolution = Toolkit.getDefaultToolkit().getScreenResolution();
			} catch (java.awt.HeadlessException) {}
			logicalInch = 96; // default value (1 x = 1/96 inch, see CSS2.1 Spec 4.4)
			try {
				String shortName = java.lang.System.getProperty("os.name");
				if(shortName != null && shortName.ToLower().Contains("windows")) {
					// for system that uses a DPI Setting we should take the system, because all components that we cannot change use the system DPi Settings (e.g. JSpinner)
					logicalInch = defaultScreenResolution;
				}
			} catch(java.lang.SecurityException) {}
			
			setSystemDPI(logicalInch);
		}
		
		/// <summary>
		/// Rebuilds the factors in place. At 96 dpi: pt 1.333, mm about 3.78, cm about 37.8, pc 16,
		/// in 96. Lengths already parsed keep their converted pixel values.
		/// </summary>
		public static void  setSystemDPI(float dpi)
		{
			logicalInch = dpi;
			// defining the units after the system DPI
			UNITS["pt"] = new java.lang.Float((float) (logicalInch / 72));
			UNITS["px"] = new java.lang.Float((float) 1);
			UNITS["mm"] = new java.lang.Float((float) (logicalInch / 25.4f));
			UNITS["cm"] = new java.lang.Float((float) (logicalInch / 2.54));
			UNITS["pc"] = new java.lang.Float((float) (logicalInch / 6));
			UNITS["in"] = new java.lang.Float((float) (logicalInch));
			
		}

		// returns the value of pixel in dots for the current DPI
		public static float getPXforPT(float pt)
		{
			// At 96 dpi, 12pt gives 16.
			return (java.lang.Math.round((float) ((pt * logicalInch) / 72)));
		}
		// returns the value of pt in dots for the current DPI
		public static float getPTforPX(float px)
		{
			// At 96 dpi, 16px gives 12.
			return (java.lang.Math.round((float) ((px * 72) / logicalInch)));
		}

        /// <summary>
        /// If parsing returns null, the fields keep their defaults (ABSOLUTE, 0) and no string is
        /// stored.
        /// </summary>
        public LengthUnit(System.String value)
		{
			LengthUnit parse = (LengthUnit)parseCssValue(value, false);
			if (parse != null)
			{
				setString(value);
				this.type = parse.type;
				this.value = parse.value;
				asterisk = parse.asterisk;
			}
		}

		public virtual int getType()
		{
			return type;
		}
		
		public virtual float getValue()
		{
			return value;
		}

        /// <summary>
        /// Makes an absolute pixel length whose string is the decimal integer.
        /// </summary>
        public LengthUnit(int value)
            : this(value.ToString(), value, 0)
		{
		}

        public LengthUnit(System.String strValue, float value, int type)
		{
			setString(strValue);
			this.value = value;
			this.type = type;
		}

        /// <summary>
        /// Defaults give type 0, which is ABSOLUTE, and value 0; the parse methods fill the fields
        /// in from there.
        /// </summary>
        internal LengthUnit()
		{
		}
		
        protected internal override AttributeValue parseCssValue(System.String valueStr, bool important)
		{
			// Handle "inherit" value
			if (System.String.Compare(valueStr, "inherit", true) == 0)
				return AttributeValue.INHERIT;
			
			LengthUnit result = new LengthUnit();
			result.setString(valueStr);
			if (System.String.Compare(valueStr, "auto", true) == 0)
			{
				result.type = AUTO;
				return result;
			}
			// Only the exact text "0" takes this path and returns 0 absolute pixels.
			if (System.String.Equals("0", (System.Object) valueStr))
			{
				return result;
			}
			if (System.String.Equals("*", (System.Object) valueStr))
			{
				result.asterisk = true;
				result.type = REALTIVE;
				result.value = 1;
				return result;
			}

            int l = valueStr.Length;
			// "50%" gives REALTIVE 0.5. A number that cannot be parsed is logged, and the steps
			// below then return null.
			if (valueStr.EndsWith("%"))
			{
				try
				{
					result.value = (float) (java.lang.Float.parseFloat(valueStr.Substring(0, (l - 1) - (0))) / 100);
					result.type = REALTIVE;
					return result;
				}
                catch (System.Exception e)
                {
                    if (Logger.doesLog(Logger.WARNING))
                        Logger.warning(e);
                }
            }
			valueStr = valueStr.Trim();
			l = valueStr.Length;
			// An all-blank string gives null; otherwise the check reads the first character.
			if (l == 0)
				return null;
			int c = (int) valueStr[0];
			if (!System.Char.IsDigit((char) c) && c != '.' && c != '+' && c != '-')
			{
				return null;
			}
			System.String first, second;
			// The last two characters become the unit. "12pt" splits into "12" and "pt", and a
			// comma acts as the decimal point ("1,5cm" reads as 1.5). Strings of up to two
			// characters, or ending in a digit, count as pixels: "12" reads as 12px.
			if (valueStr.Length >= 3 && (!System.Char.IsDigit(valueStr[ valueStr.Length - 1])))
			{
				first = valueStr.Substring(0, (l - 2) - (0));
				second = valueStr.Substring((l - 2) - (0), (l)-((l - 2)));
				second = System.Convert.ToString(second).ToLower();
				if(first.Length > 0)
					if (first.IndexOf(',') >= 0)
						first = first.Replace(',', '.');
			}
			else
			{
				first = valueStr;
                second = "px";
			}
			
			java.lang.Float f1 = (java.lang.Float) UNITS[second];
			try
			{
				if (f1 != null)
				{
					// The type stays ABSOLUTE. At 96 dpi, "12pt" gives 16.
					result.value = (float)(java.lang.Float.parseFloat(first) * f1.floatValue());
					return result;
                }
				else if (System.String.Equals(second, "em"))
				{
					// "1.5rem" splits into "1.5r" and "em", so a trailing r marks REM with value
					// 1.5.
					if (first.EndsWith("r"))
					{
						result.type = REM;
						first = first.Substring(0, (first.Length - 1) - (0));
					}
					else
					{
						result.type = EM;
					}
					result.value = java.lang.Float.parseFloat(first);
					return result;
				}
				else if (System.String.Equals(second, "ex"))
				{
					// ex is stored as EM at half its number, so "2ex" becomes EM 1.0.
					result.value = (float) (java.lang.Float.parseFloat(first) * 0.5f);
					result.type = EM;
					return result;
				}
            }
            catch (System.Exception e)
            {
                if (Logger.doesLog(Logger.WARNING))
                    Logger.warning(e);
            }
            // Reached when the unit is unknown or a number failed to parse. It reads the whole
            // trimmed string as an integer, so "12qq" gives null.
            try
            {
                int val = java.lang.Integer.parseInt(valueStr);
                result.value = val;
                result.type = ABSOLUTE;
                return result;
            }
            catch (java.lang.NumberFormatException)
            {
                return null;
            }
		}

        /// <summary>
        /// HTML form: "*", "50%", "%50", or whole pixels with an optional px suffix of any case.
        /// Decimals such as "1.5" fail Integer.parseInt and give null. Other exceptions are logged
        /// as errors.
        /// </summary>
        internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, System.String strValue)
		{
			try
			{
				strValue = strValue.Trim();
				LengthUnit val = new LengthUnit();
				val.setString(strValue);
				if (System.String.Equals("*", (System.Object) strValue))
				{
					val.asterisk = true;
					val.type = REALTIVE;
					val.value = 1;
					return val;
				}
				int len = strValue.Length;
				try
				{
					if (strValue.EndsWith("%"))
					{
						val.value = (float) (java.lang.Float.parseFloat(strValue.Substring(0, (len - 1) - (0))) / 100);
						val.type = REALTIVE;
					}
					else if (strValue.StartsWith("%"))
					{
						val.value = (float) (java.lang.Float.parseFloat(strValue.Substring(1)) / 100);
						val.type = REALTIVE;
					}
					else
					{
						if (System.Convert.ToString(strValue.ToLower()).EndsWith("px"))
						{
							strValue = strValue.Substring(0, (len - 2) - (0)); // allow pixel values ending with 'px'
						}
						int pixels = java.lang.Integer.parseInt(strValue);
						val.value = pixels;
						val.type = ABSOLUTE;
					}
					return val;
                }
                catch (java.lang.NumberFormatException)
                {
                    return null;
                }
            }
            catch (System.Exception e)
            {
                if (Logger.doesLog(Logger.ERROR))
                    Logger.error(e);
				return null;
			}
		}
		
		public virtual bool isAbsolute()
		{
			// EM, EX and REM count as absolute here; only REALTIVE and AUTO do not.
			return (type == REALTIVE || type == AUTO) ? false : true;
		}
		
		public virtual bool isAuto()
		{
			return type == AUTO;
		}
		
		public virtual bool isAsterisk()
        {
            return asterisk;
        }
        
		/// <summary>
		/// REALTIVE multiplies by baseValue (0.5 with a base of 400 gives 200). EM and EX use the
		/// view's font size, and REM uses the root's font size. Each falls back to 16 when
		/// targetView is null; a non-null view is cast to BoxView. EX applies 0.6, and AUTO or any
		/// unknown type gives 0.
		/// </summary>
		public virtual float calculateValue(float baseValue, javax.swing.text.View targetView)
		{
			switch (type)
			{
				
				case ABSOLUTE: 
					return value;
				
				case REALTIVE: 
					return value * baseValue;
				
				case EM: 
					float size = targetView == null ? 16 : ((BoxView) targetView).getFontSize();
					return value * size;
				
				case EX: 
					float size2 = targetView == null ? 16 : ((BoxView) targetView).getFontSize();
					return value * size2 * 0.6f;
				
				case REM: 
					// since CSS 3, rem is realtive to the font-size of the root element
					float size3 = targetView == null ? 16 : ((BoxView) targetView).getHTMLRoot().getFontSize();
					return value * size3;
				
				default: 
					return 0;
				
			}
		}

		/// <summary>
		/// Compares type, value and asterisk only; the stored string and the important flag are
		/// ignored.
		/// </summary>
		public override bool equals(System.Object obj)
		{
			if (obj is LengthUnit)
			{
				LengthUnit test = ((LengthUnit) obj);
				if (test.type != type)
					return false;
				if (test.value != value)
					return false;
				if (test.asterisk != asterisk)
					return false;
				return true;
			}
			return false;
		}
	}
}
