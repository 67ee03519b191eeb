/*
 * Installs the chosen additional components in dependency order and records the outcome of each.
 * The public InstallAsync gets a filtered, sorted list from the preparer, announces the status
 * change when any item is displayable, then installs the items one by one. Each item's result is
 * stored on the component itself, so later items that need it can see a failure. Per item,
 * exceptions are logged and the loop continues, and the elapsed time is added to the performance
 * measurer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.InstallationHelpers.InstallationStatusInformer;
using Installer.Core.Services.InstallationHelpers.PerformanceMeasurer;
using Installer.Core.Services.LoggingServices;
using Installer.Core.Utilities;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer;

namespace Installer.Services.ComponentsServices.ComponentsInstaller
{
    public class ComponentsInstaller : IComponentsInstaller
    {
        private readonly IComponentsToInstallPreparer _componentsToInstallPreparer;
        private readonly IInstallationStatusInformer _installationStatusInformer;
        private readonly IInstallationDetailsLogger _installationDetailsLogger;
        private readonly IPerformanceMeasurer _performanceMeasurer;

        public ComponentsInstaller(
            IComponentsToInstallPreparer componentsToInstallPreparer,
            IInstallationStatusInformer installationStatusInformer,
            IInstallationDetailsLogger installationDetailsLogger,
            IPerformanceMeasurer performanceMeasurer)
        {
            _componentsToInstallPreparer = componentsToInstallPreparer;
            _installationStatusInformer = installationStatusInformer;
            _installationDetailsLogger = installationDetailsLogger;
            _performanceMeasurer = performanceMeasurer;
        }

        public async Task InstallAsync(ICollection<IComponent> components)
        {
            // Prepare returns an empty list when it fails itself, in which case nothing is
            // installed and no status change is sent.
            ICollection<IComponent> componentsToInstall = _componentsToInstallPreparer.Prepare(components);

            ChangeInstallationStatus(componentsToInstall);

            foreach (IComponent component in componentsToInstall)
            {
                var watch = new Stopwatch();
                watch.Start();

                try
                {
                    // This check reads the results of components installed earlier in this loop,
                    // so it depends on the sort placing needed components first.
                    if (AreNeededComponentsSuccessfullyInstalled(component, componentsToInstall))
                        await InstallAsync(component).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    // An exception here leaves the component's result unchanged, and the loop goes
                    // on with the next component.
                    Logger.Exception(e, "Something went wrong while installing addition. " +
                        $"Name = \"{component.Name ?? "NULL"}\".");
                }

                watch.Stop();
                // Every component gets a time entry, including those skipped because a needed
                // component failed or because they are not silently installable.
                _performanceMeasurer.OperationsTimes.Add(new OperationTime(
                    $"\"{component.Name}\" component", watch.Elapsed));
                watch.Restart();
            }
        }

        /// <summary>
        /// Only components implementing IResultDisplayable hold a result; for all others the result
        /// is dropped.
        /// </summary>
        private static void SetResultIfNeeded(IComponent component, IOperationResult result)
        {
            if (component is not IResultDisplayable resultDisplayable)
                return;

            resultDisplayable.ComponentResult = result;
        }

        /// <summary>
        /// Needs are matched by comparing each listed type with the first interface that reflection
        /// reports for a candidate. A needed component blocks only if it has a result that is not
        /// Success; one with no result yet, or one without IResultDisplayable, does not block.
        /// Example: B lists IA and A's result is Failure, so B gets a Failure result with no reboot
        /// and this returns false. A component that is not ISilentInstallable matches nothing and
        /// always passes.
        /// </summary>
        private static bool AreNeededComponentsSuccessfullyInstalled(IComponent componentToInstall,
            ICollection<IComponent> components)
        {
            List<IComponent> failedNeededComponents =
                components
                .Where(c =>
                    componentToInstall is ISilentInstallable installable &&
                    installable.OtherComponentsNeeded.Any(t => t ==
                    c.GetType().GetInterfaces().FirstOrDefault()))
                .Where(c =>
                    c is IResultDisplayable resultDisplayable &&
                    resultDisplayable.ComponentResult is not null &&
                    resultDisplayable.ComponentResult.OperationResult != OperationResult.Success)
                .ToList();

            if (failedNeededComponents.Count > 0)
            {
                string failedNeededComponentsNamesList =
                    string.Join(", ", failedNeededComponents.Select(c => c.Name));

                Logger.Error($"Cannot install \"{componentToInstall.Name}\". " +
                    $"Previous components installation failed: {failedNeededComponentsNamesList}.");

                SetResultIfNeeded(componentToInstall,
                    ResultHelpers.GetGeneralResult(OperationResult.Failure, RebootType.None, ""));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Components that are not ISilentInstallable are skipped without logging or a result. The
        /// installation call runs on a thread-pool task, and its result is logged and then stored.
        /// </summary>
        private async Task InstallAsync(IComponent component)
        {
            if (component is not ISilentInstallable silentInstallableComponent)
                return;

            LogInstallStart(component);

            IOperationResult result = await Task
                .Run(silentInstallableComponent.ExecuteInstallation)
                .ConfigureAwait(false);

            LogResult(component, result);

            SetResultIfNeeded(component, result);
        }

        /// <summary>
        /// Sends the status notification once for the whole batch, and only if at least one
        /// component is displayable.
        /// </summary>
        private void ChangeInstallationStatus(ICollection<IComponent> componentsToInstall)
        {
            if (componentsToInstall.Count(c => c is IDisplayable) > 0)
                _installationStatusInformer.NotifyObservers(InstallationStatus.InstallingAdditionalComponent);
        }

        private void LogResult(IComponent component, IOperationResult result)
        {
            // Success with a required reboot is logged only to the general log, not to the
            // installation details. Failure is logged whatever the reboot type. Any other pairing,
            // such as a non-Success, non-Failure outcome or Success with another reboot type, is
            // logged as unhandled.
            if (result.OperationResult == OperationResult.Success && result.Reboot == RebootType.None)
                LogSuccess(component);
            else if (result.OperationResult == OperationResult.Success && result.Reboot == RebootType.Required)
                LogRebootRequired(component);
            else if (result.OperationResult == OperationResult.Failure)
                LogFailure(component);
            else
                Logger.Error($"Result is unhandled. \"{result.OperationResult}/{result.Reboot}\".");
        }

        private void LogInstallStart(IComponent component)
        {
            Logger.Message($"Installing the component: \"{component.Name}\".");

            // The details log receives only displayable components, the same rule used in success
            // and failure logging.
            if (component is IDisplayable)
                _installationDetailsLogger.Log(Lang.ExtrasComponents_InstallingComponentMessage, component.Name);
        }

        private void LogSuccess(IComponent component)
        {
            Logger.Message($"Installation of the component \"{component.Name}\" successfully completed.");

            if (component is IDisplayable)
                _installationDetailsLogger.Log(Lang.ExtrasComponents_InstallationSuccessMessage, component.Name);
        }

        private void LogFailure(IComponent component)
        {
            Logger.Error($"Installation of the component \"{component.Name}\" failed.");

            if (component is IDisplayable)
                _installationDetailsLogger.Log(Lang.ExtrasComponents_InstallationFailedMessage, component.Name);
        }

        private void LogRebootRequired(IComponent component)
        {
            Logger.Message($"Installation of the component \"{component.Name}\" successfully completed, but reboot is required.");
        }
    }
}
