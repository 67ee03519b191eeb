using System.Windows.Input;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders;

/// <summary>
/// No device the installer supports and no driver it can uninstall: the installer can only close,
/// reporting the device as missing.
/// </summary>
public class NoSupportedDeviceView : IExceptionViewable
{
    private readonly IAppCloser _appCloser;

    public NoSupportedDeviceView(IAppCloser appCloser)
    {
        _appCloser = appCloser;
    }

    public HandledExceptionType HandledExceptionType => HandledExceptionType.NeitherSupportedDevicePresentNorDriverUsedByInstaller;

    public string Header => Lang.ExceptionView_NoSupportedDeviceHeader;

    public string Description => Lang.ExceptionView_NoSupportedDeviceDescription;

    public Dictionary<string, ICommand> Buttons => new()
    {
        [Lang.ExceptionView_CloseButton] = new RelayCommand(() => _appCloser.CloseApp(ExitCode))
    };

    public WinExitCodes ExitCode => WinExitCodes.DeviceMissing;
}
