/*
 * Builds and holds the application's one Autofac container. Core services are picked up by
 * namespace, each area's services are then registered by hand, optional overrides come last, and
 * the built container is kept in a static field behind Container. Most registrations are single
 * instances shared for the container's life, while the components and BehaviourExecutor are made
 * anew on each resolve. Where several types register one interface, resolving IEnumerable of it
 * yields them in registration order, and resolving the interface alone yields the last one. Moving
 * a line can therefore change both the order in which services run and which one a single
 * dependency gets.
 */
using Autofac;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.ApplicationServices.AppExitCodeSelector;
using Installer.Services.ApplicationServices.AppStartupDefiner;
using Installer.Services.ApplicationServices.AppStartupOperationsExecutor.OtherOperations;
using Installer.Services.ApplicationServices.AppStartupPreparer;
using Installer.Services.ApplicationServices.AppStartupPreparer.Helpers;
using Installer.Services.ApplicationServices.AppStartupPreparer.OtherOperations;
using Installer.Services.ApplicationServices.AppStartupPreparer.SecurityOperations;
using Installer.Services.ApplicationServices.AppUnhandledExceptionHandler;
using Installer.Services.ApplicationServices.SpecialModeServices.Modes.CreateMupMode.Copiers;
using Installer.Services.BehaviourExecutor;
using Installer.Services.BehaviourExecutor.DeviceBehaviourExecutor.BehaviourDeviceSelector;
using Installer.Services.BehaviourExecutor.DeviceBehaviourExecutor.Executors;
using Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.Executors.ExecutorHelpers;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker.Checkers;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstaller;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgPathFinder;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgSupportDefiner;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CommonInternetStatus;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstallers;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker.Checkers;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaPathFinder;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaVisibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker.Checkers;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstaller;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaPathFinder;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaVisibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker.Checkers;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstaller;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextTypeDefiner;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker.Checkers;
using Installer.Services.ComponentsServices.ComponentsInstaller;
using Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer;
using Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSelector;
using Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSorter;
using Installer.Services.UserInterfaceServices.CustomDialogService;
using Installer.Services.UserInterfaceServices.Helpers;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.DeviceCorruptionChecker.Validators;
using Installer.Services.UserInterfaceServices.ScenarioPreDefiner;
using Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentModelCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentModelCreator.Creators;
using Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter;
using Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader;
using Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders;
using Installer.Services.UserInterfaceServices.ViewModelServices.GeneralViewModel.BackgroundTypeSelector;
using Installer.Services.UserInterfaceServices.ViewModelServices.GeneralViewModel.InstallerSkinSelector;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.FailedOperationDescriptionCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.SucceedOperationDescriptionCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.HeaderCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.LoadingBarStepTypeDefiner;
using Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices.AfterTermsAgreeViewSelector;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector.SpecialSelectors;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsPreCollector;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsPropertySetter;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsSorter;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsSorter.Sorters;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.LastMinuteSetters;
using FinishStageComponentsCollector = Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ComponentsCollector;
using FinishStageSetters = Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters;
using ConsentSetters = Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter.Setters;
using PropertySetters = Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsPropertySetter.Setters;

namespace Installer;

/// <summary>
/// The application's one Autofac container. Lists are registered in the order their users expect.
/// </summary>
public static class ContainerConfig
{
    /// <summary>
    /// Set only by Configure, and null until then.
    /// </summary>
    private static IContainer? _container;

    /// <summary>
    /// Lets code without a container reference resolve services, as App.OnExit does; reading it
    /// before Configure throws instead of returning null.
    /// </summary>
    public static IContainer Container => _container ?? throw new InvalidOperationException("The container is not built yet.");

