using cytanor.thread;

namespace cytanor.thread {
  /// <summary>
  /// Redeclares close so that callers need not handle java.io.IOException.
  /// </summary>
  public interface ServerLock : java.io.Closeable
  {
    // close without a checked exception in the signature
    void close();
  }
}
