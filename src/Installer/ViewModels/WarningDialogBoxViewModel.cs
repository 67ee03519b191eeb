/*
 * Exposes the warning model's header, description and OK-button visibility as read-only
 * properties. Pressing OK raises CloseRequested with result true, which the dialog service handles
 * to close the window.
 */
using System.Windows.Input;
using Installer.Models;
using Installer.MVVM.Common;
using Installer.Services.UserInterfaceServices.CustomDialogService;

namespace Installer.ViewModels;

/// <summary>
/// The warning dialog; OK asks the dialog service to close it.
/// </summary>
public class WarningDialogBoxViewModel : BaseViewModel, ICustomDialogClose
{
    private readonly WarningDialogBoxModel _warningDialogBoxModel;

    public WarningDialogBoxViewModel(WarningDialogBoxModel warningDialogBoxModel)
    {
        _warningDialogBoxModel = warningDialogBoxModel;
        // OK is the only way this view model raises CloseRequested; if nothing is subscribed,
        // nothing happens.
        OkCmd = new RelayCommand(() => CloseRequested?.Invoke(this, new CustomDialogClosedEventArgs(true)));
    }

    public event EventHandler<CustomDialogClosedEventArgs>? CloseRequested;

    public string Header => _warningDialogBoxModel.Header;

    public string Description => _warningDialogBoxModel.Description;

    public bool IsOkButtonVisible => _warningDialogBoxModel.IsOkButtonVisible;

    public ICommand OkCmd { get; }
}
