/*
 * Hands out characters from a fixed string by advancing one position index, without locking. Reads
 * return -1 once the index reaches the length, and close jumps it to the end.
 */
namespace cytanor.lib.json
{
  using System;

  /// <summary>
  /// An unsynchronized reader over a string.
  /// </summary>
  public class FastStringReader : java.io.Reader
  {
    private readonly string str;

    private readonly int length;

    private int pos;

    public FastStringReader(string str)
    {
      this.str = str;
      this.length = str.Length;
    }

    public override int read(char[] cbuf, int off, int len)
    {
      if (length <= pos)
      {
        return -1;
      }
      // Limits the copy to what remains, e.g. length 10, pos 8, len 5 copies 2.
      int count = Math.Min(length - pos, len);
      str.CopyTo(pos, cbuf, off, count);
      pos += count;
      return count;
    }

    public override int read()
    {
      if (length <= pos)
      {
        return -1;
      }
      return str[pos++];
    }

    public override void close()
    {
      pos = length;
    }
  }
}
