/*
 * Chooses a generic family name of SERIF, SANSSERIF or MONOSPACED from font classification values,
 * where -1 marks a missing value and SANSSERIF is the default.
 */
using System;
namespace cytanor.font.truetype;

[global::IKVM.Attributes.SourceFile("SourceFile")]
public class FontClassifier : global::java.lang.Object
{
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(9)]
    public FontClassifier()
    {
    }

    [global::IKVM.Attributes.LineNumberTable(new byte[]
	{
		159, 137, 65, 70, 103, 99, 100, 109, 106, 135, 
		106, 102, 101, 105, 199, 104, 101, 195, 103, 135
	})]
    public static string ClassifyFamily(int familyClass, int serifStyle, int proportion, bool checkMonospace, bool fixedPitch)
    {
        int monospaceCheck = checkMonospace ? 1 : 0;
        int fixedPitchFlag = fixedPitch ? 1 : 0;
        string family = "SANSSERIF";
        int panoseMonospaced = 0;
        int hasPanose = 0;
        // When all three values are present, serifStyle alone decides serif and familyClass is
        // ignored; styles 1 to 10 count as serif.
        if (familyClass != -1 && serifStyle != -1 && proportion != -1)
        {
            if (serifStyle > 0 && serifStyle < 11)
            {
                family = "SERIF";
            }
            // Both bits of 9 must be set: proportion 9 gives 1, while proportion 3 gives 3 & 9 =
            // 1, which is not 9, so 0.
            panoseMonospaced = ((proportion & 9) == 9) ? 1 : 0;
            hasPanose = 1;
        }
        else
        {
            // Fallback when any value is -1: familyClass 1 to 7 counts as serif.
            if (familyClass != -1 && familyClass > 0 && familyClass < 8)
            {
                family = "SERIF";
            }
        }
        // When classification data is present, fixedPitch must agree with it; for example,
        // fixedPitch true with proportion 3 cancels the monospace result.
        if (monospaceCheck != 0 && hasPanose != 0 && fixedPitchFlag != panoseMonospaced)
        {
            monospaceCheck = 0;
        }
        if (monospaceCheck != 0 && fixedPitchFlag != 0)
        {
            family = "MONOSPACED";
        }
        return family;
    }
}
