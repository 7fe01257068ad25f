using System;

namespace WatchBPOffice.UsbHid
{
    /// <summary>
    /// One output report written to the device, report ID first.
    /// </summary>
    internal class DataSendEventArgs : EventArgs
    {
        /// <summary>
        /// The padded report as written, not the caller's array.
        /// </summary>
        public readonly byte[] data;

        public DataSendEventArgs(byte[] data)
        {
            this.data = data;
        }
    }
}
