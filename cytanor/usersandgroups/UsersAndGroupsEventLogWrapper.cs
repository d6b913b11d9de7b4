namespace cytanor.usersandgroups
{
  /// <summary>
  /// This is used to write logs from Users &amp; Groups...
  /// The artificial parameter in the log method is caused by the need to allow plugins to use logging too...
  /// </summary>
  public interface UsersAndGroupsEventLogWrapper
  {
    /// <summary>
    /// Plugins log through this wrapper; args are formatted into message for the given GUID.
    /// </summary>
    void log(UsersAndGroupsEventLog eventLog, cytanor.id.GUID guid, string message, params object[] args);
  }
}
