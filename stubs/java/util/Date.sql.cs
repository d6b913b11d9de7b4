// Stand-in for java.util.Date: the minimum java.sql's date types need until the util group's Date lands.
namespace java.util
{
    public partial class Date : java.lang.Object
    {
        private long sqlFastTime;
        public Date(long date) { sqlFastTime = date; }
        public virtual long getTime() => sqlFastTime;
        public virtual void setTime(long time) { sqlFastTime = time; }
        public override int hashCode() => (int)sqlFastTime ^ (int)(sqlFastTime >> 32);
    }
}
