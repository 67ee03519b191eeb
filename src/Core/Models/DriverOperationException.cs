namespace Installer.Core.Models;

/// <summary>
/// A driver operation could not run.
/// </summary>
public class DriverOperationException : Exception
{
    public DriverOperationException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
