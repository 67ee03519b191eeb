/*
 * Produces an IIdcaComponent only when an installer path is found. The component comes from the
 * static Autofac container and has InstallerPath assigned before it is handed back.
 */
using Autofac;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaPathFinder;
using System;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators;

public class IdcaComponentCreator : IComponentCreator
{
    private readonly IIdcaPathFinder _idcaPathFinder;

    public IdcaComponentCreator(IIdcaPathFinder idcaPathFinder)
    {
        _idcaPathFinder = idcaPathFinder;
    }

    public IComponent CreateComponent()
    {
        try
        {
            string? idcaInstallerPath = _idcaPathFinder.GetIdcaComponentPath();
            if (idcaInstallerPath is not null)
            {
                var component = ContainerConfig.Container.Resolve<IIdcaComponent>();
                // The component's version, visibility and install members all depend on this
                // value, so it must be set before the component is returned.
                component.InstallerPath = idcaInstallerPath;
                return component;
            }
        }

        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while getting IDCA component");
        }

        // Callers get null both when no path exists and when any step in the try block threw; the
        // exception is only logged.
        return null;
    }
}
