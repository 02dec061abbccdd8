/*
 * Owns a zero-filled block of unmanaged memory the size of DGPSFileInfo and exposes it as int
 * properties addressed by position. Each property treats the block as an array of 32-bit ints.
 * invalidEpoch is slot 0, svNumber slot 1, and so on up to numberSvAvailable at slot 14; the
 * listSvAvailable indexer starts at slot 15. Dispose frees the block through Module1.delete and
 * nulls the pointer, so a second Dispose does nothing. The properties dereference that pointer, so
 * they may only be used before disposal.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace GppProxy
{
    public class MDGPSFileInfo : IDisposable
    {
        /// <summary>
        /// Owned pointer to the block. It is non-null from construction until Free runs.
        /// </summary>
        unsafe DGPSFileInfo* fileInfo;

        public unsafe MDGPSFileInfo()
        {
            fileInfo = (DGPSFileInfo*)Module1.@new((uint)sizeof(DGPSFileInfo));
            // Zeroing right after allocation makes every counter and list entry read 0 until it is
            // set.
            Module1.memset(fileInfo, 0, (uint)sizeof(DGPSFileInfo));
        }

        private void Destroy()
        {
            Free();
        }

        private unsafe void Free()
        {
            // The null check and the reset below make Free idempotent.
            if (fileInfo != null)
            {
                Module1.delete(fileInfo);
                fileInfo = null;
            }
        }

        /// <summary>
        /// Both branches end in Free, so the block is released the same way whichever flag is
        /// passed.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Destroy();
            }
            else
            {
                Free();
            }
        }

        public unsafe int invalidEpoch
        {
            get
            {
                // Reads the first 4 bytes of the block as an int.
                return *((int*)fileInfo);
            }

            set
            {
                *((int*)fileInfo) = value;
            }
        }

        public unsafe int svNumber
        {
            get 
            {
                // Arithmetic on an int* moves 4 bytes per unit, so +1 is byte offset 4. The same
                // scheme puts numberSvAvailable (+14) at byte offset 56.
                return *((int *)fileInfo + 1); 
            }
            set
            {
                *((int*)fileInfo + 1) = value;
            }
        }

        public unsafe int svZeroElevNumber
        {
            get
            {
                return *((int *)fileInfo + 2);
            }

            set
            {
                *((int *)fileInfo + 2) = value;
            }
        }

        public unsafe int absentOrbitNumber
        {
            get
            {
                return *((int*)fileInfo + 3);
            }

            set
            {
                *((int*)fileInfo + 3) = value;
            }
        }

        public unsafe int absentCode1number
        {
            get
            {
                return *((int *)fileInfo + 4);
            }
            set
            {
                *((int *)fileInfo + 4) = value;
            }
        }

        public unsafe int absentCarr1number
        {
            get
            {
                return *((int *)fileInfo + 5);
            }
            set
            {
                *((int *)fileInfo + 5) = value;
            }
        }

        public unsafe int warning1CS
        {
            get
            {
                return *((int *)fileInfo + 6);
            }
            set
            {
                *((int *)fileInfo + 6) = value;
            }
        }

        public unsafe int warning1LL
        {
            get
            {
                return *((int*)fileInfo + 7);
            }
            set
            {
                *((int *)fileInfo + 7) = value;
            }
        }

        public unsafe int warning1PQ
        {
            get
            {
                return *((int *)fileInfo + 8);
            }
            set
            {
                *((int *)fileInfo + 8) = value;
            }
        }

        public unsafe int absentCode2number
        {
            get
            {
                return *((int *)fileInfo + 9);
            }
            set
            {
                *((int *)fileInfo + 9) = value;
            }
        }

        public unsafe int absentCarr2number
        {
            get
            {
                return *((int *)fileInfo + 10);
            }
            set
            {
                *((int *)fileInfo + 10) = value;
            }
        }

        public unsafe int warning2CS
        {
            get
            {
                return *((int *)fileInfo + 11);
            }
            set
            {
                *((int *)fileInfo + 11) = value;
            }
        }

        public unsafe int warning2LL
        {
            get
            {
                return *((int *)fileInfo + 12);
            }

            set
            {
                *((int *)fileInfo + 12) = value;
            }
        }

        public unsafe int warning2PQ
        {
            get
            {
                return *((int *)fileInfo + 13);
            }
            set
            {
                *((int *)fileInfo + 13) = value;
            }
        }

        public unsafe int numberSvAvailable
        {
            get
            {
                return *((int *)fileInfo + 14);
            }
            set
            {
                *((int *)fileInfo + 14) = value;
            }
        }

       /// <summary>
       /// IndexerName exposes this indexer to other .NET languages as listSvAvailable. Index i maps
       /// to slot 15 + i; for example, index 2 is slot 17 at byte offset 68. The index is used as
       /// given, so staying inside the block depends on sizeof(DGPSFileInfo).
       /// </summary>
       [IndexerName("listSvAvailable")]
       public unsafe int this[int index]
       {
           get
           {
               return *((int *)fileInfo + 15 + index);
           }
           set
           {
               *((int *)fileInfo + 15 + index) = value;
           }
       }

        #region IDisposable Members

        /// <summary>
        /// SuppressFinalize follows the standard dispose pattern once the block has been released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
