using System.Globalization;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.LoggingServices;

/// <summary>
/// Formats the installation's detail lines in the user interface language, logs them and keeps them.
/// </summary>
public class InstallationDetailsLogger : IInstallationDetailsLogger
{
    private readonly object _detailsLock = new();
    private readonly List<string> _installationDetails = new();

    /// <summary>
    /// A copy of the lines kept so far.
    /// </summary>
    public IReadOnlyList<string> InstallationDetails
    {
        get
        {
            lock (_detailsLock)
            {
                return _installationDetails.ToList();
            }
        }
    }

    public void Log(string format, params object[] args)
    {
        var line = string.Format(Lang.Culture ?? CultureInfo.CurrentUICulture, format, args);
        Logger.Message(line);

        lock (_detailsLock)
        {
            _installationDetails.Add(line);
        }
    }
}
