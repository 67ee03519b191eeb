/*
 * Two parameterless async calls: one adds all users to the group and one checks that all users
 * already belong to it.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.GroupsHelpers.PerfLogGroupMemberAdder;

public interface IPerfLogGroupMembersManager
{
    Task<bool> AddAllUsersAsync();

    Task<bool> AreAllUsersInGroupAsync();
}
