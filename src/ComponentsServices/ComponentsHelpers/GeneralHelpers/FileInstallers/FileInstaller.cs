using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Utilities;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstallers;

/// <summary>
/// Runs an .msi file through the MSI installer and any other file directly, then maps the exit
/// code: 0 is success, 3010 and 1641 success with a reboot required, anything else a failure. A
/// file that cannot be run is a failure too.
/// </summary>
public class FileInstaller : IFileInstaller
{
    private const string MsiFileExtension = ".msi";
    private const int SuccessExitCode = 0;
    private const int SuccessRebootRequiredExitCode = 3010;
    private const int SuccessRebootInitiatedExitCode = 1641;

    private readonly ICommandLineInstaller _commandLineInstaller;
    private readonly IMsiInstaller _msiInstaller;

    public FileInstaller(ICommandLineInstaller commandLineInstaller, IMsiInstaller msiInstaller)
    {
        _commandLineInstaller = commandLineInstaller;
        _msiInstaller = msiInstaller;
    }

    public IOperationResult Install(string filePath, params string[] silentSwitches)
    {
        try
        {
            int exitCode = Path.GetExtension(filePath).Equals(MsiFileExtension, StringComparison.OrdinalIgnoreCase)
                ? _msiInstaller.Install(filePath, silentSwitches)
                : _commandLineInstaller.Install(filePath, silentSwitches);

            return exitCode switch
            {
                SuccessExitCode => ResultHelpers.GetGeneralResult(OperationResult.Success, RebootType.None),
                SuccessRebootRequiredExitCode or SuccessRebootInitiatedExitCode =>
                    ResultHelpers.GetGeneralResult(OperationResult.Success, RebootType.Required),
                _ => ResultHelpers.GetGeneralResult(OperationResult.Failure, RebootType.None, $"Exit code {exitCode}.")
            };
        }
        catch (Exception e)
        {
            Logger.Exception(e, $"Something went wrong while running the installer \"{filePath}\".");
        }

        return ResultHelpers.GetGeneralResult(OperationResult.Failure, RebootType.None);
    }
}
