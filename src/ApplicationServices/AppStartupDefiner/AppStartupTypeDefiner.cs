/*
 * Classifies how the installer was launched from the name of its parent process, and caches the
 * answer after the first successful lookup.
 */
using System.Diagnostics;
using Installer.Core.Extensions;
using Installer.Core.Models.Enums;

namespace Installer.Services.ApplicationServices.AppStartupDefiner;

/// <summary>
/// Defines start-up args.
/// </summary>
public class AppStartupTypeDefiner : IAppStartupTypeDefiner
{
    private StartUpType? _startUpMode;

    /// <summary>
    /// Caches values.
    /// </summary>
    public StartUpType StartUpMode
    {
        get
        {
            if (_startUpMode != null)
            {
                return _startUpMode.Value;
            }

            // If the lookup throws, Unknown is returned without being cached, so the next read
            // tries again; a missing parent name is cached as Unknown.
            try
            {
                var parentProcessName = Process.GetCurrentProcess().Parent()?.ProcessName;
                _startUpMode = parentProcessName == null ? StartUpType.Unknown : ConvertToStartUpModeType(parentProcessName);

                return _startUpMode.Value;
            }
            catch (Exception)
            {
                return StartUpType.Unknown;
            }
        }
    }

    private static StartUpType ConvertToStartUpModeType(string processName)
    {
        // Names are matched exactly and case-sensitively, without extension: "cmd" gives
        // CmdStarter, while any other name, such as "pwsh", gives Unknown.
        switch (processName)
        {
            case "devenv":
                return StartUpType.StudioVisual;
            case "explorer":
                return StartUpType.ExplorerStarter;
            case "cmd":
                return StartUpType.CmdStarter;
            case "powershell":
                return StartUpType.PowerShell;
            default:
                return StartUpType.Unknown;
        }
    }
}
