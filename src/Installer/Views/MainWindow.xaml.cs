using System.Windows;
using Installer.ViewModels;

namespace Installer.Views;

/// <summary>
/// The installer's window; it shows the current stage.
/// </summary>
public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
        // Closing the window closes the installer. The close runs after the window's own closing,
        // so a close that the installer started has set its exit code first.
        Closed += (_, _) => Dispatcher.BeginInvoke(() => MainWindowViewModel.Instance.CloseAppAsync());
    }
}
