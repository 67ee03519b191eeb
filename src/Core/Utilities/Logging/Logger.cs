using System.Globalization;

namespace Installer.Core.Utilities.Logging;

/// <summary>
/// Writes timestamped, levelled lines to the log files given to <see cref="PrepareLogger"/>.
/// Nothing is written before that.
/// </summary>
public static class Logger
{
    private static readonly object LogLock = new();
    private static IReadOnlyList<string> _logFilePaths = Array.Empty<string>();

    public static bool IsLoggerPrepared { get; private set; }

    /// <summary>
    /// Starts logging to the files, creating their folders.
    /// </summary>
    public static void PrepareLogger(IEnumerable<string> logFilePaths)
    {
        var paths = logFilePaths.ToList();
        foreach (var directory in paths.Select(Path.GetDirectoryName).Where(d => !string.IsNullOrEmpty(d)))
        {
            Directory.CreateDirectory(directory!);
        }

        lock (LogLock)
        {
            _logFilePaths = paths;
            IsLoggerPrepared = true;
        }
    }

    public static void Message(string message) => Write("INFO", message);

    public static void Warning(string message) => Write("WARNING", message);

    public static void Error(string message) => Write("ERROR", message);

    public static void Exception(Exception exception, string? message = null) =>
        Write("EXCEPTION", message is null ? exception.ToString() : $"{message}{Environment.NewLine}{exception}");

    private static void Write(string level, string message)
    {
        var line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}",
            DateTime.Now, level, message, Environment.NewLine);

        lock (LogLock)
        {
            foreach (var path in _logFilePaths)
            {
                try
                {
                    File.AppendAllText(path, line);
                }
                catch (IOException)
                {
                    // A log file that cannot be written must not stop the installer.
                }
                catch (UnauthorizedAccessException)
                {
                    // Same as above.
                }
            }
        }
    }
}
