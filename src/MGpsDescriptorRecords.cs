/*
 * Gives read-only views into a native descriptor record by reading fixed byte offsets from the
 * wrapped pointer, which this class neither allocates nor frees. A count at offset 5636 gives the
 * number of system codes, which are stored as single bytes from offset 5640. Each system row i
 * then has a measurement count and three parallel 256-byte rows holding type, band and attribute
 * characters. The system-scan properties and Measurements walk these tables, and the indexed
 * getters expose single entries.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace GppProxy
{
	public class MGpsDescriptorRecords
	{
		private unsafe GpsDescriptorRecords* descriptor;

		public unsafe double X => *(double*)((IntPtr)descriptor + 808);

		public unsafe double Y => *(double*)((IntPtr)descriptor + 816);

		public unsafe double Z => *(double*)((IntPtr)descriptor + 824);

		public unsafe bool IsGLN
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = false;
				// True as soon as any of the first NumSystems system codes equals 82 ('R'). With a
				// count of zero the loop never runs and the result is false.
				for (int i = 0; i < *(int*)((IntPtr)descriptor + 5636); i++)
				{
					if (*(sbyte*)((IntPtr)descriptor + 5640 + i) == 82)
					{
						result = true;
						break;
					}
				}
				return result;
			}
		}

		public unsafe bool IsWASS
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = false;
				for (int i = 0; i < *(int*)((IntPtr)descriptor + 5636); i++)
				{
					if (*(sbyte*)((IntPtr)descriptor + 5640 + i) == 83)
					{
						result = true;
						break;
					}
				}
				return result;
			}
		}

		public unsafe StringBuilder Measurements
		{
			get
			{
				StringBuilder stringBuilder = null;
				stringBuilder = new StringBuilder();
				// Builds a string such as "G L1C / R L2W". Systems are separated by " / ", and for
				// each system only measurements whose type is 'L' (76) or 'E' (69) are appended,
				// as a space followed by the type, band and attribute characters.
				for (int i = 0; i < *(int*)((IntPtr)descriptor + 5636); i++)
				{
					if (stringBuilder.Length > 0)
					{
						stringBuilder.Append(" / ");
					}
					stringBuilder.Append((char)(*(sbyte*)((IntPtr)descriptor + 5640 + i)), 1);
					for (int j = 0; j < *(int*)((IntPtr)descriptor + 5648 + i * 4); j++)
					{
						if (*(sbyte*)((IntPtr)descriptor + 5672 + i * 256 + j) == 76 || *(sbyte*)((IntPtr)descriptor + 5672 + i * 256 + j) == 69)
						{
							stringBuilder.Append(" ");
							stringBuilder.Append((char)(*(sbyte*)((IntPtr)descriptor + 5672 + i * 256 + j)), 1);
							stringBuilder.Append((char)(*(sbyte*)((IntPtr)descriptor + 7208 + i * 256 + j)), 1);
							stringBuilder.Append((char)(*(sbyte*)((IntPtr)descriptor + 8744 + i * 256 + j)), 1);
						}
					}
				}
				StringBuilder result = stringBuilder;
				return result;
			}
		}

		public unsafe int NumSystems => *(int*)((IntPtr)descriptor + 5636);

		/// <summary>
		/// The offsets are used as given: callers keep i below NumSystems, and in the getters below
		/// they keep j below get_NumMeas(i).
		/// </summary>
		public unsafe sbyte get_System(int i)
		{
			sbyte result = *(sbyte*)((IntPtr)descriptor + 5640 + i);
			return result;
		}

		public unsafe int get_NumMeas(int i)
		{
			int result = *(int*)((IntPtr)descriptor + 5648 + i * 4);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U2)]
		public unsafe char get_MeasType(int i, int j)
		{
			char result = (char)(*(sbyte*)((IntPtr)descriptor + 5672 + i * 256 + j));
			return result;
		}

		[return: MarshalAs(UnmanagedType.U2)]
		public unsafe char get_MeasBand(int i, int j)
		{
			char result = (char)(*(sbyte*)((IntPtr)descriptor + 7208 + i * 256 + j));
			return result;
		}

		[IndexerName("MeasAttribute")]
		public unsafe char this[int i, int j]
		{
			[return: MarshalAs(UnmanagedType.U2)]
			get
			{
				char result = (char)(*(sbyte*)((IntPtr)descriptor + 8744 + i * 256 + j));
				return result;
			}
		}

		internal unsafe MGpsDescriptorRecords(GpsDescriptorRecords* descriptor)
		{
			this.descriptor = descriptor;
		}

		private MGpsDescriptorRecords()
		{
		}

		internal unsafe GpsDescriptorRecords* GetWrappedObject()
		{
			GpsDescriptorRecords* result = descriptor;
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool ExistDataForField(MGpsDescriptorFields index)
		{
			bool result = Module1.ExistDataForField(descriptor, (GpsDescriptorFields.Flags)index);
			return result;
		}
	}
}
