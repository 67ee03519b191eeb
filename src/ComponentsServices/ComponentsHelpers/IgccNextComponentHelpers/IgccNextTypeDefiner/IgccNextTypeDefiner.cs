/*
 * Reports an installer as the lite variant when its file is strictly smaller than a fixed
 * byte-count constant. A file of exactly that size is not lite, and a missing path throws
 * FileNotFoundException rather than returning false.
 */
using System.IO;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextTypeDefiner
{
    public class IgccNextTypeDefiner : IIgccNextTypeDefiner
    {
        public bool IsArcLiteInstaller(string installerPath)
        {
            if (!File.Exists(installerPath))
                throw new FileNotFoundException();

            if (new FileInfo(installerPath).Length < Constants.IgccNextLiteSizeInBytesDiscriminator)
                return true;

            return false;
        }
    }
}
