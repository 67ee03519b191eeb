/*
 * Allows the IGCC Next component to be shown only when the device generation determiner reports at
 * least one platform of generation 12 or newer; the installer path argument is ignored.
 */
using System;
using System.Threading.Tasks;
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DeviceGenerationDeterminer;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker.Checkers
{
    public class PlatformChecker : IIgccNextVisibilityChecker
    {
        private readonly IDeviceGenerationDeterminer _deviceGenerationDeterminer;

        public PlatformChecker(IDeviceGenerationDeterminer deviceGenerationDeterminer)
        {
            _deviceGenerationDeterminer = deviceGenerationDeterminer;
        }

        public async Task<bool> CanBeVisibleAsync(string installerPath)
        {
            // An exception from the determiner is logged and turned into false, so a failed check
            // hides the component instead of propagating to the caller.
            try
            {
                return await _deviceGenerationDeterminer.IsAnyPlatformGen12OrNewerAsync();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while checking if IGCC Next can be visible on UI depending on platform support.");
            }

            return false;
        }
    }
}
