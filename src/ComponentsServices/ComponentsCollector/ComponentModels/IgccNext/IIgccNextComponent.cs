/*
 * Combines installing, versions, display and result storage into one component type, and adds a
 * read-only ArcLite installer flag.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;

public interface IIgccNextComponent : ISilentInstallable, IVersionable, IDisplayable, IResultDisplayable
{
    bool IsArcLiteInstaller { get; }
}
