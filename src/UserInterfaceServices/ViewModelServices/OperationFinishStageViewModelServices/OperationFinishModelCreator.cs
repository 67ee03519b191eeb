/*
 * Builds the model for the operation finish view by asking separate services for the header, the
 * description text and the component list. Another service then adjusts element properties on the
 * finished model. A null payload or an exception from any service is logged. The result is then a
 * model carrying only the fatal failure header, with description and components left at their
 * defaults.
 */
using Installer.Core.Utilities.Logging;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ComponentsCollector;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.HeaderCreator;
using Installer.Models.InstallationStages;
using Lang = Installer.Core.Resources.Languages.Lang;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices;

public class OperationFinishModelCreator : IOperationFinishModelCreator
{
    private readonly IHeaderCreator _headerCreator;
    private readonly IDescriptionCreator _descriptionCreator;
    private readonly IComponentsCollector _componentsCollector;
    private readonly IElementsPropertiesSetter _elementsPropertiesSetter;

    public OperationFinishModelCreator(
        IHeaderCreator headerCreator,
        IDescriptionCreator descriptionCreator,
        IComponentsCollector componentsCollector,
        IElementsPropertiesSetter elementsPropertiesSetter)
    {
        _headerCreator = headerCreator;
        _descriptionCreator = descriptionCreator;
        _componentsCollector = componentsCollector;
        _elementsPropertiesSetter = elementsPropertiesSetter;
    }

    public OperationFinishModel Create(OperationFinishPayLoad operationFinishPayLoad)
    {
        try
        {
            if (operationFinishPayLoad == null)
            {
                throw new ArgumentNullException(nameof(operationFinishPayLoad));
            }

            // Initializer assignments run in written order, so the header service is called before
            // the description and component services; an exception in any of them skips the rest.
            var operationFinishModel = new OperationFinishModel
            {
                Header = _headerCreator.Create(operationFinishPayLoad),
                Description = _descriptionCreator.Create(operationFinishPayLoad),
                Components = _componentsCollector.Collect(operationFinishPayLoad)
            };

            // Runs only after the model is built, because the setter receives the populated model
            // together with the payload.
            _elementsPropertiesSetter.Set(operationFinishPayLoad, operationFinishModel);

            return operationFinishModel;
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while creating operation complete model.");
        }

        // HeaderCreator handles its own errors, but failures here replace the whole model,
        // discarding any header already computed.
        return new OperationFinishModel
        {
            Header = Lang.ExceptionView_FatalfailureHeader
        };
    }
}
