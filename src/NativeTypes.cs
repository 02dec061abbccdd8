using System.Runtime.InteropServices;

// The Gpp engine's native types, as the wrapper points at them; sizes follow the offsets it reads.
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct GpsTime { }

[StructLayout(LayoutKind.Sequential, Size = 72)]
internal struct GpsMeasData { }

[StructLayout(LayoutKind.Sequential, Size = 1496)]
internal struct GpsSatData { }

// 304 bytes of epoch data, then one GpsSatData for each satellite id 1-96.
[StructLayout(LayoutKind.Sequential, Size = 304 + 96 * 1496)]
internal struct GpsRawData { }

// 15 counters, then listSvAvailable with room for satellite ids 1-96 as indices.
[StructLayout(LayoutKind.Sequential, Size = (15 + 97) * 4)]
internal struct DGPSFileInfo { }

// stubs/Gpp/Gpp.c: char model[64], then radius, SHMP offset, zenith grid (3) and azimuth step as doubles.
[StructLayout(LayoutKind.Sequential, Size = 64 + 6 * 8)]
internal struct DGPSAntInfo { }

[StructLayout(LayoutKind.Sequential, Size = 2)]
internal struct ObservationCode { }

[StructLayout(LayoutKind.Sequential)]
internal struct GpsCoord
{
    public double x;
    public double y;
    public double z;
}

internal enum DGPSAntFrequencyType { }

internal struct GpsDescriptorFields
{
    internal enum Flags { }
}

internal struct GpsDescriptorRecords { }

internal struct DGPSPreProcFile { }

internal struct GpsRawFile { }

internal struct DGPSPreProc { }

internal struct DGPSProcess { }

internal struct GeneralFormatConverter { }
