using System.Text.RegularExpressions;
using Autofac;
using CommandLine;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Services.UserInterfaceServices.Helpers;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;
using Xunit;

namespace Installer.Tests.Flow;

public class SystemStartupTests
{
    [Fact]
    public async Task AutoInstallRunOnceCommandLineParsesBackIntoTheSwitches()
    {
        // The registry is absent here: the RunOnce entry is not written, so the reboot is not started.
        Assert.False(await FlowContainer.Build().Resolve<IAutoRebootDefiner>().ExecuteAutoRebootAsync());

        var commandLine = SystemStartupConfigurator.CreateAutoInstallCommandLine(@"C:\My Files\Installer.exe",
            Constants.AutoInstallMode_InstallationStage_StartInstallation, "/unsigned");
        var args = Regex.Matches(commandLine, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToList();
        var parser = new Parser(args.Skip(1).ToArray());
        parser.ParseResult();

        Assert.Equal(@"C:\My Files\Installer.exe", args[0]);
        Assert.Equal(ParserResultType.Parsed, parser.ParserSummaryResult);
        Assert.Equal(Constants.AutoInstallMode_InstallationStage_StartInstallation, parser.ParsedSwitches.AutoInstallMode);
        Assert.True(parser.ParsedSwitches.DisableDigitalSignatureVerification);
    }

    private sealed class Parser(params string[] args) : ArgsParserService(args);
}
