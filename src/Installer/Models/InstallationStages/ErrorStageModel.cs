using System.Windows.Input;

namespace Installer.Models.InstallationStages;

/// <summary>
/// Texts and buttons of the error stage.
/// </summary>
public class ErrorStageModel
{
    public string Header { get; init; } = string.Empty;

    public string Description { get; init; } = string.Empty;

    /// <summary>
    /// Button captions and their commands.
    /// </summary>
    public Dictionary<string, ICommand> Buttons { get; init; } = new();
}
