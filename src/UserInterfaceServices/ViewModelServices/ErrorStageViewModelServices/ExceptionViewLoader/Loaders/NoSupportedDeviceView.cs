using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Services.ApplicationServices.AppCloser;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders;

/// <summary>
/// No device the installer supports and no driver it can uninstall: the installer closes, reporting
/// the device as missing.
/// </summary>
public class NoSupportedDeviceView : ClosingExceptionView
{
    public NoSupportedDeviceView(IAppCloser appCloser) : base(appCloser)
    {
    }

    public override HandledExceptionType HandledExceptionType => HandledExceptionType.NeitherSupportedDevicePresentNorDriverUsedByInstaller;

    public override string Header => Lang.ExceptionView_NoSupportedDeviceHeader;

    public override string Description => Lang.ExceptionView_NoSupportedDeviceDescription;

    public override WinExitCodes ExitCode => WinExitCodes.DeviceMissing;
}
