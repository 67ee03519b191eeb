namespace Installer.Services.ApplicationServices.SpecialModeServices.Modes.CreateMupMode.Copiers;

/// <summary>
/// Copies one part of the update package into a folder.
/// </summary>
public interface ICopier
{
    /// <summary>
    /// Returns whether the part was copied.
    /// </summary>
    Task<bool> CopyAsync(string destinationDirectory);
}
