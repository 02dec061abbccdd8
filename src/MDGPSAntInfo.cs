/*
 * Wraps one natively allocated antenna-information record: the constructor allocates and
 * constructs it, the setters and getters pass that pointer to Module1 functions, and Dispose
 * releases it. Other wrappers reach the raw record through GetWrappedObject, as SetAntInfo does
 * when it copies from a second instance.
 */
using System;
using System.Runtime.InteropServices;

namespace GppProxy
{
	public class MDGPSAntInfo : IDisposable
	{
		private unsafe DGPSAntInfo* antInfo;

		public unsafe MDGPSAntInfo()
		{
			// Raw memory sized to DGPSAntInfo comes from Module1.@new and is passed through
			// ConstructAntInfo. The pointer that call returns is the one every later call uses.
			antInfo = Module1.ConstructAntInfo((DGPSAntInfo*)Module1.@new((uint)sizeof(DGPSAntInfo)));
		}

		internal unsafe DGPSAntInfo* GetWrappedObject()
		{
			DGPSAntInfo* result = antInfo;
			return result;
		}

		private void Destroy()
		{
			FreeNative();
		}

		private unsafe void FreeNative()
		{
			if (antInfo != null)
			{
				// FreeNative nulls the pointer after deleting, so repeated Dispose calls do
				// nothing.
				Module1.DeleteAntInfo(antInfo, 1u);
				antInfo = null;
			}
		}

		public unsafe void SetRadiusOffset(double radius, double offset)
		{
			Module1.SetRadiusOffset(antInfo, radius, offset);
		}

		public unsafe void SetAntModel(string antModel)
		{
			// The ANSI copy of antModel lives in task memory held by stringToAnsiPtr, and its
			// pointer is what the native setter receives.
			StringToAnsiPtr stringToAnsiPtr = new StringToAnsiPtr(antModel);
			Module1.SetAntModel(antInfo, stringToAnsiPtr.op_Implicit());
		}

		public unsafe void SetZenithGrid(double ZEN1, double ZEN2, double DZEN)
		{
			Module1.SetZenithGrid(antInfo, ZEN1, ZEN2, DZEN);
		}

		public unsafe void SetAzimuthGrid(double DAZI)
		{
			Module1.SetAzimuthGrid(antInfo, DAZI);
		}

		public unsafe void SetAntInfo(MDGPSAntInfo ai)
		{
			Module1.copy_antInfo(antInfo, ai.GetWrappedObject());
		}

		public unsafe void Clear()
		{
			Module1.del_antInfo(antInfo);
		}

		public unsafe string GetAntModel()
		{
			string result = Marshal.PtrToStringAnsi(new IntPtr(Module1.GetAntModel(antInfo)));
			return result;
		}

		public unsafe double GetRadius()
		{
			double result = Module1.GetRadius_4DGPS(antInfo);
			return result;
		}

		public unsafe double GetOffsetSHMP()
		{
			double result = Module1.GetOffsetSHMP_4DGPS(antInfo);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsAzimuth()
		{
			bool result = Module1.IsAzimuthDependent(antInfo);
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
