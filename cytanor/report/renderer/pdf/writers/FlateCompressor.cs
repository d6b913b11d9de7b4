/*
 * Deflate-compresses a byte array into an in-memory stream and returns the result. A null input
 * throws NullPointerException. Any exception during compression is instead mapped to a Java
 * throwable, its message is passed to BaseUtils.error, and null is returned.
 */
using IKVM.Runtime;

namespace cytanor.report.renderer.pdf.writers {
    public class FlateCompressor:java.lang.Object
    {

        //================================================================================
        // Methods
        //================================================================================

      /// <summary>Create a compressed version of the bytes.</summary>
      /// <param name="barr">[not null] the bytes to compress.</param>
      /// <returns>The new zipped bytes.</returns>
      /// <exception cref="T:java.lang.NullPointerException">If <code>barr</code> is <code>null</code>.</exception>
      public static byte[] Compress(byte[] barr)
      {
        if (barr == null)
        {
          throw new global::java.lang.NullPointerException("Bytes to compress are null!");
        }
        try
        {
          var memoryStream = new cytanor.shared.utils.MemoryStream();
          var deflater = new global::java.util.zip.Deflater();
          var deflaterOutputStream = new global::java.util.zip.DeflaterOutputStream(memoryStream, deflater);
          deflaterOutputStream.write(barr);

          // Closing the DeflaterOutputStream finishes the deflate data and flushes the remaining
          // compressed bytes into memoryStream. Reading memoryStream before this would give
          // truncated output.
          deflaterOutputStream.close();

          // The Deflater was passed in explicitly, so closing the stream does not end it. end()
          // releases its native resources.
          deflater.end();
          return memoryStream.toByteArray();
        }
        catch (global::System.Exception ex)
        {
          var exceptionMapping = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
          var throwable = exceptionMapping;
          BaseUtils.error(global::java.lang.Throwable.instancehelper_getMessage(throwable));
          // Callers receive null instead of an exception, so they must check the result.
          return null;
        }
      }
}
}
