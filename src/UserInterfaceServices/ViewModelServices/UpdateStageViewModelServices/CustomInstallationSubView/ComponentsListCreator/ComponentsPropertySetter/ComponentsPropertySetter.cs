/*
 * Runs each registered ISetter over the component collection in turn, passing each setter's result
 * to the next. Later setters therefore see, and can overwrite, the flags set by earlier ones. The
 * order is the enumeration order of the supplied setters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsPropertySetter.Setters;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsPropertySetter
{
    public class ComponentsPropertySetter : IComponentsPropertySetter
    {
        private readonly IEnumerable<ISetter> _setters;

        public ComponentsPropertySetter(IEnumerable<ISetter> setters)
        {
            _setters = setters;
        }

        public async Task<ICollection<IComponent>> SetAsync(ICollection<IComponent> components)
        {
            try
            {
                foreach (var setter in _setters)
                    components = await setter.SetAsync(components).ConfigureAwait(false);

                return components;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while setting properties of the components");
            }

            // Reached only after an exception; the components keep what the earlier setters
            // produced.
            return components;
        }
    }
}
