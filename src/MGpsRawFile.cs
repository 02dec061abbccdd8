/*
 * Creates a native object of the kind given by type through GppCreateObject. It keeps that kind
 * because GppDeleteObject needs the same type value to release the object on Dispose.
 */
using System;

namespace GppProxy
{
	public class MGpsRawFile : IDisposable
	{
		private unsafe GpsRawFile* rawFile;

		private int gppType;

		public unsafe MGpsRawFile(MGPP_OBJECT_TYPE type)
		{
			gppType = (int)type;
			rawFile = (GpsRawFile*)Module1.GppCreateObject(gppType);
		}

		private void Destroy()
		{
			FreeNative();
		}

		private unsafe void FreeNative()
		{
			if (rawFile != null)
			{
				Module1.GppDeleteObject(gppType, rawFile);
				rawFile = null;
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
