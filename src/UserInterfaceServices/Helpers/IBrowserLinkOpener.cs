/*
 * Opens a link in a browser from an untyped object argument.
 */
namespace Installer.Services.UserInterfaceServices.Helpers;

public interface IBrowserLinkOpener
{
    void OpenLinkInBrowser(object obj);
}
