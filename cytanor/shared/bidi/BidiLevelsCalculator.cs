using System;
using java.lang;
using java.text;

namespace cytanor.shared.bidi
{
	//////////////////////////////////////////////////////
	// Levels are numbers calculated by the Unicode Bidi
	// algorithm, refer to:
	// http://www.unicode.org/reports/tr9/
	/////////////////////////////////////////////////////

	public class BidiLevelsCalculator : java.lang.Object
	{
		// return a byte array with the number of
		// characters in <text> , each corresponds to the level of
		// the character.
		// 0, is for numbers and letters
		// 1, is for right to left, above that are the overriding rightToLeft
		public static byte[] getLevels(string text, int defaultDirection)
		{
			// The levels are expanded from runs to one byte per character. Each run's limit is
			// exclusive, so it fills indexes from the previous limit up to limit minus 1.
			Bidi bidi = new Bidi(text, defaultDirection);
			// The array has the length reported by Bidi, and callers compare this with the text
			// length before using it.
			byte[] levels = new byte[bidi.getLength()];
			int numOfRuns = bidi.getRunCount();
			int charCounter = 0;
			for (int i = 0; i < numOfRuns; ++i)
			{
				int limit = bidi.getRunLimit(i) ;
				int level = bidi.getRunLevel(i);
				while (charCounter < limit)
					levels[charCounter++] = (byte)level;
			}

			return levels;        
		}

	}

}
