/*
 * Represents the graphics driver as a list item that is always displayed and starts selected and
 * locked. Both version strings come from the first bundle the collector reports as supported by
 * the installer. The existing version uses the INF the device currently uses, and the new version
 * uses the matching installer INF. Either one falls back to the default label when any link in the
 * chain is null.
 */
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;

public sealed class GfxBlankComponent : IGfxBlankComponent
{
    private readonly IDeviceBundleCollector _deviceBundleCollector;
    private bool _isSelected;
    private bool _isSubComponent;
    private bool _isCheckboxBlocked;

    public GfxBlankComponent(IDeviceBundleCollector deviceBundleCollector)
    {
        _deviceBundleCollector = deviceBundleCollector;
        IsSelected       = true;
        // Blocking the checkbox keeps the user from clearing the selection. Create builds a new
        // instance that starts with these same defaults.
        IsCheckboxBlocked      = true;
    }

    public string GroupName
    {
        get { return Lang.InventedName_IntelGraphicsDriverLabel; }
    }

    public string Name
    {
        get { return Lang.InventedName_IntelGraphicsDriverLabel; }
    }

    public string Link
    {
        get { return string.Empty; }
    }

    public bool IsCheckboxBlocked
    {
        get { return _isCheckboxBlocked; }
        set
        {
            _isCheckboxBlocked = value;
            OnPropertyChanged();
        }
    }

    public bool IsSubComponent
    {
        get { return _isSubComponent; }
        set
        {
            _isSubComponent = value;
            OnPropertyChanged();
        }
    }

    public bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            _isSelected = value;
            OnPropertyChanged();
        }
    }

    public IOperationResult ComponentResult { get; set; }


    public string ExistingVersion
    {
        get
        {
            // This blocks on the collector's task on every read and caches nothing. An empty
            // bundle list ends with FirstOrDefault returning null, so the default label is
            // returned.
            return _deviceBundleCollector.DisplayAndOtherDevicesSupportedByInstaller.GetAwaiter().GetResult()
                       .FirstOrDefault()?.InfUsedByDevice?.Version?.ToString()
                   ?? Lang.SetupComponentsSelectView_DefaultVersionLabel;
        }
    }

    public string Version
    {
        get
        {
            return _deviceBundleCollector.DisplayAndOtherDevicesSupportedByInstaller.GetAwaiter().GetResult()
                       .FirstOrDefault()?.MatchingInstallerInf?.Version?.ToString()
                   ?? Lang.SetupComponentsSelectView_DefaultVersionLabel;
        }
    }

    /// <summary>
    /// Fixed at 0, while the IDSA component uses 3 and the IDCA component uses 4.
    /// </summary>
    public int? DisplaySequence { get { return 0;} }

    /// <summary>
    /// The new instance shares the collector but none of this instance's selection or checkbox
    /// state.
    /// </summary>
    public IGfxBlankComponent Create() { return new GfxBlankComponent(_deviceBundleCollector); }

    public bool CanDisplayOnUi() { return true; }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName fills in the calling property's name. The setters raise this event even
    /// when the value does not change.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string name = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
