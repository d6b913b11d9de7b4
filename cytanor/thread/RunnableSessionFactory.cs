namespace cytanor.thread
{
    /// <summary>
    /// This is a factory allow you to register ThreadLocals which are turned over into jobs. 
    /// </summary>
    public interface RunnableSessionFactory
    {
      /// <summary>
      /// Gets or creates the session object.
      /// </summary>
      RunnableSession getOrCreateSession() /*@javax.annotation.Nonnull*/;
    }
}
