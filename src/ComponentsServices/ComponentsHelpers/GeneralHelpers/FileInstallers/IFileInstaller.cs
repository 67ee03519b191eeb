using Installer.Core.Models.Results;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstallers;

/// <summary>
/// Runs an add-on's installer file, whatever its kind, and reports the outcome as a result.
/// </summary>
public interface IFileInstaller
{
    IOperationResult Install(string filePath, params string[] silentSwitches);
}
