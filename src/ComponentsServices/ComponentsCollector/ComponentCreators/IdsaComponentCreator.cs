/*
 * Produces an IIdsaComponent when the path finder locates its installer. The component is resolved
 * from the static Autofac container and then given that path.
 */
using Autofac;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaPathFinder;
using System;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators;

public class IdsaComponentCreator : IComponentCreator
{
    private readonly IIdsaPathFinder _idsaPathFinder;

    public IdsaComponentCreator(IIdsaPathFinder idsaPathFinder)
    {
        _idsaPathFinder = idsaPathFinder;
    }

    public IComponent CreateComponent()
    {
        try
        {
            string? idsaInstallerPath = _idsaPathFinder.GetIdsaComponentPath();
            if (idsaInstallerPath is not null)
            {
                var component = ContainerConfig.Container.Resolve<IIdsaComponent>();
                // The component's version, visibility, possibility check and installation all read
                // this path, so it is assigned immediately after resolution.
                component.InstallerPath = idsaInstallerPath;
                return component;
            }
        }

        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while getting IDSA component");
        }

        // Null is returned whenever no path was found or the lookup or resolve failed; failures
        // are logged and not rethrown.
        return null;
    }
}
