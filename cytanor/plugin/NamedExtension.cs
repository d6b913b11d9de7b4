namespace cytanor.plugin
{
    /// <summary>
    /// Any extension which wants an individual name should also implements this interface.
    /// </summary>
    public interface NamedExtension
    {
      /// <summary>
      /// Returns the name of the extension.
      /// </summary>
      string getExtensionName() /*@javax.annotation.Nonnull*/;
    }
}
