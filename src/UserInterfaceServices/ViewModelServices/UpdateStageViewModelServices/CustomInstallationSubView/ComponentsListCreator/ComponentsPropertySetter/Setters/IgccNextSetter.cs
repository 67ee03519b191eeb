/*
 * Locks and unticks IGCC-next components that cannot or should not be installed. That covers a
 * lite installer with no internet connection, or an installer at the same version or a downgrade.
 * Unlike the other setters, the null check sits inside Task.Run, so a null collection is logged
 * and an empty list is returned instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CommonInternetStatus;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsPropertySetter.Setters
{
    public class IgccNextSetter : ISetter
    {
        private readonly ICommonInternetStatus _commonInternetStatus;
        private readonly IComponentInstallTypeDefiner _componentInstallTypeDefiner;
        
        public IgccNextSetter(ICommonInternetStatus commonInternetStatus, IComponentInstallTypeDefiner componentInstallTypeDefiner)
        {
            _commonInternetStatus = commonInternetStatus;
            _componentInstallTypeDefiner = componentInstallTypeDefiner;
        }

        public Task<ICollection<IComponent>> SetAsync(ICollection<IComponent> components)
        {
            return Task.Run(() =>
            {
                try
                {
                    if (components == null) 
                        throw new ArgumentNullException(nameof(components));

                    foreach (var component in components)
                        if (component is IIgccNextComponent igccNextComponent)
                        {
                            // Any one of the three conditions blocks the component. For example, a
                            // full installer that is a newer version passes all three and stays
                            // unchanged, while a lite installer with no connection is blocked
                            // whatever its version.
                            if (!(CanInstallDependingOnInstallerTypeAndInternetStatus(igccNextComponent)) 
                                || _componentInstallTypeDefiner.IsEqual(igccNextComponent.InstallerPath)
                                || _componentInstallTypeDefiner.IsDowngrade(igccNextComponent.InstallerPath))
                            {
                                component.IsCheckboxBlocked = true;
                                component.IsSelected = false;
                            }
                        }

                    return components;
                }
                catch (Exception e)
                {
                    Logger.Exception(e, "Something went wrong while setting properties for Arc Control component");
                }
                
                // The null check throws inside the try block, so this is how a null input ends up
                // as an empty list.
                return components ?? new List<IComponent>();
            });
        }

        private bool CanInstallDependingOnInstallerTypeAndInternetStatus(IIgccNextComponent igccNextComponent)
        {
            // Results by case: not a lite installer gives true; lite and connected gives true;
            // lite and offline gives false.
            return !igccNextComponent.IsArcLiteInstaller 
                   || igccNextComponent.IsArcLiteInstaller && _commonInternetStatus.IsConnected;
        }
    }
}
