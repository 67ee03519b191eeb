/*
 * Decides, for one device, whether Eg supports it, returning a plain flag synchronously.
 */
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgSupportDefiner;

public interface IEgSupportDefiner
{
    bool IsSupported(IDevice device);
}
