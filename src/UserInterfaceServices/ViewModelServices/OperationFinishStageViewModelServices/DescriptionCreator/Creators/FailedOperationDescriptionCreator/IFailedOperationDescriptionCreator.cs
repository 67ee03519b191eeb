/*
 * Builds description text for a failed operation from an operation finish payload, with the same
 * signature as the success creator.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.FailedOperationDescriptionCreator;

public interface IFailedOperationDescriptionCreator
{
    string Create(OperationFinishPayLoad operationFinishPayLoad);
}
