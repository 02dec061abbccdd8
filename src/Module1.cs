/*
 * Declares P/Invoke bindings to a native "Gpp" library, to libc and to kernel32, plus small
 * helpers that read and write native structures by raw byte offsets. The Gpp bindings cover GPS
 * time objects, antenna info objects (construct, configure grids and offsets, query phase center
 * values, destroy), three thread procedures and several file checks. The helpers classify
 * satellite IDs by numeric range and manage a satellite record's measurement slots. That slot
 * table is a count at offset 124 followed by 72-byte slots from offset 128, each beginning with a
 * two-character observation code. GetMeasSlot, AddMeasSlot and the IsRangeValid and IsPhaseValid
 * wrappers all go through that table, so every offset here must match the native layouts.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1 {
    /// <summary>
    /// Sleep binds the Win32 function, whose argument is a duration in milliseconds.
    /// </summary>
    [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);
    /// <summary>
    /// Each ThisCall entry point takes the native object as its first argument, the implicit this.
    /// So p0 must point to a constructed GpsTime or DGPSAntInfo for every such call.
    /// </summary>
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int GetGpsTimeWn(GpsTime* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern double GetGpsTimeTow(GpsTime* p0);
    /// <summary>
    /// Two overloads share the C# name ConstructAntInfo but map to different native entry points.
    /// This one maps to ConstructAntInfoCopy and receives an existing object as p1. The other maps
    /// to ConstructAntInfo and takes only the target.
    /// </summary>
    [DllImport("Gpp", EntryPoint = "ConstructAntInfoCopy", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern DGPSAntInfo* ConstructAntInfo(DGPSAntInfo* p0, [In] DGPSAntInfo* p1);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void DestroyAntInfo(DGPSAntInfo* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void SetRadiusOffset(DGPSAntInfo* p0, [In] double p1, [In] double p2);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* GetAntModel(DGPSAntInfo* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern double GetRadius_4DGPS(DGPSAntInfo* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern double GetOffsetSHMP_4DGPS(DGPSAntInfo* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool IsAzimuthDependent(DGPSAntInfo* p0);
    /// <summary>
    /// The three thread procedures use Cdecl, take one untyped pointer and return a uint. What that
    /// pointer must reference is decided on the native side.
    /// </summary>
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint FormatConverterThreadProc(void* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint DGPSProcessThreadProc(void* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint DGPSPreProcThreadProc(void* p0);
    /// <summary>
    /// String arguments are raw sbyte pointers to null-terminated buffers. No length is passed, so
    /// [Out] buffers must be allocated by the caller with room for whatever the native side writes.
    /// </summary>
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int GetRINEX302FileNames([In] sbyte* p0, [Out] sbyte* p1, [Out] sbyte* p2);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void GetSiRFTemplate([In] sbyte* p0, [Out] sbyte* p1);
    /// <summary>
    /// CheckT02file is the only check that also receives an int pointer alongside its string. The
    /// other checks take just the string and return an int.
    /// </summary>
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int CheckT02file([In] sbyte* p0, [In] int* p1);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int CheckPromarkfile([In] sbyte* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int CheckSirffile([In] sbyte* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int CheckQuarkfile([In] sbyte* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int CheckObsFileExt([In] sbyte* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int CheckBfile([In] sbyte* p0);
    /// <summary>
    /// These are the C runtime string and memory routines. Lengths are byte counts, and the
    /// routines perform no bounds checking.
    /// </summary>
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* strcpy([Out] sbyte* p0, [In] sbyte* p1);
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint strlen([In] sbyte* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void GppDeleteObject(int p0, [Out] void* p1);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* GppCreateObject(int p0);
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* memcpy([Out] void* p0, [In] void* p1, uint p2);
    /// <summary>
    /// GetPhaseCenterVariation and GetPhaseCenterOffset return a one-byte bool and write their
    /// numeric result through the last pointer, whose storage the caller supplies.
    /// GetPhaseCenterOffset takes its GpsCoord argument by value.
    /// </summary>
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool GetPhaseCenterVariation(DGPSAntInfo* p0, [In] DGPSAntFrequencyType p1, [In] double p2, double* p3);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void SetAzimuthGrid(DGPSAntInfo* p0, [In] double p1);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool GetPhaseCenterOffset(DGPSAntInfo* p0, [In] DGPSAntFrequencyType p1, [In] GpsCoord p2, [Out] double* p3);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void SetZenithGrid(DGPSAntInfo* p0, [In] double p1, [In] double p2, [In] double p3);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void SetAntModel(DGPSAntInfo* p0, sbyte* p1);
    /// <summary>
    /// This is the single-argument overload of ConstructAntInfo, mapped to the native
    /// ConstructAntInfo entry point.
    /// </summary>
    [DllImport("Gpp", EntryPoint = "ConstructAntInfo", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern DGPSAntInfo* ConstructAntInfo(DGPSAntInfo* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool IsGpsTime(GpsTime* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void SetGpsTime(GpsTime* p0, [In] int p1, [In] double p2);
    [DllImport("Gpp", EntryPoint = "ConstructGpsTimeWnTow", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern GpsTime* ConstructGpsTime(GpsTime* p0, [In] int p1, [In] double p2);
    [DllImport("libc", EntryPoint = "malloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* @new(uint p0);
    [DllImport("Gpp", EntryPoint = "ConstructGpsTime", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern GpsTime* ConstructGpsTime([In] GpsTime* p0);
    [DllImport("libc", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void delete([In] void* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void del_antInfo(DGPSAntInfo* p0);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void copy_antInfo(DGPSAntInfo* p0, [In] DGPSAntInfo* p1);
    [DllImport("libc", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* memset([Out] void* p0, [In] int p1, uint p2);
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int InitBfiles(DGPSPreProc* p0);
    /// <summary>
    /// SetAntInfo takes a DGPSProcess object as its this pointer, with two int arguments around the
    /// antenna object.
    /// </summary>
    [DllImport("Gpp", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void SetAntInfo(DGPSProcess* p0, [In] int p1, [In] DGPSAntInfo* p2, [In] int p3);
    /// <summary>
    /// These three predicates split satellite IDs into ranges: 1 to 32 GPS, 33 to 64 Gln and 65 to
    /// 96 Waas. Zero, negative values and IDs above 96 match none of them. For example, 33 is Gln,
    /// not GPS.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSatGps([In] int idSat) {
        return idSat > 0 && idSat <= 32;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSatGln([In] int idSat) {
        return idSat > 32 && idSat <= 64;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSatWaas([In] int idSat) {
        return idSat > 64 && idSat <= 96;
    }
    /// <summary>
    /// Only the first two bytes of each code are compared, so '1','C' against '1','P' gives false.
    /// Any bytes after the second are ignored.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ObservationCodeEquals(ObservationCode* a, [In] ObservationCode* oc) {
        return *(sbyte*)a == *(sbyte*)oc && *(sbyte*)((nint)a + 1) == *(sbyte*)((nint)oc + 1);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRangeValidf(GpsMeasData* a) {
        return *(double*)((nint)a + 8) != 0d;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsPhaseValidf(GpsMeasData* a) {
        return *(double*)((nint)a + 16) != 0d;
    }
    /// <summary>
    /// The byte at offset 58 holds independent bit flags: 4 phase questionable, 8 range
    /// questionable, 16 range unstable, 64 cycle slip and 128 loss of lock. Each helper tests one
    /// bit, so several can be true at once.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRangeQuestionablef(GpsMeasData* a) {
        return (*(byte*)((nint)a + 58) & 8) != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRangeUnstablef(GpsMeasData* a) {
        return (*(byte*)((nint)a + 58) & 16) != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsPhaseQuestionablef(GpsMeasData* a) {
        return (*(byte*)((nint)a + 58) & 4) != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsLossOfLockf(GpsMeasData* a) {
        return (*(byte*)((nint)a + 58) & 128) != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsCycleSlipf(GpsMeasData* a) {
        return (*(byte*)((nint)a + 58) & 64) != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsPolarityKnownf(GpsMeasData* a) {
        return (*(byte*)((nint)a + 24) & 15) != 0;
    }
    /// <summary>
    /// Clears the whole 72-byte record, which also resets its observation code to two zero bytes
    /// and all values and flags to zero. Afterward both IsRangeValidf and IsPhaseValidf return
    /// false for it.
    /// </summary>
    internal unsafe static void MInitf(GpsMeasData* a) {
        memset((void*)a, 0, 72u);
    }
    /// <summary>
    /// Writes 6 into the first int and returns the same pointer. The slot count at offset 124 is
    /// not touched here; MInvalidateSatData is what empties the slot table.
    /// </summary>
    internal unsafe static GpsSatData* InitSatData(GpsSatData* a) {
        *(int*)a = 6;
        return a;
    }
    /// <summary>
    /// Zeroes the ints at offsets 4, 8 and 12 and the slot count at 124. Slot contents stay in
    /// memory but become unreachable, and AddMeasSlot will overwrite them starting from slot 0.
    /// </summary>
    internal unsafe static void MInvalidateSatData(GpsSatData* a) {
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 8) = 0;
        *(int*)((nint)a + 124) = 0;
    }
    internal unsafe static int GetMeasSlotSize(GpsSatData* a) {
        int b = *(int*)((nint)a + 124);
        return b;
    }
    /// <summary>
    /// Slot i lives at 128 + i*72 bytes from the record start; for example, i=2 gives offset 272.
    /// Indices at or beyond the count return null.
    /// </summary>
    internal unsafe static GpsMeasData* GetMeasSlotByNumber(GpsSatData* a, int i) {
        GpsMeasData* b;
        if (i < *(int*)((nint)a + 124)) {
            b = (GpsMeasData*)((nint)a + 128 + i * 72);
        } else {
            b = null;
        }
        return b;
    }
    /// <summary>
    /// Maps type 0 to 3 to a two-character code by indexing the two strings in parallel: 0 gives
    /// "1C", 1 "1P", 2 "2P" and 3 "2C". Any other type leaves the code as two zero bytes, which
    /// matches only a slot whose code was never set.
    /// </summary>
    internal unsafe static GpsMeasData* GetMeasSlot(GpsSatData* a, int type) {
        ObservationCode oc;
        sbyte* code = (sbyte*)&oc;
        code[0] = 0;
        code[1] = 0;
        if (type >= 0 && type < 4) {
            code[0] = (sbyte)"1122"[type];
            code[1] = (sbyte)"CPPC"[type];
        }
        GpsMeasData* b = null;
        // The linear search stops at the first slot whose code matches, so if duplicates existed,
        // the lowest-numbered slot would be returned.
        for (int i = 0; i < GetMeasSlotSize(a) && b == null; i++) {
            GpsMeasData* meas = GetMeasSlotByNumber(a, i);
            if (ObservationCodeEquals((ObservationCode*)meas, &oc)) {
                b = meas;
            }
        }
        return b;
    }
    /// <summary>
    /// Returns the existing slot for the type if there is one, so repeated calls never add a
    /// duplicate. Otherwise it appends at the index equal to the current count, clears that slot,
    /// writes the code and increments the count at offset 124.
    /// </summary>
    internal unsafe static GpsMeasData* AddMeasSlot(GpsSatData* a, int type) {
        GpsMeasData* b = GetMeasSlot(a, type);
        GpsMeasData* c;
        if (b != null) {
            c = b;
        } else {
            b = (GpsMeasData*)((nint)a + 128 + *(int*)((nint)a + 124) * 72);
            MInitf(b);
            sbyte* code = (sbyte*)b;
            // Writes the same code mapping that GetMeasSlot searches for. An out-of-range type
            // matches no branch, so the appended slot keeps the zero code from MInitf and the
            // count still goes up.
            if (type == 0) {
                code[0] = (sbyte)'1';
                code[1] = (sbyte)'C';
            } else if (type == 1) {
                code[0] = (sbyte)'1';
                code[1] = (sbyte)'P';
            } else if (type == 2) {
                code[0] = (sbyte)'2';
                code[1] = (sbyte)'P';
            } else if (type == 3) {
                code[0] = (sbyte)'2';
                code[1] = (sbyte)'C';
            }
            *(int*)((nint)a + 124) = *(int*)((nint)a + 124) + 1;
            c = b;
        }
        return c;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRangeValid(GpsSatData* a, int type) {
        bool b;
        GpsMeasData* meas = GetMeasSlot(a, type);
        if (meas != null) {
            b = IsRangeValidf(meas);
        } else {
            b = false;
        }
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsPhaseValid(GpsSatData* a, int type) {
        bool b;
        GpsMeasData* meas = GetMeasSlot(a, type);
        if (meas != null) {
            b = IsPhaseValidf(meas);
        } else {
            b = false;
        }
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ExistDataForField(GpsDescriptorRecords* a, GpsDescriptorFields.Flags index) {
        return (*(int*)((nint)a + 208976) & (int)index) != 0;
    }
    /// <summary>
    /// Runs the native destructor, then frees the memory with libc free only when bit 0 of flags is
    /// set. With flags 0 the object is destroyed in place, which suits storage the caller owns and
    /// releases itself.
    /// </summary>
    internal unsafe static void* DeleteAntInfo(DGPSAntInfo* a, uint flags) {
        DestroyAntInfo(a);
        if ((flags & 1) != 0) {
            // The pointer is returned whether or not it was freed. After a free it must not be
            // dereferenced or passed back to DestroyAntInfo.
            delete((void*)a);
        }
        return a;
    }
}
