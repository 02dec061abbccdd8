/*
 * Wraps one native satellite record, reading its header fields at fixed offsets and reaching its
 * measurement slots through Module1 functions. Slot lookups return MGpsMeasData views over
 * pointers into the record, or null when the lookup finds nothing. AddSlot always wraps whatever
 * pointer AddMeasSlot returns. The satellite-system checks use the id stored at offset 4, the same
 * field that idSat reads.
 */
using System;
using System.Runtime.InteropServices;

namespace GppProxy
{
	public partial class MGpsSatData : IDisposable
	{
		private unsafe GpsSatData* satData;

		internal unsafe MGpsSatData(GpsSatData* satData)
		{
			this.satData = satData;
		}

		/// <summary>
		/// The system is stored as a 4-byte int at offset 0 and truncated to its low byte; for
		/// example, 0x147 becomes 0x47.
		/// </summary>
		public unsafe sbyte system => (sbyte)(*(int*)satData);

		public unsafe int idSat => *(int*)((IntPtr)satData + 4);

		public unsafe int elev => *(int*)((IntPtr)satData + 8);

		public unsafe int azim => *(int*)((IntPtr)satData + 12);

		public unsafe int iod => *(int*)((IntPtr)satData + 16);

		public unsafe double dtsv => *(double*)((IntPtr)satData + 96);

		public unsafe double tgd => *(double*)((IntPtr)satData + 104);

		/// <summary>
		/// type and status cast the stored ints straight to enums, so values outside the enums'
		/// members pass through unchanged.
		/// </summary>
		public unsafe MDGPSOrbitType type => (MDGPSOrbitType)(*(int*)((IntPtr)satData + 112));

		public unsafe MDGPSWaasCorrType status => (MDGPSWaasCorrType)(*(int*)((IntPtr)satData + 116));

		public unsafe short accuracy => *(short*)((IntPtr)satData + 120);

		private void Destroy()
		{
			FreeNative();
		}

		private unsafe void FreeNative()
		{
			if (satData != null)
			{
				Module1.delete((void*)satData);
				satData = null;
			}
		}

		internal unsafe GpsSatData* GetWrappedObject()
		{
			GpsSatData* result = satData;
			return result;
		}

		public unsafe void MInvalidate()
		{
			// MInvalidate hands the record to MInvalidateSatData, and the wrapper keeps its
			// pointer.
			Module1.MInvalidateSatData(satData);
		}

		public unsafe int slotSize
		{
			get
			{
				int result = Module1.GetMeasSlotSize(satData);
				return result;
			}
		}

		public unsafe MGpsMeasData GetSlotByNumber(int i)
		{
			MGpsMeasData result;
			// A null from the native lookup becomes a null result rather than a wrapper around
			// null, so callers test the result for null.
			GpsMeasData* ptr = Module1.GetMeasSlotByNumber(satData, i);
			if (ptr != null)
			{
				result = new MGpsMeasData(ptr);
			}
			else
			{
				result = null;
			}
			return result;
		}

		public unsafe MGpsMeasData GetSlot(int type)
		{
			MGpsMeasData result;
			GpsMeasData* ptr = Module1.GetMeasSlot(satData, type);
			if (ptr != null)
			{
				result = new MGpsMeasData(ptr);
			}
			else
			{
				result = null;
			}
			return result;
		}

		public unsafe MGpsMeasData AddSlot(int type)
		{
			// There is no null check here, unlike in the lookups: a null from AddMeasSlot still
			// yields a wrapper.
			MGpsMeasData result = new MGpsMeasData(Module1.AddMeasSlot(satData, type));
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsRangeValid(int type)
		{
			bool result = Module1.IsRangeValid(satData, type);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsPhaseValid(int type)
		{
			bool result = Module1.IsPhaseValid(satData, type);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsSvGps()
		{
			bool result = Module1.IsSatGps(*(int*)((IntPtr)satData + 4));
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsSvGln()
		{
			bool result = Module1.IsSatGln(*(int*)((IntPtr)satData + 4));
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsSvSbas()
		{
			bool result = Module1.IsSatWaas(*(int*)((IntPtr)satData + 4));
			return result;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Destroy();
				return;
			}
			FreeNative();
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
