using System.Globalization;
using Installer.Core.Resources.Languages;

namespace Installer.Models.Multilingualism;

/// <summary>
/// The language of the user interface.
/// </summary>
public static class LanguageResources
{
    /// <summary>
    /// Switches the resources and the UI threads to the culture.
    /// </summary>
    public static void ChangeUiCulture(CultureInfo culture)
    {
        Lang.Culture = culture;
        CultureInfo.DefaultThreadCurrentUICulture = culture;
        CultureInfo.CurrentUICulture = culture;
    }
}
