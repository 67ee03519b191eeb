/*
 * Returns the finish stage description string for a payload, with the same signature as the failed
 * and succeed creators.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator;

public interface IDescriptionCreator
{
    string Create(OperationFinishPayLoad operationFinishPayLoad);
}
