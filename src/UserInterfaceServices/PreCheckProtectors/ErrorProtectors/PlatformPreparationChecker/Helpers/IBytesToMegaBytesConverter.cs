/*
 * Converts a byte count to a fractional megabyte value.
 */
namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Helpers;

public interface IBytesToMegaBytesConverter
{
    double ConvertBytesToMegabytes(long bytes);
}
