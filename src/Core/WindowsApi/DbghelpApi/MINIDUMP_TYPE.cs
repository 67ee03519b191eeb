namespace Installer.Core.WindowsApi.DbghelpApi;

/// <summary>
/// What a minidump holds (dbghelp's MINIDUMP_TYPE flags).
/// </summary>
[Flags]
public enum MINIDUMP_TYPE : uint
{
    WithFullMemory = 0x2
}
