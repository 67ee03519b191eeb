/*
 * Rewrites a folder's access control list in memory and then writes it back in one call.
 * Inheritance from the parent is cut off, and every explicit rule is removed. Allow rules are then
 * added: full control for Administrators and SYSTEM, read and execute for Users. Any exception is
 * logged and reported as false.
 */
using System.Security.AccessControl;
using System.Security.Principal;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.Security.FileSystemAccessSecurityServices;

/// <summary>
/// Replaces a folder's access list: no inherited rules, full control for administrators and the
/// system, read and execute for users. The rules pass on to the folder's files and subfolders.
/// </summary>
public class DirectoryAccessSecurityService : IDirectoryAccessSecurityService
{
    /// <summary>
    /// With PropagationFlags.None, the rules apply to the folder itself and are inherited by its
    /// files and subfolders at every depth.
    /// </summary>
    private const InheritanceFlags ToFilesAndFolders = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;

    public bool SetSafeRulesForDirectory(string directory)
    {
        try
        {
            var directoryInfo = new DirectoryInfo(directory);
            var security = directoryInfo.GetAccessControl();
            // preserveInheritance false discards the inherited rules instead of copying them in as
            // explicit ones.
            security.SetAccessRuleProtection(isProtected: true, preserveInheritance: false);
            // Only explicit rules are listed, because inherited ones are already gone after
            // protection.
            foreach (FileSystemAccessRule rule in security.GetAccessRules(true, false, typeof(SecurityIdentifier)))
            {
                security.RemoveAccessRuleSpecific(rule);
            }

            security.AddAccessRule(CreateRule(WellKnownSidType.BuiltinAdministratorsSid, FileSystemRights.FullControl));
            security.AddAccessRule(CreateRule(WellKnownSidType.LocalSystemSid, FileSystemRights.FullControl));
            security.AddAccessRule(CreateRule(WellKnownSidType.BuiltinUsersSid, FileSystemRights.ReadAndExecute));
            // Nothing changes on disk until this call, so a failure before it leaves the folder as
            // it was.
            directoryInfo.SetAccessControl(security);

            return true;
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, $"Something went wrong while setting access rules of \"{directory}\".");
        }

        return false;
    }

    private static FileSystemAccessRule CreateRule(WellKnownSidType sidType, FileSystemRights rights) =>
        new(new SecurityIdentifier(sidType, null), rights, ToFilesAndFolders, PropagationFlags.None, AccessControlType.Allow);
}
