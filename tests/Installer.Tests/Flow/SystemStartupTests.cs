/*
 * Builds the auto-install command line for an installer path that contains a space, splits it back
 * into arguments the way a shell would, and checks that the program's own parser recovers the
 * stage and the unsigned switch.
 */
using System.Text.RegularExpressions;
using CommandLine;
using Installer.Services.UserInterfaceServices.Helpers;
using Xunit;

namespace Installer.Tests.Flow;

public class SystemStartupTests
{
    [Fact]
    public void AutoInstallRunOnceCommandLineParsesBackIntoTheSwitches()
    {
        var commandLine = SystemStartupConfigurator.CreateAutoInstallCommandLine(@"C:\My Files\Installer.exe",
            Constants.AutoInstallMode_InstallationStage_StartInstallation, "/unsigned");
        // A quoted run is taken as one token and its quotes are trimmed, so "C:\My
        // Files\Installer.exe" stays a single argument instead of splitting at the space.
        var args = Regex.Matches(commandLine, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToList();
        // The first token is the executable path, so only the remaining tokens go to the parser.
        var parser = new ArgsParser(args.Skip(1).ToArray());
        parser.ParseResult();

        Assert.Equal(@"C:\My Files\Installer.exe", args[0]);
        Assert.Equal(ParserResultType.Parsed, parser.ParserSummaryResult);
        Assert.Equal(Constants.AutoInstallMode_InstallationStage_StartInstallation, parser.ParsedSwitches.AutoInstallMode);
        Assert.True(parser.ParsedSwitches.DisableDigitalSignatureVerification);
    }
}
