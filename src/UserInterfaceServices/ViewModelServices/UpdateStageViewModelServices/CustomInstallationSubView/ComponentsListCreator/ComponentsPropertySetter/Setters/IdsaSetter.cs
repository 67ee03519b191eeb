/*
 * Locks and unticks IDSA components whose installer the install type definer judges to be the same
 * version or a downgrade. Every other component, including IDSA components that are upgrades, is
 * left unchanged. The loop runs on the thread pool through Task.Run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsPropertySetter.Setters
{
    public class IdsaSetter : ISetter
    {
        private readonly IComponentInstallTypeDefiner _componentInstallTypeDefiner;

        public IdsaSetter(IComponentInstallTypeDefiner componentInstallTypeDefiner)
        {
            _componentInstallTypeDefiner = componentInstallTypeDefiner;
        }

        public Task<ICollection<IComponent>> SetAsync(ICollection<IComponent> components)
        {
            // A null collection throws here, before the task starts, so it reaches the caller
            // instead of the catch block below.
            if (components == null) 
                throw new ArgumentNullException(nameof(components));
            
            return Task.Run(() =>
            {
                try
                {
                    // The type pattern is tested first, so the install type definer is only
                    // consulted for IDSA components. IsDowngrade runs only when IsEqual returns
                    // false.
                    foreach (var component in components)
                        if (component is IIdsaComponent idsaComponent
                            && (_componentInstallTypeDefiner.IsEqual (idsaComponent.InstallerPath) 
                            || _componentInstallTypeDefiner.IsDowngrade(idsaComponent.InstallerPath)))
                        {
                            component.IsCheckboxBlocked = true;
                            component.IsSelected = false;
                        }

                    // Returns the same instance that was passed in, with its components edited in
                    // place.
                    return components;
                }
                catch (Exception e)
                {
                    Logger.Exception(e, "Something went wrong while setting properties for IDSA component");
                }

                // Reached only after an exception; the other components are passed on unchanged.
                return components;
            });
        }
    }
}
