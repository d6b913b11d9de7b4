// Stand-in for com.sun.management.OperatingSystemMXBean: the JDK's extended operating-system bean (answered by ManagementFactory's beans).
namespace com.sun.management
{
    public partial interface OperatingSystemMXBean : java.lang.management.OperatingSystemMXBean
    {
        long getTotalPhysicalMemorySize();
        long getFreePhysicalMemorySize();
        long getTotalSwapSpaceSize();
        long getFreeSwapSpaceSize();
        long getCommittedVirtualMemorySize();
        long getProcessCpuTime();
        double getProcessCpuLoad();
        double getSystemCpuLoad();
    }
}
