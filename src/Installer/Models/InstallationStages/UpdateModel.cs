/*
 * Plain settable flags and texts for the update stage with no change notification, so, unlike the
 * finish stage's model, a later assignment is not announced to bound views.
 */
namespace Installer.Models.InstallationStages;

/// <summary>
/// State of the update stage.
/// </summary>
public class UpdateModel
{
    public bool IsCustomInstallationButtonVisible { get; set; }

    public bool IsSetupComponentsListVisible { get; set; }

    public bool IsCleanInstallationOptionVisible { get; set; }

    public bool IsNoInternetInfoVisible { get; set; }

    public bool IsRepairBtnVisible { get; set; }

    public bool IsCleanInstallChkChecked { get; set; }

    public string? SetupComponentsListDescription { get; set; }

    public string? AdditionalDescription { get; set; }
}
