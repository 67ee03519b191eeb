using Installer.Core.Models.Enums;

namespace Installer.Services.BehaviourExecutor.DeviceBehaviourExecutor.Executors;

/// <summary>
/// Runs the driver operation on the audio devices, after the display devices.
/// </summary>
public class AudioOpsExecutor : OpsExecutor
{
    public override DeviceType DeviceType => DeviceType.Audio;

    public override int ExecutionOrder => 2;
}