    /// <summary>
    /// Builds the container. <paramref name="overrides"/> registers after everything else, so its
    /// registrations take the place of the program's own.
    /// </summary>
    public static IContainer Configure(Action<ContainerBuilder>? overrides = null)
    {
        // A fresh builder on each call, so a second Configure builds a separate container and
        // replaces the stored one; singletons from the first container are not shared with the
        // second.
        var builder = new ContainerBuilder();

        // Core services: one instance each; they cache what they read.
        builder.RegisterAssemblyTypes(typeof(IArgsParserService).Assembly)
            .Where(t => t.Namespace?.StartsWith("Installer.Core.Services", StringComparison.Ordinal) == true)
            .AsImplementedInterfaces()
            .SingleInstance();

        // The scan above takes every type whose namespace starts with Installer.Core.Services,
        // sub-namespaces included, so a new class there becomes a singleton under all of its
        // interfaces with no line here. The explicit registrations that follow come later, so an
        // explicit type that shares an interface with a scanned one becomes the default for a
        // single resolve.
        RegisterApplicationServices(builder);
        RegisterDriverServices(builder);
        RegisterComponentsServices(builder);
        RegisterUserInterfaceServices(builder);

        // Autofac makes the last registration of a service its default, so an override replaces
        // single resolves; for services resolved as IEnumerable, an override adds one more item
        // and does not replace the existing ones.
        overrides?.Invoke(builder);

        // The container is both returned and stored, so App.OnStartup's local and
        // ContainerConfig.Container refer to the same object.
        return _container = builder.Build();
    }

    /// <summary>
    /// Every service here is a single instance, so the IAppCloser that App.OnStartup resolves is
    /// the same object any other service receives.
    /// </summary>
    private static void RegisterApplicationServices(ContainerBuilder builder)
    {
        builder.RegisterType<AppCloser>().As<IAppCloser>().SingleInstance();
        // The PlatformCleaner that App.OnExit resolves, first to clean temporary locations and
        // then registry keys.
        builder.RegisterType<PlatformCleaner>().As<IPlatformCleaner>().SingleInstance();
        builder.RegisterType<PlatformRebooter>().As<IPlatformRebooter>().SingleInstance();
        builder.RegisterType<UserInterfaceCloser>().As<IUserInterfaceCloser>().SingleInstance();
        builder.RegisterType<AppExitCodeSelector>().As<IAppExitCodeSelector>().SingleInstance();
        builder.RegisterType<MupModeEnableChecker>().As<IMupModeEnableChecker>().SingleInstance();
        builder.RegisterType<AppStartupTypeDefiner>().As<IAppStartupTypeDefiner>().SingleInstance();
        // Resolved by App.OnStartup, which closes the application with the failure code when
        // ExecuteOperationsAsync returns false.
        builder.RegisterType<AppStartupOperationsExecutor>().As<IAppStartupOperationsExecutor>().SingleInstance();
        builder.RegisterType<InstallerVersionDefiner>().As<IInstallerVersionDefiner>().SingleInstance();
        // Resolved in App.OnStartup before the start-up operations run, so its handling is already
        // in place while they run.
        builder.RegisterType<AppUnhandledExceptionHandler>().As<IAppUnhandledExceptionHandler>().SingleInstance();

        // Start-up operations; those sharing an order number run in this order: command line, UI
        // culture, single instance, logger, start-up information, safe location, temp-folder rights,
        // process priority, skin, SetupAPI log level, non-interactive mode, benchmark.
        builder.RegisterType<CommandLinePreparer>().As<IStartupOperation>().SingleInstance();
        // Each IStartupOperation line adds one item to the list at the point where it is written,
        // and that point decides where the operation runs among those sharing its order number.
        builder.RegisterType<UiCulturePreparer>().As<IStartupOperation>().SingleInstance();
        builder.RegisterType<AppInstanceSecurer>().As<IStartupOperation>().SingleInstance();
        builder.RegisterType<LoggerPreparer>().As<IStartupOperation>().SingleInstance();
        builder.RegisterType<StartupInformer>().As<IStartupOperation>().SingleInstance();
        builder.RegisterType<AppLocationSecurer>().As<IStartupOperation>().SingleInstance();
        builder.RegisterType<AppCodeBaseLocationAdminSetter>().As<IStartupOperation>().SingleInstance();
        builder.RegisterType<ProcessPrioritySetter>().As<IStartupOperation>().SingleInstance();
        builder.RegisterType<InstallerSkinPreparer>().As<IStartupOperation>().SingleInstance();
        builder.RegisterType<SetupapiLoggingLevelSetter>().As<IStartupOperation>().SingleInstance();
        builder.RegisterType<NonInteractiveModeSetter>().As<IStartupOperation>().SingleInstance();
        builder.RegisterType<PerformanceCounter>().As<IStartupOperation>().SingleInstance();

        // App.CreateMupAsync resolves all three ICopier registrations and runs them at once, so
        // this order does not decide which copier finishes first; the package counts as created
        // only if all three return true.
        builder.RegisterType<DriverCopier>().As<ICopier>().SingleInstance();
        builder.RegisterType<InstallerCopier>().As<ICopier>().SingleInstance();
        builder.RegisterType<MupFileCopier>().As<ICopier>().SingleInstance();
    }

