using Installer.Models.Enums;

namespace Installer.Models.InstallationStages;

/// <summary>
/// State of the consent stage; the consent stage's setters fill it.
/// </summary>
public class ConsentStageModel
{
    public ConsentStageModel(ConsentType consentType) => ConsentType = consentType;

    public ConsentType ConsentType { get; }

    public string Header { get; set; } = string.Empty;

    public string ConsentText { get; set; } = string.Empty;

    public string ConsentDetailedText { get; set; } = string.Empty;

    public bool IsDetailsBtnVisible { get; set; }
}
