namespace Installer.Models.InstallationStages;

/// <summary>
/// What a broken pre-install warning protector shows.
/// </summary>
public class PreProtectionBrokenModel
{
}
