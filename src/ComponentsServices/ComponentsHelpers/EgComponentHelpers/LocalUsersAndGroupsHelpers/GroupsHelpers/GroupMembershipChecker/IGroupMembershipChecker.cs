/*
 * Asynchronously checks group membership by group name, with one overload for a collection of
 * profiles and one for a single profile; both parameters accept null.
 */
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.Models;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.GroupsHelpers.GroupMembershipChecker;

public interface IGroupMembershipChecker
{
    Task<bool> IsMemberOfGroupAsync(string groupName, IEnumerable<UserProfileInfo>? usersProfiles);

    Task<bool> IsMemberOfGroupAsync(string groupName, UserProfileInfo? userProfile);
}
