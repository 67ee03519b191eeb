/*
 * Builds the finish stage header string from an operation finish payload.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.HeaderCreator;

public interface IHeaderCreator
{
    string Create(OperationFinishPayLoad operationFinishPayLoad);
}
