/*
 * Exposes the component collection as an AsyncLazy from the project's core models, so callers
 * await it rather than reading it directly.
 */
using Installer.Core.Models;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsPreCollector;

public interface IComponentsPreCollector
{
    AsyncLazy<ICollection<IComponent>> PreloadedComponents { get; }
}
