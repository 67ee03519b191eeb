using System.Diagnostics;
using System.Text.RegularExpressions;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.MsiApi;

namespace Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;

/// <summary>
/// Reads an installer file's file version, or its product version when it has no file version; an
/// MSI package's ProductVersion property.
/// </summary>
public class AppInstallerVersionCollector : IAppInstallerVersionCollector
{
    private static readonly Regex LeadingVersion = new(@"^\s*\d+(\.\d+){1,3}");

    public Version? Collect(string installerPath)
    {
        try
        {
            if (IsMsiPackage(installerPath))
            {
                return ParseVersion(MsiApi.ReadProductProperty(installerPath, "ProductVersion"));
            }

            var versionInfo = FileVersionInfo.GetVersionInfo(installerPath);

            return ParseVersion(versionInfo.FileVersion) ?? ParseVersion(versionInfo.ProductVersion);
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, $"Something went wrong while reading the version of \"{installerPath}\".");
        }

        return null;
    }

    /// <summary>
    /// The leading dotted number of a version text such as "1.2.3.4 (release)" or "1.2.3+abc", with
    /// a missing part as 0; null when the text does not start with one.
    /// </summary>
    internal static Version? ParseVersion(string? versionText)
    {
        var match = LeadingVersion.Match(versionText ?? string.Empty);

        return match.Success && Version.TryParse(match.Value, out var version)
            ? new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0))
            : null;
    }

    internal static bool IsMsiPackage(string installerPath) =>
        string.Equals(Path.GetExtension(installerPath), ".msi", StringComparison.OrdinalIgnoreCase);
}
