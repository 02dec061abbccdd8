/*
 * Holds a native pre-processing pointer supplied by internal code, but its three public checks
 * ignore it and only classify a satellite id through Module1's static helpers.
 */
using System.Runtime.InteropServices;

namespace GppProxy
{
	public class MDGPSPreProcFile
	{
		private unsafe DGPSPreProcFile* preProcFile;

		internal unsafe MDGPSPreProcFile(DGPSPreProcFile* preProcFile)
		{
			this.preProcFile = preProcFile;
		}

		private MDGPSPreProcFile()
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsSvGps(int idSat)
		{
			bool result = Module1.IsSatGps(idSat);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsSvGln(int idSat)
		{
			bool result = Module1.IsSatGln(idSat);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsSvSbas(int idSat)
		{
			bool result = Module1.IsSatWaas(idSat);
			return result;
		}
	}
}
