/*
 * Last-minute setter that preselects every component implementing IEnduranceGamingComponent whose
 * checkbox is not blocked. Other components pass through unchanged, and the same collection is
 * returned, changed in place. A null collection, or any other exception, is logged and an empty
 * list is returned instead.
 */
using System;
using System.Collections.Generic;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.LastMinuteSetters
{
    public class EgSetter : ILastMinuteSetter
    {
        public ICollection<IComponent> Set(ICollection<IComponent> components)
        {
            try
            {
                if (components == null)
                {
                    throw new ArgumentNullException(nameof(components));
                }

                foreach (var component in components)
                {
                    if (component is IEnduranceGamingComponent)
                    {
                        // Blocked components keep their current IsSelected value, and the else
                        // branch leaves the block flag set.
                        if (!component.IsCheckboxBlocked)
                        {
                            component.IsSelected = true;
                        }
                        else
                        {
                            component.IsCheckboxBlocked = true;
                        }
                    }
                }
                return components;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while setting Endurance Gaming last properties.");
            }
            // An empty list is returned here, not the input, so a failure drops every component
            // for the steps that follow.
            return new List<IComponent>();
        }
    }
}
