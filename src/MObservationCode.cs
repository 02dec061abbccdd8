/*
 * Two characters, either read from two consecutive native bytes or given directly; op_Equality
 * compares both.
 */
using System;
using System.Runtime.InteropServices;

namespace GppProxy
{
	public struct MObservationCode
	{
		public char n;

		public char a;

		internal unsafe MObservationCode(ObservationCode* ObsCode)
		{
			// The bytes are signed, so a byte above 127 widens to a char near 0xFFFF.
			n = (char)(*(sbyte*)ObsCode);
			a = (char)(*(sbyte*)((IntPtr)ObsCode + 1));
		}

		public MObservationCode([MarshalAs(UnmanagedType.U2)] char n, [MarshalAs(UnmanagedType.U2)] char a)
		{
			this.n = n;
			this.a = a;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Equality(MObservationCode moc)
		{
			bool result = n == moc.n && a == moc.a;
			return result;
		}
	}
}
