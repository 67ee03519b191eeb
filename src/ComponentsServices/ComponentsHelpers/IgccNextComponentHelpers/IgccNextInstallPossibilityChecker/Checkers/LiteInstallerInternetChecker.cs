using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CommonInternetStatus;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextTypeDefiner;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker.Checkers;

/// <summary>
/// The lite installer downloads the rest of the control center, so it needs a connection; the full
/// installer does not.
/// </summary>
public class LiteInstallerInternetChecker : IIgccNextInstallPossibilityChecker
{
    private readonly IIgccNextTypeDefiner _igccNextTypeDefiner;
    private readonly ICommonInternetStatus _commonInternetStatus;

    public LiteInstallerInternetChecker(IIgccNextTypeDefiner igccNextTypeDefiner, ICommonInternetStatus commonInternetStatus)
    {
        _igccNextTypeDefiner = igccNextTypeDefiner;
        _commonInternetStatus = commonInternetStatus;
    }

    public Task<bool> IsPossibleAsync(string installerPath) =>
        Task.FromResult(!_igccNextTypeDefiner.IsArcLiteInstaller(installerPath) || _commonInternetStatus.IsConnected);
}
