/*
 * Owns an ANSI copy of a string in task memory so that native calls can take a char pointer.
 * SetString frees the old copy before allocating a new one, and Free, Dispose and SetString each
 * release the current copy.
 */
using System;
using System.Runtime.InteropServices;

namespace GppProxy
{
	internal class StringToAnsiPtr : IDisposable
	{
		private IntPtr ptr;

		public StringToAnsiPtr(string str)
		{
			ptr = IntPtr.Zero;
			SetString(str);
		}

		public StringToAnsiPtr()
		{
			ptr = IntPtr.Zero;
		}

		private void Destroy()
		{
			FreeNative();
		}

		private void FreeNative()
		{
			Free();
		}

		public void SetString(string str)
		{
			Free();
			ptr = Marshal.StringToCoTaskMemAnsi(str);
		}

		public void Free()
		{
			if (ptr != IntPtr.Zero)
			{
				Marshal.FreeCoTaskMem(ptr);
				ptr = IntPtr.Zero;
			}
		}

		public unsafe sbyte* op_Implicit()
		{
			// The pointer stays valid only until the next SetString, Free or Dispose.
			return (sbyte*)ptr.ToPointer();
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
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
