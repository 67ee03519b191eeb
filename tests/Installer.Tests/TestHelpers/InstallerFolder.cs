using Installer.Core.Services.Locators.InstallerLocator;

namespace Installer.Tests;

/// <summary>
/// Stand-in for where the installer runs from: a folder of the test's, holding Installer.exe.
/// </summary>
internal sealed class InstallerFolder(string folder) : IInstallerLocator
{
    public string? GetInstallerExeLocation() => folder;

    public string? GetInstallerExeLocationWithFileName() => Path.Combine(folder, "Installer.exe");

    public DirectoryInfo? LocateInstallerDirectory() => new(folder);
}
