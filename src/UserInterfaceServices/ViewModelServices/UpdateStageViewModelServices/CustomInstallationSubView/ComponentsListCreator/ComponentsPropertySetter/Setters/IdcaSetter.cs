/*
 * Sets the checkbox state of IDCA components before the list is shown. If the install type definer
 * judges the installer at InstallerPath to be the same version or a downgrade, the entry is locked
 * and unticked. Otherwise, if the consent registry check reports consent already accepted, the
 * entry is unlocked and ticked. In any other case the entry keeps its existing values. The loop
 * runs on the thread pool through Task.Run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsPropertySetter.Setters
{
    public class IdcaSetter : ISetter
    {
        private readonly IComponentInstallTypeDefiner _componentInstallTypeDefiner;
        private readonly IIcipConsentRegKeyChecker _icipConsentRegKeyChecker;

        public IdcaSetter(IComponentInstallTypeDefiner componentInstallTypeDefiner, IIcipConsentRegKeyChecker icipConsentRegKeyChecker)
        {
            _componentInstallTypeDefiner = componentInstallTypeDefiner;
            _icipConsentRegKeyChecker = icipConsentRegKeyChecker;
        }

        public Task<ICollection<IComponent>> SetAsync(ICollection<IComponent> components)
        {
            // This check runs before Task.Run, so a null collection throws synchronously to the
            // caller instead of being logged inside the task.
            if (components == null) 
                throw new ArgumentNullException(nameof(components));
            
            return Task.Run(() =>
            {
                try
                {
                    foreach (var component in components)
                        if (component is IIdcaComponent idcaComponent)
                        {
                            // The version test comes first, so a component that is not an upgrade
                            // stays locked even when consent was already accepted. IsDowngrade is
                            // called only when IsEqual returns false.
                            if (_componentInstallTypeDefiner.IsEqual(idcaComponent.InstallerPath) ||
                                _componentInstallTypeDefiner.IsDowngrade(idcaComponent.InstallerPath))
                            {
                                component.IsCheckboxBlocked = true;
                                component.IsSelected = false;
                            } 
                            else if (_icipConsentRegKeyChecker.IsConsentAlreadyAccepted())
                            {
                                // This unlocks as well as ticks, which clears any block that came
                                // from the component's earlier state.
                                component.IsCheckboxBlocked = false;
                                component.IsSelected = true;
                            }
                        }

                    // The same collection instance is returned, with its components changed in
                    // place.
                    return components;
                }
                catch (Exception e)
                {
                    Logger.Exception(e, "Something went wrong while setting propertied for IDCA component");
                }

                // Reached only after an exception; the other components are passed on unchanged.
                return components;
            });
        }
    }
}
