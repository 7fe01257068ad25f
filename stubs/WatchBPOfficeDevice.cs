// Stand-in for the WatchBP Office monitor on USB (VID 0x04B4, PID 0x5500), no such device being attached
// here: a HidSharp HidDevice whose HidStream answers the SDK's commands, and the DeviceList that holds it
// while it is plugged in.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using HidSharp;

namespace WatchBPOffice.Stubs
{
    /// <summary>
    /// The devices of the machine: the stand-in while it is plugged in, else none.
    /// </summary>
    public class WatchBPOfficeDeviceList : DeviceList
    {
        /// <summary>
        /// The plugged-in device, null once it is unplugged.
        /// </summary>
        public WatchBPOfficeDevice Device;

        public override bool AreDriversBeingInstalled
        {
            get { return false; }
        }

        public override IEnumerable<Device> GetAllDevices()
        {
            return this.Device == null ? new Device[0] : new Device[] { this.Device };
        }
    }

    /// <summary>
    /// The WatchBP Office: its model name, and the reading it measures or an error code in place of it.
    /// </summary>
    public class WatchBPOfficeDevice : HidDevice
    {
        /// <summary>
        /// Model name: "BT040", "BT0c0", "BT030", "BT0c2" or "BT032".
        /// </summary>
        public string Name = "BT040";

        /// <summary>
        /// The values of the DATA frame in its order, each written as two hex ASCII characters; the
        /// recommended arm stands before the last two (the average ABI).
        /// </summary>
        public byte[] Reading;

        /// <summary>
        /// Recommended arm: "RIAR", "LEAR" or "NOAR".
        /// </summary>
        public string RecommendedArm = "NOAR";

        /// <summary>
        /// Error code measured in place of the reading, when not null.
        /// </summary>
        public string ErrorCode;

        /// <summary>
        /// The output reports the device was given.
        /// </summary>
        public readonly List<byte[]> Received = new List<byte[]>();

        public override int VendorID
        {
            get { return 0x04B4; }
        }

        public override int ProductID
        {
            get { return 0x5500; }
        }

        public override int ReleaseNumberBcd
        {
            get { return 0x0100; }
        }

        public override string DevicePath
        {
            get { return "WatchBPOffice"; }
        }

        public override string GetFileSystemName()
        {
            return this.DevicePath;
        }

        public override int GetMaxInputReportLength()
        {
            return 64;
        }

        public override int GetMaxOutputReportLength()
        {
            return 9;
        }

        public override int GetMaxFeatureReportLength()
        {
            return 0;
        }

        protected override DeviceStream OpenDeviceDirectly(OpenConfiguration openConfig)
        {
            return new WatchBPOfficeStream(this);
        }

        /// <summary>
        /// The word that answers each mode, hide, show and stop command after PASSPASSPASS, three times.
        /// </summary>
        private static readonly Dictionary<byte, string> Acks = new Dictionary<byte, string>
        {
            { 0x30, "LEAR" }, { 0x31, "RIAR" }, { 0x32, "TWAR" }, { 0x35, "ABIX" }, { 0x33, "HIDE" }, { 0x34, "NOHI" }, { 0x21, "OUTT" }
        };

        /// <summary>
        /// The messages that answer the output report with command cmd.
        /// </summary>
        internal string[] Answer(byte cmd)
        {
            string ack;
            switch (cmd)
            {
                case 0x3E:
                    return new string[] { NameMessage(this.Name) };
                case 0x25:
                    return new string[] { "PASSPASSPASSRESTRESTREST", "PUMPPUMPPUMP",
                        this.ErrorCode == null ? DataFrame(this.Name, this.Reading, this.RecommendedArm) : ErrorFrame(this.Name, this.ErrorCode),
                        "OVEROVEROVER" };
                default:
                    return Acks.TryGetValue(cmd, out ack) ? new string[] { "PASSPASSPASS" + ack + ack + ack } : new string[0];
            }
        }

        /// <summary>
        /// The 87-byte device name message: the name as hex ASCII at 16..25, its checksum at 26..27.
        /// </summary>
        public static string NameMessage(string name)
        {
            string hex = string.Empty;
            foreach (byte b in Encoding.ASCII.GetBytes(name))
            {
                hex += b.ToString("X2");
            }
            return ("PASSPASSPASSSENO" + hex + CheckSum(hex)).PadRight(87, '\0');
        }

