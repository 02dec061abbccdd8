/*
 * Owns one native raw-data block. The constructor allocates it, zeroes it, constructs the receive
 * time at its start and initialises 96 satellite records, and Dispose deletes it. Scalar
 * properties read and write fixed header offsets: booleans at 16–21, doubles and ints from 24 to
 * 176, and the satellite count at 296. The satData indexer maps an index to the record at 304 +
 * index × 1496. Reading wraps that address without copying, while writing copies 1496 bytes from
 * another wrapper's record.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace GppProxy
{
	public class MGpsRawData : IDisposable
	{
		private unsafe GpsRawData* rawData;

		public unsafe MGpsRawData()
		{
			rawData = (GpsRawData*)Module1.@new((uint)sizeof(GpsRawData));
			// Zeroing first means any header field that the calls below leave alone reads as false
			// or 0.
			Module1.memset(rawData, 0, (uint)sizeof(GpsRawData));
			// The receive time lives at offset 0, so the block pointer itself is cast to GpsTime*;
			// rcvTime uses the same cast.
			Module1.ConstructGpsTime((GpsTime*)rawData);
			// Record i starts at 304 + i × 1496; for example, i = 2 gives 3296. The 96 records end
			// at 304 + 96 × 1496 = 143920.
			for (int i = 0; i < 96; i++)
			{
				Module1.InitSatData((GpsSatData*)((IntPtr)rawData + 304 + i * 1496));
			}
		}

		public unsafe MGpsTime rcvTime
		{
			get
			{
				// Each get builds a new MGpsTime with its own native copy of the week and seconds.
				// Changing it does not alter this block, and the caller owns its disposal.
				MGpsTime result = new MGpsTime(Module1.GetGpsTimeWn((GpsTime*)rawData), Module1.GetGpsTimeTow((GpsTime*)rawData));
				return result;
			}
			set
			{
				// Only Week and SecOfWeek are read from value; its native object is not kept, so
				// value may be disposed afterwards.
				Module1.SetGpsTime((GpsTime*)rawData, value.Week, value.SecOfWeek);
			}
		}

		public unsafe bool bIsValidWGS84Pos
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// The getter treats any non-zero byte as true, and the setter writes the bool as a
				// single byte.
				bool result = *(byte*)((IntPtr)rawData + 16) != 0;
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				*(bool*)((IntPtr)rawData + 16) = value;
			}
		}

		public unsafe bool bIsValidWGS84Vel
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = *(byte*)((IntPtr)rawData + 17) != 0;
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				*(bool*)((IntPtr)rawData + 17) = value;
			}
		}

		public unsafe bool bIsValidClock
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = *(byte*)((IntPtr)rawData + 18) != 0;
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				*(bool*)((IntPtr)rawData + 18) = value;
			}
		}

		public unsafe bool bIsValidLocalPos
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = *(byte*)((IntPtr)rawData + 19) != 0;
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				*(bool*)((IntPtr)rawData + 19) = value;
			}
		}

		public unsafe bool bIsValidLocalVel
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = *(byte*)((IntPtr)rawData + 20) != 0;
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				*(bool*)((IntPtr)rawData + 20) = value;
			}
		}

		public unsafe bool bIsValidPdop
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = *(byte*)((IntPtr)rawData + 21) != 0;
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				*(bool*)((IntPtr)rawData + 21) = value;
			}
		}

		/// <summary>
		/// navX through pdop are plain loads and stores at fixed offsets with no validation. The
		/// bIsValid flags are separate fields, and these setters do not update them.
		/// </summary>
		public unsafe double navX
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 24);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 24) = value;
			}
		}

		public unsafe double navY
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 32);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 32) = value;
			}
		}

		public unsafe double navZ
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 40);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 40) = value;
			}
		}

		public unsafe double navXdot
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 48);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 48) = value;
			}
		}

		public unsafe double navYdot
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 56);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 56) = value;
			}
		}

		public unsafe double navZdot
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 64);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 64) = value;
			}
		}

		public unsafe double navT
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 72);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 72) = value;
			}
		}

		public unsafe double navTdot
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 80);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 80) = value;
			}
		}

		public unsafe int iDatum
		{
			get
			{
				int result = *(int*)((IntPtr)rawData + 88);
				return result;
			}
			set
			{
				*(int*)((IntPtr)rawData + 88) = value;
			}
		}

		public unsafe double Lon
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 96);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 96) = value;
			}
		}

		public unsafe double Lat
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 104);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 104) = value;
			}
		}

		public unsafe double Alt
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 112);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 112) = value;
			}
		}

		public unsafe int averagingTime
		{
			get
			{
				int result = *(int*)((IntPtr)rawData + 120);
				return result;
			}
			set
			{
				*(int*)((IntPtr)rawData + 120) = value;
			}
		}

		public unsafe double antHeight
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 128);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 128) = value;
			}
		}

		public unsafe double horizontalOffset
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 136);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 136) = value;
			}
		}

		public unsafe double degree
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 144);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 144) = value;
			}
		}

		public unsafe double vNorth
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 152);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 152) = value;
			}
		}

		public unsafe double vEast
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 160);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 160) = value;
			}
		}

		public unsafe double vUp
		{
			get
			{
				double result = *(double*)((IntPtr)rawData + 168);
				return result;
			}
			set
			{
				*(double*)((IntPtr)rawData + 168) = value;
			}
		}

		/// <summary>
		/// pdop is a 2-byte ushort at 176; no member here reads or writes bytes 178–295, which lie
		/// before numSats at 296.
		/// </summary>
		public unsafe ushort pdop
		{
			get
			{
				ushort result = *(ushort*)((IntPtr)rawData + 176);
				return result;
			}
			set
			{
				*(ushort*)((IntPtr)rawData + 176) = value;
			}
		}

		/// <summary>
		/// numSats is only a stored count. The indexer does not check index against it, or against
		/// the 96 records the constructor creates.
		/// </summary>
		public unsafe int numSats
		{
			get
			{
				int result = *(int*)((IntPtr)rawData + 296);
				return result;
			}
			set
			{
				*(int*)((IntPtr)rawData + 296) = value;
			}
		}

		[IndexerName("satData")]
		public unsafe MGpsSatData this[int index]
		{
			get
			{
				MGpsSatData result = new MGpsSatData((GpsSatData*)((IntPtr)rawData + 304 + index * 1496));
				return result;
			}
			set
			{
				// This is a raw 1496-byte memcpy from value's record into slot index. value must
				// still hold a live pointer, and no native copy function is called.
				Module1.memcpy((void*)((IntPtr)rawData + 304 + index * 1496), (void*)value.GetWrappedObject(), 1496u);
			}
		}

		private void Destroy()
		{
			FreeNative();
		}

		private unsafe void FreeNative()
		{
			if (rawData != null)
			{
				// Nulled after deletion so repeated Dispose calls do nothing. MGpsSatData views
				// taken from the indexer point into this block and must not be used afterwards.
				Module1.delete((void*)rawData);
				rawData = null;
			}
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
