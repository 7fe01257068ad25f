using System;
using System.Threading;
using HidSharp;

namespace WatchBPOffice.UsbHid
{
    /// <summary>
    /// The opened device: reads its input reports on a background thread, writes its output reports.
    /// </summary>
    internal class SpecifiedDevice
    {
        private UsbHidPort port;

        private HidStream stream;

        internal SpecifiedDevice(UsbHidPort port, HidStream stream)
        {
            this.port = port;
            this.stream = stream;

            // A background thread does not keep the process alive once the forms are gone.
            Thread reader = new Thread(this.ReadReports);
            reader.IsBackground = true;
            reader.Start();
        }

        /// <summary>
        /// Write one output report, report ID first, padded to the device's output report length.
        /// </summary>
        /// <param name="data">the report</param>
        public void SendData(byte[] data)
        {
            // Shorter data is zero-padded to the output report length. Longer data is written
            // whole.
            byte[] report = new byte[Math.Max(data.Length, this.stream.Device.GetMaxOutputReportLength())];
            Array.Copy(data, report, data.Length);

            this.stream.Write(report);
            this.port.RaiseDataSend(report);
        }

        /// <summary>
        /// Close the device, which ends the reading.
        /// </summary>
        internal void Close()
        {
            this.stream.Close();
        }

        private void ReadReports()
        {
            // This buffer is reused by every read, so each report is copied out before it is
            // raised.
            byte[] buffer = new byte[this.stream.Device.GetMaxInputReportLength()];

            while (true)
            {
                int count;
                try
                {
                    count = this.stream.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    // A timeout only means no report arrived yet, so keep waiting.
                    continue;
                }
                catch (Exception)
                {
                    // Any other error ends the thread. This includes the read failing after Close.
                    return;
                }

                byte[] report = new byte[count];
                Array.Copy(buffer, report, count);
                this.port.RaiseDataRecieved(report);
            }
        }
    }
}
