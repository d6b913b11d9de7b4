/*
 * Declares a component that can be switched into and out of a tristate mode.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.lib.swing.widgets
{
    [SourceFile("SourceFile")]
    public interface TristateComponent
    {
        /// <summary>
        /// A string constant, repeated with the same value in __Fields.
        /// </summary>
        public const string TRISTATE = "TRISTATE";

        bool isTristate();

        void setTristate(bool b);

        [HideFromJava]
        public static class __Fields
        {
            public const string TRISTATE = "TRISTATE";
        }
    }
}
