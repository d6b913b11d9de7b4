/*
 * Declares one step of showing something, together with that step's path name.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.lib.search
{
    [SourceFile("SourceFile")]
    public interface ShowStep
    {
        void performShowStep();

        string getPathName();
    }
}
