/*
 * Holds the main window's skin and background kind and raises PropertyChanged on each set of
 * either one. Bound views then restyle when a stage changes them.
 */
using System.ComponentModel;
using Installer.Models.Enums;
using Installer.Models.ServiceModels;
using Installer.Utilities;

namespace Installer.ViewModels;

/// <summary>
/// The skin and background of the main window, shared by all stages.
/// </summary>
public class GeneralViewModel : SingletonBase<GeneralViewModel>, INotifyPropertyChanged
{
    private InstallerSkinModel? _installerSkin;
    private BackgroundType _backgroundType;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Starts as null until a skin is assigned.
    /// </summary>
    public InstallerSkinModel? InstallerSkin
    {
        get => _installerSkin;
        set
        {
            _installerSkin = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(InstallerSkin)));
        }
    }

    /// <summary>
    /// The setter raises the event on every assignment, including one that repeats the current
    /// value.
    /// </summary>
    public BackgroundType BackgroundType
    {
        get => _backgroundType;
        set
        {
            _backgroundType = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BackgroundType)));
        }
    }
}
