/*
 * Builds the RTF list table entry for one list style and the per-paragraph list markup that refers
 * to it. Calls made for each bullet or paragraph (SetLevelType, SetFirstLineX, FindLevelByX,
 * WriteListText, WriteParagraphIndent) collect per-level types, start values and x positions into
 * nine slots. Those calls take 1-based levels and store them at index level-1, with -1 marking an
 * unset position, start value or font. WriteListDefinition then fills untyped levels and emits the
 * \list group from the collected state. Start values are gathered in WriteListText, so they appear
 * in the definition only if the list text was written first.
 */
namespace cytanor.report.renderer.rtf{
	public class RtfListWriter : global::java.lang.Object{
		/// <summary>
		/// Set by the first SetLevelType call for a level; later calls for that level are ignored.
		/// </summary>
		private bool[] levelDefined;
		private int[] levelTypes;
		/// <summary>
		/// -1 means unset; otherwise it holds the smallest value written for that level.
		/// </summary>
		private int[] startValues;
		private byte[][] levelTexts;
		private int[] levelTextLengths;
		/// <summary>
		/// 1-based position of the number placeholder inside the level text, or 0 for bullet
		/// levels.
		/// </summary>
		private int[] levelNumberPositions;
		/// <summary>
		/// Bullet x positions, normally relative to basePositionX.
		/// </summary>
		private int[] firstLineX;
		private int[] textX;
		private int[] fontIds;
		private int listStyleId;
		private int listId;
		private int basePositionX;
		/// <summary>
		/// Once nonzero, WriteParagraphIndent writes the stored first-line x directly as \fi.
		/// </summary>
		private int firstLineOverride;
		private bool skipHeader;
		private FontTableWriter fontTable;

		protected internal virtual bool GetSkipHeader(){
			return skipHeader;
		}

		internal virtual void WriteListDefinition(global::cytanor.shared.utils.MemoryStream ms){
			var previousType = 0;
			// An undefined level inherits the type of the nearest defined level above it, or 0 if
			// none; e.g. level 0 of type 2 and undefined level 1 give level 1 type 2.
			for(var level = 0; level < 9; level += 1){
				if(!levelDefined[level]){
					levelTypes[level] = previousType;
					if(BaseUtils.isWarning()){
						BaseUtils.warning("(0-based) level " + level + " is not defined");
					}
				}
else{
					previousType = levelTypes[level];
				}
			}
			// Must run after the gap filling because the texts depend on the final types.
			BuildLevelTexts();
			WriteListHeader(ms);
			for(var level = 0; level < 9; level += 1){
				WriteListLevel(level, ms);
			}
			WriteListFooter(ms);
		}

		internal virtual void WriteListOverride(global::cytanor.shared.utils.MemoryStream ms){
			ms.write(BaseUtils.getBytes("{\\listoverride\\listid"));
			ms.writeIntAsString(listId);
			ms.write(BaseUtils.getBytes("\\listoverridecount0\\ls"));
			ms.writeIntAsString(listStyleId);
			// 125 is '}', closing the override group.
			ms.write(125);
		}

		internal virtual void WriteListText(global::cytanor.report.layout.BulletChunk chunk, int level, global::cytanor.shared.utils.MemoryStream ms){
			ms.write(BaseUtils.getBytes("{\\listtext\\pard\\plain "));
			var type = levelTypes[level - 1];
			// Types 0 to 2 print the value followed by "."; types 3 and 4 fall through to the
			// switch and print the default bullet.
			if(IsNumbered(type) && type != 3 && type != 4){
				// The first value becomes the start, and later ones keep the minimum, e.g. values
				// 3 then 1 leave 1.
				if(startValues[level - 1] == -1){
					startValues[level - 1] = chunk.getValue();
				}
else{
					startValues[level - 1] = global::java.lang.Math.min(startValues[level - 1], chunk.getValue());
				}
				var text = global::cytanor.report.layout.ListChunk.FormatValue(chunk.getValue(), chunk.GetOffset2()) + ".";
				ms.write(BaseUtils.getBytes(text));
			}
			else{
				switch(type){
				case -2:
				{
					ms.write(BaseUtils.getBytes("\\u-3929 ?;"));
					break;
				}
				case 18:
				{
					ms.write(BaseUtils.getBytes("o"));
					break;
				}
				default:
				{
					ms.write(BaseUtils.getBytes("\\u-3913 ?;"));
					break;
				}
				}
			}
			ms.write(BaseUtils.getBytes("\\tab}\\plain\\ql"));
		}

		internal virtual void SetLevelType(int code, int level){
			if(!levelDefined[level - 1]){
				var type = global::cytanor.report.layout.RtfParser.MapControlCode(code);
				levelTypes[level - 1] = type;
				levelDefined[level - 1] = true;
			}
		}

