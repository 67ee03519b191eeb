/*
 * Supplies the command line parser's heading words, help texts and error messages from the
 * language resources. Each override returns a lambda, so the resource is read when the parser asks
 * for it, under whatever Lang.Culture is then set.
 */
using CommandLine;
using CommandLine.Text;
using Installer.Core.Resources.Languages;

namespace Installer.Models.Multilingualism;

/// <summary>
/// The command line parser's help and error texts, taken from the language resources.
/// </summary>
public class LocalizableSentenceBuilder : SentenceBuilder
{
    public override Func<string> RequiredWord => () => Lang.CommandLine_RequiredWord;

    public override Func<string> OptionGroupWord => () => Lang.CommandLine_OptionGroupWord;

    public override Func<string> ErrorsHeadingText => () => Lang.CommandLine_ErrorsHeading;

    public override Func<string> UsageHeadingText => () => Lang.CommandLine_UsageHeading;

    public override Func<bool, string> HelpCommandText => _ => Lang.CommandLine_HelpCommand;

    public override Func<bool, string> VersionCommandText => _ => Lang.CommandLine_VersionCommand;

    /// <summary>
    /// Known option errors put the offending switch token or option name into a localized format
    /// string under Lang.Culture; any other error kind falls back to the generic invalid-arguments
    /// text.
    /// </summary>
    public override Func<Error, string> FormatError => error => error switch
    {
        UnknownOptionError unknown => string.Format(Lang.Culture, Lang.CommandLine_UnknownSwitch, unknown.Token),
        MissingValueOptionError missing => string.Format(Lang.Culture, Lang.CommandLine_MissingValue, missing.NameInfo.NameText),
        BadFormatConversionError badFormat => string.Format(Lang.Culture, Lang.CommandLine_BadValue, badFormat.NameInfo.NameText),
        RepeatedOptionError repeated => string.Format(Lang.Culture, Lang.CommandLine_RepeatedSwitch, repeated.NameInfo.NameText),
        _ => Lang.CommandLine_InvalidArguments
    };

    /// <summary>
    /// Any number of mutually exclusive set errors collapses into one generic text; an empty
    /// sequence yields an empty string.
    /// </summary>
    public override Func<IEnumerable<MutuallyExclusiveSetError>, string> FormatMutuallyExclusiveSetErrors =>
        errors => errors.Any() ? Lang.CommandLine_InvalidArguments : string.Empty;
}
