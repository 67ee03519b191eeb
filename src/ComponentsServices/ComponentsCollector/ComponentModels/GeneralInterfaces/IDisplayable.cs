/*
 * Extends a component with an optional display position, property change notification, and a test
 * for whether it can be shown.
 */
using System.ComponentModel;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

public interface IDisplayable : IComponent, INotifyPropertyChanged
{
    int? DisplaySequence { get; }

    bool CanDisplayOnUi();
}
