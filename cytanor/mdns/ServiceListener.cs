/*
 * Declares callbacks for a received service, given two strings and an int, and for received text.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.mdns
{
    [SourceFile("SourceFile")]
    public interface ServiceListener
    {
        void onServiceReceived(string str1, string str2, int i);

        void onTextReceived(string str1, string str2);
    }
}
