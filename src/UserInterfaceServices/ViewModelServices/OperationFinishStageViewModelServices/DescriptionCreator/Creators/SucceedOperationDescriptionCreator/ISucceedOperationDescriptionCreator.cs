/*
 * Builds description text for a successful operation from the finish payload, mirroring the
 * failed-operation creator.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.SucceedOperationDescriptionCreator;

public interface ISucceedOperationDescriptionCreator
{
    string Create(OperationFinishPayLoad operationFinishPayLoad);
}