		internal virtual void SetFirstLineX(int x, int level){
			// A negative x is clamped to 0 with a warning.
			if(x < 0){
				if(BaseUtils.isWarning()){
					BaseUtils.warning("bullet position x = " + x);
				}
				x = 0;
			}
			// The first x seen is stored relative to the base, e.g. x = 1440 with base 360 stores
			// 1080; later differing values only warn.
			if(firstLineX[level - 1] == -1){
				firstLineX[level - 1] = x - basePositionX;
			}
else{
				if(firstLineX[level - 1] != x - basePositionX && BaseUtils.isWarning()){
					BaseUtils.warning("bullet position x=" + x + "<> xpos=" + basePositionX + '+' + firstLineX[level - 1]);
				}
			}
		}

		internal virtual void WriteParagraphIndent(int x, int level, global::cytanor.shared.utils.MemoryStream ms){
			if(x < 0){
				if(BaseUtils.isWarning()){
					BaseUtils.warning("text position x=" + x);
				}
				x = 0;
			}
			if(textX[level - 1] == -1){
				textX[level - 1] = x - basePositionX;
			}
else{
				if(level < textX.Length && textX[level] != x && BaseUtils.isWarning()){
					BaseUtils.warning("bullet position x=" + x + "<> xPos=" + basePositionX + '+' + textX[level]);
				}
			}
			// \fi is the bullet offset from the text indent, e.g. firstLineX 360 and textX 720
			// give \fi-360\li720\tx720.
			var leftIndent = textX[level - 1];
			var firstIndent = firstLineX[level - 1] - leftIndent;
			if(firstLineOverride > 0){
				firstIndent = firstLineX[level - 1];
			}
			ms.write(BaseUtils.getBytes("\\fi"));
			ms.writeIntAsString(firstIndent);
			ms.write(BaseUtils.getBytes("\\li"));
			ms.writeIntAsString(leftIndent);
			ms.write(BaseUtils.getBytes("\\tx"));
			ms.writeIntAsString(leftIndent);
			ms.write(BaseUtils.getBytes("\\ls"));
			ms.writeIntAsString(listStyleId);
			ms.write(BaseUtils.getBytes("\\ilvl"));
			// \ilvl takes the 0-based level.
			ms.writeIntAsString(level - 1);
		}

		protected internal virtual void SetSkipHeader(bool skip){
			skipHeader = skip;
		}

		internal virtual int GetFirstLineX(int level){
			// Out-of-range or unset levels report 0.
			if(level <= 0 || level > 9){
				return 0;
			}
			if(firstLineX[level - 1] == -1){
				return 0;
			}
			return firstLineX[level - 1];
		}

		internal RtfListWriter(int styleId, int baseX, FontTableWriter fonts){
			firstLineOverride = 0;
			skipHeader = false;
			fontTable = fonts;
			basePositionX = baseX;
			listStyleId = styleId;
			listId = styleId + 10;
			levelDefined = new bool[9];
			levelTypes = new int[9];
			startValues = new int[9];
			firstLineX = new int[9];
			textX = new int[9];
			levelTexts = new byte[9][];
			levelTextLengths = new int[9];
			levelNumberPositions = new int[9];
			fontIds = new int[9];
			// -1 marks the per-level values as unset.
			for(var level = 0; level < 9; level += 1){
				levelDefined[level] = false;
				firstLineX[level] = -1;
				textX[level] = -1;
				fontIds[level] = -1;
				startValues[level] = -1;
			}
			skipHeader = false;
		}

		internal virtual int GetListStyleId(){
			return listStyleId;
		}

		internal virtual int GetBasePositionX(){
			return basePositionX;
		}

		/// <summary>
		/// Numbered types get the placeholder byte \'0N (N is the 0-based level) plus ".", giving
		/// length 2 and number position 1; bullet types get one symbol, length 1, and position 0.
		/// </summary>
		private void BuildLevelTexts(){
			var buffer = new global::cytanor.shared.utils.MemoryStream();
			for(var level = 0; level < 9; level += 1){
				var prefix = GetLevelPrefix(levelTypes[level]);
				var suffix = GetLevelSuffix(levelTypes[level]);
				var numbered = IsNumbered(levelTypes[level]);
				var length = 0;
				buffer.setLength(0);
				if(prefix != null){
					buffer.write(BaseUtils.getBytes(prefix));
					length += prefix.Length;
				}
				if(numbered){
					// The position is 1-based, counted after any prefix.
					levelNumberPositions[level] = length + 1;
					WriteHexByte(buffer, level);
					length++;
				}
else{
					levelNumberPositions[level] = 0;
					switch(levelTypes[level]){
					case -2:
					{
						buffer.write(BaseUtils.getBytes("\\u-3929 ?;"));
						break;
					}
					case 18:
					{
						buffer.write(BaseUtils.getBytes("o"));
						break;
					}
					default:
					{
						buffer.write(BaseUtils.getBytes("\\u-3913 ?;"));
						break;
					}
					}
					length++;
				}
				if(suffix != null){
					buffer.write(BaseUtils.getBytes(suffix));
					length += suffix.Length;
				}
				levelTextLengths[level] = length;
				levelTexts[level] = buffer.toByteArray();
			}
		}

		private void WriteListHeader(global::cytanor.shared.utils.MemoryStream ms){
			ms.write(BaseUtils.getBytes("{\\list"));
			ms.write(BaseUtils.getBytes("\\listhybrid"));
		}

