/*
 * Sets properties on an operation finish model from its payload, in place, and returns nothing.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter;

public interface IElementsPropertiesSetter
{
    void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel);
}
