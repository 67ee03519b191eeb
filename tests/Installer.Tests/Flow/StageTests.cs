using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Models.Enums;
using Installer.Models.InstallationStages;
using Installer.ViewModels.InstallerStages;
using Xunit;

namespace Installer.Tests.Flow;

public class StageTests
{
    [Fact]
    public void ConsentStageShowsTheConsentOfItsTypeWithItsDetailsButton()
    {
        FlowContainer.Build();
        var devices = new AsyncLazy<ICollection<DeviceDataBundle>>(() => Task.FromResult<ICollection<DeviceDataBundle>>(new List<DeviceDataBundle>()));
        var progressStage = new ProgressBarViewModel(new ProgressBarStagePayLoad(devices, DeviceOperationType.Install));

        var stage = new ConsentStageViewModel(new ConsentStagePayLoad(ConsentType.Idca, isRegKeyFixed: true, progressStage));

        Assert.Equal((Lang.ConsentView_IdcaHeader, Lang.ConsentView_IdcaText, Lang.ConsentView_IdcaDetailedText, true),
            (stage.Header, stage.ConsentText, stage.ConsentDetailedText, stage.IsDetailsBtnVisible));
    }

    [Theory]
    [InlineData(HandledExceptionType.UnknownError, nameof(Lang.ExceptionView_FatalfailureHeader),
        nameof(Lang.ExceptionView_FatalFailureDescription), WinExitCodes.Fatal)]
    [InlineData(HandledExceptionType.NeitherSupportedDevicePresentNorDriverUsedByInstaller, nameof(Lang.ExceptionView_NoSupportedDeviceHeader),
        nameof(Lang.ExceptionView_NoSupportedDeviceDescription), WinExitCodes.DeviceMissing)]
    public void ErrorStageShowsTheTextsButtonsAndExitCodeOfItsType(HandledExceptionType type, string header, string description,
        WinExitCodes exitCode)
    {
        FlowContainer.Build();

        var stage = new ErrorStageViewModel(type);

        Assert.Equal((Lang.ResourceManager.GetString(header), Lang.ResourceManager.GetString(description), exitCode),
            (stage.Header, stage.Description, stage.ExitCode));
        var (caption, close) = Assert.Single(stage.Buttons);
        Assert.Equal(Lang.ExceptionView_CloseButton, caption);
        // The close reaches AppCloser, which stops at closing the windows (the WPF assemblies are
        // absent here), logs that and returns, so the exit code is never handed on.
        close.Execute(null);
    }
}
