namespace Installer.Models.InstallationStages;

/// <summary>
/// A component's row on the finish stage.
/// </summary>
public class Component
{
    public string ComponentName { get; init; } = string.Empty;

    public string Version { get; init; } = string.Empty;

    /// <summary>
    /// Null when the component has no result.
    /// </summary>
    public bool? InstallSuccess { get; init; }
}
