namespace Installer.Core.Utilities.Logging;

/// <summary>
/// Marks the start and the end of one run of the installer in the log.
/// </summary>
public static class LoggerHelpers
{
    private const string Separator = "==============================================================";

    public static void AddMessageWithLoggingStart()
    {
        Logger.Message(Separator);
        Logger.Message("Installer started.");
    }

    public static void AddMessageWithLoggingEnd()
    {
        Logger.Message("Installer finished.");
        Logger.Message(Separator);
    }
}
