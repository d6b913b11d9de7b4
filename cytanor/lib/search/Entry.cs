/*
 * Declares an item with a display name that show() can display.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.lib.search
{
    [SourceFile("SourceFile")]
    public interface Entry
    {
        string getDisplayName();

        void show();
    }
}
