/*
 * Declares a single operation, cancel, for a controller.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.lib.swing.progress
{
    [SourceFile("SourceFile")]
    public interface IProgressController
    {
        void cancel();
    }
}
