using System;
using System.Windows.Forms;
using HidSharp;

namespace WatchBPOffice.UsbHid
{
    /// <summary>
    /// USB HID port of the device with VendorId and ProductId, through HidSharp.
    /// </summary>
    internal class UsbHidPort
    {
        private const int WM_DEVICECHANGE = 0x0219;

        private const int DBT_DEVICEARRIVAL = 0x8000;

        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        /// <summary>
        /// The devices searched for the specified device.
        /// </summary>
        internal DeviceList DeviceList = DeviceList.Local;

        public int VendorId { get; set; }

        public int ProductId { get; set; }

        /// <summary>
        /// The specified device while it is connected, else null.
        /// </summary>
        public SpecifiedDevice SpecifiedDevice { get; private set; }

        public event EventHandler OnDeviceArrived;

        public event EventHandler OnDeviceRemoved;

        public event EventHandler OnSpecifiedDeviceArrived;

        public event EventHandler OnSpecifiedDeviceRemoved;

        public event DataRecievedEventHandler OnDataRecieved;

        public event DataSendEventHandler OnDataSend;

        /// <summary>
        /// Look for the specified device.
        /// </summary>
        /// <param name="Handle">the form's Handle</param>
        public void RegisterHandle(IntPtr Handle)
        {
            this.CheckDevicePresent();
        }

        /// <summary>
        /// Look for the specified device on each WM_DEVICECHANGE.
        /// </summary>
        /// <param name="m">Windows Message</param>
        public void ParseMessages(ref Message m)
        {
            if (m.Msg == WM_DEVICECHANGE)
            {
                // WParam carries the change type. Other types raise no event but still reach the
                // check below.
                switch (m.WParam.ToInt32())
                {
                    case DBT_DEVICEARRIVAL:
                        if (this.OnDeviceArrived != null)
                        {
                            this.OnDeviceArrived(this, EventArgs.Empty);
                        }
                        break;
                    case DBT_DEVICEREMOVECOMPLETE:
                        if (this.OnDeviceRemoved != null)
                        {
                            this.OnDeviceRemoved(this, EventArgs.Empty);
                        }
                        break;
                }
                // Runs on every WM_DEVICECHANGE, because the message does not say which device
                // changed.
                this.CheckDevicePresent();
            }
        }

        /// <summary>
        /// Open the specified device when it has appeared, close it when it has gone.
        /// </summary>
        private void CheckDevicePresent()
        {
            HidDevice device = this.DeviceList.GetHidDeviceOrNull(this.VendorId, this.ProductId);
            HidStream stream;

            // Only one device is open at a time. If TryOpen fails, nothing changes and the next
            // message retries.
            if (device != null && this.SpecifiedDevice == null && device.TryOpen(out stream))
            {
                this.SpecifiedDevice = new SpecifiedDevice(this, stream);
                if (this.OnSpecifiedDeviceArrived != null)
                {
                    this.OnSpecifiedDeviceArrived(this, EventArgs.Empty);
                }
            }
            else if (device == null && this.SpecifiedDevice != null)
            {
                // Closing the stream makes the reader's Read throw, which ends its thread.
                this.SpecifiedDevice.Close();
                this.SpecifiedDevice = null;
                if (this.OnSpecifiedDeviceRemoved != null)
                {
                    this.OnSpecifiedDeviceRemoved(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Called from the reader thread. Handlers that touch controls must marshal to the UI
        /// thread.
        /// </summary>
        internal void RaiseDataRecieved(byte[] data)
        {
            if (this.OnDataRecieved != null)
            {
                this.OnDataRecieved(this, new DataRecievedEventArgs(data));
            }
        }

        internal void RaiseDataSend(byte[] data)
        {
            if (this.OnDataSend != null)
            {
                this.OnDataSend(this, new DataSendEventArgs(data));
            }
        }
    }
}