		private void WriteListFooter(global::cytanor.shared.utils.MemoryStream ms){
			ms.write(BaseUtils.getBytes("\\listid"));
			ms.writeIntAsString(listId);
			// Writes '}' and a newline.
			ms.write(125);
			ms.write(10);
		}

		private bool IsNumbered(int type){
			switch(type){
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			{
				return true;
			}
			}
			return false;
		}

		private string GetLevelPrefix(int type){
			return null;
		}

		private string GetLevelSuffix(int type){
			string suffix = null;
			switch(type){
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			{
				suffix = ".";
				break;
			}
			}
			return suffix;
		}

		private void WriteListLevel(int level, global::cytanor.shared.utils.MemoryStream ms){
			var type = levelTypes[level];
			int numberFormat;
			// Types -1 and -2 are written with format 23; every other type is written directly as
			// the \levelnfc value.
			if(type == -1 || type == -2){
				numberFormat = 23;
			}
else{
				numberFormat = type;
			}
			var justification = 0;
			ms.write(BaseUtils.getBytes("{\\listlevel\\levelnfc"));
			ms.writeIntAsString(numberFormat);
			ms.write(BaseUtils.getBytes("\\levelnfcn"));
			ms.writeIntAsString(numberFormat);
			ms.write(BaseUtils.getBytes("\\leveljc"));
			ms.writeIntAsString(justification);
			ms.write(BaseUtils.getBytes("\\leveljcn"));
			ms.writeIntAsString(justification);
			// An unset start value falls back to \levelstartat1.
			if(startValues[level] == -1){
				ms.write(BaseUtils.getBytes("\\levelstartat1"));
			}
else{
				ms.write(BaseUtils.getBytes("\\levelstartat"));
				ms.writeIntAsString(startValues[level]);
			}
			ms.write(BaseUtils.getBytes("{\\leveltext"));
			// \leveltext begins with its character length as a hex byte, e.g. \'02 for a numbered
			// level.
			WriteHexByte(ms, levelTextLengths[level]);
			ms.write(levelTexts[level]);
			ms.write(BaseUtils.getBytes(";}{\\levelnumbers"));
			WriteHexByte(ms, levelNumberPositions[level]);
			ms.write(BaseUtils.getBytes(";}"));
			// Bullet levels register a font in the font table: Wingdings for -2, Courier New for
			// 18, and Symbol otherwise.
			if(!IsNumbered(type)){
				string fontName;
				switch(type){
				case -2:
				{
					fontName = "Wingdings";
					break;
				}
				case 18:
				{
					fontName = "Courier New";
					break;
				}
				default:
				{
					fontName = "Symbol";
					break;
				}
				}
				fontIds[level] = fontTable.RegisterFont(fontName, -1);
				ms.write(BaseUtils.getBytes("\\f"));
				ms.writeIntAsString(fontIds[level]);
			}
			ms.write(BaseUtils.getBytes("\\fi"));
			// Unset positions are still -1 here and are written as they stand.
			ms.writeIntAsString(firstLineX[level] - textX[level]);
			ms.write(BaseUtils.getBytes("\\li"));
			ms.writeIntAsString(textX[level]);
			ms.write(BaseUtils.getBytes("\\tx"));
			ms.writeIntAsString(textX[level]);
			ms.write(125);
			ms.write(10);
		}

		private void WriteHexByte(global::cytanor.shared.utils.MemoryStream ms, int value){
			// A value above 255 logs an error and writes nothing for that byte.
			if(value > 255){
				BaseUtils.error("rtf export: hex number > 255: " + value);
			}
else{
				ms.write(BaseUtils.getBytes("\\'"));
				// Pads single digits with '0' (48), e.g. 9 becomes \'09 and 26 becomes \'1a.
				if(value < 16){
					ms.write(48);
				}
				ms.write(BaseUtils.getBytes(global::java.lang.Integer.toHexString(value)));
			}
		}

		internal virtual void SetFirstLineOverride(int x, int level, int overrideValue){
			// A zero override is ignored, and the first x is stored as given, without subtracting
			// basePositionX.
			if(overrideValue != 0){
				if(firstLineX[level - 1] == -1){
					firstLineX[level - 1] = x;
					firstLineOverride = overrideValue;
				}
else{
					if(firstLineX[level - 1] != x && BaseUtils.isWarning()){
						BaseUtils.warning("bullet position x = " + x + "<> xpos=" + basePositionX + '+' + firstLineX[level - 1]);
					}
				}
			}
		}

		/// <summary>
		/// Each unset slot met during the scan is set to this x before the comparison, so a new x
		/// takes the next free level. For example, with base 0, slots [360, -1, …] and x 720, slot
		/// 1 fails and slot 2 takes 720, giving level 2. The method returns -1 only when all nine
		/// slots are set and none matches.
		/// </summary>
		internal virtual int FindLevelByX(int x){
			var found = -1;
			for(var level = 0; level < firstLineX.Length; level += 1){
				if(firstLineX[level] == -1){
					firstLineX[level] = x - basePositionX;
				}
				if(firstLineX[level] == x - basePositionX){
					found = level + 1;
					break;
				}
			}
			return found;
		}
	}
}
