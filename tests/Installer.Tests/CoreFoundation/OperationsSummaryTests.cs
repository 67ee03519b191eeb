/*
 * Checks how InfOperationsSummary combines DriverResults into four answers: an overall result, a
 * reboot need, whether every planned operation succeeded, and the last fatal error code. Summary
 * builds a summary with a planned count and adds each result paired with the same blank InfFile.
 * Result fills in the reboot type, code and message the cases do not need.
 */
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Xunit;

namespace Installer.Tests.CoreFoundation;

public class OperationsSummaryTests
{
    /// <summary>
    /// With no results the summary result is null. Otherwise the worst result wins whatever the
    /// order: Failure over Cancelled over Success.
    /// </summary>
    [Theory]
    [InlineData(null)]
    [InlineData(OperationResult.Success, OperationResult.Success, OperationResult.Success)]
    [InlineData(OperationResult.Cancelled, OperationResult.Success, OperationResult.Cancelled)]
    [InlineData(OperationResult.Failure, OperationResult.Cancelled, OperationResult.Failure, OperationResult.Success)]
    public void SummaryOperationResult_FailureBeatsCancelledBeatsSuccess(OperationResult? expected, params OperationResult[] results)
    {
        Assert.Equal(expected, Summary(results.Length, results.Select(r => Result(r)).ToArray()).SummaryOperationResult);
    }

    /// <summary>
    /// With no results the reboot type is null. Otherwise any single Required makes the summary
    /// Required.
    /// </summary>
    [Theory]
    [InlineData(null)]
    [InlineData(RebootType.None, RebootType.None, RebootType.None)]
    [InlineData(RebootType.Required, RebootType.None, RebootType.Required)]
    public void SummaryRebootType_RequiredWhenAnyAsks(RebootType? expected, params RebootType[] reboots)
    {
        Assert.Equal(expected, Summary(reboots.Length, reboots.Select(r => Result(OperationResult.Success, r)).ToArray()).SummaryRebootType);
    }

    /// <summary>
    /// The planned count matters as well as the results. One success out of two planned gives
    /// false, and a Cancelled result among two also gives false.
    /// </summary>
    [Theory]
    [InlineData(2, true, OperationResult.Success, OperationResult.Success)]
    [InlineData(2, false, OperationResult.Success)]
    [InlineData(2, false, OperationResult.Success, OperationResult.Cancelled)]
    public void AllOperationsSucceeded_NeedsEveryPlannedOperationToSucceed(int planned, bool expected, params OperationResult[] results)
    {
        Assert.Equal(expected, Summary(planned, results.Select(r => Result(r)).ToArray()).AllOperationsSucceeded);
    }

    [Fact]
    public void LastErrorCodeOnFatalFailure_IsTheCodeOfTheLastFailure()
    {
        // Failures carry codes 5 and then 87, and a cancellation carries 1223. The answer 87 shows
        // that only Failure results count and that the later failure wins.
        var summary = Summary(4, Result(OperationResult.Failure, code: 5), Result(OperationResult.Failure, code: 87),
            Result(OperationResult.Cancelled, code: 1223), Result(OperationResult.Success));

        Assert.Equal(87, summary.LastErrorCodeOnFatalFailure);
        // A code on a cancelled result alone gives null, because no failure occurred.
        Assert.Null(Summary(1, Result(OperationResult.Cancelled, code: 1223)).LastErrorCodeOnFatalFailure);
    }

    private static DriverResult Result(OperationResult result, RebootType reboot = RebootType.None, int? code = null) =>
        new(result, reboot, code, string.Empty);

    private static InfOperationsSummary Summary(int planned, params DriverResult[] results)
    {
        var summary = new InfOperationsSummary(planned);
        foreach (var result in results)
        {
            summary.OperationsResults.Add((new InfFile("a.inf", null, null, null, Array.Empty<string>()), result));
        }

        return summary;
    }
}
