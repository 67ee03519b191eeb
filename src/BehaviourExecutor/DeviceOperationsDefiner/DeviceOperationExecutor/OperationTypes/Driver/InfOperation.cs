/*
 * Holds the device and INF file pairs a driver operation works on, next to the group that the base
 * class keeps.
 */
using Installer.Core.Models;
using Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.OperationGroups;

namespace Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.OperationTypes.Driver;

/// <summary>
/// A driver operation over devices and their INF files.
/// </summary>
public abstract class InfOperation : DriverOperation
{
    protected InfOperation(ICollection<DriverDataBundle> infOperationsFiles, OperationsGroup group) : base(group) =>
        InfOperationFiles = infOperationsFiles;

    /// <summary>
    /// The property is nullable, though the constructor's parameter is not.
    /// </summary>
    public ICollection<DriverDataBundle>? InfOperationFiles { get; }
}
