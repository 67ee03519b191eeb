/*
 * Exercises the add-on components through the program's own container. ConfigureContainer rebuilds
 * it with fakes for the installer folder, the present devices, the installed and installer version
 * collectors and the consent registry key; tests then resolve the real collector, installer,
 * sorter, install type definer and update stage. Each test instance gets its own temporary folder,
 * seeded with a display INF by the constructor and deleted in Dispose. _consentAccepted is copied
 * when the container is configured, so it must be set first. A test that changes installed
 * versions displays a new stage to see the change.
 */
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;
using Installer.Core.Services.Locators.InstallerLocator;
using Installer.Core.Services.Readers.DevicesReader;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Utilities;
using Installer.Models.InstallationStages;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstallers;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;
using Installer.Services.ComponentsServices.ComponentsInstaller;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsSorter;
using Installer.ViewModels;
using Installer.ViewModels.InstallerStages;
using Xunit;

namespace Installer.Tests.Components;

/// <summary>
/// The add-on installers are shell scripts in a temporary installer folder; each one appends its
/// file name to a log and exits with the code it was given. The folder also holds a driver INF
/// file that supports the one display device, of generation 12, that the devices stand-in reports.
/// </summary>
public sealed class ComponentsTests : IDisposable
{
    /// <summary>
    /// Versions reports this version for every installer file. An installed version equal to it
    /// counts as equal, a lower one as an update and a higher one as a downgrade, as the install
    /// type theory checks.
    /// </summary>
    private static readonly Version InstallerVersion = new(2, 0);

    /// <summary>
    /// xUnit creates one instance per test, so each test gets a fresh folder.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// Keyed by installer file name; a missing key means not installed. Versions holds this same
    /// dictionary, so entries added later are visible to it.
    /// </summary>
    private readonly Dictionary<string, Version> _installedVersions = new();
    /// <summary>
    /// Passed by value to Recorder in ConfigureContainer, so later changes need a reconfigured
    /// container.
    /// </summary>
    private bool _consentAccepted;

    public ComponentsTests()
    {
        // The hardware ID under Models matches the one display device registered in
        // ConfigureContainer.
        File.WriteAllText(Path.Combine(_folder, "display.inf"),
            "[Version]\nClass=Display\nProvider=Vendor\n[Manufacturer]\nVendor=Models\n" +
            "[Models]\nNew=Install, PCI\\VEN_1234&DEV_4680\n");
    }

    /// <summary>
    /// Each bundled script appends its file name here, so the file lists the installers that ran,
    /// in run order.
    /// </summary>
    private string RanLog => Path.Combine(_folder, "ran.log");

    public void Dispose() => Directory.Delete(_folder, true);

    [Fact]
    public async Task UpdateStageListsTheBundledAddOnsInDisplayOrderAndDescribesTheSelectedOnes()
    {
        // All four add-on scripts exist, each exiting with 0.
        BundleAll();
        // Set before DisplayUpdateStageAsync configures the container, which copies it into
        // Recorder.
        _consentAccepted = true;

        var stage = await DisplayUpdateStageAsync();

        // Each tuple is (name, selected, sub-component), in the order the stage lists them.
        Assert.Equal(new[]
            {
                (Lang.InventedName_GraphicsCommandCenterNextLabel, true, false),
                (Lang.InventedName_DriverSupportAssistantLabel, true, true),
                (Lang.InventedName_EnduranceGamingLabel, true, true),
                (Lang.InventedName_IntelComputingImprovementProgram, true, false)
            },
            stage.DisplayableComponents.Select(c => (c.Name, c.IsSelected, c.IsSubComponent)));
        // The description ends with a newline, so splitting yields a final empty string. The
        // driver line comes right after the header.
        Assert.Equal(
            new[]
            {
                Lang.SetupInfoView_EnumerationHeader, $"- {Lang.InventedName_IntelGraphicsDriverLabel}",
                $"- {Lang.InventedName_GraphicsCommandCenterNextLabel}", $"- {Lang.InventedName_DriverSupportAssistantLabel}",
                $"- {Lang.InventedName_IntelComputingImprovementProgram}", ""
            },
            stage.SetupComponentsListDescription.Split(Environment.NewLine));
        Assert.True(stage.IsCustomInstallationButtonVisible);
    }

