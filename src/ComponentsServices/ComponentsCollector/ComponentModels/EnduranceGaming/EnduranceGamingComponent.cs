/*
 * Describes the Endurance Gaming item, which starts selected, is listed under the IGCC Next group
 * label, and declares the IGCC Next component as one it needs. Its possibility check and its
 * installation pass InstallerPath to injected helpers and wait synchronously for their async
 * results.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstaller;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;

public class EnduranceGamingComponent : IEnduranceGamingComponent
{
    private readonly IEgInstallPossibilityManager _egInstallPossibilityManager;
    private readonly IEgInstaller _egInstaller;
    private bool _isSelected;
    private bool _isSubComponent;
    private bool _isCheckboxBlocked;

    public EnduranceGamingComponent(IEgInstallPossibilityManager egInstallPossibilityManager,
        IEgInstaller egInstaller)
    {
        _egInstallPossibilityManager = egInstallPossibilityManager;
        _egInstaller      = egInstaller;
        // Only selection is given a default. The checkbox starts unblocked and the item is not
        // marked as a sub-component.
        IsSelected  = true;
    }

    /// <summary>
    /// The creator sets this after resolution. Both methods below pass it straight through, so it
    /// must be set before either one is called.
    /// </summary>
    public string InstallerPath { get; set; }

    public string GroupName { get { return Lang.InventedName_GraphicsCommandCenterNextLabel;} }

    public string Name { get { return Lang.InventedName_EnduranceGamingLabel;} }

    public string Link { get { return string.Empty;} }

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

    public Type[] OtherComponentsNeeded
    {
        // Each read builds a new one-element array, so a caller that modifies the returned array
        // changes nothing here.
        get { return new[] { typeof(IIgccNextComponent) };}
    }

    /// <summary>
    /// GetAwaiter().GetResult() blocks the calling thread until the task ends and rethrows the
    /// original exception instead of an AggregateException.
    /// </summary>
    public bool IsInstallationPossible() { return _egInstallPossibilityManager.IsPossibleAsync(InstallerPath).GetAwaiter().GetResult(); }

    public IOperationResult ExecuteInstallation() { return _egInstaller.InstallAsync(InstallerPath).GetAwaiter().GetResult(); }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string name = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
