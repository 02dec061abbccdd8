/*
 * Owns a native GPS time built from a week number and seconds of week. Its getters, setter and
 * validity check all forward to Module1, and a subtraction operator gives the difference between
 * two times in seconds.
 */
using System;
using System.Runtime.InteropServices;

namespace GppProxy
{
	public partial class MGpsTime : IDisposable
	{
		private unsafe GpsTime* time;

		public unsafe MGpsTime(int wn, double sec)
		{
			time = Module1.ConstructGpsTime((GpsTime*)Module1.@new((uint)sizeof(GpsTime)), wn, sec);
		}

		internal unsafe GpsTime* GetWrappedObject()
		{
			GpsTime* result = time;
			return result;
		}

		private void Destroy()
		{
			FreeNative();
		}

		private unsafe void FreeNative()
		{
			if (time != null)
			{
				// Nulling after deletion means a second Dispose does nothing.
				Module1.delete((void*)time);
				time = null;
			}
		}

		public unsafe void Set(int wn, double sec)
		{
			Module1.SetGpsTime(time, wn, sec);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsValid()
		{
			bool result = Module1.IsGpsTime(time);
			return result;
		}

		public unsafe int Week
		{
			get
			{
				int result = Module1.GetGpsTimeWn(time);
				return result;
			}
		}

		public unsafe double SecOfWeek
		{
			get
			{
				double result = Module1.GetGpsTimeTow(time);
				return result;
			}
		}

		public static unsafe double operator -(MGpsTime mtime1, MGpsTime mtime2)
		{
			GpsTime* time1 = mtime1.GetWrappedObject();
			GpsTime* time2 = mtime2.GetWrappedObject();
			// Weeks are scaled by 604800 s (7 × 86400). For example, week 2001 at 10 s minus week
			// 2000 at 604790 s gives 604800 − 604780 = 20 s.
			double result = (Module1.GetGpsTimeWn(time1) - Module1.GetGpsTimeWn(time2)) * 604800.0 + (Module1.GetGpsTimeTow(time1) - Module1.GetGpsTimeTow(time2));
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
