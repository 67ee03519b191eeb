using CommandLine;
using Installer.Core.Services.CommandLineArgsParser;
using Xunit;

namespace Installer.Tests.CoreFoundation;

public class ArgsParserServiceTests
{
    [Theory]
    [InlineData(nameof(ParsedSwitches.NoExtras), true, "/noextras")]
    [InlineData(nameof(ParsedSwitches.NoExtras), true, "--NoExtras")]
    [InlineData(nameof(ParsedSwitches.LanguageCode), "de-DE", "/LANG", "de-DE")]
    [InlineData(nameof(ParsedSwitches.CreateMupMode), "/tmp/package", "/createmup", "/tmp/package")]
    [InlineData(nameof(ParsedSwitches.AutoInstallMode), "StartInstallation", "/autoinstall", "StartInstallation", "/unsigned")]
    [InlineData(nameof(ParsedSwitches.DisableDigitalSignatureVerification), true, "/autoinstall", "StartInstallation", "/unsigned")]
    public void ParseResult_SetsTheSwitch(string property, object expected, params string[] args)
    {
        var parser = new Parser(args);
        Assert.Null(parser.ParserSummaryResult);

        parser.ParseResult();

        Assert.Equal(ParserResultType.Parsed, parser.ParserSummaryResult);
        Assert.Equal(expected, typeof(ParsedSwitches).GetProperty(property)!.GetValue(parser.ParsedSwitches));
    }

    [Theory]
    [InlineData("/noextras", "/unknown")]
    [InlineData("/noextras", "/help")]
    public void ParseResult_UnknownSwitchOrHelp_IsNotParsedAndKeepsDefaults(params string[] args)
    {
        var parser = new Parser(args);

        parser.ParseResult();
        parser.DisplayHelp();

        Assert.Equal(ParserResultType.NotParsed, parser.ParserSummaryResult);
        Assert.False(parser.ParsedSwitches.NoExtras);
    }

    private sealed class Parser(params string[] args) : ArgsParserService(args);
}
