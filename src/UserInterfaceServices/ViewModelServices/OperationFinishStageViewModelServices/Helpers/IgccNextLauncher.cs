/*
 * Finds the IgccNext executable under the Program Files folder and either starts it now or
 * registers it to run once after the next system start. The file name depends on whether the
 * component is the lite installer variant. A missing file, a null component or any exception is
 * logged and reported as false, so callers need only the return value.
 */
using File = System.IO.File;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Core.Services.AppRunner;
using Installer.Core.Utilities.Logging;
using Installer.Services.UserInterfaceServices.Helpers;
using Installer.Core.Services.Locators.FileLocator;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

public class IgccNextLauncher : IIgccNextLauncher
{
    private readonly IAppRunner _appRunner;
    private readonly ISystemStartupConfigurator _systemStartupConfigurator;
    private readonly IFileLocator _fileLocator;

    public IgccNextLauncher(
        IAppRunner appRunner,
        ISystemStartupConfigurator systemStartupConfigurator,
        IFileLocator fileLocator)
    {
        _appRunner = appRunner;
        _systemStartupConfigurator = systemStartupConfigurator;
        _fileLocator = fileLocator;
    }


    public bool Launch(IIgccNextComponent igccNextComponent, bool afterReboot)
    {
        try
        {
            if (igccNextComponent == null)
            {
                throw new ArgumentNullException(nameof(igccNextComponent));
            }

            // Environment.SpecialFolder.ProgramFiles follows the bitness of the running process on
            // Windows, so a 32-bit process searches the x86 folder.
            var pathToFiles = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
                Constants.IntelFolderSubPath);

            var igccNextFileName = igccNextComponent.IsArcLiteInstaller
                ? Constants.IgccNextLauncherFileName
                : Constants.IgccNextFileName;

            // FirstOrDefault yields null when the locator finds nothing, which the check below
            // reports as a failed launch.
            var igccNextFilePath = _fileLocator.GetFiles(
                pathToFiles,
                igccNextFileName,
                1).FirstOrDefault();

            Logger.Message($"Arc Control launcher location: \"{igccNextFilePath ?? "NULL"}\"");

            // The existence check is repeated on the returned path, so a path that no longer
            // exists is still rejected.
            if (igccNextFilePath is null || !File.Exists(igccNextFilePath))
            {
                Logger.Error(
                    $"Launching Arc Control failed. File does not exist. Path = \"{igccNextFilePath ?? "NULL"}\"");

                return false;
            }
            
            // With afterReboot the run-once entry gets no arguments; otherwise the result is
            // whatever the app runner reports for starting the file.
            return afterReboot
                ? _systemStartupConfigurator.ConfigureRunOnceForApp(igccNextFilePath, Array.Empty<string>())
                : _appRunner.Run(igccNextFilePath);
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while getting path of the Igcc Next launcher");
        }

        return false;
    }
}
