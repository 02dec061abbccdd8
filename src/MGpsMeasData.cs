/*
 * Exposes one native measurement slot as read-only properties that read fixed byte offsets, plus
 * quality checks that pass the same pointer to Module1 predicates. In this code, instances come
 * only from MGpsSatData slot lookups, which hand over a pointer into native satellite data.
 * Dispose deletes that pointer and nulls the field, and after that no property or check may be
 * used.
 */
using System;
using System.Runtime.InteropServices;

namespace GppProxy
{
	public partial class MGpsMeasData : IDisposable
	{
		private unsafe GpsMeasData* gpsMeasData;

		internal unsafe MGpsMeasData(GpsMeasData* gpsMeasData)
		{
			this.gpsMeasData = gpsMeasData;
		}

		/// <summary>
		/// Doubles sit at multiples of 8 (8, 16, 32, 48, 64), and the single-byte and ushort fields
		/// are packed into the gaps between them. Every offset here must match the native struct
		/// layout exactly.
		/// </summary>
		public unsafe double rawRange => *(double*)((IntPtr)gpsMeasData + 8);

		public unsafe double carPhase => *(double*)((IntPtr)gpsMeasData + 16);

		public unsafe byte polarity => *(byte*)((IntPtr)gpsMeasData + 24);

		public unsafe byte cumLossOfLock => *(byte*)((IntPtr)gpsMeasData + 25);

		public unsafe double doppler => *(double*)((IntPtr)gpsMeasData + 32);

		public unsafe byte snr => *(byte*)((IntPtr)gpsMeasData + 40);

		public unsafe byte uiChanId => *(byte*)((IntPtr)gpsMeasData + 41);

		public unsafe double smthCorr => *(double*)((IntPtr)gpsMeasData + 48);

		public unsafe ushort smthCount => *(ushort*)((IntPtr)gpsMeasData + 56);

		public unsafe byte warning => *(byte*)((IntPtr)gpsMeasData + 58);

		public unsafe byte flags => *(byte*)((IntPtr)gpsMeasData + 59);

		public unsafe double ionospherePhaseDelay => *(double*)((IntPtr)gpsMeasData + 64);

		private void Destroy()
		{
			FreeNative();
		}

		private unsafe void FreeNative()
		{
			if (gpsMeasData != null)
			{
				// Nulling after deletion means a second Dispose finds null and does nothing.
				Module1.delete((void*)gpsMeasData);
				gpsMeasData = null;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsRangeValid()
		{
			// Each check queries the wrapped slot directly and caches nothing, so results reflect
			// native changes made after the wrapper was created.
			bool result = Module1.IsRangeValidf(gpsMeasData);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsPhaseValid()
		{
			bool result = Module1.IsPhaseValidf(gpsMeasData);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsRangeQuestionable()
		{
			bool result = Module1.IsRangeQuestionablef(gpsMeasData);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsRangeUnstable()
		{
			bool result = Module1.IsRangeUnstablef(gpsMeasData);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsPhaseQuestionable()
		{
			bool result = Module1.IsPhaseQuestionablef(gpsMeasData);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsLossOfLock()
		{
			bool result = Module1.IsLossOfLockf(gpsMeasData);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsCycleSlip()
		{
			bool result = Module1.IsCycleSlipf(gpsMeasData);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsPolarityKnown()
		{
			bool result = Module1.IsPolarityKnownf(gpsMeasData);
			return result;
		}

		public unsafe void Init()
		{
			// Init hands the same pointer to MInitf, and the wrapper keeps pointing at that slot
			// afterwards.
			Module1.MInitf(gpsMeasData);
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
