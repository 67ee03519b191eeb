namespace Installer.Core.Models.Enums;

/// <summary>
/// Whether an operation needs a system restart to complete.
/// </summary>
public enum RebootType
{
    None,
    Required
}
