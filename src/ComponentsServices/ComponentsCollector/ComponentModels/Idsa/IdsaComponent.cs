/*
 * Describes the IDSA item, which starts selected and appears under the same group label as the
 * Endurance Gaming item. Its installer and installed version strings come from the app version
 * collectors for InstallerPath and are computed once, then cached. Visibility, the possibility
 * check and the installation are handed to injected helpers with InstallerPath, and the
 * installation call returns its result synchronously.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstaller;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaVisibilityChecker;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;

public sealed class IdsaComponent : IIdsaComponent
{
    private readonly IIdsaInstallPossibilityManager _idsaInstallPossibilityChecker;
    private readonly IAppInstallerVersionCollector _appInstallerVersionCollector;
    private readonly IAppInstalledVersionCollector _appInstalledVersionCollector;
    private readonly IIdsaInstaller _idsaInstaller;
    private readonly IIdsaVisibilityManager _idsaVisibilityChecker;
    private string _version;
    private string _existingVersion;
    private bool _isSelected;
    private bool _isSubComponent;
    private bool _isCheckboxBlocked;

    public IdsaComponent(
        IIdsaInstallPossibilityManager idsaInstallPossibilityChecker,
        IAppInstallerVersionCollector appInstallerVersionCollector,
        IAppInstalledVersionCollector appInstalledVersionCollector,
        IIdsaInstaller idsaInstaller,
        IIdsaVisibilityManager idsaVisibilityChecker
    )
    {
        _idsaInstallPossibilityChecker    = idsaInstallPossibilityChecker;
        _appInstallerVersionCollector    = appInstallerVersionCollector;
        _appInstalledVersionCollector    = appInstalledVersionCollector;
        _idsaInstaller              = idsaInstaller;
        _idsaVisibilityChecker = idsaVisibilityChecker;
        // The checkbox is left unblocked, so the user can clear this default selection.
        IsSelected     = true;
    }

    public string InstallerPath { get; set; }

    public string GroupName
    {
        // The group uses the IGCC Next label rather than IDSA's own name, which appears in Name
        // instead.
        get { return Lang.InventedName_GraphicsCommandCenterNextLabel; }
    }

    public string Name
    {
        get { return Lang.InventedName_DriverSupportAssistantLabel; }
    }

    public string Link
    {
        get { return Lang.Link_IntelDriverSupportAssistant; }
    }

    public string Version
    {
        get
        {
            // This is evaluated once, because ??= stores either the collected version or the
            // default label. With a non-null label, the collector is called only on the first
            // read, even when it found nothing.
            return _version ??= (_appInstallerVersionCollector.Collect(InstallerPath)?.ToString()
                                ?? Lang.SetupComponentsSelectView_DefaultVersionLabel);
        }
    }

    public string ExistingVersion
    {
        get
        {
            // This is cached the same way, so InstallerPath must be set before the first read. A
            // value taken before the path was set stays stored.
            return _existingVersion ??= (
                _appInstalledVersionCollector.Collect(InstallerPath)?.ToString() ??
                Lang.SetupComponentsSelectView_DefaultVersionLabel
            );
        }
    }

    /// <summary>
    /// Fixed at 3, between the graphics driver's 0 and IDCA's 4.
    /// </summary>
    public int? DisplaySequence { get { return 3;} }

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
    /// No prerequisites, unlike Endurance Gaming, which lists IGCC Next.
    /// </summary>
    public Type[] OtherComponentsNeeded { get { return Array.Empty<Type>(); } }

    /// <summary>
    /// The check is fully delegated, and this class adds no validation of its own on InstallerPath.
    /// </summary>
    public bool IsInstallationPossible() { return _idsaInstallPossibilityChecker.IsIdsaInstallationPossible(InstallerPath); }

    public IOperationResult ExecuteInstallation() { return _idsaInstaller.Install(InstallerPath); }
    /// <summary>
    /// Visibility is decided independently of IsSelected, so a selected item can still be hidden.
    /// </summary>
    public bool CanDisplayOnUi() { return _idsaVisibilityChecker.IsIdsaComponentVisible(InstallerPath); }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string name = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
