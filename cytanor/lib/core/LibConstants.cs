namespace cytanor.lib.core
{
    /// <summary>
    /// Names of the library's shared images, looked up with LibBase.getIcon.
    /// </summary>
    public sealed class LibConstants : java.lang.Object
    {
        /// <summary>
        /// A transparent image that only reserves icon space.
        /// </summary>
        public const string ICON_EMPTY = "empty.gif";

        private LibConstants()
        {
        }
    }
}
