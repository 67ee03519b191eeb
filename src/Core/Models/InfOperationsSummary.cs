using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Models;

/// <summary>
/// Results of installing a series of INF files.
/// </summary>
public class InfOperationsSummary : OperationsSummary<IInfFile>
{
    public InfOperationsSummary(int operationsCount) : base(operationsCount)
    {
    }
}
