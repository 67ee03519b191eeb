/*
 * Reads the product name of an installer file and looks it up among the programs registered for
 * uninstallation on this machine. It then returns the first registered version that parses. It
 * uses IsMsiPackage and ParseVersion from the installer version collector, so both collectors
 * parse versions the same way. Any exception is logged, and the method returns null.
 */
using System.Diagnostics;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.MsiApi;
using Microsoft.Win32;
using static Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector.AppInstallerVersionCollector;

namespace Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;

/// <summary>
/// Finds the product an installer file installs, by the file's product name (an MSI package's
/// ProductName property), among the programs registered for uninstallation, and returns the
/// version registered there.
/// </summary>
public class AppInstalledVersionCollector : IAppInstalledVersionCollector
{
    /// <summary>
    /// The native uninstall key is read first, then the 32-bit view under WOW6432Node. When both
    /// list the product, the native entry's version wins.
    /// </summary>
    private static readonly string[] UninstallKeyPaths =
    {
        @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",
        @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall"
    };

    public Version? Collect(string installerPath)
    {
        try
        {
            // For a package with the .msi extension, the name comes from its ProductName property.
            // For any other file, it comes from the product name in the file's version resource.
            var productName = IsMsiPackage(installerPath)
                ? MsiApi.ReadProductProperty(installerPath, "ProductName")
                : FileVersionInfo.GetVersionInfo(installerPath).ProductName;
            // A missing or blank name returns null without reading the registry, so an empty name
            // can never match an entry without a DisplayName.
            if (string.IsNullOrWhiteSpace(productName))
            {
                return null;
            }

            // Takes the first entry whose DisplayName equals the name, ignoring case, and whose
            // DisplayVersion parses. An entry with DisplayVersion "2.1" gives 2.1.0.0. An entry
            // with no or unparsable DisplayVersion is skipped, and the search goes on to the next
            // match.
            return ReadUninstallEntries()
                .Where(entry => string.Equals(entry.DisplayName, productName, StringComparison.OrdinalIgnoreCase))
                .Select(entry => ParseVersion(entry.DisplayVersion))
                .FirstOrDefault(version => version != null);
        }
        catch (Exception ex)
        {
            // A failure while reading the file or the registry is logged, and control falls
            // through to the null return.
            Logger.Exception(ex, $"Something went wrong while reading the installed version of \"{installerPath}\".");
        }

        return null;
    }

    /// <summary>
    /// DisplayName and DisplayVersion of every uninstall entry of the machine.
    /// </summary>
    protected virtual IEnumerable<(string? DisplayName, string? DisplayVersion)> ReadUninstallEntries()
    {
        // The entries are collected into a list so that every registry key is disposed before the
        // caller enumerates the result.
        var entries = new List<(string?, string?)>();
        foreach (var uninstallKeyPath in UninstallKeyPaths)
        {
            // A key that does not exist opens as null and then yields no subkey names.
            using var uninstallKey = Registry.LocalMachine.OpenSubKey(uninstallKeyPath);
            foreach (var entryName in uninstallKey?.GetSubKeyNames() ?? Array.Empty<string>())
            {
                using var entry = uninstallKey!.OpenSubKey(entryName);
                // A subkey that cannot be opened, or a value that is missing or not a string,
                // gives null for that field.
                entries.Add((entry?.GetValue("DisplayName") as string, entry?.GetValue("DisplayVersion") as string));
            }
        }

        return entries;
    }
}