    /// <summary>
    /// BehaviourExecutor is the only service in this group registered per dependency; the rest are
    /// single instances.
    /// </summary>
    private static void RegisterDriverServices(ContainerBuilder builder)
    {
        // One per run: it owns the run's cancellation.
        builder.RegisterType<BehaviourExecutor>().As<IBehaviourExecutor>();
        // A single-instance service that takes IBehaviourExecutor through its constructor gets one
        // executor and keeps it for the container's life, so a fresh one needs a fresh resolve.
        builder.RegisterType<BehaviourDeviceSelector>().As<IBehaviourDeviceSelector>().SingleInstance();
        builder.RegisterType<FinalResultGetter>().As<IFinalResultGetter>().SingleInstance();
        // One executor per device type; they run in their ExecutionOrder.
        builder.RegisterType<DisplayOpsExecutor>().As<IOpsExecutor>().SingleInstance();
        builder.RegisterType<AudioOpsExecutor>().As<IOpsExecutor>().SingleInstance();
    }

    /// <summary>
    /// Only the component models in this group are per dependency; every other registration here is
    /// a single instance.
    /// </summary>
    private static void RegisterComponentsServices(ContainerBuilder builder)
    {
        // Components are made anew for each request.
        builder.RegisterType<GfxBlankComponent>().As<IGfxBlankComponent>();
        // A single-instance service that receives a component through its constructor keeps that
        // one object, and only a new resolve yields a new component.
        builder.RegisterType<IdsaComponent>().As<IIdsaComponent>();
        builder.RegisterType<IdcaComponent>().As<IIdcaComponent>();
        builder.RegisterType<EnduranceGamingComponent>().As<IEnduranceGamingComponent>();
        builder.RegisterType<IgccNextComponent>().As<IIgccNextComponent>();

        // Collected once, from the creators below.
        builder.RegisterType<ComponentsCollector>().As<IComponentsCollector>().SingleInstance();

        // The add-ons in the order they are collected.
        builder.RegisterType<IgccNextComponentCreator>().As<IComponentCreator>().SingleInstance();
        builder.RegisterType<IdsaComponentCreator>().As<IComponentCreator>().SingleInstance();
        builder.RegisterType<IdcaComponentCreator>().As<IComponentCreator>().SingleInstance();
        builder.RegisterType<EgComponentCreator>().As<IComponentCreator>().SingleInstance();

        // Each path finder sits under its own interface, so none of them forms an enumerated list
        // and their order here does not matter.
        builder.RegisterType<IgccNextPathFinder>().As<IIgccNextPathFinder>().SingleInstance();
        builder.RegisterType<IdsaPathFinder>().As<IIdsaPathFinder>().SingleInstance();
        builder.RegisterType<IdcaPathFinder>().As<IIdcaPathFinder>().SingleInstance();
        builder.RegisterType<EgPathFinder>().As<IEgPathFinder>().SingleInstance();

        builder.RegisterType<ComponentInstallTypeDefiner>().As<IComponentInstallTypeDefiner>().SingleInstance();
        builder.RegisterType<CommonInternetStatus>().As<ICommonInternetStatus>().SingleInstance();
        // One registration under two interfaces with SingleInstance, so the consent-key checker
        // and the consent-key setter are the same object and share whatever state it holds.
        builder.RegisterType<IcipConsentRegKeyService>()
            .As<IIcipConsentRegKeyChecker>().As<IIcipConsentRegKeySetter>().SingleInstance();
        builder.RegisterType<EgSupportDefiner>().As<IEgSupportDefiner>().SingleInstance();

        builder.RegisterType<CommandLineInstaller>().As<ICommandLineInstaller>().SingleInstance();
        builder.RegisterType<MsiInstaller>().As<IMsiInstaller>().SingleInstance();
        builder.RegisterType<FileInstaller>().As<IFileInstaller>().SingleInstance();
        builder.RegisterType<IgccNextInstaller>().As<IIgccNextInstaller>().SingleInstance();
        builder.RegisterType<IdsaInstaller>().As<IIdsaInstaller>().SingleInstance();
        builder.RegisterType<IdcaInstaller>().As<IIdcaInstaller>().SingleInstance();
        builder.RegisterType<EgInstaller>().As<IEgInstaller>().SingleInstance();

        // Possibility and visibility managers; each stops at the first of its checkers that says
        // no. The support assistant and the improvement program are listed whenever bundled.
        builder.RegisterType<InstallTypePossibilityChecker>()
            .As<IIgccNextInstallPossibilityChecker>()
            .As<IIdsaInstallPossibilityChecker>()
            .As<IIdcaInstallPossibilityChecker>()
            .SingleInstance();
        // InstallTypePossibilityChecker is one single-instance registration, so its three checker
        // interfaces above all resolve to the same object.
        builder.RegisterType<IgccNextInstallPossibilityManager>().As<IIgccNextInstallPossibilityManager>().SingleInstance();
        // IIgccNextInstallPossibilityChecker now has two registrations: the install-type check
        // comes first in the list and this internet check second, so the internet check is reached
        // only when the install type allows the install.
        builder.RegisterType<LiteInstallerInternetChecker>().As<IIgccNextInstallPossibilityChecker>().SingleInstance();
        // The Idsa and Idca checker lists each hold only InstallTypePossibilityChecker.
        builder.RegisterType<IdsaInstallPossibilityManager>().As<IIdsaInstallPossibilityManager>().SingleInstance();
        builder.RegisterType<IdcaInstallPossibilityManager>().As<IIdcaInstallPossibilityManager>().SingleInstance();
        builder.RegisterType<EgInstallPossibilityManager>().As<IEgInstallPossibilityManager>().SingleInstance();
        // The only IEgInstallPossibilityChecker, so the Eg manager's list holds just this check.
        builder.RegisterType<SupportedDeviceChecker>().As<IEgInstallPossibilityChecker>().SingleInstance();
        builder.RegisterType<IdsaVisibilityManager>().As<IIdsaVisibilityManager>().SingleInstance();
        builder.RegisterType<IdcaVisibilityManager>().As<IIdcaVisibilityManager>().SingleInstance();

        builder.RegisterType<IgccNextTypeDefiner>().As<IIgccNextTypeDefiner>().SingleInstance();
        builder.RegisterType<IgccNextVisibilityManager>().As<IIgccNextVisibilityManager>().SingleInstance();
        // The cheap platform check first: the manager stops at the first checker that says no.
        builder.RegisterType<PlatformChecker>().As<IIgccNextVisibilityChecker>().SingleInstance();
        // Second in the list, so it is reached only after PlatformChecker has said yes.
        builder.RegisterType<IdsaExistenceChecker>().As<IIgccNextVisibilityChecker>().SingleInstance();

        builder.RegisterType<ComponentsInstaller>().As<IComponentsInstaller>().SingleInstance();
        builder.RegisterType<ComponentsToInstallPreparer>().As<IComponentsToInstallPreparer>().SingleInstance();
        builder.RegisterType<ComponentsToInstallSelector>().As<IComponentsToInstallSelector>().SingleInstance();
        builder.RegisterType<ComponentsToInstallSorter>().As<IComponentsToInstallSorter>().SingleInstance();
    }

