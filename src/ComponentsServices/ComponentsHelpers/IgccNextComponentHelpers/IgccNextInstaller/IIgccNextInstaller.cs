/*
 * Installs IgccNext synchronously, unlike the Eg installer, and returns an operation result.
 */
using Installer.Core.Models.Results;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstaller;

public interface IIgccNextInstaller
{
    IOperationResult Install(string installerPath);
}
