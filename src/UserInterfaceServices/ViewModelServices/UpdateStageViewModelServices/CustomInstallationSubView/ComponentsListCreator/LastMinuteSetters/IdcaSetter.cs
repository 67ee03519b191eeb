/*
 * Last-minute setter that sets IsSelected on every IIdcaComponent whose checkbox is not blocked.
 * The value is whatever the consent checker reports about consent already being accepted. Blocked
 * components and components of other types are untouched. The collection is changed in place and
 * returned.
 */
using System;
using System.Collections.Generic;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.LastMinuteSetters
{
    public class IdcaSetter : ILastMinuteSetter
    {
        private readonly IIcipConsentRegKeyChecker _icipConsentRegKeyChecker;

        public IdcaSetter(IIcipConsentRegKeyChecker icipConsentRegKeyChecker)
        {
            _icipConsentRegKeyChecker = icipConsentRegKeyChecker;
        }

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
                    // Example: when consent was accepted the component is ticked. When it was not,
                    // IsSelected becomes false, which clears any preselection made by an earlier
                    // setter.
                    if (component is IIdcaComponent && !component.IsCheckboxBlocked)
                    {
                        // The consent is queried once for each matching component. If the checker
                        // throws, the error is logged and the collection is passed on.
                        component.IsSelected = _icipConsentRegKeyChecker.IsConsentAlreadyAccepted();
                    }
                }
                return components;
            }
            catch(Exception e)
            {
                Logger.Exception(e, "Something went wrong while setting IDCA last properties");
            }
            // After a caught error the input collection is returned, possibly already partly
            // updated. An empty list is returned only when the input itself was null.
            return components ?? new List<IComponent>();
        }
    }
}
