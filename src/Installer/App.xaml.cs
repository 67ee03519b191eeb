/*
 * Starts the WPF application. OnStartup builds the container, hooks up unhandled-exception
 * handling and runs the start-up operations. It then either creates the update package and exits,
 * or shows the main window and its first stage. Failures inside its try block end in CloseApp with
 * the failure code. OnExit reaches the container statically to clean up temporary locations and
 * registry keys.
 */
using System.Windows;
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.ApplicationServices.AppStartupPreparer;
using Installer.Services.ApplicationServices.AppUnhandledExceptionHandler;
using Installer.Services.ApplicationServices.SpecialModeServices.Modes.CreateMupMode.Copiers;
using Installer.Services.UserInterfaceServices.CustomDialogService;
using Installer.ViewModels;
using Installer.Views;

namespace Installer;

/// <summary>
/// Starts the installer: the start-up operations, then the create-MUP mode or the main window.
/// </summary>
public partial class App : Application
{
    /// <summary>
    /// Brings the main window to the front, centred at the top of the primary screen.
    /// </summary>
    public static void ShowMainWindowOnPrimaryScreenTopCenter()
    {
        var mainWindow = Current?.MainWindow;
        if (mainWindow is null)
        {
            return;
        }

        // Restored first, so that a minimized or maximized window takes the new position.
        mainWindow.WindowState = WindowState.Normal;
        // With a work area 1920 wide starting at 0 and a window 800 wide, Left is 0 + (1920 - 800)
        // / 2 = 560; the work area excludes the taskbar, so the Top below sits under a taskbar
        // docked at the top.
        mainWindow.Left = SystemParameters.WorkArea.Left + (SystemParameters.WorkArea.Width - mainWindow.ActualWidth) / 2;
        mainWindow.Top = SystemParameters.WorkArea.Top;
        mainWindow.Activate();
    }

    protected override async void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        // The container is also stored statically, which OnExit relies on.
        var container = ContainerConfig.Configure();
        container.Resolve<IAppUnhandledExceptionHandler>().SetupExceptionHandling(this);
        // Resolved before the try, so that the catch can use it.
        var appCloser = container.Resolve<IAppCloser>();

        try
        {
            if (!await container.Resolve<IAppStartupOperationsExecutor>().ExecuteOperationsAsync())
            {
                appCloser.CloseApp(WinExitCodes.Failure);
                return;
            }

            var mupDirectory = container.Resolve<IArgsParserService>().ParsedSwitches.CreateMupMode;
            if (mupDirectory is not null)
            {
                // The exit code is Success only when every copier reports true.
                appCloser.CloseApp(await CreateMupAsync(container, mupDirectory) ? WinExitCodes.Success : WinExitCodes.Failure);
                return;
            }

            var mainWindow = new MainWindow();
            // Set before SetOwner, so the dialog service's owner is the window about to be shown.
            MainWindow = mainWindow;
            container.Resolve<ICustomDialogService>().SetOwner(mainWindow);
            mainWindow.Show();
            await MainWindowViewModel.Instance.DisplayStartStageAsync();
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, "Something went wrong while starting the installer.");
            appCloser.CloseApp(WinExitCodes.Failure);
        }
    }

    protected override void OnExit(ExitEventArgs e)
    {
        var platformCleaner = ContainerConfig.Container.Resolve<IPlatformCleaner>();
        platformCleaner.CleanUpTemporaryLocations();
        platformCleaner.CleanUpRegistryKeys();
        base.OnExit(e);
    }

    /// <summary>
    /// Copies every part of the update package into the folder.
    /// </summary>
    private static async Task<bool> CreateMupAsync(IContainer container, string destinationDirectory)
    {
        Logger.Message($"Creating the update package in \"{destinationDirectory}\".");
        Directory.CreateDirectory(destinationDirectory);
        // The copiers run at the same time; an exception from any of them comes out of WhenAll and
        // reaches OnStartup's catch.
        var results = await Task.WhenAll(container.Resolve<IEnumerable<ICopier>>().Select(c => c.CopyAsync(destinationDirectory)));
        return results.All(copied => copied);
    }
}
