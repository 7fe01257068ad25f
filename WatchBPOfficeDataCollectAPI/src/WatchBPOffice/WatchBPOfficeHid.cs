/*
 * Drives a measuring device over USB HID. InitWatchBPSDK checks a key, wires the port's events and
 * sets up a shared 5 s timer, and WriteCmd sends 9-byte frames built by DoCommand. Each incoming
 * report goes through usb_OnDataRecieved: its payload is appended to dataAry, then Confirm and
 * CheckCommand turn the bytes into text and match them against fixed 12-character replies. A match
 * resets the buffer through Initiation, which also copies the bytes into rawData for the event
 * args, and raises MsgReceived or FullDataReceived. Stop shares isBusy and isTimeOut with the
 * receive path so it can wait for a reply that is still arriving.
 */
namespace WatchBPOffice
{
    using System;
    using System.Text;
    using System.Runtime.InteropServices;
    using WatchBPOffice.UsbHid;
    using System.Windows.Forms;
    using System.Timers;

    /// <summary>
    /// Operation WatchBPOffice10 is BP HandHeld operation SDK.
    /// </summary>
    public class WatchBPOfficeHid
    {
       
        /// <summary>
        /// The port that sends command frames and reports received data; its handlers are attached
        /// only in USBInit.
        /// </summary>
        internal UsbHidPort usb;

        /// <summary>
        /// Static, so every instance shares one timer, and each InitWatchBPSDK call replaces it;
        /// usb_OnDataRecieved uses it, so initialization must come before any data arrives.
        /// </summary>
        private static System.Timers.Timer timer;

        private static Encoding ascii = Encoding.ASCII; 

        /// <summary>
        /// Length of every newly allocated dataAry; it is static, so SetMaxDataSize changes it for
        /// all instances but only for arrays created afterwards.
        /// </summary>
        private static int maxDataSize = 6500;

        /// <summary>
        /// The 12-character replies below are compared with the decoded buffer in CheckCommand;
        /// each is one 4-letter word repeated three times.
        /// </summary>
        internal const string Ack = "PASSPASSPASS";

        protected const string AckStart = "RESTRESTREST";

        protected const string AckStop = "OUTTOUTTOUTT";

        protected const string AckLeftArm = "LEARLEARLEAR";

        protected const string AckRightArm = "RIARRIARRIAR";

        protected const string AckScreen = "TWARTWARTWAR";

        protected const string AckAbi = "ABIXABIXABIX";

        protected const string AckHide = "HIDEHIDEHIDE";

        protected const string AckNoHi = "NOHINOHINOHI";

        protected const string AckBusy = "BUSYBUSYBUSY";

        protected const string AckMof = "MOFFMOFFMOFF";

        /// <summary>
        /// Next write position in dataAry; GetByteNeedReceive advances it and Initiation sets it
        /// back to zero.
        /// </summary>
        private int dataCount = 0;

        /// <summary>
        /// Copy of dataCount taken by ReceiveData; Initiation does not reset it, so it still gives
        /// the buffer length until the next report arrives.
        /// </summary>
        private int byteArySize = 0;

        /// <summary>
        /// Accumulates payload bytes across reports until CheckCommand recognizes a whole reply.
        /// </summary>
        private byte[] dataAry = new byte[maxDataSize];

        /// <summary>
        /// InitWatchBPSDK accepts a key only if it equals one of these entries exactly.
        /// </summary>
        private string[] keyAry = 
        { "<SDK_KEY_PLACEHOLDER_1>"  ,
            "<SDK_KEY_PLACEHOLDER_2>" ,
            "<SDK_KEY_PLACEHOLDER_3>" ,
            "<SDK_KEY_PLACEHOLDER_4>" ,
            "<SDK_KEY_PLACEHOLDER_5>"
        };

        /// <summary>
        /// Flags is a field rather than a property, so assignments such as Flags.isData = false
        /// change the stored struct itself.
        /// </summary>
        internal FlagStruct Flags = new FlagStruct();

