/*
 * Startup step that raises the current process to the High priority class and logs the class the
 * system then reports. It flags its result as ignorable, and failures are logged and reported as
 * false.
 */
using System.Diagnostics;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ApplicationServices.AppStartupPreparer.OtherOperations;

/// <summary>
/// Sets process priority class.
/// </summary>
public class ProcessPrioritySetter : IStartupOperationSync
{
    /// <inheritdoc />
    public int OperationExecutionOrder => 8;

    /// <inheritdoc />
    public bool IgnoreResult => true;

    /// <inheritdoc />
    public bool Execute()
    {
        try
        {
            var currentProcess = Process.GetCurrentProcess();
            currentProcess.PriorityClass = ProcessPriorityClass.High;
            // Refresh drops the Process object's cached data, so the logged priority is read back
            // anew.
            currentProcess.Refresh();

            Logger.Message($"\"{currentProcess.ProcessName}\" process priority class: {currentProcess.PriorityClass}");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, "Something went wrong during setting process priority class.");
        }
        return false;
    }
}
