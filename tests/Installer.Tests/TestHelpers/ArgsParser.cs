using Installer.Core.Services.CommandLineArgsParser;

namespace Installer.Tests;

/// <summary>
/// The program's parser given the arguments of a command line of the test's.
/// </summary>
internal sealed class ArgsParser(params string[] args) : ArgsParserService(args);
