namespace Installer.Core.WindowsApi.DbghelpApi;

/// <summary>
/// What a minidump holds (dbghelp's MINIDUMP_TYPE flags).
/// </summary>
[Flags]
public enum MINIDUMP_TYPE : uint
{
    Normal = 0x0,
    WithDataSegs = 0x1,
    WithFullMemory = 0x2,
    WithHandleData = 0x4
}
