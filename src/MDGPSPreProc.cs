/*
 * Wraps a pre-processing object created and deleted through Module1 with the PRE_PROC object type.
 * Start runs InitBfiles on the calling thread and returns true only when it returns 0. StartAsync
 * instead launches Gpp.MDGPSPreProcThreadProc on a new thread, which reports back through
 * SetCompletCode. Callers poll GetCompletCode: -1 while pending, then 1 for a zero result or 0
 * otherwise.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GppProxy
{
    public partial class MDGPSPreProc : IDisposable
    {

        #region Data Members

        unsafe DGPSPreProc* preProc;
        /// <summary>
        /// Written by the worker thread and read by the polling caller, with no lock or volatile
        /// between them.
        /// </summary>
        int completCode;

        #endregion

        #region Service Methods for MPage

        internal unsafe DGPSPreProc* GetWrappedObject()
        {
            return preProc;
        }

        internal void SetCompletCode(int code)
        {
            completCode = code;
        }

        #endregion

        #region Constructors and Destructors

        public unsafe MDGPSPreProc()
        {
            preProc = (DGPSPreProc*)Module1.GppCreateObject((int)MGPP_OBJECT_TYPE.GPP_OBJECT_PRE_PROC);
            // -1 marks "not finished" before any run has been started.
            completCode = -1;
        }

        private void Destroy()
        {
            Free();
        }

        private unsafe void Free()
        {
            if (preProc != null)
            {
                Module1.GppDeleteObject((int)MGPP_OBJECT_TYPE.GPP_OBJECT_PRE_PROC, preProc);
                preProc = null;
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


        #endregion

        public int GetCompletCode()
        {
            return completCode;
        }

        #region Load and Proccesing Methods

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Start()
        {
            return 0 == InitBfiles();
        }

        unsafe int InitBfiles()
        {
            return Module1.InitBfiles(preProc);
        }

        public void StartAsync()
        {
            Thread thread = null;

            // Reset before the thread starts, so a poll cannot see the code left by an earlier
            // run.
            completCode = -1;
            thread = new Thread(new ParameterizedThreadStart(Gpp.MDGPSPreProcThreadProc));
            thread.Priority = ThreadPriority.Highest;
            // A thread created this way is a foreground thread, so the process keeps running until
            // the work finishes.
            thread.Start(this);

        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);        
        }

        #endregion
    }
}
