namespace Installer.Core.Services.AppRunner;

/// <summary>
/// Starts a program.
/// </summary>
public interface IAppRunner
{
    /// <summary>
    /// Starts <paramref name="appPath"/> with the arguments and returns whether it started.
    /// </summary>
    bool Run(string appPath, params string[] arguments);
}