        internal int ByteArySize { get { return this.byteArySize; } }

        private CmdEnum CommandType { get; set; }

        /// <summary>
        /// Set by the timer when 5 s pass after a report, and cleared at the end of each receive;
        /// volatile so the loop in WriteCmd sees the change.
        /// </summary>
        private volatile bool isTimeOut = false;

        /// <summary>
        /// Decoded result passed to FullDataReceived; Confirm replaces it with the value from
        /// CheckDataSize on each report.
        /// </summary>
        private WatchBPOffice.Decode.Data data = new WatchBPOffice.Decode.Data();

        /// <summary>
        /// True from the start of a receive until Initiation resets the buffer; WriteCmd's Stop
        /// case waits on it.
        /// </summary>
        private volatile bool isBusy = false;

        /// <summary>
        /// Device Status
        /// </summary>
        public enum CmdEnum
        {
            /// <summary>
            /// None makes WriteCmd send nothing, and Initiation puts CommandType back to it.
            /// </summary>
            None,

            /* Device
             * Rcv 22 and 0x00 01 02 03 04 05 06 07 08 09(1byte) = 12 Bytes.
             * Return PASSPASSPASS
             * */
            RequestDeviceVer,
            /* Arm
             * Rcv 29.
             * Return PASSPASSPASSLEAR
             * */
            SelectLeftArm,
            /* Arm
             * Rcv 29.
             * Return PASSPASSPASSRIAR
             * */
            SelectRightArm,
            /* Arm
             * Rcv 29.
             * Return PASSPASSPASSTWAR
             * */
            SelectScreen,
            /* Arm
             * Rcv 32.
             * Return PASSPASSPASSABIX
             * */
            SelectABI,
            /* Critical system control
             * Rcv 14.
             * Return PASSPASSPASS
             * */
            Stop,
            /* Critical system control
             * Rcv 19.
             * Return PASSPASSPASS
             * */
            Start,
            /* Critical system control
             * Rcv 35.
             * Return PASSPASSPASS
             * */
            HideData,
            /* Critical system control
             * Rcv 36.
             * Return PASSPASSPASS
             * */
            CancelHideData,
        }

        internal struct FlagStruct
        {
            public bool isStop;
            public bool isData;
            public bool isOver;
        }

        /// <summary>
        /// Type of the received message.
        /// </summary>
        public enum MsgTypeEnum
        {
            none,
            Err,
            deviceName,
            measureType,
            deviceStatus
        };

        /// <summary>
        /// gte the Connection Status
        /// </summary>
        public bool CanCommunication { get; private set; }

        /// <summary>
        /// Created in InitWatchBPSDK with this instance; Confirm calls its CheckDataSize to get the
        /// error text and decoded data for each buffer.
        /// </summary>
        public IDataCommuncation dataTransferHid;

        private string errMsg;

        /// <summary>
        /// Message Type
        /// </summary>
        public MsgTypeEnum MsgType { get; private set; }

        /// <summary>
        /// The four string fields below receive Confirm's results; usb_OnDataRecieved checks them
        /// in a fixed order, so only the first non-empty one is reported.
        /// </summary>
        private string measureType;

        private string status;

        private string deviceName;

        /// <summary>
        /// Raw Data Array
        /// </summary>
        private byte[] rawData { get; set; }

        /// <summary>
        /// If the specified device is removed, it will be
        /// triggered.
        /// </summary>
        public event EventHandler SpecifiedDeviceRemoved;

        /// <summary>
        /// If the specified device is detected, it will be
        /// triggered.
        /// </summary>
        public event EventHandler SpecifiedDeviceArrived;

        /// <summary>
        /// While full Data been recevied, it will 
        /// be triggered.
        /// </summary>
        public event EventHandler<FullDataEventArgs> FullDataReceived;

        /// <summary>
        /// While Message been received, it will
        /// be triggered.
        /// </summary>
        public event EventHandler<MsgEventArgs> MsgReceived;

