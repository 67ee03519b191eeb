/*
 * Asynchronously checks one device corruption condition and exposes which corruption type it
 * detects.
 */
using Installer.Core.Models.Enums;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.DeviceCorruptionChecker.Validators;

public interface IDeviceValidator
{
    DeviceCorruptionType DeviceCorruptionType { get; }

    Task<bool> IsDeviceCorruptedAsync();
}
