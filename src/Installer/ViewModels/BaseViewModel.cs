using System.ComponentModel;
using Installer.Models.Enums;

namespace Installer.ViewModels;

/// <summary>
/// Base of the view models: property change notification and the step the stage shows on the step
/// bar.
/// </summary>
public abstract class BaseViewModel : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    public virtual LoadingBarStepType AssignedBarStepType => LoadingBarStepType.None;

    protected void OnPropertyChanged(string propertyName) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
