/*
 * Wraps a format-converter object created and deleted through Module1 with the FORMAT_CONVERTOR
 * object type (value 10). StartAsync hands the wrapper to Gpp.MFormatConverterThreadProc on a new
 * highest-priority thread. Unlike the processing wrappers, it keeps no completion code, so the
 * conversion result is not reported back through this class.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GppProxy
{
    public class MGeneralFormatConverter : IDisposable
    {

        #region Data Members

        /// <summary>
        /// Owned pointer, nulled by Free so repeated disposal is harmless.
        /// </summary>
        unsafe GeneralFormatConverter* converter;

        #endregion

        #region Service Methods for MPage

        internal unsafe GeneralFormatConverter* GetWrappedObject()
        {
            return converter;
        }

        #endregion

        #region Constructors and Destructors

        public unsafe MGeneralFormatConverter()
        {
            converter = (GeneralFormatConverter*)Module1.GppCreateObject((int)MGPP_OBJECT_TYPE.GPP_OBJECT_FORMAT_CONVERTOR);
        }

        private void Destroy()
        {
            Free();
        }

        private unsafe void Free()
        {
            if (converter != null)
            {
                Module1.GppDeleteObject((int)MGPP_OBJECT_TYPE.GPP_OBJECT_FORMAT_CONVERTOR, converter);
                converter = null;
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

        #region Load and Proccesing Methods

        public void StartAsync()
        {
            Thread thread = null;

            // The thread object is not kept, so this class offers no way to join or check the
            // running conversion.
            thread = new Thread(new ParameterizedThreadStart(Gpp.MFormatConverterThreadProc));
            thread.Priority = ThreadPriority.Highest;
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
