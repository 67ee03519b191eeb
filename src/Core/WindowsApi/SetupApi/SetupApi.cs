namespace Installer.Core.WindowsApi.SetupApi;

/// <summary>
/// SetupAPI's non-interactive flag, which stops SetupAPI from showing dialogs in this process.
/// </summary>
public static class SetupApi
{
    public static bool GetNonInteractiveModeFlag() => SetupApiNativeMethods.SetupGetNonInteractiveMode();

    public static void SetNonInteractiveModeFlag(bool nonInteractive) =>
        SetupApiNativeMethods.SetupSetNonInteractiveMode(nonInteractive);
}
