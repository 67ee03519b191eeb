/*
 * Wraps one device's data bundle with a selection flag for the uninstall list, and raises
 * PropertyChanged whenever the flag is set so that a bound checkbox or an observing collection can
 * update.
 */
using System.ComponentModel;
using Installer.Core.Models;

namespace Installer.Models.StageHelpers;

/// <summary>
/// A device on the uninstall stage, with its checkbox.
/// </summary>
public class DeviceToUninstall : INotifyPropertyChanged
{
    private bool _isSelected;

    public DeviceToUninstall(DeviceDataBundle deviceData) => DeviceData = deviceData;

    public event PropertyChangedEventHandler? PropertyChanged;

    public DeviceDataBundle DeviceData { get; }

    /// <summary>
    /// A device without a display name shows as an empty string, never null.
    /// </summary>
    public string DisplayName => DeviceData.Device.DisplayName ?? string.Empty;

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            _isSelected = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
        }
    }
}
