using System.Windows;
using System.Windows.Controls;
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

    /// <summary>
    /// Plays the background video from its start, when it is loaded and each time it ends, so it
    /// loops. A static background leaves the video without a source.
    /// </summary>
    private void RestartBackgroundVideo(object sender, RoutedEventArgs e)
    {
        var video = (MediaElement)sender;
        if (video.Source is null)
        {
            return;
        }

        video.Position = TimeSpan.Zero;
        video.Play();
    }
}
