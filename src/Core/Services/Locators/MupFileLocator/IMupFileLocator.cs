namespace Installer.Core.Services.Locators.MupFileLocator;

/// <summary>
/// Finds the update package description file beside the installer.
/// </summary>
public interface IMupFileLocator
{
    /// <summary>
    /// Null when there is none.
    /// </summary>
    string? Locate();
}
