namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.Models;

/// <summary>
/// A local user's profile.
/// </summary>
public class UserProfileInfo
{
}
