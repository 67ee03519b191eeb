/*
 * Checks two loggers. The static Logger writes leveled, timestamped lines to a file.
 * InstallationDetailsLogger keeps formatted lines in memory. The log path sits in a fresh random
 * temp folder, so Logger has to create the Logs folder itself. A unique marker in each message
 * lets the patterns find this test's lines.
 */
using System.Globalization;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.LoggingServices;
using Installer.Core.Utilities.Logging;
using Xunit;

namespace Installer.Tests.CoreFoundation;

public class LoggingTests
{
    [Fact]
    public void Logger_WritesATimestampedLineWithItsLevel()
    {
        var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        var logFile = Path.Combine(folder, "Logs", "Installer.log");
        var marker = Guid.NewGuid().ToString("N");

        Logger.PrepareLogger(new[] { logFile });
        Logger.Message($"{marker} message");
        Logger.Warning($"{marker} warning");
        Logger.Error($"{marker} error");
        Logger.Exception(new InvalidOperationException("boom"), $"{marker} exception");

        var log = File.ReadAllText(logFile);
        // Each line starts with a date and a millisecond time, then the level in brackets. (?m)
        // makes ^ and $ match at every line, and \r? accepts Windows line endings.
        const string stamp = @"(?m)^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3} ";
        Assert.Matches($@"{stamp}\[INFO\] {marker} message\r?$", log);
        Assert.Matches($@"{stamp}\[WARNING\] {marker} warning\r?$", log);
        Assert.Matches($@"{stamp}\[ERROR\] {marker} error\r?$", log);
        // The exception's type and message follow on the next line after the entry's own text.
        Assert.Matches($@"{stamp}\[EXCEPTION\] {marker} exception\r?\n.*InvalidOperationException: boom", log);
    }

    [Fact]
    public void InstallationDetailsLogger_FormatsAResourceLineAndKeepsIt()
    {
        var logger = new InstallationDetailsLogger();

        logger.Log(Lang.DriverRollback_RollbackSpecificDeviceMessage, "Display adapter", @"PCI\VEN_1234");

        var line = Assert.Single(logger.InstallationDetails);
        Assert.Contains("\"Display adapter\"", line);
        Assert.Contains(@"PCI\VEN_1234", line);
    }

    [Fact]
    public void InstallationDetailsLogger_FormatsInTheLanguageCulture()
    {
        var logger = new InstallationDetailsLogger();
        // Lang.Culture is static, so it is restored in finally to keep the change from leaking
        // into other tests.
        var previous = Lang.Culture;
        try
        {
            Lang.Culture = new CultureInfo("de-DE");
            logger.Log("{0:N1}", 1.5);
        }
        finally
        {
            Lang.Culture = previous;
        }

        // Formatting happens inside Log, under the culture set at that moment: 1.5 with N1 in
        // de-DE gives 1,5 even after the culture is restored.
        Assert.Equal("1,5", Assert.Single(logger.InstallationDetails));
    }
}
