/*
 * Returns an error stage model loaded for a given handled exception type, synchronously.
 */
using Installer.Core.Models.Enums;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader;

public interface IExceptionViewLoader
{
    ErrorStageModel GetLoadedExceptionModel(HandledExceptionType exceptionType);
}
