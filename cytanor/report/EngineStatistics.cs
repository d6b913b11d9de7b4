/*
 * Read-only timing figures for a render. CPU time is split into loading, data fetching, main and
 * sub execution, plus totals.
 */
namespace cytanor.report
{
	public interface EngineStatistics
	{
		long getRenderStartDate();

		long getLoadingCpuTime();

		long getDataFetchingCpuTime();

		long getMainExecutionCpuTime();

		long getSubExecutionCpuTime();

		long getTotalCpuTime();

		long getLoadingSystemTime();

		long getDataFetchingSystemTime();

		long getExecutionSystemTime();

		long getTotalSystemTime();
	}
}
