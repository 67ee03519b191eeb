/*
 * Drives the installer's stages through their view models and commands, as the views would. Each
 * container comes from FlowContainer with this test's folder as the installer location and a
 * chosen command line. One Recorder answers for consent, app running, app closing and startup
 * configuration. After each command the test reads the current stage from the static
 * MainWindowViewModel, and outcomes from the recorder's Calls and the finish stage's model.
 * StartAsync runs the command-line preparer before displaying the first stage, so parsed switches
 * are in place when stages are chosen.
 */
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.AppRunner;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Services.Locators.InstallerLocator;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Utilities;
using Installer.Models.InstallationStages;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.ApplicationServices.AppStartupPreparer;
using Installer.Services.ApplicationServices.AppStartupPreparer.OtherOperations;
using Installer.Services.ApplicationServices.SpecialModeServices.Modes.CreateMupMode.Copiers;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;
using Installer.Services.UserInterfaceServices.Helpers;
using Installer.ViewModels;
using Installer.ViewModels.InstallerStages;
using Xunit;

namespace Installer.Tests.Flow;

/// <summary>
/// The stages driven as the views drive them, from the terms to the finish stage. The driver
/// operations fail here: the INF installation loads WPF and the rollback calls SetupAPI.
/// </summary>
public sealed class JourneyTests : IDisposable
{
    /// <summary>
    /// xUnit creates one instance per test, so each test gets its own folder, and Dispose deletes
    /// the folder with its contents.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// A single recorder per test collects, in order, every call made through the four interfaces
    /// it is registered as.
    /// </summary>
    private readonly Recorder _recorder = new();

    public void Dispose() => Directory.Delete(_folder, true);

    /// <summary>
    /// Read through the static main window instance, which is where each command's navigation ends
    /// up.
    /// </summary>
    private static BaseViewModel? CurrentStage => MainWindowViewModel.Instance.CurrentStage;

    [Fact]
    public async Task UpdateWithTheImprovementProgramAsksForConsentThenInstallsAndFinishes()
    {
        // An empty file under the improvement program's installer name is enough for that
        // component to be offered.
        File.WriteAllText(Path.Combine(_folder, Constants.IdcaInstallerFileName), string.Empty);
        // The display device runs the installer's own driver: no consent is asked after the terms.
        Build(FlowContainer.Device(DeviceType.Display));

        // Agreeing to the terms leads to the update stage. The improvement program is its only
        // displayable component and starts unselected.
        await new TermsAndConditionsStageViewModel().AgreeTermsCmd.ExecuteAsync();
        var updateStage = Assert.IsType<UpdateStageViewModel>(CurrentStage);
        var improvementProgram = Assert.IsAssignableFrom<IIdcaComponent>(Assert.Single(updateStage.DisplayableComponents));
        Assert.False(improvementProgram.IsSelected);
        improvementProgram.IsSelected = true;
        // Setting the property and then running the command repeats what a checkbox click does.
        // With the program selected, Start goes to the consent stage.
        updateStage.SwitchCheckBoxStateCmd.Execute(improvementProgram);

        await ((IAsyncCommand)updateStage.StartCmd).ExecuteAsync();
        var consentStage = Assert.IsType<ConsentStageViewModel>(CurrentStage);
        // Accepting records a single consent call. Installation then runs through to the finish
        // stage.
        await ((IAsyncCommand)consentStage.AcceptCmd).ExecuteAsync();

        Assert.Equal(new[] { "consent accepted" }, _recorder.Calls);
        // The progress stage, disposed when the consent stage was shown, ran when displayed.
        var finishStage = Assert.IsType<OperationFinishStageViewModel>(CurrentStage);
        // The driver installation cannot complete in this environment, so the finish stage shows
        // the failure header.
        Assert.Equal(Lang.ExceptionView_InstallationFailedHeader, finishStage.Model.Header);
        // msiexec does not exist here, so the improvement program fails too.
        Assert.Equal(
            new[] { (Lang.InventedName_IntelGraphicsDriverLabel, (bool?)false), (Lang.InventedName_IntelComputingImprovementProgram, false) },
            finishStage.Model.Components.Select(c => (c.ComponentName, c.InstallSuccess)));
    }

