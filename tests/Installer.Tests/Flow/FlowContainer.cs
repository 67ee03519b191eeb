using Autofac;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DriverCollector.InstallerDriverCollector;
using Installer.Core.Services.Readers.DevicesReader;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;

namespace Installer.Tests.Flow;

/// <summary>
/// The program's container with stand-ins for the Windows-only sources: the present devices, the
/// installer's INF files (version 2.0) and the consent registry value.
/// </summary>
internal static class FlowContainer
{
    public static readonly IInfFile DisplayInf = new InfFile("display.inf", new Version(2, 0, 0, 0), "Display", "Vendor", new[] { @"PCI\VEN_1234&DEV_0001" });
    public static readonly IInfFile AudioInf = new InfFile("audio.inf", new Version(2, 0, 0, 0), "MEDIA", "Vendor", new[] { @"HDAUDIO\FUNC_01&VEN_1234&DEV_0002" });

    public static IContainer Build(params IDevice[] devices) => Build(null, devices);

    /// <summary>
    /// As <see cref="Build(IDevice[])"/>, with the test's own registrations last.
    /// </summary>
    public static IContainer Build(Action<ContainerBuilder>? overrides, params IDevice[] devices) => ContainerConfig.Configure(builder =>
    {
        builder.RegisterInstance<IDevicesReader>(new PresentDevices(devices));
        builder.RegisterInstance<IInstallerDriverCollector>(new InstallerInfs(DisplayInf, AudioInf));
        builder.RegisterInstance<IIcipConsentRegKeySetter>(new Recorder());
        overrides?.Invoke(builder);
    });

    /// <summary>
    /// A device supported by the installer's INF file of its type, using a driver of the version
    /// given (written as its INF file into a temp folder), or no driver with a null version.
    /// </summary>
    public static IDevice Device(DeviceType type, string? driverVersion = "2.0.0.0", int problemCode = 0)
    {
        var inf = type == DeviceType.Display ? DisplayInf : AudioInf;
        string? infPath = null;
        if (driverVersion is not null)
        {
            infPath = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "InstallerFlowTests")).FullName,
                $"{type}-{driverVersion}.inf");
            File.WriteAllText(infPath, $"[Version]\nClass={inf.Class}\nProvider=Vendor\nDriverVer=01/01/2024,{driverVersion}\n");
        }

        return new Device($"{type} device", $"{type}\\1", type, inf.HardwareIds, infPath, problemCode);
    }

    /// <summary>
    /// The installer's INF files, in the order the folder walk meets them.
    /// </summary>
    internal sealed class InstallerInfs(params IInfFile[] infFiles) : IInstallerDriverCollector
    {
        public AsyncLazy<ICollection<IInfFile>> InstallerInfFiles { get; } = new(() => Task.FromResult<ICollection<IInfFile>>(infFiles));
    }
}
