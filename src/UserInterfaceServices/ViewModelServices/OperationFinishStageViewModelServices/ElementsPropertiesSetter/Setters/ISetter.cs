/*
 * Defines one property-setting step for the finish model; unlike the consent setters, it has no
 * ordering value.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters;

public interface ISetter
{
    void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel);
}
