namespace Installer.Core.Services.LoggingServices;

/// <summary>
/// Keeps the localized lines that describe the installation, for the finish stage's details.
/// </summary>
public interface IInstallationDetailsLogger
{
    IReadOnlyList<string> InstallationDetails { get; }

    /// <summary>
    /// Formats the line, logs it and keeps it.
    /// </summary>
    void Log(string format, params object[] args);
}
