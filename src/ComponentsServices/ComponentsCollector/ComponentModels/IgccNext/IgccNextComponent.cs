using System.ComponentModel;
using System.Runtime.CompilerServices;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstaller;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextTypeDefiner;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;

/// <summary>
/// Add-on model of the control center, the head of its group: its name is the group name. The
/// installer path has to be assigned before any other member is used.
/// </summary>
public sealed class IgccNextComponent : IIgccNextComponent
{
    private readonly IIgccNextInstallPossibilityManager _igccNextInstallPossibilityManager;
    private readonly IAppInstallerVersionCollector _appInstallerVersionCollector;
    private readonly IAppInstalledVersionCollector _appInstalledVersionCollector;
    private readonly IIgccNextVisibilityManager _igccNextVisibilityManager;
    private readonly IIgccNextInstaller _igccNextInstaller;
    private readonly IIgccNextTypeDefiner _igccNextTypeDefiner;
    private string? _version;
    private string? _existingVersion;
    private bool _isSelected;
    private bool _isSubComponent;
    private bool _isCheckboxBlocked;

    public IgccNextComponent(
        IIgccNextInstallPossibilityManager igccNextInstallPossibilityManager,
        IAppInstallerVersionCollector appInstallerVersionCollector,
        IAppInstalledVersionCollector appInstalledVersionCollector,
        IIgccNextVisibilityManager igccNextVisibilityManager,
        IIgccNextInstaller igccNextInstaller,
        IIgccNextTypeDefiner igccNextTypeDefiner)
    {
        _igccNextInstallPossibilityManager = igccNextInstallPossibilityManager;
        _appInstallerVersionCollector = appInstallerVersionCollector;
        _appInstalledVersionCollector = appInstalledVersionCollector;
        _igccNextVisibilityManager = igccNextVisibilityManager;
        _igccNextInstaller = igccNextInstaller;
        _igccNextTypeDefiner = igccNextTypeDefiner;
        // Starts selected, like the support assistant.
        IsSelected = true;
    }

    public string InstallerPath { get; set; }

    public string GroupName
    {
        get { return Lang.InventedName_GraphicsCommandCenterNextLabel; }
    }

    public string Name
    {
        get { return Lang.InventedName_GraphicsCommandCenterNextLabel; }
    }

    /// <summary>
    /// Has no link, so the empty string is returned.
    /// </summary>
    public string Link
    {
        get { return string.Empty; }
    }

    /// <summary>
    /// Read once and cached; the default label is cached when no version is found.
    /// </summary>
    public string Version
    {
        get
        {
            return _version ??= (_appInstallerVersionCollector.Collect(InstallerPath)?.ToString()
                                ?? Lang.SetupComponentsSelectView_DefaultVersionLabel);
        }
    }

    /// <summary>
    /// Cached the same way as Version.
    /// </summary>
    public string ExistingVersion
    {
        get
        {
            return _existingVersion ??= (
                _appInstalledVersionCollector.Collect(InstallerPath)?.ToString() ??
                Lang.SetupComponentsSelectView_DefaultVersionLabel
            );
        }
    }

    /// <summary>
    /// Just before the support assistant (3); the graphics driver component uses 0.
    /// </summary>
    public int? DisplaySequence { get { return 2; } }

    /// <summary>
    /// Judged from the installer file's size on each read.
    /// </summary>
    public bool IsArcLiteInstaller
    {
        get { return _igccNextTypeDefiner.IsArcLiteInstaller(InstallerPath); }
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

    public IOperationResult ComponentResult { get; set; }

    /// <summary>
    /// Needs no other component; other add-ons of its group need this one.
    /// </summary>
    public Type[] OtherComponentsNeeded { get { return Array.Empty<Type>(); } }

    /// <summary>
    /// Blocks the calling thread until the async check completes.
    /// </summary>
    public bool IsInstallationPossible() { return _igccNextInstallPossibilityManager.IsPossibleAsync(InstallerPath).GetAwaiter().GetResult(); }

    public IOperationResult ExecuteInstallation() { return _igccNextInstaller.Install(InstallerPath); }

    /// <summary>
    /// Blocks the calling thread until the async check completes.
    /// </summary>
    public bool CanDisplayOnUi() { return _igccNextVisibilityManager.CanBeVisibleAsync(InstallerPath).GetAwaiter().GetResult(); }

    public event PropertyChangedEventHandler? PropertyChanged;

    private void OnPropertyChanged([CallerMemberName] string name = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
