using Installer.Core.Models.Enums;
using Installer.Models;

namespace Installer.Services.ApplicationServices.AppStartupOperationsExecutor;

/// <summary>
/// A start-up step that guards the start; when it fails, the user is shown its warning.
/// </summary>
public interface IAppStartupSecurer
{
    AppStartupSecurerType AppStartupSecurerType { get; }

    string MessageWhenSecurerBroken { get; }

    WarningDialogBoxModel ErrorModel { get; }
}
