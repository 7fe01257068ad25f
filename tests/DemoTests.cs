/*
 * Drives the demo form end to end. The SDK is set up past the key check on a device list the test
 * controls, and devices are plugged and unplugged by sending the form a device-change message.
 * Buttons are clicked while the test pumps the message loop until the expected text appears. The
 * test covers the no-device case, a BT040 measurement, unplugging, and a BT0c2 measurement with
 * start and stop. The form's private fields and methods are reached through reflection.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WatchBPOffice;
using WatchBPOffice.Stubs;
using WatchBPOfficeDemo;
using Xunit;

namespace WatchBPOfficeTests
{
    /// <summary>
    /// MainFrm behind the key check, on the stand-in device, under a display.
    /// </summary>
    public class DemoTests
    {
        private MainFrm form = new MainFrm();

        private WatchBPOfficeDeviceList devices = new WatchBPOfficeDeviceList();

        /// <summary>
        /// Reads a private instance field of the form by name; a misspelt name makes GetField
        /// return null, so the read fails with a NullReferenceException.
        /// </summary>
        private T Get<T>(string name)
        {
            return (T)typeof(MainFrm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
        }

        private void Plug(WatchBPOfficeDevice device)
        {
            // The list is changed before the message is sent, so the presence check that the
            // message triggers sees the new state.
            this.devices.Device = device;
            typeof(MainFrm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.form, new object[] { Sdk.DeviceChange });
        }

        private void Until(Func<bool> done)
        {
            // Waits up to 10 seconds, handling the form's pending messages every 10 ms so that
            // work queued to the UI thread can finish; the final assert fails the test on a
            // timeout.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        private void Measure(string reading)
        {
            Button start = this.Get<Button>("btn_start");
            this.Get<Button>("btn_leftArm").PerformClick();
            // Waits until the device's answer to the left-arm choice shows in the raw-data box
            // before starting.
            this.Until(() => this.Get<TextBox>("tb_rawData").Text.Contains("4C  45  41  52"));

            start.PerformClick();
            // While a measurement runs, Start, left arm and version are expected to be disabled;
            // Start comes back once the measurement has ended.
            Assert.False(start.Enabled || this.Get<Button>("btn_leftArm").Enabled || this.Get<Button>("btn_version").Enabled);
            this.Until(() => start.Enabled);

            this.Get<Button>("btn_decode").PerformClick();
            // Decoding the collected data must show both the reading and the left-arm answer.
            Assert.Contains(reading, this.Get<TextBox>("tb_data").Text);
            Assert.Contains("PASSPASSPASSLEARLEARLEAR", this.Get<TextBox>("tb_data").Text);
        }

        [Fact]
        public void MainFrm_connects_decodes_and_measures()
        {
            Label status = this.Get<Label>("lb_status");
            // Sets up the form's own SDK instance against the test device list, then runs the
            // form's private init through reflection.
            Sdk.Init(this.Get<WatchBPOfficeHid>("watchBPOfficeHid"), this.devices);
            typeof(MainFrm).GetMethod("InitWatchBPOfficeHid", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.form, null);
            // The version button is enabled by hand so that it can be clicked before any device is
            // plugged.
            this.Get<Button>("btn_version").Enabled = true;
            this.form.Show();

            Form box = null;
            // The click with no device is expected to open a box that holds the click until the
            // box closes; this timer closes the most recently opened form after 200 ms so the
            // click returns.
            System.Windows.Forms.Timer close = new System.Windows.Forms.Timer { Interval = 200 };
            close.Tick += (sender, e) => { close.Stop(); box = Application.OpenForms[Application.OpenForms.Count - 1]; box.Close(); };
            close.Start();
            this.Get<Button>("btn_version").PerformClick();
            close.Stop();
            // The form the timer closed must exist and must not be the main form.
            Assert.True(box != null && box != this.form, "no box for Step 1 without a monitor");

            this.Plug(new WatchBPOfficeDevice { Name = "BT040", Reading = DecodeTests.CentralReading });
            // Once the port has opened the device, the form reports the USB connection before the
            // device name is known.
            Assert.Equal("USB connected!", status.Text);

            this.Get<Button>("btn_version").PerformClick();
            // Waits for the name reply in the raw-data box, then decodes it to get the model and
            // the enabled buttons.
            this.Until(() => this.Get<TextBox>("tb_rawData").Text.StartsWith("50  41  53  53  "));
            this.Get<Button>("btn_decode").PerformClick();
            Assert.StartsWith("BT040", this.Get<TextBox>("tb_data").Text);
            Assert.Equal("WatchBP Office Central Connected!", status.Text);
            Assert.True(this.Get<Button>("btn_leftArm").Enabled && this.Get<Button>("btn_start").Enabled && this.Get<Button>("btn_stop").Enabled);

            this.Measure("L_Sys:120, L_Dia:80, L_MAP:93, L_PP:40, R_Sys:130");

            // Unplugging must disable Start and Stop.
            this.Plug(null);
            Assert.Equal("Disconnected!", status.Text);
            Assert.False(this.Get<Button>("btn_start").Enabled || this.Get<Button>("btn_stop").Enabled);

            this.Plug(new WatchBPOfficeDevice { Name = "BT0c2", Reading = DecodeTests.AbiReading });
            // The name message is pushed through the port as if the device had sent it, with no
            // version click.
            Sdk.Send(this.Get<WatchBPOfficeHid>("watchBPOfficeHid"), "PASSPASSPASS" + WatchBPOfficeDevice.NameMessage("BT0c2"));
            this.Get<Button>("btn_decode").PerformClick();
            Assert.Equal("WatchBP Office Afib Connected!", status.Text);
            // For BT0c2 the ABI button is expected to stay disabled both before and after a
            // measurement.
            Assert.False(this.Get<Button>("btn_abi").Enabled);

            this.Measure("L_Sys:125, L_Dia:82, L_MAP:96, L_PP:43, R_Sys:121");
            Assert.False(this.Get<Button>("btn_abi").Enabled);

            // Stop right after Start must re-enable Start and left arm at once, before the
            // device's reply appears in the raw-data box.
            this.Get<Button>("btn_start").PerformClick();
            this.Get<Button>("btn_stop").PerformClick();
            Assert.True(this.Get<Button>("btn_start").Enabled && this.Get<Button>("btn_leftArm").Enabled);
            this.Until(() => this.Get<TextBox>("tb_rawData").Text.Contains("4F  55  54  54"));

            this.Plug(null);
            Assert.Equal("Disconnected!", status.Text);
            this.form.Close();
        }
    }
}
