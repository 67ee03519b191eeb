/*
 * Returns the WPF font family that matches a culture font code string.
 */
using System.Windows.Media;

namespace Installer.Services.UserInterfaceServices.Helpers;

public interface IFontFamilyReader
{
    FontFamily GetCurrentCultureFontFamily(string cultureFontCode);
}
