/*
 * Builds the Endurance Gaming component only when the path finder returns an installer path. The
 * component is resolved from the static Autofac container and gets that path before it is
 * returned.
 */
using Autofac;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgPathFinder;
using System;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators;

public class EgComponentCreator : IComponentCreator
{
    private readonly IEgPathFinder _egPathFinder;

    public EgComponentCreator(IEgPathFinder egPathFinder)
    {
        _egPathFinder = egPathFinder;
    }

    public IComponent CreateComponent()
    {
        try
        {
            string? egInstallerPath = _egPathFinder.GetPath();
            if (egInstallerPath is not null)
            {
                var component = ContainerConfig.Container.Resolve<IEnduranceGamingComponent>();
                // The path is set here because the component's possibility check and installation
                // both read it.
                component.InstallerPath = egInstallerPath;
                return component;
            }
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while getting Endurance Gaming component");
        }

        // A null result means there is no component. This happens when no path was found or when
        // the path lookup or the resolve threw.
        return null;

    }
}
