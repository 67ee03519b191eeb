/*
 * Asynchronously adds one user profile, which may be null, to a group given by name and reports
 * success as a flag.
 */
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.Models;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.GroupsHelpers.GroupMembershipAdder;

public interface IGroupMembershipAdder
{
    Task<bool> AddAsync(string groupName, UserProfileInfo? userProfile);
}
