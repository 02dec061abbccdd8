/*
 * Declares the enums and structs that describe GPS data, receivers, orbits and solutions, plus a
 * static Gpp class with two groups of entry points. Each file-check method wraps a managed path in
 * a StringToAnsiPtr and returns the integer from the matching Module1 check routine unchanged. The
 * thread procedures are the ParameterizedThreadStart targets used by the wrapper classes'
 * StartAsync methods. Each one casts its argument back to the wrapper and passes the wrapped
 * pointer to a Module1 routine. For pre-processing and differential processing, the result is then
 * stored as a completion code that callers read through GetCompletCode.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GppProxy
{
    /// <summary>
    /// These values are passed as int to GppCreateObject and GppDeleteObject. No member has the
    /// value 5: GPP_OBJECT_PPP_PROC restarts numbering at 6, so DIF_PROC is 7, VRS_PROC 8, PRE_PROC
    /// 9 and FORMAT_CONVERTOR 10.
    /// </summary>
    public enum MGPP_OBJECT_TYPE
    {
        GPP_OBJECT_RAW_FILE = 0, GPP_OBJECT_RINEX_FILE, GPP_OBJECT_RTCM_FILE, GPP_OBJECT_QUARK_FILE,
        GPP_OBJECT_SIRF_FILE, GPP_OBJECT_PPP_PROC = 6, GPP_OBJECT_DIF_PROC, GPP_OBJECT_VRS_PROC, GPP_OBJECT_PRE_PROC,
        GPP_OBJECT_FORMAT_CONVERTOR
    }

    public enum MSystemType { GPP_GPS, GPP_GLONASS, GPP_GALILEO, GPP_SBAS, GPP_QZSS, GPP_BDS };

    public enum MRawDataType { ASHTECH, RINEX, RTCM30, QUARK, SIRF, T02 };

    public enum MRawFileType
    {
        BFILE = 0, EFILE, SFILE, DFILE, WFILE, IONFILE, OBSFILE, NAVFILE, NAVGFILE, NAVHFILE, NAVEFILE,
        METFILE, SBASFILE, COMPOBSFILE, EXTOBSFILE, RTCM30FILE, QUARKFILE, SIRFFILE
    }

    /// <summary>
    /// Values follow declaration order, not version order: GPP_RINEX_210 is 4, after GPP_RINEX_301
    /// at 3, and GPP_RINEX_302 is 5.
    /// </summary>
    public enum MGppRinexFormat { GPP_RINEX_211 = 0, GPP_RINEX_212, GPP_RINEX_300, GPP_RINEX_301, GPP_RINEX_210, GPP_RINEX_302 }

    public enum MDataType { L1CA, L1P, L2P, L2CS }

    /// <summary>
    /// Three doubles with sequential layout and 8-byte packing give a 24-byte struct with no
    /// padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MGpsCoord
    {
        public double x;
        public double y;
        public double z;
    }

    public struct MDGPSObsInfo
    {
        public int Week;
        public double SecOfWeek;
        public bool IsMoving;
        public int SiteId;
        public double AntHeight;
    }

    public struct MDGPSSolution
    {
        public int Week;
        public double SecOfWeek;
        public bool IsValidLocalCoord;
        public double Lon;
        public double Lat;
        public double Alt;
        public double VerticalOffset;
        public double HorizontalOffset;
        public double Degree;
        public double X;
        public double Y;
        public double Z;
        public double DeltaX;
        public double DeltaY;
        public double DeltaZ;
        public double ErrorX;           // estimation of x-coordinate determination error
        public double ErrorY;           // estimation of y-coordinate determination error
        public double ErrorZ;           // estimation of z-coordinate determination error 
        public double CorrelXY;         //  Element [0,1] from correlation matrix
        public double CorrelYZ;         //  Element [1,2] from correlation matrix
        public double CorrelXZ;         //  Element [0,2] from correlation matrix
        public int Sats;
        public double PDOP;
        public double PostFitResid;
        public bool Fixed;
        public int Status;
        public int Epoch;            // from where the solution wa Computed for static case 0, for moving case - computation epoch
        public double Span;
    }

    public struct MDGPSDataSection
    {
        public int WeekStart;
        public double SecStart;
        public int WeekEnd;
        public double SecEnd;
        public int SV;
    }

    public enum MDGPSOrbitType
    {
        DGPS_ORB_BCAST = 0, DGPS_ORB_SP3, DGPS_ORB_EF18, DGPS_ORB_SP3_RCLK,
        DGPS_ORB_SP3_APC, DGPS_ORB_SP3_RCLK_APC, DGPS_ORB_WAAS_CORR,
        DGPS_ORB_SP3_RCLK_DCB, DGPS_ORB_SP3_RCLK_DCB_APC, DGPS_ORB_NONE
    }

    public enum MDGpsRcvr { DGPS_RCVR_BASE = 0, DGPS_RCVR_ROVER };

    public enum MDGPSWaasCorrType
    {
        DGPS_STATUS_NOT_CORRECTED = 0, DGPS_STATUS_RANGE_FAST_CORRECTED,
        DGPS_STATUS_RANGE_IONO_CORRECTED, DGPS_STATUS_RANGE_FULL_CORRECTED
    }

    /// <summary>
    /// Each value is a distinct power of two, so several can be OR-ed into one mask. For example,
    /// TOW_RECORD | ANT_RECORD is 5, and the bit for each record is tested with a bitwise AND.
    /// </summary>
    public enum MGpsDescriptorFields
    {
        TOW_RECORD = 1,
        FTR_RECORD = 2,
        ANT_RECORD = 4,
        MET_RECORD = 8,
        CMT_RECORD = 16,
        RID_RECORD = 32,
        ANI_RECORD = 64,
        OPR_RECORD = 128,
        PGM_RECORD = 256,
        OBS_RECORD = 512,
        INB_RECORD = 1024,
        APP_RECORD = 2048,
        PRN_RECORD = 4096,
        LSN_RECORD = 8192,
        INT_RECORD = 16384,
        WLF_RECORD = 32768
    }

    /// <summary>
    /// After DGPS_G01 = 1 the values increase by one in declaration order, ending at DGPS_S05 = 20.
    /// DGPS_E08 (9) comes before DGPS_E06 (10), so numeric order is not signal-name order.
    /// </summary>
    public enum MDGPSAntFrequencyType
    {
        DGPS_ABSENT_FREQUENCY = 0,
        DGPS_G01 = 1,
        DGPS_G02,
        DGPS_G05,
        DGPS_R01,
        DGPS_R02,
        DGPS_E01,
        DGPS_E05,
        DGPS_E07,
        DGPS_E08,
        DGPS_E06,
        DGPS_C01,
        DGPS_C02,
        DGPS_C07,
        DGPS_C06,
        DGPS_J01,
        DGPS_J02,
        DGPS_J05,
        DGPS_J06,
        DGPS_S01,
        DGPS_S05
    }

    public enum MDGPSAntPCVType { DGPS_ABSENT_PCV = 0, DGPS_RELATIVE_PCV, DGPS_ABSOLUTE_PCV, DGPS_INTERNAL_PCV };



    public static class Gpp
    {

#region Check Raw Data File

       /// <summary>
       /// The returned int is passed through without interpretation. A new StringToAnsiPtr is built
       /// on each call and its pointer is taken through op_Implicit.
       /// </summary>
       static unsafe public int MCheckBfile(string path)
       {
           StringToAnsiPtr ptrpath =null;
           ptrpath = new StringToAnsiPtr(path);

           return Module1.CheckBfile(ptrpath.op_Implicit());
       }

       static unsafe public int MCheckObsFileExt(string path)
       {
           StringToAnsiPtr ptrpath = null;
           ptrpath = new StringToAnsiPtr(path);

           return Module1.CheckObsFileExt(ptrpath.op_Implicit());
       }

       static unsafe public int MCheckQuarkfile(string path)
       {
           StringToAnsiPtr ptrpath = null;
           ptrpath = new StringToAnsiPtr(path);

           return Module1.CheckQuarkfile(ptrpath.op_Implicit());
       }

       static unsafe public int MCheckSirffile(string path)
       {
           StringToAnsiPtr ptrpath = null;
           ptrpath = new StringToAnsiPtr(path);

           return Module1.CheckSirffile(ptrpath.op_Implicit());
       }

       static unsafe public int MCheckPromarkfile(string path)
       {
           StringToAnsiPtr ptrpath = null;
           ptrpath = new StringToAnsiPtr(path);

           return Module1.CheckPromarkfile(ptrpath.op_Implicit());
       }

#endregion

#region Thread Proc

       /// <summary>
       /// Runs on the worker thread started by MDGPSPreProc.StartAsync. If param is not an
       /// MDGPSPreProc, the cast throws InvalidCastException and no completion code is written.
       /// </summary>
       static unsafe public void MDGPSPreProcThreadProc(object param)
       {
           MDGPSPreProc preProc = null;
           preProc = (MDGPSPreProc)param;

           int completCode;

           uint code = Module1.DGPSPreProcThreadProc(preProc.GetWrappedObject());

           // A zero return becomes 1 and any other value becomes 0. For example, code 0 gives 1
           // and code 3 gives 0. Until this is stored, the wrapper still holds the -1 set by
           // StartAsync, so -1 means the call has not finished.
           completCode = (0u == code ? 1 : 0);

           preProc.SetCompletCode(completCode);

       }

       /// <summary>
       /// Same pattern for MDGPSProcess: 0 from DGPSProcessThreadProc becomes completion code 1,
       /// and any nonzero value becomes 0.
       /// </summary>
       static unsafe public void MDGPSProcessThreadProc(object param)
       {
           MDGPSProcess process = null;
           process = (MDGPSProcess)param;

           int completCode;

           uint code = Module1.DGPSProcessThreadProc(process.GetWrappedObject());

           completCode = (0u == code ? 1 : 0);

           process.SetCompletCode(completCode);
       }

       /// <summary>
       /// The return value of FormatConverterThreadProc is discarded and nothing is stored on the
       /// converter, so this path reports no completion status.
       /// </summary>
       static unsafe public void MFormatConverterThreadProc(object param)
       {
           MGeneralFormatConverter converter = null;
           converter = (MGeneralFormatConverter)param;

           Module1.FormatConverterThreadProc(converter.GetWrappedObject());


       }

#endregion

    }
}
