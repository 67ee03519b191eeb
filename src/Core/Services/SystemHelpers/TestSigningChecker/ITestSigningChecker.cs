namespace Installer.Core.Services.SystemHelpers.TestSigningChecker;

/// <summary>
/// Whether the system accepts test-signed drivers.
/// </summary>
public interface ITestSigningChecker
{
    /// <summary>
    /// Null when it cannot tell.
    /// </summary>
    bool? IsTestSigningEnabled();
}
