/*
 * Creates the IGCC Next component only when its installer can be located through the path finder.
 * The component is resolved from the static Autofac container and receives the found path.
 */
using Autofac;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder;
using System;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators;

public class IgccNextComponentCreator : IComponentCreator
{
    private readonly IIgccNextPathFinder _igccNextPathFinder;

    public IgccNextComponentCreator(IIgccNextPathFinder igccNextPathFinder)
    {
        _igccNextPathFinder = igccNextPathFinder;
    }

    public IComponent CreateComponent()
    {
        try
        {
            string? igccNextInstallerPath = _igccNextPathFinder.GetPath();
            if (igccNextInstallerPath is not null)
            {
                var component = ContainerConfig.Container.Resolve<IIgccNextComponent>();
                // The path is assigned here, right after resolution, so the component never leaves
                // this method without it.
                component.InstallerPath = igccNextInstallerPath;
                return component;
            }
        }

        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while getting IGCC Next component");
        }

        // A missing path and any exception raised in the try block both end here with null, and
        // the exception is only written to the log.
        return null;
    }
}