    /// <summary>
    /// The devices use a driver but carry ids that no installer INF lists. With none, an error
    /// stage offers a single close button. With one, a message shows and uninstall is enabled at
    /// once. With two, a device list shows and uninstall stays disabled until a device is ticked.
    /// </summary>
    [Theory]
    [InlineData(0, false, false)]
    [InlineData(1, true, false)]
    [InlineData(2, false, true)]
    public async Task StartWithoutSupportedDisplayDeviceOffersToUninstallTheDevicesUsingTheDriver(int devices,
        bool isMessageVisible, bool isSelectionVisible)
    {
        // Enumerable.Range yields indexes 0 to n-1, and each index becomes a distinct device id
        // and instance path.
        await StartAsync(Array.Empty<string>(), Enumerable.Range(0, devices).Select(UnsupportedDeviceWithDriverInUse).ToArray());
        await Assert.IsType<TermsAndConditionsStageViewModel>(CurrentStage).AgreeTermsCmd.ExecuteAsync();

        if (devices == 0)
        {
            // The error stage's only button closes the app, and the recorder notes the close
            // together with its reason.
            Assert.Single(Assert.IsType<ErrorStageViewModel>(CurrentStage).Buttons).Value.Execute(null);
            Assert.Equal(new[] { "close DeviceMissing" }, _recorder.Calls);
            return;
        }

        var uninstallStage = Assert.IsType<UninstallStageViewModel>(CurrentStage);
        Assert.Equal((isMessageVisible, isSelectionVisible, devices == 1),
            (uninstallStage.IsUninstallMessageVisible, uninstallStage.IsSelectionOfDevicesVisible, uninstallStage.UninstallDriverCmd.CanExecute()));
    }

    [Fact]
    public async Task UninstallOfTheTickedDeviceRunsAndFinishes()
    {
        await StartAsync(Array.Empty<string>(), UnsupportedDeviceWithDriverInUse(0), UnsupportedDeviceWithDriverInUse(1));
        await Assert.IsType<TermsAndConditionsStageViewModel>(CurrentStage).AgreeTermsCmd.ExecuteAsync();
        var uninstallStage = Assert.IsType<UninstallStageViewModel>(CurrentStage);
        var canExecuteChanged = 0;
        // Counting the event shows whether ticking a device notifies the view to re-check the
        // uninstall button.
        uninstallStage.UninstallDriverCmd.CanExecuteChanged += (_, _) => canExecuteChanged++;

        // Ticking the second of two devices is what enables uninstall, and it raises
        // CanExecuteChanged exactly once.
        uninstallStage.SwitchSpecificDeviceToUninstallCheckboxCmd.Execute(uninstallStage.AvailableDevicesToUninstall[1]);
        Assert.Equal(1, canExecuteChanged);
        await uninstallStage.UninstallDriverCmd.ExecuteAsync();

        var finishStage = Assert.IsType<OperationFinishStageViewModel>(CurrentStage);
        Assert.Equal(Lang.ExceptionView_UninstallationFailedHeader, finishStage.Model.Header);
        // After a failed uninstall the finish stage offers the download center link.
        Assert.True(finishStage.Model.IsIntelDownloadCenterVisible);
    }

    [Fact]
    public async Task FinishLaunchesTheControlCenterNowOrAfterTheRebootAndCloses()
    {
        // The launcher is created where the finish stage looks for it, under Program Files, and is
        // deleted in finally even when a command throws.
        var launcher = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
            Constants.IntelFolderSubPath, Constants.IgccNextLauncherFileName);
        // GetFullPath normalises the combined path before its folder is created.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(launcher))!);
        File.WriteAllText(launcher, string.Empty);
        var container = Build();
        // Both components are taken from the container with results already set. The finish stage
        // therefore sees a successful driver and control center without running either.
        var driver = container.Resolve<IGfxBlankComponent>().Create();
        driver.ComponentResult = ResultHelpers.GetDriverResult(OperationResult.Success, RebootType.None, null);
        var controlCenter = container.Resolve<IIgccNextComponent>();
        // A small installer is the lite one, which installs the launcher.
        controlCenter.InstallerPath = Path.Combine(_folder, Constants.IgccNextInstallerFileName);
        File.WriteAllText(controlCenter.InstallerPath, string.Empty);
        controlCenter.ComponentResult = ResultHelpers.GetGeneralResult(OperationResult.Success, RebootType.None);
        var finishStage = new OperationFinishStageViewModel(new OperationFinishPayLoad
        {
            DeviceOperationType = DeviceOperationType.Install,
            Components = new List<IComponent> { driver, controlCenter }
        });

        try
        {
            // The three commands each record a pair of calls. Finish runs the launcher and closes
            // with Success. Reboot schedules the launcher for the next start and closes requiring
            // a reboot. Reboot with auto install schedules the installer in StartInstallation mode
            // with /unsigned and closes with the restart code.
            finishStage.FinishCmd.Execute(null);
            finishStage.RebootCmd.Execute(null);
            await ((IAsyncCommand)finishStage.RebootWithAutoInstallCmd).ExecuteAsync();
        }
        finally
        {
            File.Delete(launcher);
        }

