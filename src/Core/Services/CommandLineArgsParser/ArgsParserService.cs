using System.Reflection;
using System.Runtime.InteropServices;
using CommandLine;
using CommandLine.Text;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.CommandLineArgsParser;

/// <summary>
/// Parses the installer's command line into <see cref="ParsedSwitches"/>. Switches are
/// case-insensitive and may be written <c>/name</c> or <c>--name</c>; an unknown switch leaves the
/// result NotParsed.
/// </summary>
public class ArgsParserService : IArgsParserService
{
    private const uint MB_ICONINFORMATION = 0x40;
    private const string HelpCaption = "Installer";

    /// <summary>
    /// The switches that take a value, written with a double dash; the argument after one of them
    /// is a value and is never rewritten.
    /// </summary>
    private static readonly HashSet<string> SwitchesWithValue = typeof(ParsedSwitches).GetProperties()
        .Where(p => p.PropertyType != typeof(bool))
        .Select(p => p.GetCustomAttribute<OptionAttribute>()?.LongName)
        .OfType<string>()
        .Select(name => "--" + name)
        .ToHashSet(StringComparer.OrdinalIgnoreCase);

    private ParserResult<ParsedSwitches>? _parserResult;

    /// <summary>
    /// Reads the arguments this process was started with.
    /// </summary>
    public ArgsParserService() : this(Environment.GetCommandLineArgs().Skip(1).ToList())
    {
    }

    /// <summary>
    /// Not public: Autofac picks the public constructor with the most parameters it can resolve and
    /// would inject an empty list here.
    /// </summary>
    protected ArgsParserService(IReadOnlyList<string> rawArgs)
    {
        RawArgs = rawArgs;
    }

    public IReadOnlyList<string> RawArgs { get; }

    public ParserResultType? ParserSummaryResult => _parserResult?.Tag;

    public ParsedSwitches ParsedSwitches { get; private set; } = new();

    public void ParseResult()
    {
        using var parser = new Parser(settings =>
        {
            settings.CaseSensitive = false;
            settings.HelpWriter = null;
        });

        _parserResult = parser.ParseArguments<ParsedSwitches>(NormaliseSwitches(RawArgs));

        if (_parserResult is Parsed<ParsedSwitches> parsed)
        {
            ParsedSwitches = parsed.Value;
        }
    }

    /// <summary>
    /// Shows the usage with the parse errors in a message box, parsing first if that has not run.
    /// </summary>
    public void DisplayHelp()
    {
        if (_parserResult is null)
        {
            ParseResult();
        }

        var result = _parserResult!;
        var helpText = HelpText.AutoBuild(result, h => HelpText.DefaultParsingErrorsHandler(result, h), e => e).ToString();

        try
        {
            MessageBoxW(IntPtr.Zero, helpText, HelpCaption, MB_ICONINFORMATION);
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, $"Something went wrong while displaying the command line help:{Environment.NewLine}{helpText}");
        }
    }

    /// <summary>
    /// Rewrites each <c>/name</c> switch to <c>--name</c>; the value after a switch that takes one
    /// is left as it is.
    /// </summary>
    private static List<string> NormaliseSwitches(IEnumerable<string> rawArgs)
    {
        var normalised = new List<string>();
        var valueExpected = false;

        foreach (var arg in rawArgs)
        {
            var current = !valueExpected && arg.StartsWith('/') ? "--" + arg[1..] : arg;
            valueExpected = !valueExpected && SwitchesWithValue.Contains(current);
            normalised.Add(current);
        }

        return normalised;
    }

    /// <summary>
    /// The program is windowed, so the help goes to a message box rather than to a console.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
    private static extern int MessageBoxW(IntPtr hWnd, string text, string caption, uint type);
}
