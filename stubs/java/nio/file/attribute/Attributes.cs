// Stand-in for java.nio.file.attribute: BasicFileAttributes, FileTime, FileAttribute.
namespace java.nio.file.attribute
{
    public partial interface BasicFileAttributes
    {
        FileTime lastModifiedTime();
        FileTime lastAccessTime();
        FileTime creationTime();
        bool isRegularFile();
        bool isDirectory();
        bool isSymbolicLink();
        bool isOther();
        long size();
        object fileKey();
    }
    public partial interface FileAttribute { string name(); object value(); }
    public partial interface FileAttributeView { string name(); }
    public partial interface BasicFileAttributeView : FileAttributeView
    {
        BasicFileAttributes readAttributes();
        void setTimes(FileTime lastModifiedTime, FileTime lastAccessTime, FileTime createTime);
    }

    public sealed partial class FileTime : java.lang.Object, java.lang.Comparable
    {
        private readonly long millis;
        private FileTime(long millis) { this.millis = millis; }
        public static FileTime fromMillis(long value) => new FileTime(value);
        public long toMillis() => millis;
        public int compareTo(object o) => millis.CompareTo(((FileTime)o).millis);
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is FileTime f && f.millis == millis;
        public override int hashCode() => millis.GetHashCode();
        /// <summary>
        /// A fraction keeps three digits here (1500 ms prints 01.500Z, where Java trims it to
        /// 01.5Z), and years outside 1 to 9999 throw instead of printing.
        /// </summary>
        public override string toString() => global::System.DateTimeOffset.FromUnixTimeMilliseconds(millis).UtcDateTime.ToString(millis % 1000 == 0 ? "yyyy-MM-dd'T'HH:mm:ss'Z'" : "yyyy-MM-dd'T'HH:mm:ss.fff'Z'", global::System.Globalization.CultureInfo.InvariantCulture);
    }
}