    [Fact]
    public async Task ClicksInTheCustomListCascadeAndLeaveBlockedCheckboxesAlone()
    {
        BundleAll();
        var stage = await DisplayUpdateStageAsync();
        // Every add-on starts selected, so the assertions below trace changes from (true, true,
        // true).
        var (controlCenter, supportAssistant, powerSaver) = Find(stage);

        // A checkbox has already changed its component when its command runs.
        supportAssistant.IsSelected = false;
        // Clearing the support assistant and running the command clears all three: (false, false,
        // false).
        stage.SwitchCheckBoxStateCmd.Execute(supportAssistant);
        AssertSelected(stage, false, false, false);

        powerSaver.IsSelected = true;
        // Selecting the power saver selects all three: (true, true, true).
        stage.SwitchCheckBoxStateCmd.Execute(powerSaver);
        AssertSelected(stage, true, true, true);

        // The text-block command toggles the control center itself; the power saver goes with it,
        // while the support assistant stays selected.
        stage.SwitchCheckBoxStateFromTextBlockCmd.Execute(controlCenter);
        AssertSelected(stage, false, true, false);

        // The same version of the support assistant is installed: it is blocked and cleared.
        _installedVersions[Constants.IdsaInstallerFileName] = InstallerVersion;
        // A new container and stage are needed so the installed version is read when the
        // components are built.
        stage = await DisplayUpdateStageAsync();
        (controlCenter, supportAssistant, _) = Find(stage);
        Assert.True(supportAssistant.IsCheckboxBlocked);

        // Clearing the control center clears the power saver too.
        stage.SwitchCheckBoxStateFromTextBlockCmd.Execute(controlCenter);
        AssertSelected(stage, false, false, false);
        // Selecting the control center again reselects the power saver; the blocked support
        // assistant stays cleared: (true, false, true).
        stage.SwitchCheckBoxStateFromTextBlockCmd.Execute(controlCenter);
        AssertSelected(stage, true, false, true);
    }

    [Theory]
    [InlineData(0, OperationResult.Success)]
    [InlineData(1, OperationResult.Failure)]
    public async Task ComponentsInstallerInstallsSelectedPossibleComponentsAfterThoseTheyNeed(int controlCenterExitCode,
        OperationResult controlCenterResult)
    {
        // The control center's script exits with the theory's code: 0 must give Success, 1
        // Failure.
        BundleAll(controlCenterExitCode);
        // The installed version equals the installer's, so the improvement program, though
        // selected, must end with a null ComponentResult.
        _installedVersions[Constants.IdcaInstallerFileName] = InstallerVersion;
        ConfigureContainer();
        // The gaming power saver comes first, the control center it needs last. The improvement
        // program is selected, but the same version is installed.
        var components = (await ContainerConfig.Container.Resolve<IComponentsCollector>().AvailableExtras).Reverse().ToList();
        components.Single(c => c is IIdcaComponent).IsSelected = true;
        // The support assistant is deselected, so its script must not appear in the log.
        components.Single(c => c is IIdsaComponent).IsSelected = false;

        await ContainerConfig.Container.Resolve<IComponentsInstaller>().InstallAsync(components);

        var controlCenter = components.OfType<IIgccNextComponent>().Single();
        // Neither exit code asks for a reboot.
        Assert.Equal((controlCenterResult, RebootType.None),
            (controlCenter.ComponentResult.OperationResult, controlCenter.ComponentResult.Reboot));
        // The gaming power saver is skipped when the control center it needs failed.
        Assert.Equal(
            controlCenterResult == OperationResult.Success
                ? new[] { Constants.IgccNextInstallerFileName, Constants.EgInstallerFileName }
                : new[] { Constants.IgccNextInstallerFileName },
            File.ReadAllLines(RanLog));
        Assert.Null(components.OfType<IIdcaComponent>().Single().ComponentResult);
    }

    [Fact]
    public async Task ComponentsInstallerInstallsAChainOfNeedsInOrder()
    {
        // No scripts are bundled: each Part records its own installation.
        ConfigureContainer();
        var installed = new List<string>();
        // C needs B, which needs A; D needs an add-on that is not in the list.
        var components = new List<IComponent>
        {
            new Part<char>(installed, [typeof(IPart<byte>)]), new Part<double>(installed, [typeof(IPart<string>)]),
            new Part<byte>(installed, [typeof(IPart<int>)]), new Part<int>(installed, [])
        };

        await ContainerConfig.Container.Resolve<IComponentsInstaller>().InstallAsync(components);

        // Double is filtered out, so the test holds whether or not an add-on with a missing need
        // is installed, and wherever it falls.
        Assert.Equal(new[] { "Int32", "Byte", "Char" }, installed.Where(name => name != "Double"));
    }

    [Fact]
    public void CustomListKeepsEachGroupTogetherInDisplayOrder()
    {
        // The three Parts carry their own names and sequences, so the container's fakes are not
        // used here.
        ConfigureContainer();
        // Byte belongs to the group that Int32 heads, but is shown after Char.
        var components = new List<IComponent>
        {
            new Part<byte>([], [], "Int32", 3), new Part<char>([], [], sequence: 2), new Part<int>([], [], sequence: 1)
        };

        var sorted = ContainerConfig.Container.Resolve<IComponentsSorter>().Sort(components);

        // Groups follow their heads' sequences, Int32 at 1 and Char at 2. Byte, though its own
        // sequence 3 is highest, follows its head Int32 and is flagged as a sub-component.
        Assert.Equal(new[] { ("Int32", false), ("Byte", true), ("Char", false) }, sorted.Select(c => (c.Name, c.IsSubComponent)));
    }

