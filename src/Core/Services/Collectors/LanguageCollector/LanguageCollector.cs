using System.Globalization;

namespace Installer.Core.Services.Collectors.LanguageCollector;

/// <summary>
/// The user's language is the current user interface culture.
/// </summary>
public class LanguageCollector : ILanguageCollector
{
    public CultureInfo EnvironmentCulture => CultureInfo.CurrentUICulture;
}
