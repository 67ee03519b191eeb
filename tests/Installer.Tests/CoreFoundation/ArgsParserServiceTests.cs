/*
 * Checks ArgsParser in two states. The summary result stays null until ParseResult runs. After
 * that it is Parsed with ParsedSwitches filled, or NotParsed when a switch is unknown.
 */
using CommandLine;
using Installer.Core.Services.CommandLineArgsParser;
using Xunit;

namespace Installer.Tests.CoreFoundation;

public class ArgsParserServiceTests
{
    /// <summary>
    /// Matching ignores case and accepts a slash or a double-dash prefix. /LANG fills LanguageCode.
    /// In the last case a separate switch follows the value and the parse still succeeds.
    /// </summary>
    [Theory]
    [InlineData(nameof(ParsedSwitches.NoExtras), true, "/noextras")]
    [InlineData(nameof(ParsedSwitches.NoExtras), true, "--NoExtras")]
    [InlineData(nameof(ParsedSwitches.LanguageCode), "de-DE", "/LANG", "de-DE")]
    [InlineData(nameof(ParsedSwitches.CreateMupMode), "/tmp/package", "/createmup", "/tmp/package")]
    [InlineData(nameof(ParsedSwitches.AutoInstallMode), "StartInstallation", "/autoinstall", "StartInstallation", "/unsigned")]
    public void ParseResult_SetsTheSwitch(string property, object expected, params string[] args)
    {
        var parser = new ArgsParser(args);
        Assert.Null(parser.ParserSummaryResult);

        parser.ParseResult();

        Assert.Equal(ParserResultType.Parsed, parser.ParserSummaryResult);
        // The property named by the case is read through reflection, so one theory covers switches
        // of different types by comparing boxed values.
        Assert.Equal(expected, typeof(ParsedSwitches).GetProperty(property)!.GetValue(parser.ParsedSwitches));
    }

    [Fact]
    public void ParseResult_UnknownSwitch_IsNotParsedAndKeepsDefaults()
    {
        var parser = new ArgsParser("/noextras", "/unknown");

        parser.ParseResult();

        Assert.Equal(ParserResultType.NotParsed, parser.ParserSummaryResult);
        // The failed parse leaves NoExtras at its default, although /noextras came before the
        // unknown switch.
        Assert.False(parser.ParsedSwitches.NoExtras);
    }
}