        /// <summary>
        /// The DATA frame: 222 bytes for BT040, 174 for the others, the checksum after the values.
        /// </summary>
        public static string DataFrame(string name, byte[] reading, string recommendedArm)
        {
            string values = string.Empty;
            for (int i = 0; i < reading.Length; i++)
            {
                values += (i == reading.Length - 2 ? recommendedArm : string.Empty) + reading[i].ToString("X2");
            }
            return ("DATA" + values + CheckSum(values)).PadRight(name == "BT040" ? 222 : 174, '\0');
        }

        /// <summary>
        /// The error frame: 36 bytes for BT040 with a 10-character text, 30 for the others with 8.
        /// </summary>
        public static string ErrorFrame(string name, string errorCode)
        {
            string text = ("Err" + errorCode + "Err" + errorCode).Substring(0, name == "BT040" ? 10 : 8);
            return (text + CheckSum(text)).PadRight(name == "BT040" ? 36 : 30, '\0');
        }

        /// <summary>
        /// The message as input reports [0x00, 0xF0 + n, n bytes of the message, padding], n at most 9.
        /// </summary>
        public static List<byte[]> InputReports(string message)
        {
            List<byte[]> inputs = new List<byte[]>();
            byte[] bytes = Encoding.ASCII.GetBytes(message);
            for (int start = 0; start < bytes.Length; start += 9)
            {
                int n = Math.Min(9, bytes.Length - start);
                byte[] input = new byte[64];
                input[1] = (byte)(0xF0 + n);
                Array.Copy(bytes, start, input, 2, n);
                inputs.Add(input);
            }
            return inputs;
        }

        /// <summary>
        /// The byte sum of text, as two upper-case hex ASCII characters.
        /// </summary>
        internal static string CheckSum(string text)
        {
            byte sum = 0;
            foreach (byte b in Encoding.ASCII.GetBytes(text))
            {
                sum += b;
            }
            return sum.ToString("X2");
        }
    }

    /// <summary>
    /// The opened stand-in: takes output reports and gives back the answers as input reports
    /// [0x00, 0xF0 + n, n bytes of the message, padding].
    /// </summary>
    public class WatchBPOfficeStream : HidStream
    {
        private WatchBPOfficeDevice device;

        private Queue<byte[]> reports = new Queue<byte[]>();

        private bool closed;

        internal WatchBPOfficeStream(WatchBPOfficeDevice device)
            : base(device)
        {
            this.device = device;
            this.ReadTimeout = 3000;
        }

        public override int ReadTimeout { get; set; }

        /// <summary>
        /// Stored but never used: Write here returns at once. A HidSharp HidStream Write instead
        /// waits up to this time and then throws TimeoutException.
        /// </summary>
        public override int WriteTimeout { get; set; }

        public override void GetFeature(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        public override void SetFeature(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            byte[] report = new byte[count];
            Array.Copy(buffer, offset, report, 0, count);
            lock (this.device.Received)
            {
                this.device.Received.Add(report);
            }

            lock (this.reports)
            {
                foreach (string message in this.device.Answer(report[5]))
                {
                    foreach (byte[] input in WatchBPOfficeDevice.InputReports(message))
                    {
                        this.reports.Enqueue(input);
                    }
                }
                Monitor.PulseAll(this.reports);
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (this.reports)
            {
                DateTime end = DateTime.Now.AddMilliseconds(this.ReadTimeout);
                while (this.closed || this.reports.Count == 0)
                {
                    if (this.closed)
                    {
                        throw new ObjectDisposedException("WatchBPOfficeStream");
                    }
                    TimeSpan left = end - DateTime.Now;
                    if (left <= TimeSpan.Zero)
                    {
                        throw new TimeoutException();
                    }
                    Monitor.Wait(this.reports, left);
                }

                byte[] report = this.reports.Dequeue();
                int length = Math.Min(count, report.Length);
                Array.Copy(report, 0, buffer, offset, length);
                return length;
            }
        }

        protected override void Dispose(bool disposing)
        {
            lock (this.reports)
            {
                this.closed = true;
                Monitor.PulseAll(this.reports);
            }
            base.Dispose(disposing);
        }
    }
}
