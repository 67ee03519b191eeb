/*
 * Gathers user profile records synchronously, with no input, and returns them as a collection that
 * callers can count and iterate.
 */
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.Models;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.LocalUsersAndGroupsHelpers.UsersHelpers.UsersProfilesCollector;

public interface IUsersProfilesCollector
{
    ICollection<UserProfileInfo> Collect();
}