        Assert.True(finishStage.Model.IsIgccNextCheckboxVisible);
        // The recorder may report the launcher path unnormalised, so Replace maps it to the full
        // path before comparing.
        Assert.Equal(new[]
            {
                $"run {Path.GetFullPath(launcher)}", "close Success",
                $"run once {Path.GetFullPath(launcher)}", "close SuccessRebootRequired, reboot",
                "run once StartInstallation /unsigned", "close ERROR_RESTART_APPLICATION, reboot"
            },
            _recorder.Calls.Select(c => c.Replace(launcher, Path.GetFullPath(launcher))));
    }

    [Fact]
    public async Task NoExtrasInstallsTheDriverAloneWithoutAskingForConsent()
    {
        File.WriteAllText(Path.Combine(_folder, Constants.IdcaInstallerFileName), string.Empty);
        await StartAsync(new[] { "/noextras" }, FlowContainer.Device(DeviceType.Display, "1.0.0.0"));

        await Assert.IsType<TermsAndConditionsStageViewModel>(CurrentStage).AgreeTermsCmd.ExecuteAsync();
        await ((IAsyncCommand)Assert.IsType<UpdateStageViewModel>(CurrentStage).StartCmd).ExecuteAsync();

        var finishStage = Assert.IsType<OperationFinishStageViewModel>(CurrentStage);
        Assert.Equal(new[] { Lang.InventedName_IntelGraphicsDriverLabel }, finishStage.Model.Components.Select(c => c.ComponentName));
        Assert.Empty(_recorder.Calls);
    }

    [Fact]
    public async Task AutoInstallStartsWithTheTermsAndInstallsOnceTheyAreAgreed()
    {
        // Auto install mode still shows the terms first.
        await StartAsync(new[] { "/autoinstall", Constants.AutoInstallMode_InstallationStage_StartInstallation },
            FlowContainer.Device(DeviceType.Display, "1.0.0.0"));

        // Agreeing goes straight into installation, without the update stage. The install fails
        // here, so the failure header is expected.
        await Assert.IsType<TermsAndConditionsStageViewModel>(CurrentStage).AgreeTermsCmd.ExecuteAsync();

        Assert.Equal(Lang.ExceptionView_InstallationFailedHeader, Assert.IsType<OperationFinishStageViewModel>(CurrentStage).Model.Header);
    }

    [Fact]
    public async Task CreateMupCopiesTheInstallerTheDriverFoldersAndThePackageFile()
    {
        // An INF file in a driver folder marks that folder as part of the installer. The folder is
        // copied under the package's driver subfolder and keeps its own name.
        var driverFolder = Directory.CreateDirectory(Path.Combine(_folder, "Graphics"));
        File.WriteAllText(Path.Combine(driverFolder.FullName, "display.inf"),
            "[Version]\nClass=Display\n[Manufacturer]\nVendor=Models\n[Models]\nDevice=Install, PCI\\VEN_8086&DEV_0001\n");
        File.WriteAllText(Path.Combine(_folder, "Installer.exe"), string.Empty);
        File.WriteAllText(Path.Combine(_folder, "mup.xml"), string.Empty);
        var destination = Directory.CreateDirectory(Path.Combine(_folder, "Package")).FullName;

        // The installer's own INF files are read from the folder.
        var container = ContainerConfig.Configure(builder => builder.RegisterInstance(new InstallerFolder(_folder)).As<IInstallerLocator>());

        // Every registered copier runs at once into the same destination, and each must report
        // success.
        var copied = await Task.WhenAll(container.Resolve<IEnumerable<ICopier>>().Select(c => c.CopyAsync(destination)));

        Assert.All(copied, Assert.True);
        Assert.All(new[] { "Installer.exe", "mup.xml", Path.Combine(Constants.MupPackageDriverSubDirectory, "Graphics", "display.inf") },
            file => Assert.True(File.Exists(Path.Combine(destination, file)), file));
    }

    /// <summary>
    /// The device keeps the installer's driver version from FlowContainer.Device. Its DEV_F00n id
    /// is one that no installer INF lists, which makes it unsupported while its driver is still in
    /// use.
    /// </summary>
    private static IDevice UnsupportedDeviceWithDriverInUse(int index) =>
        ((Device)FlowContainer.Device(DeviceType.Display)) with { HardwareIds = new[] { $@"PCI\VEN_1234&DEV_F00{index}" }, DeviceInstancePath = $"D{index}" };

    private IContainer Build(params IDevice[] devices) => Build(Array.Empty<string>(), devices);

    private IContainer Build(string[] commandLine, params IDevice[] devices) => FlowContainer.Build(builder =>
    {
        // These registrations run after FlowContainer's own, so they replace its defaults. One
        // recorder answers all four interfaces, which puts every call in one ordered list.
        builder.RegisterInstance(new InstallerFolder(_folder)).As<IInstallerLocator>();
        builder.RegisterInstance(new ArgsParser(commandLine)).As<IArgsParserService>();
        builder.RegisterInstance(_recorder).As<IIcipConsentRegKeySetter>().As<IAppRunner>().As<IAppCloser>()
            .As<ISystemStartupConfigurator>();
    }, devices);

    /// <summary>
    /// Starts as the program does: reads the command line, then displays the first stage.
    /// </summary>
    private async Task StartAsync(string[] commandLine, params IDevice[] devices)
    {
        // Of the startup operations only the command-line preparer runs, and it must report
        // success before the first stage is displayed.
        Assert.True(Build(commandLine, devices).Resolve<IEnumerable<IStartupOperation>>().OfType<CommandLinePreparer>().Single().Execute());
        await MainWindowViewModel.Instance.DisplayStartStageAsync();
    }
}
