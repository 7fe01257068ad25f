using System;

namespace WatchBPOffice.UsbHid
{
    /// <summary>
    /// One input report read from the device, report ID first.
    /// </summary>
    internal class DataRecievedEventArgs : EventArgs
    {
        /// <summary>
        /// Each report is a fresh array, so a handler may keep it.
        /// </summary>
        public readonly byte[] data;

        public DataRecievedEventArgs(byte[] data)
        {
            this.data = data;
        }
    }
}
