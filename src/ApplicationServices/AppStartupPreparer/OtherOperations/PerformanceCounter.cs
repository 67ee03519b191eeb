using System.Collections;
using System.Diagnostics;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ApplicationServices.AppStartupPreparer.OtherOperations;

/// <summary>
/// Runs .Net performance contour.
/// </summary>
public class PerformanceCounter : IStartupOperationSync
{
    private const int WarmUpIterations = 1_000;
    private const int BenchTestIterations = 10_000_000;
 
    /// <summary>
    /// Empty bench test list.
    /// </summary>
    private static ArrayList? _benchList;

    /// <summary>
    /// Benchmark test result.
    /// </summary>
    public static TimeSpan? BenchmarkTestResult { get; private set; }

    /// <summary>
    /// Whether the result of the operation is ignored.
    /// </summary>
    public bool IgnoreResult => true;
    
    /// <summary>
    /// Execution order of the operation.
    /// </summary>
    public int OperationExecutionOrder => 8;

    /// <summary>
    /// Runs the benchmark test.
    /// </summary>
    /// <returns>True on success.</returns>
    public bool Execute()
    {
        // Any failure is logged and reported as false; the operation's IgnoreResult is true, so
        // start-up does not stop on it.
        try
        {
            // Priority is raised before timing so the measured loop competes less with other work;
            // it stays raised after the test.
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.High;
            Thread.CurrentThread.Priority = ThreadPriority.Highest;

            var stopWatch = new Stopwatch();

            // A short warm-up run lets the loop code be compiled and loaded before timing, so the
            // measured run is not slowed by that first-time cost.
            FillArray(WarmUpIterations);
            Reset();

            // Collecting, waiting for finalizers and collecting again clears the warm-up garbage,
            // so a collection triggered by it is less likely to land inside the timed run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            stopWatch.Start();
            // Adds ten million references to one string, so the figure covers list growth and
            // allocation, not string creation.
            FillArray(BenchTestIterations);
            stopWatch.Stop();

            BenchmarkTestResult = stopWatch.Elapsed;
            Logger.Message($"Benchmark test result: {stopWatch.Elapsed.TotalMilliseconds} milliseconds ({stopWatch.Elapsed.TotalSeconds} sec).");

            // Drops the ten million item list so it can be collected; only the elapsed time is
            // kept.
            Reset();
            return true;
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, "Something went wrong while running benchmark test.");
        }
        return false;
    }

    /// <summary>
    /// Fills the <see cref="_benchList"/> with strings.
    /// </summary>
    /// <param name="iterations">Number of items to add.</param>
    private static void FillArray(int iterations)
    {
        // A new list is built each call, and the previous one becomes unreachable only once the
        // field is overwritten.
        var arrayList = new ArrayList();

        for (var i = 0; i < iterations; i++)
        {
            arrayList.Add("bench test");
        }

        _benchList = arrayList;
    }

    /// <summary>
    /// Empties the <see cref="_benchList"/>.
    /// </summary>
    private static void Reset()
    {
        _benchList = null;
    }
}
