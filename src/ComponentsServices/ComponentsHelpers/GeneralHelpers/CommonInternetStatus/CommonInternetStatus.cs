using System.Net.NetworkInformation;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CommonInternetStatus;

/// <summary>
/// Counts the machine as connected when any network interface is up.
/// </summary>
public class CommonInternetStatus : ICommonInternetStatus
{
    public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();
}
