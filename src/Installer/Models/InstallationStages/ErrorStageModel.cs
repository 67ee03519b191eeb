using System.Windows.Input;
using Installer.Core.Models.Enums;

namespace Installer.Models.InstallationStages;

/// <summary>
/// Texts, buttons and exit code of the error stage.
/// </summary>
public class ErrorStageModel
{
    public string Header { get; init; } = string.Empty;

    public string Description { get; init; } = string.Empty;

    /// <summary>
    /// Button captions and their commands.
    /// </summary>
    public Dictionary<string, ICommand> Buttons { get; init; } = new();

    public WinExitCodes ExitCode { get; init; }
}
