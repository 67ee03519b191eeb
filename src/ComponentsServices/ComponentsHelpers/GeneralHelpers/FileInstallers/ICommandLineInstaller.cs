/*
 * Runs an installer file with optional extra arguments and returns an integer code.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstallers;

public interface ICommandLineInstaller
{
    int Install(string filePath, params string[] additionalParams);
}
