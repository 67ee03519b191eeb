/*
 * Async startup step at order 8 that asks the skin selector, then the background type selector,
 * for their choices and stores both on the shared GeneralViewModel singleton. Any exception is
 * logged and yields false, which stops startup because IgnoreResult is false. If the skin
 * selection succeeds and the background selection throws, the skin stays assigned.
 */
using System;
using System.Threading.Tasks;
using Installer.Core.Utilities.Logging;
using Installer.Models.ServiceModels;
using Installer.Services.UserInterfaceServices.ViewModelServices.GeneralViewModel.BackgroundTypeSelector;
using Installer.Services.UserInterfaceServices.ViewModelServices.GeneralViewModel.InstallerSkinSelector;
using Installer.Utilities;
using Installer.ViewModels;

namespace Installer.Services.ApplicationServices.AppStartupPreparer.OtherOperations
{
    public class InstallerSkinPreparer : IStartupOperationAsync
    {
        #region Fields

        private readonly IInstallerSkinSelector _installerSkinSelector;
        private readonly IBackgroundTypeSelector _backgroundTypeSelector;

        #endregion

        #region Constructor

        public InstallerSkinPreparer(IInstallerSkinSelector installerSkinSelector, IBackgroundTypeSelector backgroundTypeSelector)
        {
            _installerSkinSelector = installerSkinSelector;
            _backgroundTypeSelector = backgroundTypeSelector;
        }

        #endregion

        #region Methods

        public int OperationExecutionOrder => 8;

        public bool IgnoreResult => false;

        public async Task<bool> ExecuteAsync()
        {
            try
            {
                // ConfigureAwait(false) means the assignment and the second selection may continue
                // on a thread-pool thread instead of the caller's context.
                SingletonBase<GeneralViewModel>.Instance.InstallerSkin = await _installerSkinSelector.SelectAsync().ConfigureAwait(false);
                SingletonBase<GeneralViewModel>.Instance.BackgroundType = await _backgroundTypeSelector.SelectAsync().ConfigureAwait(false);

                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while preparing installer skin.");
            }

            return false;
        }

        #endregion
    }
}
