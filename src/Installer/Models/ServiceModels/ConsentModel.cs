namespace Installer.Models.ServiceModels;

/// <summary>
/// Texts of one consent.
/// </summary>
public class ConsentModel
{
    public string Header { get; init; } = string.Empty;

    public string Text { get; init; } = string.Empty;

    public string DetailedText { get; init; } = string.Empty;
}
