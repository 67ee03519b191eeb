/*
 * Pairs view model types with dialog view types, shows a dialog for a view model and returns its
 * nullable result, and sets an owner window.
 */
using System.Windows;

namespace Installer.Services.UserInterfaceServices.CustomDialogService;

public interface ICustomDialogService
{
    void Register<TViewModel, TView>() where TViewModel : ICustomDialogClose where TView : ICustomDialog;

    bool? ShowDialog<TViewModel>(TViewModel viewModel) where TViewModel : ICustomDialogClose;

    void SetOwner(Window owner);
}
