/*
 * Wraps a differential-processing object created and deleted through Module1 with the DIF_PROC
 * object type. SetAntInfo passes antenna data for the base or rover receiver to that object.
 * StartAsync then runs Gpp.MDGPSProcessThreadProc on a new highest-priority thread. That thread
 * stores 1 (zero result) or 0 (nonzero result) through SetCompletCode, and callers poll for it
 * with GetCompletCode.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GppProxy
{
    public partial class MDGPSProcess : IDisposable
    {

        #region Data Members

        unsafe DGPSProcess* process;
        /// <summary>
        /// -1 until the worker thread stores its result; shared between threads without
        /// synchronization.
        /// </summary>
        int completCode;

        #endregion

        #region Service Methods for MPage

        internal unsafe DGPSProcess* GetWrappedObject()
        {
            return process;
        }

        internal void SetCompletCode(int code)
        {
            completCode = code;
        }

        #endregion

        #region Constructors and Destructors

        public unsafe MDGPSProcess()
        {
            process = (DGPSProcess*)Module1.GppCreateObject((int)MGPP_OBJECT_TYPE.GPP_OBJECT_DIF_PROC);
            completCode = -1;
        }

        private void Destroy()
        {
            Free();
        }

        private unsafe void Free()
        {
            if (process != null)
            {
                Module1.GppDeleteObject((int)MGPP_OBJECT_TYPE.GPP_OBJECT_DIF_PROC, process);
                process = null;
            }
        }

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

        /// <summary>
        /// Defaults the phase-center-variation type to DGPS_RELATIVE_PCV.
        /// </summary>
        public void SetAntInfo(MDGpsRcvr rcvr, MDGPSAntInfo antInfo)
        {
            SetAntInfo(rcvr, antInfo, MDGPSAntPCVType.DGPS_RELATIVE_PCV);
        }

        public unsafe void SetAntInfo(MDGpsRcvr rcvr, MDGPSAntInfo antInfo, MDGPSAntPCVType pcvType)
        {
            // Enums are passed as their int values: DGPS_RCVR_BASE is 0 and DGPS_RCVR_ROVER is 1.
            Module1.SetAntInfo(process, (int)rcvr, antInfo.GetWrappedObject(), (int)pcvType);
        }


        #endregion

        #region Load and Proccesing Methods

        public void StartAsync()
        {
            Thread thread = null;

            // Cleared before the thread starts so a poll during this run never sees the previous
            // result.
            completCode = -1;
            thread = new Thread(new ParameterizedThreadStart(Gpp.MDGPSProcessThreadProc));
            thread.Priority = ThreadPriority.Highest;
            thread.Start(this);

        }

        #endregion

        public int GetCompletCode()
        {
            return completCode;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