    /// <summary>
    /// Exit codes above 255 and msiexec exist only on Windows, so the command line is a stand-in.
    /// </summary>
    [Fact]
    public void MsiPackagesRunThroughMsiexecAndExitCode3010AsksForAReboot()
    {
        // Install records its arguments and returns 3010 without starting anything.
        var commandLine = new CommandLine(3010);
        // The overrides run after the default registrations, and in Autofac the last registration
        // wins, so this CommandLine serves ICommandLineInstaller.
        ConfigureContainer(builder => builder.RegisterInstance(commandLine).As<ICommandLineInstaller>());
        // No file is written at this path; only the path string reaches the command line.
        var path = Path.Combine(_folder, Constants.IdcaInstallerFileName);

        var result = ContainerConfig.Container.Resolve<IIdcaInstaller>().Install(path);

        // Exit code 3010 still counts as success, with a required reboot.
        Assert.Equal((OperationResult.Success, RebootType.Required), (result.OperationResult, result.Reboot));
        // Ran holds the file path followed by the extra parameters. The program is therefore
        // msiexec, with /i, the package path, /qn and /norestart as arguments.
        Assert.Equal(new[] { "msiexec", "/i", path, "/qn", "/norestart" }, commandLine.Ran);
    }

    [Theory]
    [InlineData(null, true, false)]
    [InlineData("1.5", false, true)]
    [InlineData("2.0", false, false)]
    [InlineData("2.5", false, false)]
    public void InstallTypeComparesTheInstalledVersionWithTheInstallers(string? installed, bool fresh, bool update)
    {
        // A null row leaves the support assistant absent from the installed versions, that is, not
        // installed.
        if (installed is not null)
            _installedVersions[Constants.IdsaInstallerFileName] = Version.Parse(installed);
        ConfigureContainer();
        var definer = ContainerConfig.Container.Resolve<IComponentInstallTypeDefiner>();
        // Versions looks up only the file name, and no file is needed at this path.
        var path = Path.Combine(_folder, Constants.IdsaInstallerFileName);

        // The installer version is 2.0, so installed 1.5 gives (false, true, false, false) and 2.5
        // gives (false, false, false, true).
        Assert.Equal((fresh, update, installed == "2.0", installed == "2.5"),
            (definer.IsFreshInstall(path), definer.IsUpdate(path), definer.IsEqual(path), definer.IsDowngrade(path)));
    }

    /// <summary>
    /// The support assistant lies in a sub-folder; the control center's installer is as large as
    /// the full one (sparse), so it needs no connection.
    /// </summary>
    private void BundleAll(int controlCenterExitCode = 0)
    {
        // The control center's file is grown to IgccNextLiteSizeInBytesDiscriminator bytes.
        Bundle(Constants.IgccNextInstallerFileName, controlCenterExitCode, Constants.IgccNextLiteSizeInBytesDiscriminator);
        // The sub-folder must exist before the script is written into it.
        Directory.CreateDirectory(Path.Combine(_folder, "Extras"));
        Bundle(Path.Combine("Extras", Constants.IdsaInstallerFileName));
        Bundle(Constants.IdcaInstallerFileName);
        Bundle(Constants.EgInstallerFileName);
    }

    private void Bundle(string relativePath, int exitCode = 0, long size = 0)
    {
        var path = Path.Combine(_folder, relativePath);
        // The script appends only the file name, not the relative path, to RanLog, then exits with
        // exitCode.
        File.WriteAllText(path, $"#!/bin/sh\necho {Path.GetFileName(path)} >> \"{RanLog}\"\nexit {exitCode}\n");
        // Math.Max keeps the script's own length when size is 0, so SetLength only ever grows the
        // file.
        using (var file = File.OpenWrite(path))
            file.SetLength(Math.Max(size, file.Length));
        // The owner gets execute permission so the script can be started; File.SetUnixFileMode is
        // a Unix-only API.
        File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
    }

