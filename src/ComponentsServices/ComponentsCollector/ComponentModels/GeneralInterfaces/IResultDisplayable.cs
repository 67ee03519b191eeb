/*
 * Adds a settable operation result to a component for storing its outcome.
 */
using Installer.Core.Models.Results;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

public interface IResultDisplayable : IComponent
{
    IOperationResult ComponentResult { get; set; }
}
