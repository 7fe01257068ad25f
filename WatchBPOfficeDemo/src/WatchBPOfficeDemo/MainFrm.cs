/*
 * Connects the form to a WatchBP Office device over HID, records each message it reports, and
 * decodes the records on request. The sequence starts in btn_checkKey_Click, which initialises the
 * SDK with the typed key, subscribes the four device events and registers the window handle;
 * WndProc then forwards every window message to ParseMessages. The event handlers marshal to the
 * UI thread, log the bytes as hex in tb_rawData, and append each payload to rawDataLst while
 * recording its kind in processDic under the same sequence number. btn_decode_Click replays those
 * paired records in arrival order. A device-name record found during that replay selects the
 * device model, which later blood-pressure records and the button-enabling logic depend on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WatchBPOffice;
using WatchBPOffice.Decode;

namespace WatchBPOfficeDemo
{
    public partial class MainFrm : Form
    {
        /// <summary>
        /// Kind of a recorded message; btn_decode_Click uses it to choose how to decode the payload
        /// stored at the same position in rawDataLst.
        /// </summary>
        public enum DataTypeEnum
        {
            none = 0,
            deviceName = 1,
            deviceStatus = 2,
            measureType = 3,
            error = 4,
            BPData = 5
        }

        private WatchBPOfficeHid watchBPOfficeHid;
        /// <summary>
        /// Maps a 1-based sequence number to the kind of the payload at index number − 1 in
        /// rawDataLst, so key 1 pairs with rawDataLst[0].
        /// </summary>
        private Dictionary<int, DataTypeEnum> processDic = new Dictionary<int, DataTypeEnum>();
        /// <summary>
        /// Kind of the message being recorded; each event handler sets it just before writing it
        /// into processDic.
        /// </summary>
        private DataTypeEnum currentDataType;
        /// <summary>
        /// Device model, set only while decoding a device-name record; it steers
        /// DataParser.ParseData and decides whether the ABI button may be enabled.
        /// </summary>
        private DeviceNameEnum currentDeviceName;
        private bool isData = false;
        private int processCount = 0;
        /// <summary>
        /// Raw payloads in arrival order; they must stay in step with processDic, so both are
        /// appended together and cleared together.
        /// </summary>
        private List<byte[]> rawDataLst = new List<byte[]>();
        /// <summary>
        /// Makes sure the buttons are enabled only on the first successful device-name decode after
        /// each device arrival.
        /// </summary>
        private bool firstVerify = false;

        public MainFrm()
        {
            InitializeComponent();

            // Created before the window handle exists, so OnHandleCreated can register the handle
            // as soon as it is available.
            watchBPOfficeHid = new WatchBPOfficeHid();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Registers the handle each time it is created; btn_checkKey_Click registers it again
            // once the SDK has been initialised.
            watchBPOfficeHid.RegisterHandle(this.Handle);
        }

        /// <summary>
        /// 必須在 WndProc 函式裏呼叫 WatchBPOffice.ParseMessages，方法必須將收到的訊息設定為參數。
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // The form runs its own message handling first; afterwards the SDK gets the same
            // message, so it can react to the device messages it watches for.
            base.WndProc(ref m);
            watchBPOfficeHid.ParseMessages(ref m);
        }

        /// <summary>
        /// Called only after InitWatchBPSDK accepts the key, and the check button is then disabled,
        /// so each handler is attached once per successful check.
        /// </summary>
        private void InitWatchBPOfficeHid()
        {
            //註冊WatchBP Office 藍牙主機事件
            watchBPOfficeHid.SpecifiedDeviceArrived += WatchBPOfficeHid_OnSpecifiedDeviceArrived;
            watchBPOfficeHid.SpecifiedDeviceRemoved += WatchBPOfficeHid_OnSpecifiedDeviceRemoved;
            watchBPOfficeHid.MsgReceived += WatchBPOfficeHid_OnMsgReceived;
            watchBPOfficeHid.FullDataReceived += WatchBPOfficeHid_OnFullDataReceived;
        }

        private void WatchBPOfficeHid_OnFullDataReceived(object sender, WatchBPOffice.FullDataEventArgs e)
        {
            // The event may be raised off the UI thread; controls must be touched only on the
            // thread that owns them.
            if (this.InvokeRequired)
            {
                try
                {
                    // Re-enters this handler on the UI thread, where InvokeRequired is false, so
                    // the else branch runs there.
                    this.Invoke(new FullDataEventHandler(WatchBPOfficeHid_OnFullDataReceived), sender, e);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                isData = true;

                currentDataType = DataTypeEnum.BPData;
                string msg = string.Empty;

                // Each byte becomes two upper-case hex digits plus two spaces, so bytes 0x12 and
                // 0x3E give "12  3E  ".
                for (int i = 0; i < e.rawData.Length; i++)
                    msg += string.Format("{0:X2}  ", e.rawData[i]);

                // Appended before processCount is incremented, so this payload's index
                // (processCount − 1 after the increment) matches its dictionary key minus one.
                rawDataLst.Add(e.rawData);

                tb_rawData.Text += msg + Environment.NewLine + Environment.NewLine;

                // Incrementing first keeps keys unique, 1, 2, 3 and so on; a repeated key would
                // make Dictionary.Add throw.
                processCount++;
                processDic.Add(processCount, currentDataType);

                // Moves the caret to the end and scrolls so the newest entry stays visible.
                tb_rawData.SelectionStart = tb_rawData.TextLength;
                tb_rawData.ScrollToCaret();
            }
        }

        private void WatchBPOfficeHid_OnMsgReceived(object sender, MsgEventArgs e)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new MsgEventHandler(WatchBPOfficeHid_OnMsgReceived), sender, e);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                string msg = string.Empty;

                // The branch depends on the SDK object's MsgType, not on the event arguments; if
                // it matches no case, msg stays empty and the entry is recorded under whatever
                // currentDataType held before.
                switch (watchBPOfficeHid.MsgType)
                {
                    case WatchBPOfficeHid.MsgTypeEnum.Err:
                        currentDataType = DataTypeEnum.error;

                        for (int i = 0; i < e.rawData.Length; i++)
                            msg += string.Format("{0:X2}  ", e.rawData[i]);

                        break;
                    case WatchBPOfficeHid.MsgTypeEnum.deviceName:
                        currentDataType = DataTypeEnum.deviceName;

                        for (int i = 0; i < e.rawData.Length; i++)
                            msg += string.Format("{0:X2}  ", e.rawData[i]);

                        break;
                    case WatchBPOfficeHid.MsgTypeEnum.measureType:
                        currentDataType = DataTypeEnum.measureType;

                        for (int i = 0; i < e.rawData.Length; i++)
                            msg += string.Format("{0:X2}  ", e.rawData[i]);

                        break;
                    case WatchBPOfficeHid.MsgTypeEnum.deviceStatus:
                        currentDataType = DataTypeEnum.deviceStatus;

                        for (int i = 0; i < e.rawData.Length; i++)
                            msg += string.Format("{0:X2}  ", e.rawData[i]);

                        // A status message containing "OVER" re-enables the function buttons that
                        // btn_start_Click disabled.
                        if (e.Msg.IndexOf("OVER") != -1)
                            changeFunBtnStatus(true);
                        break;
                }

                // Recorded in the same order as in the full-data handler, so the list index and
                // the dictionary key stay paired.
                rawDataLst.Add(e.rawData);

                tb_rawData.Text += msg + Environment.NewLine + Environment.NewLine;

                processCount++;
                processDic.Add(processCount, currentDataType);

                tb_rawData.SelectionStart = tb_rawData.TextLength;
                tb_rawData.ScrollToCaret();
            }
        }

        /// <summary>
        /// Removal turns off the measurement and stop buttons; btn_version is not touched here.
        /// </summary>
        private void WatchBPOfficeHid_OnSpecifiedDeviceRemoved(object sender, EventArgs e)
        {
            lb_status.Text = "Disconnected!";
            lb_status.ForeColor = Color.Red;

            ChangeBtnStatus(false);
        }

        /// <summary>
        /// A newly arrived device starts a clean session: both text boxes, the sequence counter,
        /// the pairing tables and the first-verify flag are all reset.
        /// </summary>
        private void WatchBPOfficeHid_OnSpecifiedDeviceArrived(object sender, EventArgs e)
        {
            lb_status.Text = "USB connected!";
            lb_status.ForeColor = Color.DarkCyan;

            tb_rawData.Clear();
            tb_data.Clear();

            // The counter and both collections must be reset together, otherwise new keys would
            // collide or point to the wrong payloads.
            processCount = 0;
            processDic.Clear();
            rawDataLst.Clear();
            firstVerify = false;
        }

        private void btn_leftArm_Click(object sender, EventArgs e)
        {
            // Each command button sends its command only when the SDK reports that it can
            // communicate; otherwise the click does nothing.
            if (watchBPOfficeHid.CanCommunication)
                watchBPOfficeHid.WriteCmd(WatchBPOfficeHid.CmdEnum.SelectLeftArm);
        }

        private void btn_rightArm_Click(object sender, EventArgs e)
        {
            if (watchBPOfficeHid.CanCommunication)
                watchBPOfficeHid.WriteCmd(WatchBPOfficeHid.CmdEnum.SelectRightArm);
        }

        private void btn_screen_Click(object sender, EventArgs e)
        {
            if (watchBPOfficeHid.CanCommunication)
                watchBPOfficeHid.WriteCmd(WatchBPOfficeHid.CmdEnum.SelectScreen);
        }

        private void btn_abi_Click(object sender, EventArgs e)
        {
            if (watchBPOfficeHid.CanCommunication)
                watchBPOfficeHid.WriteCmd(WatchBPOfficeHid.CmdEnum.SelectABI);
        }

        private void btn_hideData_Click(object sender, EventArgs e)
        {
            if (watchBPOfficeHid.CanCommunication)
                watchBPOfficeHid.WriteCmd(WatchBPOfficeHid.CmdEnum.HideData);
        }

        private void btn_showData_Click(object sender, EventArgs e)
        {
            if (watchBPOfficeHid.CanCommunication)
                watchBPOfficeHid.WriteCmd(WatchBPOfficeHid.CmdEnum.CancelHideData);
        }

        private void btn_start_Click(object sender, EventArgs e)
        {
            if (watchBPOfficeHid.CanCommunication)
            {
                watchBPOfficeHid.WriteCmd(WatchBPOfficeHid.CmdEnum.Start);

                // Locks the function buttons during a measurement; a later "OVER" status or the
                // Stop button unlocks them, and btn_stop stays enabled throughout.
                changeFunBtnStatus(false);
            }
        }

        /// <summary>
        /// Toggles the function buttons and btn_version but not btn_stop; the ABI button is left as
        /// it was for models BT0c2 and BT032, so it stays disabled on them.
        /// </summary>
        private void changeFunBtnStatus(bool status)
        {
            if (currentDeviceName != DeviceNameEnum.BT0c2 && currentDeviceName != DeviceNameEnum.BT032)
                btn_abi.Enabled = status;

            btn_hideData.Enabled = status;
            btn_leftArm.Enabled = status;
            btn_rightArm.Enabled = status;
            btn_screen.Enabled = status;
            btn_showData.Enabled = status;
            btn_start.Enabled = status;
            btn_version.Enabled = status;
        }

        private void btn_stop_Click(object sender, EventArgs e)
        {
            if (watchBPOfficeHid.CanCommunication)
            {
                watchBPOfficeHid.WriteCmd(WatchBPOfficeHid.CmdEnum.Stop);

                changeFunBtnStatus(true);
            }
        }

        private void btn_parseData_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Toggles the measurement buttons and btn_stop but not btn_version; it sets the ABI button
        /// without checking the model, so callers on BT0c2 or BT032 disable it again afterwards.
        /// </summary>
        private void ChangeBtnStatus(bool status)
        {
            btn_abi.Enabled = status;
            btn_hideData.Enabled = status;
            btn_leftArm.Enabled = status;
            btn_rightArm.Enabled = status;
            btn_screen.Enabled = status;
            btn_showData.Enabled = status;
            btn_start.Enabled = status;
            btn_stop.Enabled = status;
        }

        private void btn_version_Click(object sender, EventArgs e)
        {
            // Sends the version request, whose reply arrives through the message events and is
            // recorded like any other message.
            try
            {
                watchBPOfficeHid.WriteCmd(WatchBPOfficeHid.CmdEnum.RequestDeviceVer);
            }
            catch (NullReferenceException)
            {
                // A NullReferenceException from WriteCmd is reported to the user as a prompt to
                // connect the device.
                MessageBox.Show("Please connect WatchBP Office.");
            }
        }

        private void btn_decode_Click(object sender, EventArgs e)
        {
            Data data = default(Data);
            string deviceName = null;

            tb_data.Clear();

            // With nothing recorded, the cleared data box is left empty.
            if (processDic.Count == 0)
                return;

            // Entry i + 1 in the dictionary describes rawDataLst[i]; walking in key order replays
            // the messages in the order they arrived.
            for (int i = 0; i < processDic.Count; i++)
            {
                switch (processDic[i + 1])
                {
                    case DataTypeEnum.BPData:
                        // Parsing uses currentDeviceName, which a device-name record earlier in
                        // this same pass may have just set; this is why the replay order matters.
                        if (DataParser.ParseData(rawDataLst[i], currentDeviceName, out data))
                        {
                            // The parsed mode string selects the field layout: "1" and the default
                            // case add Afib flags, "3" shows only pressures and pulse, and "2"
                            // depends on the model.
                            switch (data.Index.Mode)
                            {
                                case "1":
                                    tb_data.Text += string.Format("L_Sys:{0}, L_Dia:{1}, L_MAP:{2}, L_PP:{3}, R_Sys:{4}, R_Dia:{5}, R_MAP:{6}, R_PP:{7}, Pulse:{8}, " +
                                        "L_Avg_Sys:{9}, L_Avg_Dia:{10}, L_Avg_MAP:{11},L_Avg_PP:{12}, R_Avg_Sys:{13}, R_Avg_Dia:{14}, R_Avg_MAP:{15},R_Avg_PP:{16}, Avg_Pulse:{17}, Afib:{18}, Avg_Afib:{19}",
                                        data.L_Sys, data.L_Dia, data.L_MAP, data.L_PP, data.R_Sys, data.R_Dia, data.R_MAP, data.R_PP, data.Pulse,
                                        data.Avg_L_Sys, data.Avg_L_Dia, data.Avg_L_MAP, data.Avg_L_PP, data.Avg_R_Sys, data.Avg_R_Dia, data.Avg_R_MAP, data.Avg_R_PP, data.Avg_Pulse,
                                        data.Index.Afib, data.AvgIndex.Afib) + Environment.NewLine + Environment.NewLine;
                                    break;
                                case "2":
                                    // Only the BT040 model reports the CBP and CPP values in mode
                                    // "2"; other models use the Afib layout.
                                    if (currentDeviceName == DeviceNameEnum.BT040)
                                        tb_data.Text += string.Format("L_Sys:{0}, L_Dia:{1}, L_MAP:{2}, L_PP:{3}, R_Sys:{4}, R_Dia:{5}, R_MAP:{6}, R_PP:{7}, Pulse:{8}, " +
                                            "L_Avg_Sys:{9}, L_Avg_Dia:{10}, L_Avg_MAP:{11},L_Avg_PP:{12}, R_Avg_Sys:{13}, R_Avg_Dia:{14}, R_Avg_MAP:{15},R_Avg_PP:{16}, Avg_Pulse:{17}, L_CBP:{18}, L_CPP:{19}, R_CBP:{20}, R_CPP:{21}, " +
                                            "L_Avg_CBP:{22}, L_Avg_CPP:{23}, R_Avg_CBP:{24}, R_Avg_CPP:{25}",
                                            data.L_Sys, data.L_Dia, data.L_MAP, data.L_PP, data.R_Sys, data.R_Dia, data.R_MAP, data.R_PP, data.Pulse,
                                            data.Avg_L_Sys, data.Avg_L_Dia, data.Avg_L_MAP, data.Avg_L_PP, data.Avg_R_Sys, data.Avg_R_Dia, data.Avg_R_MAP, data.Avg_R_PP, data.Avg_Pulse,
                                            data.L_CBP, data.L_CPP, data.R_CBP, data.R_CPP, data.Avg_L_CBP, data.Avg_L_CPP, data.Avg_R_CBP, data.Avg_R_CPP) + Environment.NewLine + Environment.NewLine;
                                    else
                                        tb_data.Text += string.Format("L_Sys:{0}, L_Dia:{1}, L_MAP:{2}, L_PP:{3}, R_Sys:{4}, R_Dia:{5}, R_MAP:{6}, R_PP:{7}, Pulse:{8}, " +
                                       "L_Avg_Sys:{9}, L_Avg_Dia:{10}, L_Avg_MAP:{11},L_Avg_PP:{12}, R_Avg_Sys:{13}, R_Avg_Dia:{14}, R_Avg_MAP:{15},R_Avg_PP:{16}, Avg_Pulse:{17}, Afib:{18}, Avg_Afib:{19}",
                                           data.L_Sys, data.L_Dia, data.L_MAP, data.L_PP, data.R_Sys, data.R_Dia, data.R_MAP, data.R_PP, data.Pulse,
                                           data.Avg_L_Sys, data.Avg_L_Dia, data.Avg_L_MAP, data.Avg_L_PP, data.Avg_R_Sys, data.Avg_R_Dia, data.Avg_R_MAP, data.Avg_R_PP, data.Avg_Pulse,
                                           data.Index.Afib, data.AvgIndex.Afib) + Environment.NewLine + Environment.NewLine;
                                    break;
                                case "3":
                                    tb_data.Text += string.Format("L_Sys:{0}, L_Dia:{1}, L_MAP:{2}, L_PP:{3}, R_Sys:{4}, R_Dia:{5}, R_MAP:{6}, R_PP:{7}, Pulse:{8}, " +
                                       "L_Avg_Sys:{9}, L_Avg_Dia:{10}, L_Avg_MAP:{11},L_Avg_PP:{12}, R_Avg_Sys:{13}, R_Avg_Dia:{14}, R_Avg_MAP:{15},R_Avg_PP:{16}, Avg_Pulse:{17}",
                                       data.L_Sys, data.L_Dia, data.L_MAP, data.L_PP, data.R_Sys, data.R_Dia, data.R_MAP, data.R_PP, data.Pulse,
                                       data.Avg_L_Sys, data.Avg_L_Dia, data.Avg_L_MAP, data.Avg_L_PP, data.Avg_R_Sys, data.Avg_R_Dia, data.Avg_R_MAP, data.Avg_R_PP, data.Avg_Pulse) + Environment.NewLine + Environment.NewLine;
                                    break;
                                default:
                                    tb_data.Text += string.Format("L_Sys:{0}, L_Dia:{1}, L_MAP:{2}, L_PP:{3}, R_Sys:{4}, R_Dia:{5}, R_MAP:{6}, R_PP:{7}, Pulse:{8}, " +
                                        "L_Avg_Sys:{9}, L_Avg_Dia:{10}, L_Avg_MAP:{11},L_Avg_PP:{12}, R_Avg_Sys:{13}, R_Avg_Dia:{14}, R_Avg_MAP:{15},R_Avg_PP:{16}, Avg_Pulse:{17}, Afib:{18}, Avg_Afib:{19}",
                                        data.L_Sys, data.L_Dia, data.L_MAP, data.L_PP, data.R_Sys, data.R_Dia, data.R_MAP, data.R_PP, data.Pulse,
                                        data.Avg_L_Sys, data.Avg_L_Dia, data.Avg_L_MAP, data.Avg_L_PP, data.Avg_R_Sys, data.Avg_R_Dia, data.Avg_R_MAP, data.Avg_R_PP, data.Avg_Pulse,
                                        data.Index.Afib, data.AvgIndex.Afib) + Environment.NewLine + Environment.NewLine;
                                    break;
                            }
                        }
                        else
                        {
                            tb_data.Text += "Decode error!" + Environment.NewLine + Environment.NewLine;
                        }
                        break;
                    case DataTypeEnum.deviceName:
                        // Only the last 87 bytes are parsed; a 100-byte payload skips 13 and keeps
                        // bytes 13 to 99, and a payload shorter than 87 bytes is passed whole,
                        // because Skip with a count of zero or less returns every element.
                        if (DataParser.ParseDeviceName(rawDataLst[i].Skip(rawDataLst[i].Length - 87).ToArray(), out deviceName))
                        {
                            tb_data.Text += deviceName + Environment.NewLine + Environment.NewLine;
                        }
                        else
                        {
                            tb_data.Text += "Decode error!" + Environment.NewLine + Environment.NewLine;
                        }

                        // If parsing failed and deviceName is still null, no case matches and the
                        // default prompt is shown.
                        switch (deviceName)
                        {
                            case "BT040":
                                currentDeviceName = DeviceNameEnum.BT040;
                                lb_status.Text = "WatchBP Office Central Connected!";
                                lb_status.ForeColor = Color.Blue;
                                // Selects the SDK's data-transfer object for this model; the
                                // Central model uses its own class, while the ABI and Afib models
                                // share DataCommABIAfibHid.
                                watchBPOfficeHid.dataTransferHid = new DataCommCentralHid(watchBPOfficeHid);
                                // Buttons are enabled only on the first decode after an arrival,
                                // so decoding again does not override the state set by Start.
                                if (!firstVerify)
                                {
                                    ChangeBtnStatus(true);

                                    firstVerify = true;
                                }
                                break;
                            case "BT0c0":
                                currentDeviceName = DeviceNameEnum.BT0c0;
                                lb_status.Text = "WatchBP Office ABI Connected!";
                                lb_status.ForeColor = Color.Blue;
                                watchBPOfficeHid.dataTransferHid = new DataCommABIAfibHid(watchBPOfficeHid);
                                if (!firstVerify)
                                {
                                    ChangeBtnStatus(true);

                                    firstVerify = true;
                                }
                                break;
                            case "BT030":
                                currentDeviceName = DeviceNameEnum.BT030;
                                lb_status.Text = "WatchBP Office ABI Connected!";
                                lb_status.ForeColor = Color.Blue;
                                watchBPOfficeHid.dataTransferHid = new DataCommABIAfibHid(watchBPOfficeHid);
                                if (!firstVerify)
                                {
                                    ChangeBtnStatus(true);

                                    firstVerify = true;
                                }
                                break;
                            case "BT0c2":
                                currentDeviceName = DeviceNameEnum.BT0c2;
                                lb_status.Text = "WatchBP Office Afib Connected!";
                                lb_status.ForeColor = Color.Blue;
                                watchBPOfficeHid.dataTransferHid = new DataCommABIAfibHid(watchBPOfficeHid);
                                if (!firstVerify)
                                {
                                    ChangeBtnStatus(true);
                                    // These Afib models do not get the ABI button, so it is turned
                                    // off right after ChangeBtnStatus enables it.
                                    btn_abi.Enabled = false;

                                    firstVerify = true;
                                }
                                break;
                            case "BT032":
                                currentDeviceName = DeviceNameEnum.BT032;
                                lb_status.Text = "WatchBP Office Afib Connected!";
                                lb_status.ForeColor = Color.Blue;
                                watchBPOfficeHid.dataTransferHid = new DataCommABIAfibHid(watchBPOfficeHid);
                                if (!firstVerify)
                                {
                                    ChangeBtnStatus(true);
                                    btn_abi.Enabled = false;

                                    firstVerify = true;
                                }
                                break;
                            default:
                                MessageBox.Show("Please connect WatchBP Office.");
                                break;
                        }

                        // Resets the kind after the switch; it is set again when the next message
                        // arrives.
                        currentDataType = DataTypeEnum.none;
                        break;
                    default:
                        // Error, measure-type and status records are shown as text converted from
                        // their raw bytes, over the whole payload length.
                        tb_data.Text += FormatTransfer.HexToASC(rawDataLst[i], rawDataLst[i].Length) + Environment.NewLine + Environment.NewLine;
                        break;
                }
            }

            // Scrolls to the end of the decoded output.
            tb_data.SelectionStart = tb_data.TextLength;
            tb_data.ScrollToCaret();
        }

        private void btn_checkKey_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception raised here, for example when the key is rejected, skips the
                // remaining steps and is shown in a message box.
                watchBPOfficeHid.InitWatchBPSDK(tb_key.Text);

                InitWatchBPOfficeHid();
                // Registers the handle again now that the SDK is initialised and the handlers are
                // attached.
                watchBPOfficeHid.RegisterHandle(this.Handle);

                // After a successful check the key is locked and only the version button opens;
                // the other buttons wait for a decoded device name.
                btn_version.Enabled = true;
                tb_key.ReadOnly = true;
                btn_checkKey.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
