/*
 * Declares an object with a single init() step.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.lib.swing.control
{
    [SourceFile("SourceFile")]
    public interface Initializable
    {
        void init();
    }
}
