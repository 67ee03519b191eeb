/*
 * Describes the IDCA item for the component list. Unlike the other components here, it starts
 * unselected because the constructor never sets IsSelected. The installer version and the
 * installed version are each looked up from InstallerPath on first read and then cached.
 * Visibility, the possibility check and the installation go to injected helpers, each given
 * InstallerPath, so the path has to be set before any of them or the version getters run.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaVisibilityChecker;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;

public sealed class IdcaComponent : IIdcaComponent
{
    private readonly IIdcaInstallPossibilityManager _idcaInstallPossibilityChecker;
    private readonly IAppInstallerVersionCollector _appInstallerVersionCollector;
    private readonly IAppInstalledVersionCollector _appInstalledVersionCollector;
    private readonly IIdcaVisibilityManager _idcaComponentListVisibilityChecker;
    private readonly IIdcaInstaller _idcaInstaller;
    private string _version;
    private string _existingVersion;
    private bool _isSelected;
    private bool _isSubComponent;
    private bool _isCheckboxBlocked;

    public IdcaComponent(
        IIdcaInstallPossibilityManager idcaInstallPossibilityChecker,
        IAppInstallerVersionCollector appInstallerVersionCollector,
        IAppInstalledVersionCollector appInstalledVersionCollector,
        IIdcaVisibilityManager idcaComponentListVisibilityChecker,
        IIdcaInstaller idcaInstaller
    )
    {
        _idcaInstallPossibilityChecker     = idcaInstallPossibilityChecker;
        _appInstallerVersionCollector    = appInstallerVersionCollector;
        _appInstalledVersionCollector    = appInstalledVersionCollector;
        _idcaComponentListVisibilityChecker = idcaComponentListVisibilityChecker;
        _idcaInstaller                 = idcaInstaller;
    }

    public string InstallerPath { get; set; }

    public string GroupName
    {
        get { return Lang.InventedName_IntelComputingImprovementProgram; }
    }

    public string Name
    {
        get { return Lang.InventedName_IntelComputingImprovementProgram; }
    }

    public string Version
    {
        get
        {
            // The ??= operator caches the first answer. Because the fallback label replaces a null
            // version, the field is filled on the first read as long as that label is not null,
            // and a later change to InstallerPath does not update it. For example, if the
            // collector returns null, the default label is stored and returned from then on.
            return _version ??= (_appInstallerVersionCollector.Collect(InstallerPath)?.ToString()
                                ?? Lang.SetupComponentsSelectView_DefaultVersionLabel);
        }
    }

    public string ExistingVersion
    {
        get
        {
            // This uses the same caching as Version but reports the installed copy. When the
            // collector returns null, the default label is the value that gets cached.
            return _existingVersion ??= (
                _appInstalledVersionCollector.Collect(InstallerPath)?.ToString() ??
                Lang.SetupComponentsSelectView_DefaultVersionLabel
            );
        }
    }

    public string Link
    {
        get { return Lang.Link_IntelComputingImprovementProgram; }
    }

    /// <summary>
    /// Fixed at 4, while IDSA uses 3 and the graphics driver uses 0.
    /// </summary>
    public int? DisplaySequence { get { return 4;} }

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

    /// <summary>
    /// Nothing in this class assigns this property, so it stays null until outside code sets it.
    /// </summary>
    public IOperationResult ComponentResult { get; set; }

    /// <summary>
    /// The result is empty, so IDCA declares no other component that it needs.
    /// </summary>
    public Type[] OtherComponentsNeeded { get { return Array.Empty<Type>(); } }

    public bool IsInstallationPossible() { return _idcaInstallPossibilityChecker.IsPossible(InstallerPath); }

    public IOperationResult ExecuteInstallation() { return _idcaInstaller.Install(InstallerPath); }
    /// <summary>
    /// The visibility helper decides from InstallerPath whether the item is listed at all,
    /// regardless of the selection state.
    /// </summary>
    public bool CanDisplayOnUi() { return _idcaComponentListVisibilityChecker.IsIdcaComponentVisible(InstallerPath); }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string name = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
