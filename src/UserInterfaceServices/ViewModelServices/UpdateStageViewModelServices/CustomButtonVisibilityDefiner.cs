/*
 * Decides whether the custom button is shown. It is hidden when the parsed NoExtras switch is set.
 * Otherwise it is shown only if at least one displayable component is silently installable and its
 * checkbox is not blocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices
{
    public class CustomButtonVisibilityDefiner : ICustomButtonVisibilityDefiner
    {
        private readonly IArgsParserService _argsParserService;

        public CustomButtonVisibilityDefiner(IArgsParserService argsParserService)
        {
            _argsParserService = argsParserService;
        }

        public bool IsVisible(IEnumerable<IDisplayable> displayableComponents)
        {
            try
            {
                if (_argsParserService.ParsedSwitches.NoExtras)
                {
                    return false;
                }

                return displayableComponents.Any(component => component is ISilentInstallable && !component.IsCheckboxBlocked);
            }
            catch (Exception e)
            {
                // Any exception, including a null component sequence rejected by Any, is logged
                // and the button stays hidden.
                Logger.Exception(e, $"Something went wrong while defining visibility of the custom button.");
            }
            return false;
        }
    }
}
