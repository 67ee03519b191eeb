/*
 * Exposes a single read-only flag that tells whether an internet connection exists.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CommonInternetStatus;

public interface ICommonInternetStatus
{
    bool IsConnected { get; }
}
