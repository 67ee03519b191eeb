/*
 * Turns a handled exception type into an error stage model. It finds the first registered
 * exception view for that type and copies its header, description and buttons into a new
 * ErrorStageModel.
 */
using Installer.Core.Models.Enums;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader;

/// <summary>
/// Loads the error stage model from the view of the exception type.
/// </summary>
public class ExceptionViewLoader : IExceptionViewLoader
{
    private readonly IEnumerable<IExceptionViewable> _exceptionViews;

    public ExceptionViewLoader(IEnumerable<IExceptionViewable> exceptionViews)
    {
        _exceptionViews = exceptionViews;
    }

    public ErrorStageModel GetLoadedExceptionModel(HandledExceptionType exceptionType)
    {
        // First throws InvalidOperationException when no view handles this type. If several do,
        // the earliest in enumeration order is used.
        var exceptionView = _exceptionViews.First(view => view.HandledExceptionType == exceptionType);

        return new ErrorStageModel
        {
            Header = exceptionView.Header,
            Description = exceptionView.Description,
            Buttons = exceptionView.Buttons
        };
    }
}
