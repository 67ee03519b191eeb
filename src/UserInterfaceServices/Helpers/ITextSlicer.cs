/*
 * Splits text into pieces at the given index positions.
 */
namespace Installer.Services.UserInterfaceServices.Helpers;

public interface ITextSlicer
{
    IList<string> SliceAtGivenIndexes(string textToSlice, IList<int> slicingPositions);
}
