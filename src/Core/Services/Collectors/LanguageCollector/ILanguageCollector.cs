using System.Globalization;

namespace Installer.Core.Services.Collectors.LanguageCollector;

/// <summary>
/// The user's language.
/// </summary>
public interface ILanguageCollector
{
    CultureInfo EnvironmentCulture { get; }
}
