using CommandLine;

namespace Installer.Core.Services.CommandLineArgsParser;

/// <summary>
/// Parses the installer's command line.
/// </summary>
public interface IArgsParserService
{
    /// <summary>
    /// The arguments as given, without the program path.
    /// </summary>
    IReadOnlyList<string> RawArgs { get; }

    /// <summary>
    /// Null until <see cref="ParseResult"/> has run.
    /// </summary>
    ParserResultType? ParserSummaryResult { get; }

    /// <summary>
    /// The parsed switches; all defaults until <see cref="ParseResult"/> has run.
    /// </summary>
    ParsedSwitches ParsedSwitches { get; }

    void ParseResult();

    /// <summary>
    /// Shows the usage and the parse errors to the user.
    /// </summary>
    void DisplayHelp();
}
