namespace Installer.Core.Services.Locators.LogFileLocator;

/// <summary>
/// The files the installer logs to.
/// </summary>
public interface ILogFileLocator
{
    IEnumerable<string> LogFilePaths { get; }
}
