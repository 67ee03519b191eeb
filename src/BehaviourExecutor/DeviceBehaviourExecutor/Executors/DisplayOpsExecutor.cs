using Installer.Core.Models.Enums;

namespace Installer.Services.BehaviourExecutor.DeviceBehaviourExecutor.Executors;

/// <summary>
/// Runs the driver operation on the display devices, first.
/// </summary>
public class DisplayOpsExecutor : OpsExecutor
{
    public override DeviceType DeviceType => DeviceType.Display;

    public override int ExecutionOrder => 1;
}
