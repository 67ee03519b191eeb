namespace Installer.Core.Services.SystemHelpers.ProcessorClockChecker;

/// <summary>
/// Reads the processor's maximum clock.
/// </summary>
public interface IProcessorClockChecker
{
    /// <summary>
    /// In MHz; null when it cannot be read.
    /// </summary>
    uint? GetProcessorMaxClock();
}
