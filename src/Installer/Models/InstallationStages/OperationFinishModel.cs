/*
 * Holds the finish stage's texts, component rows and button and checkbox flags as bindable
 * properties. Each setter stores its value through Set, which raises PropertyChanged with that
 * property's own name, so a bound view refreshes after any assignment.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Installer.Models.InstallationStages;

/// <summary>
/// State of the finish stage; every property notifies its change.
/// </summary>
public class OperationFinishModel : INotifyPropertyChanged
{
    private string _header = string.Empty;
    private string _description = string.Empty;
    /// <summary>
    /// Starts as an empty list rather than null; adding to or removing from it raises no notice,
    /// only assigning a new list through Components does.
    /// </summary>
    private IList<Component> _components = new List<Component>();
    // Boxed, so that the model can be used without loading the WPF assemblies.
    private object? _contentMargin;
    private Uri? _headerIconImage;
    private bool _isHeaderIconVisible;
    private bool _isFinishBtnVisible;
    private bool _isCloseBtnVisible;
    private bool _isErrorLogBtnVisible;
    private bool _isShowDetailsBtnVisible;
    private bool _isRebootRequired;
    private bool _isRebootWithAutoInstallButtonVisible;
    private bool _isIntelDownloadCenterVisible;
    private bool _isIgccNextCheckboxVisible;
    private bool _isIgccNextCheckboxChecked;
    /// <summary>
    /// Kept apart from IsIgccNextCheckboxVisible and IsIgccNextCheckboxChecked; the model does not
    /// tie the three together, so whoever sets them decides how they relate.
    /// </summary>
    private bool _canDisplayIgccNextCheckbox;

    public event PropertyChangedEventHandler? PropertyChanged;

    public string Header { get => _header; set => Set(ref _header, value); }

    public string Description { get => _description; set => Set(ref _description, value); }

    public IList<Component> Components { get => _components; set => Set(ref _components, value); }

    public Thickness ContentMargin
    {
        // Until a Thickness is assigned the field is null, so the getter returns the default
        // Thickness, zero on every side.
        get => _contentMargin is Thickness margin ? margin : default;
        set => Set(ref _contentMargin, value);
    }

    public Uri? HeaderIconImage { get => _headerIconImage; set => Set(ref _headerIconImage, value); }

    public bool IsHeaderIconVisible { get => _isHeaderIconVisible; set => Set(ref _isHeaderIconVisible, value); }

    public bool IsFinishBtnVisible { get => _isFinishBtnVisible; set => Set(ref _isFinishBtnVisible, value); }

    public bool IsCloseBtnVisible { get => _isCloseBtnVisible; set => Set(ref _isCloseBtnVisible, value); }

    public bool IsErrorLogBtnVisible { get => _isErrorLogBtnVisible; set => Set(ref _isErrorLogBtnVisible, value); }

    public bool IsShowDetailsBtnVisible { get => _isShowDetailsBtnVisible; set => Set(ref _isShowDetailsBtnVisible, value); }

    public bool IsRebootRequired { get => _isRebootRequired; set => Set(ref _isRebootRequired, value); }

    public bool IsRebootWithAutoInstallButtonVisible
    {
        get => _isRebootWithAutoInstallButtonVisible;
        set => Set(ref _isRebootWithAutoInstallButtonVisible, value);
    }

    public bool IsIntelDownloadCenterVisible
    {
        get => _isIntelDownloadCenterVisible;
        set => Set(ref _isIntelDownloadCenterVisible, value);
    }

    public bool IsIgccNextCheckboxVisible { get => _isIgccNextCheckboxVisible; set => Set(ref _isIgccNextCheckboxVisible, value); }

    public bool IsIgccNextCheckboxChecked { get => _isIgccNextCheckboxChecked; set => Set(ref _isIgccNextCheckboxChecked, value); }

    public bool CanDisplayIgccNextCheckbox
    {
        get => _canDisplayIgccNextCheckbox;
        set => Set(ref _canDisplayIgccNextCheckbox, value);
    }

    /// <summary>
    /// Writes and notifies without comparing, so assigning the value already held still raises
    /// PropertyChanged; CallerMemberName fills in the calling property, e.g. setting Header passes
    /// "Header".
    /// </summary>
    private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
    {
        field = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
