/*
 * Tests the SDK class against the device list and device classes in WatchBPOffice.Stubs. Sdk does
 * the setup that follows the key check and can push input reports straight into the port.
 * DeviceTests plugs devices through ParseMessages, sends commands with WriteCmd and reads the
 * SDK's events, in the order they arrive, from a blocking queue. The device answers each output
 * report according to its command byte, so the tests check both the reports the SDK wrote and the
 * messages it raised from the answers.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using WatchBPOffice;
using WatchBPOffice.Decode;
using WatchBPOffice.Stubs;
using Xunit;

namespace WatchBPOfficeTests
{
    /// <summary>
    /// The SDK behind the key check, on the stand-in device.
    /// </summary>
    internal static class Sdk
    {
        /// <summary>
        /// WM_DEVICECHANGE (0x0219) with a WParam that matches neither the arrival case nor the
        /// removal case in UsbHidPort, so the port raises no arrival or removal event and only its
        /// presence check decides whether the device is opened or closed.
        /// </summary>
        internal static readonly Message DeviceChange = Message.Create(IntPtr.Zero, 0x0219, (IntPtr)0x0007, IntPtr.Zero);

        /// <summary>
        /// What InitWatchBPSDK does once checkKey has passed, with the stand-in's DeviceList handed to the port.
        /// </summary>
        internal static void Init(WatchBPOfficeHid hid, WatchBPOfficeDeviceList devices)
        {
            // The list is swapped in first, so the port's presence checks look at the test list
            // instead of the machine's devices.
            hid.usb.DeviceList = devices;
            // USBInit is private and is reached through reflection; the Central data handler set
            // next is the default, which the ABI/Afib tests replace.
            typeof(WatchBPOfficeHid).GetMethod("USBInit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(hid, null);
            hid.dataTransferHid = new DataCommCentralHid(hid);

            // The timer is wired to the private Timer_Elapsed and given a 5 s interval but is not
            // started here.
            System.Timers.Timer timer = new System.Timers.Timer();
            MethodInfo elapsed = typeof(WatchBPOfficeHid).GetMethod("Timer_Elapsed", BindingFlags.NonPublic | BindingFlags.Instance);
            timer.Elapsed += (ElapsedEventHandler)Delegate.CreateDelegate(typeof(ElapsedEventHandler), hid, elapsed);
            timer.Interval = 5000;
            // The field is static, so each Init replaces the one timer shared by every SDK
            // instance; the assembly-wide DisableTestParallelization keeps two tests from touching
            // it at once.
            typeof(WatchBPOfficeHid).GetField("timer", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, timer);
        }

        /// <summary>
        /// The message as the device's input reports, read by the port.
        /// </summary>
        internal static void Send(WatchBPOfficeHid hid, string message)
        {
            // Raising the port's event directly skips the device's reader thread, so the SDK
            // handles the reports on the caller's thread, in order, cut into chunks of at most 9
            // message bytes as the device would send them.
            foreach (byte[] report in WatchBPOfficeDevice.InputReports(message))
            {
                hid.usb.RaiseDataRecieved(report);
            }
        }
    }

    public class DeviceTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own SDK, device list
        /// and event queue.
        /// </summary>
        private WatchBPOfficeHid hid = new WatchBPOfficeHid();

        private WatchBPOfficeDeviceList devices = new WatchBPOfficeDeviceList();

        private BlockingCollection<object> received = new BlockingCollection<object>();

        public DeviceTests()
        {
            Sdk.Init(this.hid, this.devices);
            // A message is queued as MsgType, a space and the text, with MsgType read inside the
            // handler, for example measureType PASSPASSPASSLEARLEARLEAR; full data is queued as
            // its event args object.
            this.hid.MsgReceived += (sender, e) => this.received.Add(this.hid.MsgType + " " + e.Msg);
            this.hid.FullDataReceived += (sender, e) => this.received.Add(e);
        }

        private WatchBPOfficeDevice Plug(string name)
        {
            // A new device is made on every plug, so its Received list starts empty and its
            // indexes line up with the commands of one test.
            this.devices.Device = name == null ? null : new WatchBPOfficeDevice { Name = name };
            Message m = Sdk.DeviceChange;
            this.hid.ParseMessages(ref m);
            return this.devices.Device;
        }

        private object Next()
        {
            object next;
            // Waits up to 5 s for the next event and fails the test if none arrives.
            Assert.True(this.received.TryTake(out next, 5000), "nothing received");
            return next;
        }

        [Fact]
        public void Arrival_and_removal_through_ParseMessages()
        {
            int arrived = 0, removed = 0;
            this.hid.SpecifiedDeviceArrived += (sender, e) => arrived++;
            this.hid.SpecifiedDeviceRemoved += (sender, e) => removed++;

            this.Plug("BT040");
            Assert.Equal(1, arrived);

            this.hid.WriteCmd(WatchBPOfficeHid.CmdEnum.RequestDeviceVer);
            // One reply is awaited so that CanCommunication is checked only after the device has
            // answered.
            this.Next();
            Assert.True(this.hid.CanCommunication);

            this.Plug(null);
            Assert.Equal(new int[] { 1, 1 }, new int[] { arrived, removed });
            Assert.False(this.hid.CanCommunication);
            // With the device gone, WriteCmd is expected to throw a NullReferenceException.
            Assert.Throws<NullReferenceException>(() => this.hid.WriteCmd(WatchBPOfficeHid.CmdEnum.RequestDeviceVer));
        }

        [Fact]
        public void RequestDeviceVer_gives_the_device_name()
        {
            MsgEventArgs reply = null;
            this.hid.MsgReceived += (sender, e) => reply = e;
            WatchBPOfficeDevice device = this.Plug("BT032");

            this.hid.WriteCmd(WatchBPOfficeHid.CmdEnum.RequestDeviceVer);

            Assert.Equal("deviceName BT032", this.Next());
            // The nine-byte output report matches GetMaxOutputReportLength; byte 5, here 0x3E, is
            // the command that the device's Answer switches on.
            Assert.Equal(new byte[] { 0x00, 0x04, 0x12, 0x16, 0x18, 0x3E, 0x00, 0x00, 0x00 }, device.Received[0]);
            string name;
            // The 87-byte name message arrives as ten input reports, nine of 9 bytes and one of 6,
            // and the SDK must hand it back whole in rawData.
            Assert.Equal(87, reply.rawData.Length);
            Assert.True(DataParser.ParseDeviceName(reply.rawData, out name));
            Assert.Equal("BT032", name);
            Assert.True(this.hid.CanCommunication);
        }

        [Fact]
        public void Mode_hide_and_stop_commands_send_their_byte_and_give_their_replies()
        {
            WatchBPOfficeDevice device = this.Plug("BT040");
            // Each row holds a command, the byte expected at index 5 of its report, and the
            // expected event, whose prefix is the MsgType: measureType for the arm and screen
            // choices, deviceStatus for hide, show and stop.
            object[,] commands =
            {
                { WatchBPOfficeHid.CmdEnum.SelectLeftArm, 0x30, "measureType PASSPASSPASSLEARLEARLEAR" },
                { WatchBPOfficeHid.CmdEnum.SelectRightArm, 0x31, "measureType PASSPASSPASSRIARRIARRIAR" },
                { WatchBPOfficeHid.CmdEnum.SelectScreen, 0x32, "measureType PASSPASSPASSTWARTWARTWAR" },
                { WatchBPOfficeHid.CmdEnum.SelectABI, 0x35, "measureType PASSPASSPASSABIXABIXABIX" },
                { WatchBPOfficeHid.CmdEnum.HideData, 0x33, "deviceStatus PASSPASSPASSHIDEHIDEHIDE" },
                { WatchBPOfficeHid.CmdEnum.CancelHideData, 0x34, "deviceStatus PASSPASSPASSNOHINOHINOHI" },
                { WatchBPOfficeHid.CmdEnum.Stop, 0x21, "deviceStatus PASSPASSPASSOUTTOUTTOUTT" }
            };

            for (int i = 0; i < commands.GetLength(0); i++)
            {
                this.hid.WriteCmd((WatchBPOfficeHid.CmdEnum)commands[i, 0]);
                // Each reply is awaited before the next command is sent, so Received[i] is the
                // report of command i.
                Assert.Equal(commands[i, 2], this.Next());
                Assert.Equal(new byte[] { 0x00, 0x04, 0x12, 0x16, 0x18, (byte)(int)commands[i, 1], 0x00, 0x00, 0x00 }, device.Received[i]);
            }
        }

        [Fact]
        public void Bytes_that_begin_no_known_message_or_fail_to_decode_are_dropped()
        {
            this.Plug("BT040");
            // Five bytes that begin no known message.
            Sdk.Send(this.hid, "XXXXX");
            // These values keep the frame's own characters from index 6 on but begin with Er
            // instead of hex digits; the checksum is computed over them, so the checksum passes
            // and only the decoding fails.
            string values = "Er" + WatchBPOfficeDevice.DataFrame("BT040", DecodeTests.CentralReading, "RIAR").Substring(6, 66);
            Sdk.Send(this.hid, ("DATA" + values + WatchBPOfficeDevice.CheckSum(values)).PadRight(222, '\0'));

            this.hid.WriteCmd(WatchBPOfficeHid.CmdEnum.SelectLeftArm);
            // The first event after both inputs is the left-arm answer, which shows that neither
            // input raised an event.
            Assert.Equal("measureType PASSPASSPASSLEARLEARLEAR", this.Next());
        }

        [Theory]
        [InlineData("BT040")]
        [InlineData("BT0c0")]
        public void Start_gives_the_measurement_then_OVER_and_29(string name)
        {
            WatchBPOfficeDevice device = this.Plug(name);
            device.Reading = name == "BT040" ? DecodeTests.CentralReading : DecodeTests.AbiReading;
            if (name != "BT040")
            {
                // A non-BT040 frame needs the ABI/Afib data handler in place of the Central one
                // that Init set.
                this.hid.dataTransferHid = new DataCommABIAfibHid(this.hid);
            }

            this.hid.WriteCmd(WatchBPOfficeHid.CmdEnum.Start);

            // The device answers Start with four messages, handled in turn: REST after
            // PASSPASSPASS, PUMP, the data frame and OVER.
            Assert.Equal("deviceStatus PASSPASSPASSRESTRESTREST", this.Next());
            Assert.Equal("deviceStatus PUMPPUMPPUMP", this.Next());
            FullDataEventArgs measurement = (FullDataEventArgs)this.Next();
            Assert.Equal(name == "BT040" ? 222 : 174, measurement.rawData.Length);
            Assert.Equal(device.Reading[0].ToString(), measurement.data.L_Sys);
            // Pulse follows the arm values: index 12 after six values per arm for BT040, index 8
            // after four per arm for BT0c0.
            Assert.Equal(device.Reading[name == "BT040" ? 12 : 8].ToString(), measurement.data.Pulse);
            Assert.Equal("deviceStatus OVEROVEROVER", this.Next());
            // After the frame the SDK writes one more report with command 0x29, which the device
            // does not answer.
            Assert.Equal(0x29, device.Received[device.Received.Count - 1][5]);
        }

        [Fact]
        public void An_error_code_gives_ParseErr_message_for_each_handler_with_or_without_a_message_before_it()
        {
            this.Plug("BT040").ErrorCode = "02";
            this.hid.WriteCmd(WatchBPOfficeHid.CmdEnum.Start);
            this.Next();
            this.Next();
            // The BT040 error frame holds the 10 characters Err02Err02, and the SDK reports Err02
            // for both arms.
            Assert.Equal("Err Left: Err02, Right: Err02", this.Next());
            Assert.Equal("deviceStatus OVEROVEROVER", this.Next());
            // The same error frame after a PASSPASSPASS prefix must give the same message.
            Sdk.Send(this.hid, "PASSPASSPASS" + WatchBPOfficeDevice.ErrorFrame("BT040", "02"));
            Assert.Equal("Err Left: Err02, Right: Err02", this.Next());

            // Unplugging first makes the port drop the old device, because it opens a new one only
            // while it holds none.
            this.Plug(null);
            this.Plug("BT0c2").ErrorCode = "03";
            this.hid.dataTransferHid = new DataCommABIAfibHid(this.hid);
            this.hid.WriteCmd(WatchBPOfficeHid.CmdEnum.Start);
            this.Next();
            this.Next();
            // For BT0c2 the text is cut to the 8 characters Err03Err, so the right arm shows only
            // Err.
            Assert.Equal("Err Left: Err03, Right: Err", this.Next());
            this.Next();
            Sdk.Send(this.hid, "PASSPASSPASS" + WatchBPOfficeDevice.ErrorFrame("BT0c2", "03"));
            Assert.Equal("Err Left: Err03, Right: Err", this.Next());
        }
    }
}
