/*
 * Implements the consent, app-running, closing and run-once interfaces in one fake. Each action
 * appends a line of text to Calls and reports success, so a test can assert the exact sequence of
 * the installer's outward effects.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.AppRunner;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;
using Installer.Services.UserInterfaceServices.Helpers;

namespace Installer.Tests;

/// <summary>
/// Stand-in for what leaves the installer: the consent registry value (accepted or not, as given),
/// programs run, entries run once after the reboot, the close. Records each call.
/// </summary>
internal sealed class Recorder(bool consentAccepted = false)
    : IIcipConsentRegKeyChecker, IIcipConsentRegKeySetter, IAppRunner, IAppCloser, ISystemStartupConfigurator
{
    /// <summary>
    /// One list serves every interface, so the order between different kinds of calls is kept.
    /// </summary>
    public List<string> Calls { get; } = new();

    /// <summary>
    /// Always false, so code reading it never sees a restart flow in progress.
    /// </summary>
    public bool RestartFlowStarted => false;

    public bool IsConsentAlreadyAccepted() => consentAccepted;

    public bool AcceptConsent() => Record("consent accepted");

    public bool DeclineConsent() => Record("consent declined");

    /// <summary>
    /// Only the path is recorded, not the arguments.
    /// </summary>
    public bool Run(string appPath, params string[] arguments) => Record($"run {appPath}");

    /// <summary>
    /// For example, a close with reboot true records "close &lt;code&gt;, reboot".
    /// </summary>
    public void CloseApp(WinExitCodes exitCode, bool reboot = false) =>
        Record($"close {exitCode}{(reboot ? ", reboot" : string.Empty)}");

    /// <summary>
    /// The stage comes first, then the extra parameters; for stage S with "/unsigned" the entry is
    /// "run once S /unsigned". The operation type is not part of the entry.
    /// </summary>
    public Task<bool> ConfigureRunOnceTaskForAutoInstallAsync(DeviceOperationType deviceOperationType, string autoInstallStage,
        params string[] additionalParams) =>
        Task.FromResult(Record($"run once {string.Join(' ', additionalParams.Prepend(autoInstallStage))}"));

    public bool ConfigureRunOnceForApp(string appPath, params string[] additionalParams) => Record($"run once {appPath}");

    /// <summary>
    /// Returns true so every recorded action reports success to its caller.
    /// </summary>
    private bool Record(string call)
    {
        Calls.Add(call);
        return true;
    }
}
