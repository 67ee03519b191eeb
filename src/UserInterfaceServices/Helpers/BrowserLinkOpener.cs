using Installer.Core.Services.AppRunner;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.UserInterfaceServices.Helpers;

/// <summary>
/// Opens a link, given as a string, in the default browser.
/// </summary>
public class BrowserLinkOpener : IBrowserLinkOpener
{
    private readonly IAppRunner _appRunner;

    public BrowserLinkOpener(IAppRunner appRunner)
    {
        _appRunner = appRunner;
    }

    public void OpenLinkInBrowser(object obj)
    {
        if (obj is not string { Length: > 0 } link)
        {
            Logger.Error($"\"{obj}\" is not a link to open.");
            return;
        }

        _appRunner.Run(link);
    }
}