    /// <summary>
    /// Rebuilds the program's static container on each call. The optional overrides run last so
    /// their registrations replace the defaults above.
    /// </summary>
    private void ConfigureContainer(Action<ContainerBuilder>? overrides = null) => ContainerConfig.Configure(builder =>
    {
        builder.RegisterInstance(new InstallerFolder(_folder)).As<IInstallerLocator>();
        // The single device's hardware ID matches the INF written in the constructor.
        builder.RegisterInstance(new PresentDevices(
            new Device("Display", "D1", DeviceType.Display, new[] { "PCI\\VEN_1234&DEV_4680" }, null, 0))).As<IDevicesReader>();
        // One Versions instance answers both installed and installer version queries.
        builder.RegisterInstance(new Versions(_installedVersions))
            .As<IAppInstalledVersionCollector>().As<IAppInstallerVersionCollector>();
        // Recorder receives the current value of _consentAccepted, so later assignments need a new
        // configuration.
        builder.RegisterInstance(new Recorder(_consentAccepted))
            .As<IIcipConsentRegKeyChecker>().As<IIcipConsentRegKeySetter>();
        overrides?.Invoke(builder);
    });

    private async Task<UpdateStageViewModel> DisplayUpdateStageAsync()
    {
        // The container is configured here, so changes made to the fields before this call take
        // effect in the new stage.
        ConfigureContainer();
        var stage = new UpdateStageViewModel(new UpdateStagePayLoad());
        // The stage is shown through the static main window view model, which fills its
        // components.
        await MainWindowViewModel.Instance.DisplayStageAsync(stage);
        return stage;
    }

    /// <summary>
    /// Single throws if a component type appears zero or several times among the displayed ones.
    /// </summary>
    private static (IDisplayable, IDisplayable, IDisplayable) Find(UpdateStageViewModel stage) =>
        (stage.DisplayableComponents.Single(c => c is IIgccNextComponent),
            stage.DisplayableComponents.Single(c => c is IIdsaComponent),
            stage.DisplayableComponents.Single(c => c is IEnduranceGamingComponent));

    private static void AssertSelected(UpdateStageViewModel stage, bool controlCenter, bool supportAssistant, bool powerSaver)
    {
        var (igccNext, idsa, eg) = Find(stage);
        // Argument order is control center, support assistant, power saver.
        Assert.Equal((controlCenter, supportAssistant, powerSaver), (igccNext.IsSelected, idsa.IsSelected, eg.IsSelected));
    }

    /// <summary>
    /// Every installer file is of version 2.0; installed versions are kept by installer file name.
    /// </summary>
    private sealed class Versions(Dictionary<string, Version> installed) : IAppInstalledVersionCollector, IAppInstallerVersionCollector
    {
        /// <summary>
        /// Matching by file name lets the support assistant in Extras match its plain-name key.
        /// </summary>
        Version? IAppInstalledVersionCollector.Collect(string installerPath) =>
            installed.GetValueOrDefault(Path.GetFileName(installerPath));

        /// <summary>
        /// Ignores the path, so every installer reports InstallerVersion.
        /// </summary>
        Version? IAppInstallerVersionCollector.Collect(string installerPath) => InstallerVersion;
    }

    /// <summary>
    /// Gives each Part&lt;T&gt; its own interface type, so needs can name another part through
    /// typeof(IPart&lt;T&gt;).
    /// </summary>
    private interface IPart<T> : ISilentInstallable, IDisplayable;

    /// <summary>
    /// An add-on of its own type, named after T, that records its installation; it heads its own
    /// group unless given another's.
    /// </summary>
    private sealed class Part<T>(List<string> installed, Type[] needs, string? group = null, int sequence = 0) : IPart<T>
    {
        /// <summary>
        /// Subscriptions are dropped, so no change notification is ever raised.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged { add { } remove { } }
        /// <summary>
        /// Without a group a part heads its own group, named after itself.
        /// </summary>
        public string GroupName => group ?? Name;
        public int? DisplaySequence => sequence;
        public bool CanDisplayOnUi() => true;
        public string Name => typeof(T).Name;
        public string Link => "";
        public bool IsCheckboxBlocked { get; set; }
        public bool IsSubComponent { get; set; }
        /// <summary>
        /// Selected by default, so the chain test installs every part.
        /// </summary>
        public bool IsSelected { get; set; } = true;
        public string InstallerPath { get; set; } = "";
        public Type[] OtherComponentsNeeded => needs;
        public bool IsInstallationPossible() => true;

        /// <summary>
        /// Records the part's name and reports success with no reboot.
        /// </summary>
        public IOperationResult ExecuteInstallation()
        {
            installed.Add(Name);
            return ResultHelpers.GetGeneralResult(OperationResult.Success, RebootType.None);
        }
    }

    private sealed class CommandLine(int exitCode) : ICommandLineInstaller
    {
        public string[] Ran { get; private set; } = Array.Empty<string>();

        public int Install(string filePath, params string[] additionalParams)
        {
            // The file path comes first, then the extra parameters in the order given.
            Ran = [filePath, .. additionalParams];
            return exitCode;
        }
    }
}
