using System.Windows;

namespace Installer.Services.UserInterfaceServices.CustomDialogService;

/// <summary>
/// Shows a registered view for a view model as a modal dialog over the owner window; the view model
/// closes it by raising CloseRequested with the dialog result.
/// </summary>
public class CustomDialogService : ICustomDialogService
{
    private readonly Dictionary<Type, Type> _viewTypes = new();
    private Window? _owner;

    public void Register<TViewModel, TView>() where TViewModel : ICustomDialogClose where TView : ICustomDialog =>
        _viewTypes[typeof(TViewModel)] = typeof(TView);

    public bool? ShowDialog<TViewModel>(TViewModel viewModel) where TViewModel : ICustomDialogClose
    {
        var dialog = (ICustomDialog)Activator.CreateInstance(_viewTypes[typeof(TViewModel)])!;
        dialog.DataContext = viewModel;
        dialog.Owner = _owner;
        dialog.WindowStartupLocation = _owner is null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;

        void OnCloseRequested(object? sender, CustomDialogClosedEventArgs e)
        {
            viewModel.CloseRequested -= OnCloseRequested;
            // Setting the result of a modal window closes it.
            dialog.DialogResult = e.DialogResult;
        }

        viewModel.CloseRequested += OnCloseRequested;
        return dialog.ShowDialog();
    }

    public void SetOwner(Window owner) => _owner = owner;
}