        /// <summary>
        /// Creates the port only; no handler or timer exists until InitWatchBPSDK succeeds.
        /// </summary>
        public WatchBPOfficeHid()
        {
            this.usb = new UsbHidPort();
        }

        /// <summary>
        /// Ends a wait in WriteCmd's Stop case; disabling the timer makes it fire once per restart.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.isTimeOut = true;
            timer.Enabled = false;
        }

        /// <summary>
        /// 初始化SDK tool
        /// </summary>
        public void InitWatchBPSDK(string key)
        {
            // All setup happens only for an accepted key; otherwise NotValidKeyException is thrown
            // and the port stays unwired.
            if (checkKey(key))
            {
                this.USBInit();

                this.dataTransferHid = new DataCommCentralHid(this);
                timer = new System.Timers.Timer();
                timer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
                // The 5000 ms interval sets how long Stop will wait for a reply that is still
                // arriving.
                timer.Interval = 5000;
            }
            else
            {
                throw new NotValidKeyException("The key is not valid.");
            }
        }

        /// <summary>
        /// Check if key is valid.
        /// </summary>
        /// <param name="key">the key.</param>
        /// <returns>the result of validation.</returns>
        private Boolean checkKey(string key)
        {
            // Plain string equality, so a null key or one that differs in case is rejected.
            for (int i = 0; i < keyAry.Length; i++)
            {
                  if (key == keyAry[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 監聽HID
        /// </summary>
        /// <param name="Handle">表單的Handle，使用this.handle</param>
        public void RegisterHandle(IntPtr Handle)
        {
            // Passes the window handle straight to the port, which owns the device-change
            // registration.
            this.usb.RegisterHandle(Handle);
        }

        /// <summary>
        /// 取得Windows Message WMDeviceChange
        /// </summary>
        /// <param name="m">Windows Message</param>
        public void ParseMessages(ref System.Windows.Forms.Message m)
        {
            // Forwards the message to the port unchanged; the arrival and removal handlers set up
            // in USBInit are invoked by the port.
            this.usb.ParseMessages(ref m);
        }

        #region USB

        /// <summary>
        /// USB service initiation
        /// </summary>
        private void USBInit()
        {
            // The port is given these product and vendor ids; its specified-device events feed the
            // arrival and removal handlers below.
            this.usb.ProductId = 0x5500;
            this.usb.VendorId = 0x4B4;

            this.usb.OnDeviceArrived += (sender, e) =>
            {
            };
            this.usb.OnDeviceRemoved += (sender, e) =>
            {
            };
            this.usb.OnDataSend += (sender, e) =>
            {

            };
            this.usb.OnSpecifiedDeviceArrived += (sender, e) =>
            {
                if (this.SpecifiedDeviceArrived != null)
                {
                    this.SpecifiedDeviceArrived(this, new EventArgs());
                }
            };

            // On removal, the link is marked down and any partly received reply is dropped by
            // Initiation, so a reconnected device starts with an empty buffer.
            this.usb.OnSpecifiedDeviceRemoved += (sender, e) =>
            {
                if (this.SpecifiedDeviceRemoved != null)
                {
                    this.SpecifiedDeviceRemoved(this, new EventArgs());
                }
                this.CanCommunication = false;
                this.Initiation();
            };
            this.usb.OnDataRecieved += usb_OnDataRecieved;

        }
           
        /// <summary>
        /// Raises MsgReceived only when a subscriber exists, so a report with no listener is
        /// dropped silently.
        /// </summary>
        private void usb_OnMsgRecieved(MsgEventArgs e)
        {
            if (this.MsgReceived != null)
            {
                this.MsgReceived(this, e);
            }
        }

        private void usb_OnFullDataRecieved(FullDataEventArgs e)
        {
            if (this.FullDataReceived != null)
            {
                this.FullDataReceived(this, e);
            }


        } 

        #endregion

        /// <summary>
        /// Runs once per report: restart the timeout, collect the payload, classify the buffer and
        /// raise at most one event.
        /// </summary>
        private void usb_OnDataRecieved(object sender, DataRecievedEventArgs args)
        {
            // Turning the timer off and on restarts its 5 s count, so the timeout measures the
            // time since the latest report.
            timer.Enabled = false;
            timer.Enabled = true;
            isBusy = true;
            try
            {
                this.ReceiveData(args.data);

                // Passes the current buffer array; if CheckCommand resets the buffer, Confirm
                // still holds the old array, which CheckDataSize then reads.
                this.Confirm(this.dataAry, out this.errMsg, out this.measureType, out this.status, out this.deviceName, out this.data);
                // Order sets priority: an error text beats a measure type, then status, then
                // device name, and decoded data is raised only when all four are empty.
                if (this.errMsg != String.Empty)
                {
                    this.MsgType = MsgTypeEnum.Err;
                    MsgEventArgs e = new MsgEventArgs(this.errMsg, this.rawData);
                    this.usb_OnMsgRecieved(e);
                }
                else if (this.measureType != String.Empty)
                {
                    this.MsgType = MsgTypeEnum.measureType;
                    MsgEventArgs e = new MsgEventArgs(this.measureType, this.rawData);
                    this.usb_OnMsgRecieved(e);
                }
                else if (this.status != String.Empty)
                {
                    this.MsgType = MsgTypeEnum.deviceStatus;
                    MsgEventArgs e = new MsgEventArgs(this.status, this.rawData);
                    this.usb_OnMsgRecieved(e);
                }
                else if (this.deviceName != String.Empty)
                {
                    this.MsgType = MsgTypeEnum.deviceName;
                    MsgEventArgs e = new MsgEventArgs(this.deviceName, this.rawData);
                    this.usb_OnMsgRecieved(e);
                }
                else if (Flags.isData)
                {
                    Flags.isData = false;
                    FullDataEventArgs e = new FullDataEventArgs(this.data, this.rawData);
                    this.usb_OnFullDataRecieved(e);

                }
            }
            catch (Exception)
            {
                // Any failure while decoding discards the partial buffer and clears isBusy, so the
                // next report starts a new reply.
                this.Initiation();
            }
            // Cleared after every report, so a Stop wait from an earlier timeout does not carry
            // over.
            isTimeOut = false;
        }

        #region Recieve Data Method
       
        /// <summary>
        /// Get the byte data
        /// </summary>
        /// <param name="RawDataByteAry"></param>
        private void GetByteNeedReceive(Byte[] RawDataByteAry)
        {
            String header = string.Empty;

            // The second byte carries the payload length: 0xF1 to 0xF9 format as "F1" to "F9" and
            // give F bytes. For example, 0xF3 copies bytes 2, 3 and 4 to dataAry. Any other value
            // adds nothing.
            for (int F = 1; F < 10; F++)
            {
                header = "F" + F;

                if (String.Format("{0:X2}", RawDataByteAry[1]) == header)
                {
                    for (int n = 2; n < F + 2 ; n++)
                    {
                        this.dataAry[this.dataCount] = RawDataByteAry[n];

                        this.dataCount++;
                    }
                }
            }

        }

        /// <summary>
        /// Receive Data 
        /// </summary>
        /// <param name="rawDataByteAry"> rawDataByteAry </param>
        /// <returns></returns>
        private Byte[] ReceiveData(Byte[] rawDataByteAry)
        {
            // Appends this report's payload and records the new total in byteArySize; the returned
            // array is the same dataAry field.
            this.GetByteNeedReceive(rawDataByteAry);

            this.byteArySize = this.dataCount;

            return this.dataAry;

        }

        /// <summary>
        /// Resets the receive state after a reply is handled or rejected: the first ByteArySize
        /// bytes go into rawData, then a fresh buffer and zero count are set up and isBusy is
        /// cleared.
        /// </summary>
        internal void Initiation()
        {
            this.CommandType = CmdEnum.None;
            rawData = new byte[ByteArySize];
            for (int i = 0; i < rawData.Length; i++)
                rawData[i] = dataAry[i];
            this.dataAry = new byte[maxDataSize];
            this.dataCount = 0;
            isBusy = false;
        }

        #endregion

        #region WatchBPOffice10 check command

        /// <summary>
        /// Check the WatchBPOffice10
        /// </summary>
        /// <param name="rawData"> rawData </param>
        /// <param name="ErrMsg"> Error message </param>
        /// <param name="MeasureType"> Type of measurment </param>
        /// <param name="Status"> Status message </param>
        /// <param name="DeviceName"> Name of device </param>
        /// <returns></returns>
        protected bool CheckCommand(Byte[] rawData, out String ErrMsg, out String MeasureType, out String Status, out String DeviceName)
        {
            // Every out value starts empty, so a caller sees only what the matching branch sets;
            // the ErrMsg output from this method is never set to anything else.
            ErrMsg = String.Empty;
            MeasureType = String.Empty;
            Status = String.Empty;
            DeviceName = String.Empty;
            data = new WatchBPOffice.Decode.Data();
            /* Check Simple Msg */
            // PASSPASSPASS= 12bytes

            if (this.ByteArySize == 12)
            {
                String ascii = WatchBPOffice.Decode.FormatTransfer.HexToASC(rawData, this.ByteArySize);
                switch (ascii)
                { 
                    //不回PASS直接送PUMP
                    case "PUMPPUMPPUMP":
                        {
                            Status=ascii;
                            this.Initiation();
                            return true;
                        }
                    // Here and for OVER, the reset comes before command 0x29 is sent, then the
                    // thread waits 200 ms; OVER also sets Flags.isOver.
                    case "WAITWAITWAIT":
                        {
                            this.Initiation();
                            Status = ascii;
                            //連發
                            this.usb.SpecifiedDevice.SendData(DoCommand(0x29));
                            System.Threading.Thread.Sleep(200);

                            return true;
                        }
                    case "OVEROVEROVER":
                        {

                            Status = ascii;
                            Initiation();
                            Flags.isOver = true;
                            this.usb.SpecifiedDevice.SendData(DoCommand(0x29));
                            System.Threading.Thread.Sleep(200);
                            return true;
                        }
                    case AckRightArm:
                        {
                            MeasureType = ascii;
                            this.Initiation();
                            return true;
                        }
                    case AckLeftArm:
                        {
                            MeasureType = ascii;
                            this.Initiation();
                            return true;
                        }
                    case AckStart:
                        {
                            Status = ascii;
                            this.Initiation();
                            return true;
                        }
                    case AckAbi:
                        {
                            MeasureType = ascii;
                            this.Initiation();
                            return true;
                        }
                    case AckScreen:
                        {
                            MeasureType = ascii;
                            this.Initiation();
                            return true;
                        }
                    case AckHide:
                        {
                            Status = ascii;
                            this.Initiation();
                            return true;
                        }
                    case AckNoHi:
                        {
                            Status = ascii;
                            this.Initiation();
                            return true;
                        }
                    case AckBusy:
                        {
                            Status = ascii;
                            this.Initiation();
                            return true;
                        }
                    case AckMof:
                        {
                            Status=ascii;
                            this.Initiation();
                            return true;
                        }

                }

            }
            /*Simple Msg包OVER 並放入連續發送BUSY*/

            if (this.ByteArySize == 24)
            {
                String ascii = WatchBPOffice.Decode.FormatTransfer.HexToASC(rawData, this.ByteArySize);
                switch (ascii)
                {

                    case "PASSPASSPASSOUTTOUTTOUTT":
                        {

                            Status = ascii;
                            this.Initiation();
                            return true;
                        }
                    case "PASSPASSPASSRESTRESTREST":
                        {

                            Status = ascii;
                            this.Initiation();
                            return true;
                        }

                    case "PASSPASSPASSLEARLEARLEAR":
                        {
                            MeasureType = ascii;
                            this.Initiation();
                            return true;
                        }
                    case "PASSPASSPASSRIARRIARRIAR":
                        {
                            MeasureType = ascii;
                            this.Initiation();
                            return true;
                        }
                    case "PASSPASSPASSTWARTWARTWAR":
                        {
                            MeasureType = ascii;
                            this.Initiation();
                            return true;
                        }
                    case "PASSPASSPASSABIXABIXABIX":
                        {
                            MeasureType = ascii;
                            this.Initiation();
                            return true;
                        }
                    case "PASSPASSPASSHIDEHIDEHIDE":
                        {
                            Status = ascii;
                            this.Initiation();
                            return true;
                        }
                    case "PASSPASSPASSNOHINOHINOHI":
                        {
                            Status = ascii;
                            this.Initiation();
                            return true;
                        }
                    case "PASSPASSPASSBUSYBUSYBUSY":
                        {
                            Status = ascii;
                            this.Initiation();
                            return true;
                        }
                    case "PASSPASSPASSMOFFMOFFMOFF":
                        {
                            Status=ascii;
                            this.Initiation();
                            return true;
                        }
                    // This case blocks the receiving thread for 5 s before sending command 0x29,
                    // and for 200 ms more after it.
                    case "OVEROVEROVERBUSYBUSYBUSY":
                        {
                            Status = ascii;
                            this.Initiation();
                            Flags.isOver = true;
                            System.Threading.Thread.Sleep(5000);
                            this.usb.SpecifiedDevice.SendData(DoCommand(0x29));
                            System.Threading.Thread.Sleep(200);
                            
                            return true;
                        }

                }

            }
            /*Simple Msg + STOPED and PASS*/
            if (this.ByteArySize == 36)
            {
                String ascii = WatchBPOffice.Decode.FormatTransfer.HexToASC(rawData, this.ByteArySize);

                if (ascii.IndexOf(AckStop) != -1)
                {
                    String asciiAfter = ascii.Substring(24, 12);
                    switch (asciiAfter)
                    {
                        case AckLeftArm:
                            {
                                MeasureType = asciiAfter;
                                break;
                            }
                        case AckRightArm:
                            {
                                MeasureType = asciiAfter;
                                break;
                            }
                        case AckAbi:
                            {
                                MeasureType = asciiAfter;
                                break;
                            }
                        case AckScreen:
                            {
                                MeasureType = asciiAfter;
                                break;
                            }
                        case AckStart:
                            {
                                MeasureType = asciiAfter;
                                break;
                            }
                    }
                    this.Initiation();
                    return true;
                }
                
            }

            /* Start and READY */
             if (this.ByteArySize == 36)
             {
                 String ascii = WatchBPOffice.Decode.FormatTransfer.HexToASC(rawData, this.ByteArySize);

                 if (ascii.IndexOf(AckStart) != -1)
                 {
                     String asciiAfter = ascii.Substring(24, 12);
                     switch (asciiAfter)
                     {
                         case AckLeftArm:
                             {
                                 MeasureType = asciiAfter;
                                 break;
                             }
                         case AckRightArm:
                             {
                                 MeasureType = asciiAfter;
                                 break;
                             }
                         case AckAbi:
                             {
                                 MeasureType = asciiAfter;
                                 break;
                             }
                         case AckScreen:
                             {
                                 MeasureType = asciiAfter;
                                 break;
                             }
                         case "PUMPPUMPPUMP":
                             {
                                 Status = asciiAfter;
                                 break;
                             }
                     }
                     this.Initiation();
                     return true;
                 }

             }

             /*Start and READY + END*/
             if (this.ByteArySize == 48)
             {
                 String ascii = WatchBPOffice.Decode.FormatTransfer.HexToASC(rawData, this.ByteArySize);

                 if (ascii.IndexOf(AckStart) != -1)
                 {
                     String asciiAfter = ascii.Substring(36, 12);

                     switch (asciiAfter)
                     {
                         case AckLeftArm:
                             {
                                 MeasureType = asciiAfter;
                                 break;
                             }
                         case AckRightArm:
                             {
                                 MeasureType = asciiAfter;
                                 break;
                             }
                         case AckAbi:
                             {
                                 MeasureType = asciiAfter;
                                 break;
                             }
                         case AckScreen:
                             {
                                 MeasureType = asciiAfter;
                                 break;
                             }
                     }
                     this.Initiation();
                     return true;
                 }
             }

             if (this.ByteArySize == 87)
             {
                // For an 87-byte buffer only the first 16 bytes are checked; they must read
                // PASSPASSPASSSENO before DataParser.ParseDeviceName decodes the device name.
                String checkAck = WatchBPOffice.Decode.FormatTransfer.HexToASC(rawData, 16);

                 if (checkAck == "PASSPASSPASSSENO")
                {
                    WatchBPOffice.Decode.DataParser.ParseDeviceName(rawData, out DeviceName);
                    Initiation();
                    return true; 
                }
            }

            if (this.ByteArySize == 99)
            {
                // A 99-byte buffer is a 12-byte reply followed by the 87-byte name block; when
                // SENO shows up in the checked text, the 87 bytes from position 12 are copied out
                // and parsed as above.
                String checkAck = WatchBPOffice.Decode.FormatTransfer.HexToASC(rawData, 24,28);
                if (checkAck.IndexOf("SENO")!=-1)
                {
                    Byte[] newData = new Byte[87];
                    Array.Copy(rawData, 12, newData, 0, 87);
                    WatchBPOffice.Decode.DataParser.ParseDeviceName(newData, out DeviceName);
                    Initiation();
                    return true;
                }
            }

            // Nothing matched: a buffer over 246 bytes is dropped, while a smaller one is kept so
            // the next report can complete it, and false is returned.
            if(this.ByteArySize > (200+46))
            {
                this.Initiation();
            }
            return false;
        }


        /// <summary>
        /// Check the Devece Name
        /// </summary>
        /// <param name="rawData"> rawData </param>
        /// <param name="ErrMsg"> Error meassage </param>
        /// <param name="MeasureType"> Type of measurment </param>
        /// <param name="Status"> Status message </param>
        /// <param name="DeviceName"> name of device </param>
        /// <param name="data"> data </param>
        private void Confirm(Byte[] rawData, out String ErrMsg, out String MeasureType, out String Status, out String DeviceName, out WatchBPOffice.Decode.Data data)
        {
            ErrMsg = String.Empty;
            MeasureType = String.Empty;
            Status = String.Empty;
            DeviceName = String.Empty;
            data = new WatchBPOffice.Decode.Data();

            // Known reply words; a buffer whose first four bytes contain none of them is treated
            // as noise and dropped.
            String[] checkData = { "PASS", "ABIX", "LEAR", "RIAR", "TWAR", "REST", "OUTT", "PUMP", "WAIT", "OVER", "DATA", "SENO", "Err", "READ" };

            String rcvDataString = WatchBPOffice.Decode.FormatTransfer.HexToASC(rawData, 4);
            Boolean isCheck = false;

            // With fewer than 4 bytes collected, nothing is checked or reset, so the next report
            // adds to the buffer.
            if (this.ByteArySize >= 4)
            {
                for (int i = 0; i < checkData.Length; i++)
                {
                    if (rcvDataString.IndexOf(checkData[i]) != -1)
                    {
                        // Any recognized word marks the link as working; only device removal sets
                        // it back to false.
                        this.CanCommunication = true;
                        isCheck = true;
                        break;
                    }

                }
                if (isCheck)
                {
                    this.CheckCommand(rawData, out ErrMsg, out MeasureType, out Status, out DeviceName);
                    // CheckCommand's ErrMsg is replaced here, so the error text always comes from
                    // CheckDataSize, which also supplies the decoded data.
                    ErrMsg = this.dataTransferHid.CheckDataSize(rawData, out data);
                }
                else
                {
                    this.Initiation();
                }

            }
        }
        #endregion

        #region Send Out Command

        /// <summary>
        /// Set the Do Command
        /// </summary>
        /// <param name="command"> command </param>
        /// <returns></returns>
        internal static byte[] DoCommand(byte command)
        {
            /* WatchBPOffice10 command is 9 bytes long
            * first 5 is command header:
            * 0x00  0x04  0x12  0x16  0x18
            * the 6th byte is the command
            * others is reservered byte
            */
            byte[] cmd = { 0x00, 0x04, 0x12, 0x16, 0x18, command, 0x00, 0x00, 0x00 };
            // A new array is built on each call; for example, DoCommand(0x21) gives 00 04 12 16 18
            // 21 00 00 00.
            return cmd;
        }


        /// <summary>
        /// Write command
        /// </summary>
        /// <param name="commandType"> Type of command </param>
        /// <exception cref="System.NullReferenceException"> occured when 
        /// connection is not builded, Please check the comunication status
        /// first before wrie commnad </exception>
        public void WriteCmd(CmdEnum commandType)
        {
            
            try
            {
                // Each case sends one frame and then waits 100 ms (200 ms for Stop) on the
                // caller's thread; CmdEnum.None matches no case and sends nothing.
                switch (commandType)
                {
                    /* Get WatchBPOffice10 device firmware version */
                    case CmdEnum.RequestDeviceVer:

                        this.usb.SpecifiedDevice.SendData(DoCommand(0x3E));//連續發送
                        System.Threading.Thread.Sleep(100);
                        break;

                    /* Stop Test */
                    case CmdEnum.Stop:
                        // Stop first waits for a reply that is still arriving: the loop spins
                        // until Initiation clears isBusy or the timer sets isTimeOut, so it ends
                        // no later than about 5 s after the last report.
                        Flags.isStop = true;
                        while (isBusy)
                        { 
                            if(isTimeOut)
                            {
                                break;
                            }
                        }
                        this.usb.SpecifiedDevice.SendData(DoCommand(0x21));//連續發送
                        System.Threading.Thread.Sleep(200);
                        break;

                    /* Select Left arm */
                    case CmdEnum.SelectLeftArm:
                        this.usb.SpecifiedDevice.SendData(DoCommand(0x30));//連續發送
                        System.Threading.Thread.Sleep(100);
                        break;

                    /* Select Right arm*/
                    case CmdEnum.SelectRightArm:
                        this.usb.SpecifiedDevice.SendData(DoCommand(0x31));//連續發送
                        System.Threading.Thread.Sleep(100);
                        break;

                    /* Select Wrist */
                    case CmdEnum.SelectScreen:
                        this.usb.SpecifiedDevice.SendData(DoCommand(0x32));//連續發送
                        System.Threading.Thread.Sleep(100);
                        break;

                    /* Select ABI */
                    case CmdEnum.SelectABI:
                        this.usb.SpecifiedDevice.SendData(DoCommand(0x35));//連續發送
                        System.Threading.Thread.Sleep(100);
                        break;

                    /* Critical system control */
                    case CmdEnum.Start:
                        this.usb.SpecifiedDevice.SendData(DoCommand(0x25));//連續發送
                        System.Threading.Thread.Sleep(100);
                        break;

                    /* Critical system control */
                    case CmdEnum.HideData://單發
                        this.usb.SpecifiedDevice.SendData(DoCommand(0x33));
                        System.Threading.Thread.Sleep(100);
                        break;
                    /* Critical system control */
                    case CmdEnum.CancelHideData://單發
                        this.usb.SpecifiedDevice.SendData(DoCommand(0x34));
                        System.Threading.Thread.Sleep(100);
                        break;


                }
               
            }
            catch (NullReferenceException)
            {
                throw;
            }

        }


        #endregion
        /// <summary>
        /// Sizes the buffer as 32 bytes per record plus 34; for example, 200 records give 200 * 32
        /// + 34 = 6434 bytes.
        /// </summary>
        private static void SetMaxDataSize(int dataNumber)
        {
            maxDataSize = dataNumber * 32+34;
        }
    }
}
