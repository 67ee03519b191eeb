/*
 * Installs an MSI file with optional extra arguments and returns an integer code.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstallers;

public interface IMsiInstaller
{
    int Install(string filePath, params string[] additionalParams);
}
