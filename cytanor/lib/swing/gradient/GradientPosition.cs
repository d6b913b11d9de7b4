/*
 * Declares how the start and end points are found for a given ColorGradientPanel.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.awt;

namespace cytanor.lib.swing.gradient
{
    [SourceFile("SourceFile")]
    public interface GradientPosition
    {
        Point getStart(ColorGradientPanel cgp);

        Point getEnd(ColorGradientPanel cgp);
    }
}
