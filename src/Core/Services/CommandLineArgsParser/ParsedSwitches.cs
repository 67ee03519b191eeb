using CommandLine;

namespace Installer.Core.Services.CommandLineArgsParser;

/// <summary>
/// The installer's switches. They are written with a slash or a double dash, e.g. /unsigned or
/// --unsigned.
/// </summary>
public class ParsedSwitches
{
    [Option("noextras", HelpText = "Installs the driver only, without add-on components.")]
    public bool NoExtras { get; set; }

    [Option("lang", HelpText = "Language of the user interface, e.g. en-US.")]
    public string? LanguageCode { get; set; }

    [Option("autoinstall", HelpText = "Starts the installation at once at the given stage.")]
    public string? AutoInstallMode { get; set; }

    [Option("createmup", HelpText = "Copies the update package into the given folder.")]
    public string? CreateMupMode { get; set; }

    [Option("unsigned", HelpText = "Disables digital signature verification.")]
    public bool DisableDigitalSignatureVerification { get; set; }
}
