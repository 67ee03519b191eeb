/*
 * Performs two independent cleanup steps for closing: deleting the temporary folder through the
 * temp-folder manager, and removing a setup registry value. Each step logs its start, and any
 * exception is logged with its own message and swallowed, so one failing step does not stop a
 * caller from running the other.
 */
using Installer.Core.Services.ResourcesManagers.TemporaryFolderManager;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ApplicationServices.AppCloser;

/// <summary>
/// Do all necessary clean up actions on closing.
/// </summary>
public class PlatformCleaner : IPlatformCleaner
{
    private readonly ITempFolderManager _tempFolderManager;

    /// <summary>
    /// Initializes a new <see cref="PlatformCleaner"/> class.
    /// </summary>
    /// <param name="tempFolderManager">The <see cref="ITempFolderManager"/>.</param>
    /// <exception cref="ArgumentNullException">If any of passed arguments are null.</exception>
    public PlatformCleaner(ITempFolderManager tempFolderManager)
    {
        _tempFolderManager = tempFolderManager ?? 
                             throw new ArgumentNullException(nameof(tempFolderManager));
    }

    /// <inheritdoc />
    public void CleanUpTemporaryLocations()
    {
        try
        {
            Logger.Message("Cleaning temporary folders...");
            _tempFolderManager.DeleteTempFolder();
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, "Something went wrong during clean up of the temporary locations.");
        }
    }

    /// <inheritdoc />
    public void CleanUpRegistryKeys()
    {
        try
        {
            Logger.Message("Cleaning registry keys...");

            // CreateSubKey opens the key for writing and creates it if absent. Under LocalMachine
            // this needs elevated rights; without them it throws, and the catch logs it.
            using var setupRegKey = Microsoft.Win32.Registry
                .LocalMachine
                .CreateSubKey(
                    @"Software\Microsoft\Windows\CurrentVersion\Setup", true);

            // DeleteValue throws when LogLevel is not present, and that case also ends in the
            // logged catch.
            setupRegKey?.DeleteValue("LogLevel");
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, "Something went wrong during clean up of registry keys.");
        }
    }
}