    /// <summary>
    /// Every service here is a single instance, so each stage that resolves one gets the same
    /// object as every other stage.
    /// </summary>
    private static void RegisterUserInterfaceServices(ContainerBuilder builder)
    {
        // App.OnStartup sets the main window as this service's owner; since it is a single
        // instance, that owner stays set for every later resolve.
        builder.RegisterType<CustomDialogService>().As<ICustomDialogService>().SingleInstance();
        builder.RegisterType<InstallerSkinSelector>().As<IInstallerSkinSelector>().SingleInstance();
        builder.RegisterType<BackgroundTypeSelector>().As<IBackgroundTypeSelector>().SingleInstance();
        builder.RegisterType<SystemStartupConfigurator>().As<ISystemStartupConfigurator>().SingleInstance();
        builder.RegisterType<LogFileOpener>().As<ILogFileOpener>().SingleInstance();
        builder.RegisterType<BrowserLinkOpener>().As<IBrowserLinkOpener>().SingleInstance();

        // Start: the predicted scenario and the device checks.
        builder.RegisterType<ScenarioPreDefiner>().As<IScenarioPreDefiner>().SingleInstance();
        // The only IDeviceValidator registered, so any list of validators holds just this one.
        builder.RegisterType<DeviceProblemValidator>().As<IDeviceValidator>().SingleInstance();

        builder.RegisterType<AfterTermsAgreeViewSelector>().As<IAfterTermsAgreeViewSelector>().SingleInstance();

        // Consent stage: one creator per consent type; the setters run in their SettingOrder.
        builder.RegisterType<ConsentModelCreator>().As<IConsentModelCreator>().SingleInstance();
        // The only IConsentCreator registered.
        builder.RegisterType<IdcaConsentCreator>().As<IConsentCreator>().SingleInstance();
        builder.RegisterType<ConsentStageModelSetter>().As<IConsentStageModelSetter>().SingleInstance();
        // ConsentSetters.ISetter, PropertySetters.ISetter and FinishStageSetters.ISetter are three
        // separate interfaces with one name, which is why each is reached through an alias;
        // registering a setter under the wrong alias puts it in another stage's list.
        builder.RegisterType<ConsentSetters.TextsSetter>().As<ConsentSetters.ISetter>().SingleInstance();
        // Registered under its own interface, not ConsentSetters.ISetter, so it is not part of the
        // setter list and goes only to services that ask for IDetailsBtnSetter.
        builder.RegisterType<ConsentSetters.DetailsBtnSetter>().As<ConsentSetters.IDetailsBtnSetter>().SingleInstance();

        // Error stage: one view per handled exception type.
        builder.RegisterType<ExceptionViewLoader>().As<IExceptionViewLoader>().SingleInstance();
        // The loader's list holds UnknownErrorView first and NoSupportedDeviceView second.
        builder.RegisterType<UnknownErrorView>().As<IExceptionViewable>().SingleInstance();
        builder.RegisterType<NoSupportedDeviceView>().As<IExceptionViewable>().SingleInstance();

        // Update stage: the custom list.
        builder.RegisterType<ComponentsListCreator>().As<IComponentsListCreator>().SingleInstance();
        builder.RegisterType<ComponentsPreCollector>().As<IComponentsPreCollector>().SingleInstance();
        builder.RegisterType<ComponentsPropertySetter>().As<IComponentsPropertySetter>().SingleInstance();
        // A later setter can override what an earlier one set.
        builder.RegisterType<PropertySetters.IgccNextSetter>().As<PropertySetters.ISetter>().SingleInstance();
        builder.RegisterType<PropertySetters.IdsaSetter>().As<PropertySetters.ISetter>().SingleInstance();
        // Being last of the three, PropertySetters.IdcaSetter has the final say on any property
        // that all three set.
        builder.RegisterType<PropertySetters.IdcaSetter>().As<PropertySetters.ISetter>().SingleInstance();
        // These two form the separate ILastMinuteSetter list; this unqualified IdcaSetter is a
        // different type from PropertySetters.IdcaSetter.
        builder.RegisterType<EgSetter>().As<ILastMinuteSetter>().SingleInstance();
        builder.RegisterType<IdcaSetter>().As<ILastMinuteSetter>().SingleInstance();
        builder.RegisterType<ComponentsSorter>().As<IComponentsSorter>().SingleInstance();
        // The ISorter list holds GroupSorter, SequenceSorter and SubComponentSorter in that order.
        builder.RegisterType<GroupSorter>().As<ISorter>().SingleInstance();
        builder.RegisterType<SequenceSorter>().As<ISorter>().SingleInstance();
        builder.RegisterType<SubComponentSorter>().As<ISorter>().SingleInstance();
        builder.RegisterType<ComponentListSelector>().As<IComponentListSelector>().SingleInstance();
        // The ISelector list holds the IgccNext, Idsa and EnduranceGaming selectors in that order.
        builder.RegisterType<IgccNextSelector>().As<ISelector>().SingleInstance();
        builder.RegisterType<IdsaSelector>().As<ISelector>().SingleInstance();
        builder.RegisterType<EnduranceGamingSelector>().As<ISelector>().SingleInstance();
        builder.RegisterType<ComponentLinkOpener>().As<IComponentLinkOpener>().SingleInstance();
        builder.RegisterType<CustomButtonVisibilityDefiner>().As<ICustomButtonVisibilityDefiner>().SingleInstance();

        // Update stage: the description, one line per entry creator in this order.
        builder.RegisterType<ComponentsDescriptionCreator>().As<IComponentsDescriptionCreator>().SingleInstance();
        builder.RegisterType<IgccNextEntryCreator>().As<IComponentEntryCreator>().SingleInstance();
        builder.RegisterType<IgccClassicEntryCreator>().As<IComponentEntryCreator>().SingleInstance();
        builder.RegisterType<IdsaEntryCreator>().As<IComponentEntryCreator>().SingleInstance();
        builder.RegisterType<IdcaEntryCreator>().As<IComponentEntryCreator>().SingleInstance();

        // Finish stage.
        builder.RegisterType<OperationFinishModelCreator>().As<IOperationFinishModelCreator>().SingleInstance();
        builder.RegisterType<HeaderCreator>().As<IHeaderCreator>().SingleInstance();
        builder.RegisterType<DescriptionCreator>().As<IDescriptionCreator>().SingleInstance();
        builder.RegisterType<FailedOperationDescriptionCreator>().As<IFailedOperationDescriptionCreator>().SingleInstance();
        builder.RegisterType<SucceedOperationDescriptionCreator>().As<ISucceedOperationDescriptionCreator>().SingleInstance();
        // Aliased because the finish stage's ComponentsCollector and IComponentsCollector share
        // their names with the collector registered among the components services; written without
        // the alias, IComponentsCollector here would mean that other interface.
        builder.RegisterType<FinishStageComponentsCollector.ComponentsCollector>()
            .As<FinishStageComponentsCollector.IComponentsCollector>().SingleInstance();
        builder.RegisterType<LoadingBarStepTypeDefiner>().As<ILoadingBarStepTypeDefiner>().SingleInstance();
        builder.RegisterType<DriverOperationSucceedDefiner>().As<IDriverOperationSucceedDefiner>().SingleInstance();
        builder.RegisterType<ComponentsOperationSucceedDefiner>().As<IComponentsOperationSucceedDefiner>().SingleInstance();
        builder.RegisterType<AutoRebootDefiner>().As<IAutoRebootDefiner>().SingleInstance();
        builder.RegisterType<IgccNextLauncher>().As<IIgccNextLauncher>().SingleInstance();
        builder.RegisterType<ElementsPropertiesSetter>().As<IElementsPropertiesSetter>().SingleInstance();
        // Each setter decides its own elements; the layout ones come last.
        builder.RegisterType<FinishStageSetters.FinishBtnSetter>().As<FinishStageSetters.ISetter>().SingleInstance();
        builder.RegisterType<FinishStageSetters.CloseBtnSetter>().As<FinishStageSetters.ISetter>().SingleInstance();
        builder.RegisterType<FinishStageSetters.ErrorLogBtnSetter>().As<FinishStageSetters.ISetter>().SingleInstance();
        builder.RegisterType<FinishStageSetters.ShowDetailsBtnSetter>().As<FinishStageSetters.ISetter>().SingleInstance();
        builder.RegisterType<FinishStageSetters.RebootRequiredBtnSetter>().As<FinishStageSetters.ISetter>().SingleInstance();
        builder.RegisterType<FinishStageSetters.RebootWithAutoInstallBtnSetter>().As<FinishStageSetters.ISetter>().SingleInstance();
        builder.RegisterType<FinishStageSetters.IntelDownloadCenterBtnSetter>().As<FinishStageSetters.ISetter>().SingleInstance();
        builder.RegisterType<FinishStageSetters.IgccNextLaunchSetter>().As<FinishStageSetters.ISetter>().SingleInstance();
        // HeaderIconSetter and ContentMarginSetter are the last two of the ten finish-stage
        // setters, so a setter added after them is enumerated after the layout ones.
        builder.RegisterType<FinishStageSetters.HeaderIconSetter>().As<FinishStageSetters.ISetter>().SingleInstance();
        builder.RegisterType<FinishStageSetters.ContentMarginSetter>().As<FinishStageSetters.ISetter>().SingleInstance();
    }
}
