/*
 * Runs every registered startup operation in ascending OperationExecutionOrder and reports whether
 * startup may continue. Synchronous operations go to Execute and asynchronous ones to
 * ExecuteAsync. A false result from an operation that is also a securer shows that securer's
 * warning dialog, unless a restart is under way. That false result ends the run with false unless
 * the operation sets IgnoreResult. Exceptions from an operation are logged and the loop moves on,
 * except before the logger is prepared, when they propagate to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Installer.Core.Utilities.Logging;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.ApplicationServices.AppStartupDefiner;
using Installer.Services.ApplicationServices.AppStartupOperationsExecutor;
using Installer.Services.UserInterfaceServices.CustomDialogService;
using Installer.ViewModels;
using Installer.Views;

namespace Installer.Services.ApplicationServices.AppStartupPreparer
{
    public class AppStartupOperationsExecutor : IAppStartupOperationsExecutor
    {
        #region Fields

        private readonly IEnumerable<IStartupOperation> _startupOperations;
        private readonly IAppStartupTypeDefiner _appStartupTypeDefiner;
        private readonly IAppCloser _appCloser;

        #endregion

        #region Constructor

        public AppStartupOperationsExecutor(
            IEnumerable<IStartupOperation> startupOperations,
            IAppStartupTypeDefiner appStartupTypeDefiner,
            IAppCloser appCloser)
        {
            _startupOperations = startupOperations;
            _appStartupTypeDefiner = appStartupTypeDefiner;
            _appCloser = appCloser;
        }

        #endregion

        #region Methods

        public async Task<bool> ExecuteOperationsAsync()
        {
            // OrderBy is stable, so operations sharing an order value (several here use 5 or 8)
            // run in the order the injected enumerable yields them.
            foreach (var startupOperation in _startupOperations.OrderBy(o => o.OperationExecutionOrder))
            {
                try
                {
                    var executionResult = false;
                    switch (startupOperation)
                    {
                        case IStartupOperationSync synchronousOperation:
                            executionResult = synchronousOperation.Execute();
                            break;
                        case IStartupOperationAsync asynchronousOperation:
                            // ConfigureAwait(true) resumes on the caller's synchronization
                            // context, so later operations and the dialog code run where the loop
                            // started.
                            executionResult = await asynchronousOperation.ExecuteAsync().ConfigureAwait(true);
                            break;
                        default:
                            // An operation implementing neither interface is skipped and cannot
                            // stop startup.
                            continue;
                    }

                    if (executionResult == false)
                    {
                        if (startupOperation is IAppStartupSecurer securer && !_appCloser.RestartFlowStarted)
                        {
                            // The dialog's return value is discarded; it is shown before the
                            // IgnoreResult check, so even an ignored failure still warns the user.
                            _ = InformUserAboutBrokenSecurer(securer);
                        }

                        if (!startupOperation.IgnoreResult)
                        {
                            // Always false here, ending the loop without running the remaining
                            // operations.
                            return executionResult;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (!Logger.IsLoggerPrepared) throw; // throw exception because the purpose of this method is to log it. It isn't log-able if logger isn't initialized yet.
                    Logger.Exception(ex, "Something went wrong while executing all startup operations.");
                }
            }

            return true;
        }

        /// <summary>
        /// Resolves the dialog service from the static container and registers the warning view
        /// model to window mapping on each call. It then shows the securer's ErrorModel and returns
        /// the dialog's nullable result.
        /// </summary>
        private bool? InformUserAboutBrokenSecurer(IAppStartupSecurer securer)
        {
            var dialogService = ContainerConfig.Container.Resolve<ICustomDialogService>();
            dialogService.Register<WarningDialogBoxViewModel, WarningWindow>();

            var errorDialog = new WarningDialogBoxViewModel(securer.ErrorModel);

            return dialogService.ShowDialog(errorDialog);
        }

        #endregion
    }
}
