/*
 * Validates and decodes fixed-length measurement frames into a Data record holding left and right
 * readings, their averages, status flags, an arm recommendation, and derived ratios and
 * differences. The public ParseData takes the device kind and the frame length and picks the
 * payload's start and end offsets. It hands them to the internal ParseData, which checks the
 * checksum with CheckSum before reading any field and then picks a fixed byte layout from the
 * start offset and frame length. CalCentralDia derives an extra value from two parsed fields and
 * has to run before those fields are rewritten for "Er". ParseErr and ParseDeviceName check the
 * same kind of checksum and then read an error text or a name from fixed positions. No method
 * keeps state between calls; the only shared member is the static ASCII encoding.
 */
using System;
using System.Text;

namespace WatchBPOffice.Decode
{
    /// <summary>
    /// Has only static members and no instance state, so callers use it through the type name;
    /// abstract blocks direct instantiation.
    /// </summary>
    public abstract class DataParser
    {
        /// <summary>
        /// Shared ASCII encoding. It turns the computed checksum digits into bytes and reads
        /// two-character status fields back into text; nothing in this class reassigns it.
        /// </summary>
        static Encoding ascii = Encoding.ASCII;

        /// <summary>
        /// Check sum
        /// </summary>
        /// <param name="DataAry"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex">End with CheckSum. ex: BP40(03, 5)[47][CheckSum[], BP40(06, 15)[0D][CheckSum]</param>
        /// <returns></returns>
        static private bool CheckSum(Byte[] DataAry, int startIndex, int endIndex)
        {
            // The checksum is an 8-bit sum of the bytes from startIndex through endIndex-3. The
            // frame stores it as two uppercase hex characters at endIndex-2 and endIndex-1, and
            // the byte at endIndex itself is neither summed nor compared. Because sum is a Byte,
            // additions wrap modulo 256 in the default unchecked context; for example 0xF0 + 0x20
            // leaves 0x10.
            Byte sum = 0;

            // Any exception while summing, such as a range that runs past the end of the array,
            // makes the frame count as invalid instead of reaching the caller.
            try
            {
                // For startIndex 4 and endIndex 74 this sums positions 4 through 71 inclusive, 68
                // bytes. If endIndex-3 is below startIndex, nothing is summed and sum stays 0.
                for (int i = startIndex; i <= endIndex - 3; i++)
                {
                    sum += DataAry[i];
                }
            }
            catch (Exception)
            {
                return false;
            }


            // X2 gives exactly two uppercase hex digits for any byte value, so a sum of 0x0A
            // becomes "0A", not "A".
            char[] ReadSUMString = String.Format("{0:X2}", sum).ToCharArray();
            // X2 on a Byte always yields two characters, so this takes the whole string as a
            // two-element char array.
            char[] ReadSUMChar = { ReadSUMString[ReadSUMString.Length - 2], ReadSUMString[ReadSUMString.Length - 1] };
            // The two digit characters become their ASCII codes. For example "A3" becomes 0x41 and
            // 0x33, which is the form the frame's checksum bytes are compared in.
            Byte[] ReadSUMByte = ascii.GetBytes(ReadSUMChar);

            // Both characters must match in order. The comparison is byte for byte, so a frame
            // carrying lowercase hex digits does not match the uppercase X2 output.
            if (DataAry[endIndex - 2] == ReadSUMByte[0] && DataAry[endIndex - 1] == ReadSUMByte[1])
                return true;
            else
                return false;
        }

        /// <summary>
        /// <para>Calculation central(Center Mean Arterial Blood Pressure)</para>
        /// <para>cMAP = (3 * MAP - cBP) / 2</para>
        /// </summary>
        /// <param name="map"></param>
        /// <param name="cbp"></param>
        /// <returns></returns>
        static private string CalCentralDia(string map, string cbp)
        {
            
            // Used only on the numeric path; the other paths return fixed text without touching
            // it.
            float CentralDia = 0;
            

            // A value is computed only when neither input is "Er" or empty. Any other non-numeric
            // text goes straight into Convert.ToInt32 and throws FormatException out through
            // ParseData. A null input passes this test, and Convert.ToInt32 turns a null string
            // into 0.
            if (map != "Er" && cbp != "Er" && map != "" && cbp != "")
            {
                // Computes (3 × map − cbp) / 2 in float. For example map "93" and cbp "121" give
                // (279 − 121) / 2 = 79. The numerator is an integer, so the result is always whole
                // or ends in .5.
                CentralDia = ((3 * Convert.ToInt32(map)) - Convert.ToInt32(cbp)) / 2F;
                // The "0" format rounds to a whole number, so a half value such as 79.5 is rounded
                // before it is returned as text.
                return CentralDia.ToString("0");
            }
            else if(cbp == "Er")
                return "Er";
            else
            {
                // Reached when either input is empty, or when map is "Er" while cbp is not. Only
                // an "Er" cbp carries "Er" into the result.
                return "";
            }
            
        }

        /// <summary>
        /// To convert the received value to Data, and based on the device model allocated to convert the value. 
        /// </summary>
        /// <param name="BPDataByteAry">Convert bytes to string</param>
        /// <param name="deviceName"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        static public bool ParseData(Byte[] BPDataByteAry, DeviceNameEnum deviceName, out Data result)
        {
            
            // Picks the payload's start and end offsets from the device kind and the total frame
            // length. The internal ParseData then tells the layouts apart by the startIndex and
            // dataSize it receives here.
            switch (deviceName)
            {
                // BT040 frames use the 222-, 234- and 246-byte layouts. The payload always spans
                // 70 positions from start to end, and each frame 12 bytes longer moves it 12
                // positions later.
                case DeviceNameEnum.BT040:
                    switch (BPDataByteAry.Length)
                    {
                        // 222 bytes: payload starts at 4, and the checksum characters sit at 72
                        // and 73.
                        case 222:
                            if (ParseData(BPDataByteAry, 4, 74, BPDataByteAry.Length, out result))
                                return true;
                            else
                                return false;
                        // 234 bytes: the 222 layout moved 12 positions later, with the checksum at
                        // 84 and 85.
                        case 234:
                            if (ParseData(BPDataByteAry, 16, 86, BPDataByteAry.Length, out result))
                                return true;
                            else
                                return false;
                        // 246 bytes: moved another 12 positions, with the checksum at 96 and 97.
                        // The internal parser re-bases this frame onto the 222 layout.
                        case 246:
                            if (ParseData(BPDataByteAry, 28, 98, BPDataByteAry.Length, out result))
                                return true;
                            else
                                return false;
                    }
                    // A BT040 frame of any other length leaves the switch and reaches the failure
                    // path below; it is never tried against another device's lengths.
                    break;
                // BT0c0 frames use the shorter 174- and 186-byte layouts, whose payload spans 54
                // positions.
                case DeviceNameEnum.BT0c0:
                    switch(BPDataByteAry.Length)
                    {
                        // 174 bytes: payload starts at 4, and the checksum characters sit at 56
                        // and 57.
                        case 174:
                            if (ParseData(BPDataByteAry, 4, 58, BPDataByteAry.Length, out result))
                                return true;
                            else
                                return false;
                        // 186 bytes: the 174 layout moved 12 positions later, with the checksum at
                        // 68 and 69.
                        case 186:
                            if (ParseData(BPDataByteAry, 16, 70, BPDataByteAry.Length, out result))
                                return true;
                            else
                                return false;
                    }
                    break;
                // Any other device kind is handled exactly like BT0c0, with the same two lengths
                // and offsets.
                default:
                    switch (BPDataByteAry.Length)
                    {
                        case 174:
                            if (ParseData(BPDataByteAry, 4, 58, BPDataByteAry.Length, out result))
                                return true;
                            else
                                return false;
                        case 186:
                            if (ParseData(BPDataByteAry, 16, 70, BPDataByteAry.Length, out result))
                                return true;
                            else
                                return false;
                    }
                    break;
            }
            

            // C# requires the out parameter to be set on every path, so an empty Data is assigned
            // here; false marks a length that matched no case.
            result = new Data();
            return false;//error
        }

        /// <summary>
        /// <para>To convert the received value to Data, and based on the device model allocated to convert the value.</para>
        /// </summary>
        /// <param name="dataAry"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <param name="dataSize"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static bool ParseData(Byte[] dataAry, int startIndex, int endIndex ,int dataSize,out Data data)
        {
            
            // Set first so the out parameter already holds an empty Data when the checksum test
            // returns false.
            data = new Data();


            // No field is read until the checksum over startIndex through endIndex-3 matches, so a
            // frame with a wrong checksum yields only the empty Data.
            if (! CheckSum(dataAry, startIndex, endIndex))
            {
                // if check sum is wrong, no matter how to parse data 
                return false;
            }
            else
            {
                // The layout is chosen first by startIndex and then by dataSize. Any pair not
                // listed below, such as startIndex 4 with dataSize 234, reads nothing yet still
                // reaches the final return true with an empty Data.
                switch (startIndex)
                {
                    // Start offset 4 serves both the 222-byte and the 174-byte layouts, told apart
                    // by dataSize.
                    case 4:
                        // 222 bytes
                        if (dataSize == 222)
                        {
                            // The left block sits at 4–15 as six values. Each is built by
                            // FormatTransfer.HexToASCComb from two consecutive positions, and the
                            // code below treats it as decimal text or the marker "Er".
                            data.L_Sys = FormatTransfer.HexToASCComb(dataAry, 4, 5);
                            data.L_Dia = FormatTransfer.HexToASCComb(dataAry, 6, 7);
                            data.L_MAP = FormatTransfer.HexToASCComb(dataAry, 8, 9);
                            data.L_PP = FormatTransfer.HexToASCComb(dataAry, 10, 11);
                            data.L_CBP = FormatTransfer.HexToASCComb(dataAry, 12, 13);
                            data.L_CPP = FormatTransfer.HexToASCComb(dataAry, 14, 15);
                            // This must run before the "Er" rewrite below. While L_CBP is exactly
                            // "Er", CalCentralDia returns "Er". After the rewrite L_CBP would be
                            // "Er" plus more text, which Convert.ToInt32 rejects with an
                            // exception.
                            data.L_cDia = CalCentralDia(data.L_MAP, data.L_CBP);
                            // When the value is "Er", both it and L_CPP become "Er" followed by
                            // the original L_CPP text. For example "Er" with an L_CPP of "12"
                            // leaves both fields as "Er12".
                            if(data.L_CBP == "Er")
                            {
                                data.L_CBP += data.L_CPP;
                                data.L_CPP = data.L_CBP;
                            }

                            // The right block at 16–27 mirrors the left one, and Pulse follows at
                            // 28–29.
                            data.R_Sys = FormatTransfer.HexToASCComb(dataAry, 16, 17);
                            data.R_Dia = FormatTransfer.HexToASCComb(dataAry, 18, 19);
                            data.R_MAP = FormatTransfer.HexToASCComb(dataAry, 20, 21);
                            data.R_PP = FormatTransfer.HexToASCComb(dataAry, 22, 23);
                            data.R_CBP = FormatTransfer.HexToASCComb(dataAry, 24, 25);
                            data.R_CPP = FormatTransfer.HexToASCComb(dataAry, 26, 27);
                            data.Pulse = FormatTransfer.HexToASCComb(dataAry, 28, 29);
                            // Same ordering as the left side: R_cDia is derived before an "Er"
                            // R_CBP is rewritten.
                            data.R_cDia = CalCentralDia(data.R_MAP, data.R_CBP);
                            if (data.R_CBP == "Er")
                            {
                                data.R_CBP += data.R_CPP;
                                data.R_CPP = data.R_CBP;
                            }

                            //Measurement Status
                            String MeasureStatus = ascii.GetString(new Byte[] { dataAry[30], dataAry[31] });
                            // The status pair at 30–31 is read as two ASCII characters and turned
                            // into a bit string. The code below indexes characters 0 to 7, so that
                            // string must be at least eight characters long.
                            String EightBitStr = FormatTransfer.To8bit(FormatTransfer.HexToBinary(MeasureStatus));

                            // Characters 0 and 1 form a two-bit binary number, so Mode is "0" to
                            // "3". For the bit string "10100101", Mode is "2".
                            String Mode = EightBitStr[0].ToString() + EightBitStr[1].ToString();
                            data.Index.Mode = Convert.ToByte(Mode, 2).ToString();

                            // Characters 2 and 3 give Set_SYM, also "0" to "3"; in the "10100101"
                            // example it is "2".
                            String Set_SYM = EightBitStr[2].ToString() + EightBitStr[3].ToString();
                            data.Index.Set_SYM = Convert.ToByte(Set_SYM, 2).ToString();

                            // Afib and PAD keep single bit characters, "0" or "1", as text. In the
                            // example Afib is "0" and PAD is "1".
                            data.Index.Afib = EightBitStr[4].ToString();
                            data.Index.PAD = EightBitStr[5].ToString();

                            // The last two characters give MeasureTimes, "0" to "3"; the "01" of
                            // the example yields "1".
                            String MeasureTimes = EightBitStr[6].ToString() + EightBitStr[7].ToString();
                            data.Index.MeasureTimes = Convert.ToByte(MeasureTimes, 2).ToString();

                            //ABI
                            String highValue = FormatTransfer.HexToASCComb(dataAry, 32, 33);
                            // The ABI's whole part comes from 32–33 and its hundredths from 34–35.
                            String lowValue = FormatTransfer.HexToASCComb(dataAry, 34, 35);

                            // The hundredths part is padded to two digits so that a single digit
                            // lands in the hundredths place. High "1" with low "5" gives "105",
                            // not "15".
                            String highLowValue = highValue + lowValue.PadLeft(2, '0');
                            // An empty high and low give "00", which parses to 0. "Er" or any
                            // other non-numeric text throws FormatException out of ParseData.
                            Int32 highLowInt = Convert.ToInt32(highLowValue);

                            // 105 becomes "1.05", and a zero is written as "0.00" directly.
                            if (highLowInt != 0)
                                data.ABI = string.Format("{0:0.00}", highLowInt / 100F);
                            else
                                data.ABI = "0.00";

                            //Avg data
                            data.Avg_L_Sys = FormatTransfer.HexToASCComb(dataAry, 36, 37);
                            // The averaged left block sits at 36–47, with its six values in the
                            // same order as the single left reading.
                            data.Avg_L_Dia = FormatTransfer.HexToASCComb(dataAry, 38, 39);
                            data.Avg_L_MAP = FormatTransfer.HexToASCComb(dataAry, 40, 41);
                            data.Avg_L_PP = FormatTransfer.HexToASCComb(dataAry, 42, 43);
                            data.Avg_L_CBP = FormatTransfer.HexToASCComb(dataAry, 44, 45);
                            data.Avg_L_CPP = FormatTransfer.HexToASCComb(dataAry, 46, 47);
                            // Same ordering as for the single readings: derive the value first,
                            // then rewrite an "Er" CBP.
                            data.Avg_L_cDia = CalCentralDia(data.Avg_L_MAP, data.Avg_L_CBP);
                            if(data.Avg_L_CBP == "Er")
                            {
                                data.Avg_L_CBP += data.Avg_L_CPP;
                                data.Avg_L_CPP = data.Avg_L_CBP;
                            }

                            // The averaged right block sits at 48–59, with the averaged pulse at
                            // 60–61.
                            data.Avg_R_Sys = FormatTransfer.HexToASCComb(dataAry, 48, 49);
                            data.Avg_R_Dia = FormatTransfer.HexToASCComb(dataAry, 50, 51);
                            data.Avg_R_MAP = FormatTransfer.HexToASCComb(dataAry, 52, 53);
                            data.Avg_R_PP = FormatTransfer.HexToASCComb(dataAry, 54, 55);
                            data.Avg_R_CBP = FormatTransfer.HexToASCComb(dataAry, 56, 57);
                            data.Avg_R_CPP = FormatTransfer.HexToASCComb(dataAry, 58, 59);
                            data.Avg_Pulse = FormatTransfer.HexToASCComb(dataAry, 60, 61);    
                            data.Avg_R_cDia = CalCentralDia(data.Avg_R_MAP, data.Avg_R_CBP);
                            if(data.Avg_R_CBP == "Er")
                            {
                                data.Avg_R_CBP += data.Avg_R_CPP;
                                data.Avg_R_CPP = data.Avg_R_CBP;
                            }

                            // The averaged status at 62–63 is split into the same five parts as
                            // the single status, but stored in AvgIndex.
                            String Avg_MeasureStatus = ascii.GetString(new Byte[] { dataAry[62], dataAry[63] });
                            String Avg_EightBitStr = FormatTransfer.To8bit(FormatTransfer.HexToBinary(Avg_MeasureStatus));

                            String Avg_Mode = Avg_EightBitStr[0].ToString() + Avg_EightBitStr[1].ToString();
                            data.AvgIndex.Mode = Convert.ToByte(Avg_Mode, 2).ToString();

                            String Avg_Set_SYM = Avg_EightBitStr[2].ToString() + Avg_EightBitStr[3].ToString();
                            data.AvgIndex.Set_SYM = Convert.ToByte(Avg_Set_SYM, 2).ToString();

                            data.AvgIndex.Afib = Avg_EightBitStr[4].ToString();
                            data.AvgIndex.PAD = Avg_EightBitStr[5].ToString();

                            String Avg_MeasureTimes = Avg_EightBitStr[6].ToString() + Avg_EightBitStr[7].ToString();
                            data.AvgIndex.MeasureTimes = Convert.ToByte(Avg_MeasureTimes, 2).ToString();

                            //check if it is right or left arm recommended
                            String RecommendedArmChk = String.Empty;
                            // Positions 64–67 are converted one byte at a time with
                            // FormatTransfer.HexToASC and joined into a four-character key.
                            for (int i = 64; i <= 67; i++)//64~67 means to : L/R/N/AR 用來判斷是如何建議的
                            {
                                Byte[] SarByte = { dataAry[i] };
                                RecommendedArmChk += FormatTransfer.HexToASC(SarByte, 1);
                            }
                            // Only the exact keys "RIAR", "LEAR" and "NOAR" are recognised, using
                            // ordinal, case-sensitive string comparison.
                            switch (RecommendedArmChk)
                            {
                                case "RIAR":
                                    data.RecommendedArm = Data.RecomArmEnum.rightArm;
                                    break;
                                case "LEAR":
                                    data.RecommendedArm = Data.RecomArmEnum.leftArm;
                                    break;
                                case "NOAR":
                                    data.RecommendedArm = Data.RecomArmEnum.overCriterion;
                                    break;
                                // Any other text maps to none; it does not fail the parse.
                                default:
                                    data.RecommendedArm = Data.RecomArmEnum.none;
                                    break;

                            }

                            //Avg_ABI
                            String Avg_highValue = FormatTransfer.HexToASCComb(dataAry, 68, 69);
                            // The averaged ABI at 68–71 is built exactly like ABI; the checksum
                            // characters follow at 72 and 73.
                            String Avg_lowValue = FormatTransfer.HexToASCComb(dataAry, 70, 71);

                            String Avg_highLowValue = Avg_highValue + Avg_lowValue.PadLeft(2, '0');
                            Int32 Avg_highLowInt = Convert.ToInt32(Avg_highLowValue);

                            if (Avg_highLowInt != 0)
                                data.Avg_ABI = string.Format("{0:0.00}", Avg_highLowInt / 100F);
                            else
                                data.Avg_ABI = "0.00";

                            // The left-right differences are filled only when the single-reading
                            // Mode is "1", meaning bits "01". The averaged differences also depend
                            // on this single-reading Mode rather than AvgIndex.Mode. Otherwise
                            // these four fields keep whatever Data initialises them to.
                            if (data.Index.Mode == "1")
                            {
                                // The absolute difference of the left and right values; for
                                // example "132" and "120" give "12". Non-numeric text such as "Er"
                                // in any of these fields throws FormatException here.
                                data.sIAD = Math.Abs(Convert.ToInt32(data.L_Sys) - Convert.ToInt32(data.R_Sys)).ToString("0");
                                data.dIAD = Math.Abs(Convert.ToInt32(data.L_Dia) - Convert.ToInt32(data.R_Dia)).ToString("0");

                                // The same two differences, computed for the averaged block.
                                data.Avg_sIAD = Math.Abs(Convert.ToInt32(data.Avg_L_Sys) - Convert.ToInt32(data.Avg_R_Sys)).ToString("0");
                                data.Avg_dIAD = Math.Abs(Convert.ToInt32(data.Avg_L_Dia) - Convert.ToInt32(data.Avg_R_Dia)).ToString("0");
                            } 
                        }
                        // 174 bytes
                        else if (dataSize == 174)
                        {
                            // The 174-byte layout has only four values per side and no CBP or CPP,
                            // so no cDia is derived and no "Er" rewrite happens. The left side
                            // sits at 4–11 and the right at 12–19.
                            data.L_Sys = FormatTransfer.HexToASCComb(dataAry, 4, 5);
                            data.L_Dia = FormatTransfer.HexToASCComb(dataAry, 6, 7);
                            data.L_MAP = FormatTransfer.HexToASCComb(dataAry, 8, 9);
                            data.L_PP = FormatTransfer.HexToASCComb(dataAry, 10, 11);

                            data.R_Sys = FormatTransfer.HexToASCComb(dataAry, 12, 13);
                            data.R_Dia = FormatTransfer.HexToASCComb(dataAry, 14, 15);
                            data.R_MAP = FormatTransfer.HexToASCComb(dataAry, 16, 17);
                            data.R_PP = FormatTransfer.HexToASCComb(dataAry, 18, 19);

                            // Pulse sits at 20–21 and the status pair at 22–23; the status is
                            // split exactly as in the 222-byte branch.
                            data.Pulse = FormatTransfer.HexToASCComb(dataAry, 20, 21);

                            String MeasureStatus = ascii.GetString(new Byte[] { dataAry[22], dataAry[23] });
                            String EightBitStr = FormatTransfer.To8bit(FormatTransfer.HexToBinary(MeasureStatus));

                            String Mode = EightBitStr[0].ToString() + EightBitStr[1].ToString();
                            data.Index.Mode = Convert.ToByte(Mode, 2).ToString();

                            String Set_SYM = EightBitStr[2].ToString() + EightBitStr[3].ToString();
                            data.Index.Set_SYM = Convert.ToByte(Set_SYM, 2).ToString();

                            data.Index.Afib = EightBitStr[4].ToString();
                            data.Index.PAD = EightBitStr[5].ToString();

                            String MeasureTimes = EightBitStr[6].ToString() + EightBitStr[7].ToString();
                            data.Index.MeasureTimes = Convert.ToByte(MeasureTimes, 2).ToString();

                            //ABI
                            String highValue = FormatTransfer.HexToASCComb(dataAry, 24, 25);
                            String lowValue = FormatTransfer.HexToASCComb(dataAry, 26, 27);

                            String highLowValue = highValue + lowValue.PadLeft(2, '0');
                            // The ABI at 24–27 follows the same padding and zero rule as in the
                            // 222-byte branch.
                            Int32 highLowInt = Convert.ToInt32(highLowValue);

                            if (highLowInt != 0)
                                data.ABI = string.Format("{0:0.00}", highLowInt / 100F);
                            else
                                data.ABI = "0.00";

                            // Only the single-reading differences are computed in this layout;
                            // Avg_sIAD and Avg_dIAD are never set here. They can run before the
                            // averaged fields are parsed because they use only the single
                            // readings.
                            if (data.Index.Mode == "1")
                            {
                                data.sIAD = Math.Abs(Convert.ToInt32(data.L_Sys) - Convert.ToInt32(data.R_Sys)).ToString("0");
                                data.dIAD = Math.Abs(Convert.ToInt32(data.L_Dia) - Convert.ToInt32(data.R_Dia)).ToString("0");
                            }


                            //Avg data
                            data.Avg_L_Sys = FormatTransfer.HexToASCComb(dataAry, 28, 29);
                            // The averaged left side sits at 28–35, the averaged right at 36–43,
                            // the averaged pulse at 44–45 and the averaged status at 46–47.
                            data.Avg_L_Dia = FormatTransfer.HexToASCComb(dataAry, 30, 31);
                            data.Avg_L_MAP = FormatTransfer.HexToASCComb(dataAry, 32, 33);
                            data.Avg_L_PP = FormatTransfer.HexToASCComb(dataAry, 34, 35);

                            data.Avg_R_Sys = FormatTransfer.HexToASCComb(dataAry, 36, 37);
                            data.Avg_R_Dia = FormatTransfer.HexToASCComb(dataAry, 38, 39);
                            data.Avg_R_MAP = FormatTransfer.HexToASCComb(dataAry, 40, 41);
                            data.Avg_R_PP = FormatTransfer.HexToASCComb(dataAry, 42, 43);

                            data.Avg_Pulse = FormatTransfer.HexToASCComb(dataAry, 44, 45);

                            String Avg_MeasureStatus = ascii.GetString(new Byte[] { dataAry[46], dataAry[47] });
                            String Avg_EightBitStr = FormatTransfer.To8bit(FormatTransfer.HexToBinary(Avg_MeasureStatus));

                            String Avg_Mode = Avg_EightBitStr[0].ToString() + Avg_EightBitStr[1].ToString();
                            data.AvgIndex.Mode = Convert.ToByte(Avg_Mode, 2).ToString();

                            String Avg_Set_SYM = Avg_EightBitStr[2].ToString() + Avg_EightBitStr[3].ToString();
                            data.AvgIndex.Set_SYM = Convert.ToByte(Avg_Set_SYM, 2).ToString();

                            data.AvgIndex.Afib = Avg_EightBitStr[4].ToString();
                            data.AvgIndex.PAD = Avg_EightBitStr[5].ToString();

                            String Avg_MeasureTimes = Avg_EightBitStr[6].ToString() + Avg_EightBitStr[7].ToString();
                            data.AvgIndex.MeasureTimes = Convert.ToByte(Avg_MeasureTimes, 2).ToString();

                            //check if it is right or left arm recommended
                            String RecommendedArmChk = String.Empty;
                            // The arm key comes from 48–51 and is matched against the same three
                            // keys.
                            for (int i = 48; i <= 51; i++)
                            {
                                Byte[] SarByte = { dataAry[i] };
                                RecommendedArmChk += FormatTransfer.HexToASC(SarByte, 1);
                            }
                            switch (RecommendedArmChk)
                            {
                                case "RIAR":
                                    data.RecommendedArm = Data.RecomArmEnum.rightArm;
                                    break;
                                case "LEAR":
                                    data.RecommendedArm = Data.RecomArmEnum.leftArm;
                                    break;
                                case "NOAR":
                                    data.RecommendedArm = Data.RecomArmEnum.overCriterion;
                                    break;
                                default:
                                    data.RecommendedArm = Data.RecomArmEnum.none;
                                    break;

                            }

                            //Avg_ABI
                            String Avg_highValue = FormatTransfer.HexToASCComb(dataAry, 52, 53);
                            // The averaged ABI sits at 52–55, with the checksum characters
                            // following at 56 and 57.
                            String Avg_lowValue = FormatTransfer.HexToASCComb(dataAry, 54, 55);

                            String Avg_highLowValue = Avg_highValue + Avg_lowValue.PadLeft(2, '0');
                            Int32 Avg_highLowInt = Convert.ToInt32(Avg_highLowValue);

                            if (Avg_highLowInt != 0)
                                data.Avg_ABI = string.Format("{0:0.00}", Avg_highLowInt / 100F);
                            else
                                data.Avg_ABI = "0.00";
                        }
                        break;
                    // Start offset 16 serves the 234- and 186-byte frames; each is the matching
                    // offset-4 layout moved 12 positions later.
                    case 16:
                        // 234 bytes 
                        if (dataSize == 234)
                        {
                            // The left block sits at 16–27; every position in this branch is its
                            // 222-byte counterpart plus 12.
                            data.L_Sys = FormatTransfer.HexToASCComb(dataAry, 16, 17);
                            data.L_Dia = FormatTransfer.HexToASCComb(dataAry, 18, 19);
                            data.L_MAP = FormatTransfer.HexToASCComb(dataAry, 20, 21);
                            data.L_PP = FormatTransfer.HexToASCComb(dataAry, 22, 23);
                            data.L_CBP = FormatTransfer.HexToASCComb(dataAry, 24, 25);
                            data.L_CPP = FormatTransfer.HexToASCComb(dataAry, 26, 27);
                            // cDia is derived before the "Er" rewrite for the same reason as in
                            // the 222-byte branch.
                            data.L_cDia = CalCentralDia(data.L_MAP, data.L_CBP);
                            if(data.L_CBP == "Er")
                            {
                                data.L_CBP += data.L_CPP;
                                data.L_CPP = data.L_CBP;
                            }

                            // The right block sits at 28–39. Pulse is assigned after R_cDia here
                            // but read from 40–41, the same relative place as in the 222 layout.
                            data.R_Sys = FormatTransfer.HexToASCComb(dataAry, 28, 29);
                            data.R_Dia = FormatTransfer.HexToASCComb(dataAry, 30, 31);
                            data.R_MAP = FormatTransfer.HexToASCComb(dataAry, 32, 33);
                            data.R_PP = FormatTransfer.HexToASCComb(dataAry, 34, 35);
                            data.R_CBP = FormatTransfer.HexToASCComb(dataAry, 36, 37);
                            data.R_CPP = FormatTransfer.HexToASCComb(dataAry, 38, 39);
                            data.R_cDia = CalCentralDia(data.R_MAP, data.R_CBP);
                            if (data.R_CBP == "Er")
                            {
                                data.R_CBP += data.R_CPP;
                                data.R_CPP = data.R_CBP;
                            }

                            data.Pulse = FormatTransfer.HexToASCComb(dataAry, 40, 41);

                            // The status pair is at 42–43.
                            String MeasureStatus = ascii.GetString(new Byte[] { dataAry[42], dataAry[43] });
                            String EightBitStr = FormatTransfer.To8bit(FormatTransfer.HexToBinary(MeasureStatus));

                            String Mode = EightBitStr[0].ToString() + EightBitStr[1].ToString();
                            data.Index.Mode = Convert.ToByte(Mode, 2).ToString();

                            String Set_SYM = EightBitStr[2].ToString() + EightBitStr[3].ToString();
                            data.Index.Set_SYM = Convert.ToByte(Set_SYM, 2).ToString();

                            data.Index.Afib = EightBitStr[4].ToString();
                            data.Index.PAD = EightBitStr[5].ToString();

                            String MeasureTimes = EightBitStr[6].ToString() + EightBitStr[7].ToString();
                            data.Index.MeasureTimes = Convert.ToByte(MeasureTimes, 2).ToString();

                            //ABI
                            String highValue = FormatTransfer.HexToASCComb(dataAry, 44, 45);
                            String lowValue = FormatTransfer.HexToASCComb(dataAry, 46, 47);

                            String highLowValue = highValue + lowValue.PadLeft(2, '0');
                            // The ABI comes from 44–47.
                            Int32 highLowInt = Convert.ToInt32(highLowValue);

                            if (highLowInt != 0)
                                data.ABI = string.Format("{0:0.00}", highLowInt / 100F);
                            else
                                data.ABI = "0.00";


                            //Avg data
                            data.Avg_L_Sys = FormatTransfer.HexToASCComb(dataAry, 48, 49);
                            // The averaged left block sits at 48–59, the averaged right at 60–71
                            // and the averaged pulse at 72–73.
                            data.Avg_L_Dia = FormatTransfer.HexToASCComb(dataAry, 50, 51);
                            data.Avg_L_MAP = FormatTransfer.HexToASCComb(dataAry, 52, 53);
                            data.Avg_L_PP = FormatTransfer.HexToASCComb(dataAry, 54, 55);
                            data.Avg_L_CBP = FormatTransfer.HexToASCComb(dataAry, 56, 57);
                            data.Avg_L_CPP = FormatTransfer.HexToASCComb(dataAry, 58, 59);
                            data.Avg_L_cDia = CalCentralDia(data.Avg_L_MAP, data.Avg_L_CBP);
                            if(data.Avg_L_CBP == "Er")
                            {
                                data.Avg_L_CBP += data.Avg_L_CPP;
                                data.Avg_L_CPP = data.Avg_L_CBP;
                            }

                            data.Avg_R_Sys = FormatTransfer.HexToASCComb(dataAry, 60, 61);
                            data.Avg_R_Dia = FormatTransfer.HexToASCComb(dataAry, 62, 63);
                            data.Avg_R_MAP = FormatTransfer.HexToASCComb(dataAry, 64, 65);
                            data.Avg_R_PP = FormatTransfer.HexToASCComb(dataAry, 66, 67);
                            data.Avg_R_CBP = FormatTransfer.HexToASCComb(dataAry, 68, 69);
                            data.Avg_R_CPP = FormatTransfer.HexToASCComb(dataAry, 70, 71);
                            data.Avg_R_cDia = CalCentralDia(data.Avg_R_MAP, data.Avg_R_CBP);
                            if (data.Avg_R_CBP == "Er")
                            {
                                data.Avg_R_CBP += data.Avg_R_CPP;
                                data.Avg_R_CPP = data.Avg_R_CBP;
                            }

                            data.Avg_Pulse = FormatTransfer.HexToASCComb(dataAry, 72, 73);

                            // The averaged status pair is at 74–75.
                            String Avg_MeasureStatus = ascii.GetString(new Byte[] { dataAry[74], dataAry[75] });
                            String Avg_EightBitStr = FormatTransfer.To8bit(FormatTransfer.HexToBinary(Avg_MeasureStatus));

                            String Avg_Mode = Avg_EightBitStr[0].ToString() + Avg_EightBitStr[1].ToString();
                            data.AvgIndex.Mode = Convert.ToByte(Avg_Mode, 2).ToString();

                            String Avg_Set_SYM = Avg_EightBitStr[2].ToString() + Avg_EightBitStr[3].ToString();
                            data.AvgIndex.Set_SYM = Convert.ToByte(Avg_Set_SYM, 2).ToString();

                            data.AvgIndex.Afib = Avg_EightBitStr[4].ToString();
                            data.AvgIndex.PAD = Avg_EightBitStr[5].ToString();

                            String Avg_MeasureTimes = Avg_EightBitStr[6].ToString() + Avg_EightBitStr[7].ToString();
                            data.AvgIndex.MeasureTimes = Convert.ToByte(Avg_MeasureTimes, 2).ToString();

                            //check if it is right or left arm recommended
                            String RecommendedArmChk = String.Empty;
                            // The arm key comes from 76–79.
                            for (int i = 76; i <= 79; i++)
                            {
                                Byte[] SarByte = { dataAry[i] };
                                RecommendedArmChk += FormatTransfer.HexToASC(SarByte, 1);
                            }
                            switch (RecommendedArmChk)
                            {
                                case "RIAR":
                                    data.RecommendedArm = Data.RecomArmEnum.rightArm;
                                    break;
                                case "LEAR":
                                    data.RecommendedArm = Data.RecomArmEnum.leftArm;
                                    break;
                                case "NOAR":
                                    data.RecommendedArm = Data.RecomArmEnum.overCriterion;
                                    break;
                                default:
                                    data.RecommendedArm = Data.RecomArmEnum.none;
                                    break;

                            }

                            //Avg_ABI
                            String Avg_highValue = FormatTransfer.HexToASCComb(dataAry, 80, 81);
                            // The averaged ABI sits at 80–83; the checksum characters are at 84
                            // and 85.
                            String Avg_lowValue = FormatTransfer.HexToASCComb(dataAry, 82, 83);

                            String Avg_highLowValue = Avg_highValue + Avg_lowValue.PadLeft(2, '0');
                            Int32 Avg_highLowInt = Convert.ToInt32(Avg_highLowValue);

                            if (Avg_highLowInt != 0)
                                data.Avg_ABI = string.Format("{0:0.00}", Avg_highLowInt / 100F);
                            else
                                data.Avg_ABI = "0.00";

                            // Gated on the single-reading Mode being "1", as in the 222-byte
                            // branch.
                            if (data.Index.Mode == "1")
                            {
                                data.sIAD = Math.Abs(Convert.ToInt32(data.L_Sys) - Convert.ToInt32(data.R_Sys)).ToString("0");
                                data.dIAD = Math.Abs(Convert.ToInt32(data.L_Dia) - Convert.ToInt32(data.R_Dia)).ToString("0");

                                data.Avg_sIAD = Math.Abs(Convert.ToInt32(data.Avg_L_Sys) - Convert.ToInt32(data.Avg_R_Sys)).ToString("0");
                                data.Avg_dIAD = Math.Abs(Convert.ToInt32(data.Avg_L_Dia) - Convert.ToInt32(data.Avg_R_Dia)).ToString("0");
                            }
                        }
                        // 186 bytes
                        else if (dataSize == 186)
                        {
                            // The 186-byte layout is the 174 layout plus 12, with the left side at
                            // 16–23 and the right at 24–31.
                            data.L_Sys = FormatTransfer.HexToASCComb(dataAry, 16, 17);
                            data.L_Dia = FormatTransfer.HexToASCComb(dataAry, 18, 19);
                            data.L_MAP = FormatTransfer.HexToASCComb(dataAry, 20, 21);
                            data.L_PP = FormatTransfer.HexToASCComb(dataAry, 22, 23);

                            data.R_Sys = FormatTransfer.HexToASCComb(dataAry, 24, 25);
                            data.R_Dia = FormatTransfer.HexToASCComb(dataAry, 26, 27);
                            data.R_MAP = FormatTransfer.HexToASCComb(dataAry, 28, 29);
                            data.R_PP = FormatTransfer.HexToASCComb(dataAry, 30, 31);

                            // Pulse sits at 32–33, status at 34–35 and ABI at 36–39.
                            data.Pulse = FormatTransfer.HexToASCComb(dataAry, 32, 33);

                            String MeasureStatus = ascii.GetString(new Byte[] { dataAry[34], dataAry[35] });
                            String EightBitStr = FormatTransfer.To8bit(FormatTransfer.HexToBinary(MeasureStatus));

                            String Mode = EightBitStr[0].ToString() + EightBitStr[1].ToString();
                            data.Index.Mode = Convert.ToByte(Mode, 2).ToString();

                            String Set_SYM = EightBitStr[2].ToString() + EightBitStr[3].ToString();
                            data.Index.Set_SYM = Convert.ToByte(Set_SYM, 2).ToString();

                            data.Index.Afib = EightBitStr[4].ToString();
                            data.Index.PAD = EightBitStr[5].ToString();

                            String MeasureTimes = EightBitStr[6].ToString() + EightBitStr[7].ToString();
                            data.Index.MeasureTimes = Convert.ToByte(MeasureTimes, 2).ToString();

                            //ABI
                            String highValue = FormatTransfer.HexToASCComb(dataAry, 36, 37);
                            String lowValue = FormatTransfer.HexToASCComb(dataAry, 38, 39);

                            String highLowValue = highValue + lowValue.PadLeft(2, '0');
                            Int32 highLowInt = Convert.ToInt32(highLowValue);

                            if (highLowInt != 0)
                                data.ABI = string.Format("{0:0.00}", highLowInt / 100F);
                            else
                                data.ABI = "0.00";

                            // Only the single-reading differences are computed, as in the 174-byte
                            // branch.
                            if (data.Index.Mode == "1")
                            {
                                data.sIAD = Math.Abs(Convert.ToInt32(data.L_Sys) - Convert.ToInt32(data.R_Sys)).ToString("0");
                                data.dIAD = Math.Abs(Convert.ToInt32(data.L_Dia) - Convert.ToInt32(data.R_Dia)).ToString("0");
                            }


                            //Avg data
                            data.Avg_L_Sys = FormatTransfer.HexToASCComb(dataAry, 40, 41);
                            // The averaged left side sits at 40–47, the averaged right at 48–55,
                            // the averaged pulse at 56–57 and the averaged status at 58–59.
                            data.Avg_L_Dia = FormatTransfer.HexToASCComb(dataAry, 42, 43);
                            data.Avg_L_MAP = FormatTransfer.HexToASCComb(dataAry, 44, 45);
                            data.Avg_L_PP = FormatTransfer.HexToASCComb(dataAry, 46, 47);

                            data.Avg_R_Sys = FormatTransfer.HexToASCComb(dataAry, 48, 49);
                            data.Avg_R_Dia = FormatTransfer.HexToASCComb(dataAry, 50, 51);
                            data.Avg_R_MAP = FormatTransfer.HexToASCComb(dataAry, 52, 53);
                            data.Avg_R_PP = FormatTransfer.HexToASCComb(dataAry, 54, 55);

                            data.Avg_Pulse = FormatTransfer.HexToASCComb(dataAry, 56, 57);

                            String Avg_MeasureStatus = ascii.GetString(new Byte[] { dataAry[58], dataAry[59] });
                            String Avg_EightBitStr = FormatTransfer.To8bit(FormatTransfer.HexToBinary(Avg_MeasureStatus));

                            String Avg_Mode = Avg_EightBitStr[0].ToString() + Avg_EightBitStr[1].ToString();
                            data.AvgIndex.Mode = Convert.ToByte(Avg_Mode, 2).ToString();

                            String Avg_Set_SYM = Avg_EightBitStr[2].ToString() + Avg_EightBitStr[3].ToString();
                            data.AvgIndex.Set_SYM = Convert.ToByte(Avg_Set_SYM, 2).ToString();

                            data.AvgIndex.Afib = Avg_EightBitStr[4].ToString();
                            data.AvgIndex.PAD = Avg_EightBitStr[5].ToString();

                            String Avg_MeasureTimes = Avg_EightBitStr[6].ToString() + Avg_EightBitStr[7].ToString();
                            data.AvgIndex.MeasureTimes = Convert.ToByte(Avg_MeasureTimes, 2).ToString();

                            //check if it is right or left arm recommended
                            String RecommendedArmChk = String.Empty;
                            // The arm key comes from 60–63.
                            for (int i = 60; i <= 63; i++)
                            {
                                Byte[] SarByte = { dataAry[i] };
                                RecommendedArmChk += FormatTransfer.HexToASC(SarByte, 1);
                            }
                            switch (RecommendedArmChk)
                            {
                                case "RIAR":
                                    data.RecommendedArm = Data.RecomArmEnum.rightArm;
                                    break;
                                case "LEAR":
                                    data.RecommendedArm = Data.RecomArmEnum.leftArm;
                                    break;
                                case "NOAR":
                                    data.RecommendedArm = Data.RecomArmEnum.overCriterion;
                                    break;
                                default:
                                    data.RecommendedArm = Data.RecomArmEnum.none;
                                    break;

                            }

                            //Avg_ABI
                            String Avg_highValue = FormatTransfer.HexToASCComb(dataAry, 64, 65);
                            // The averaged ABI sits at 64–67; the checksum characters are at 68
                            // and 69.
                            String Avg_lowValue = FormatTransfer.HexToASCComb(dataAry, 66, 67);

                            String Avg_highLowValue = Avg_highValue + Avg_lowValue.PadLeft(2, '0');
                            Int32 Avg_highLowInt = Convert.ToInt32(Avg_highLowValue);

                            if (Avg_highLowInt != 0)
                                data.Avg_ABI = string.Format("{0:0.00}", Avg_highLowInt / 100F);
                            else
                                data.Avg_ABI = "0.00";

                        }

                        break;
                    // Start offset 28 is used only for 246-byte frames.
                    case 28:
                        // 246 bytes 
                        if (dataSize == 246)
                        {
                            // The frame is copied so its payload sits where the 222-byte layout
                            // expects it, which avoids a third set of offsets. Source position 24
                            // lands at tempByte[0], so dataAry[28] becomes tempByte[4].
                            Byte[] tempByte = new Byte[222];
                            // 24 + 222 = 246, so the copy ends exactly at the frame's last byte.
                            // The checksum already covered dataAry 28–95, which is tempByte 4–71,
                            // the bytes read below. Source positions 24–27 land in tempByte 0–3
                            // and are never read.
                            Array.Copy(dataAry, 24, tempByte, 0, 222);

                            // From here on, every read uses tempByte with the 222-byte offsets.
                            data.L_Sys = FormatTransfer.HexToASCComb(tempByte, 4, 5);
                            data.L_Dia = FormatTransfer.HexToASCComb(tempByte, 6, 7);
                            data.L_MAP = FormatTransfer.HexToASCComb(tempByte, 8, 9);
                            data.L_PP = FormatTransfer.HexToASCComb(tempByte, 10, 11);
                            data.L_CBP = FormatTransfer.HexToASCComb(tempByte, 12, 13);
                            data.L_CPP = FormatTransfer.HexToASCComb(tempByte, 14, 15);
                            // cDia comes before the "Er" rewrite, for the same reason as in the
                            // 222-byte branch.
                            data.L_cDia = CalCentralDia(data.L_MAP, data.L_CBP);
                            if(data.L_CBP == "Er")
                            {
                                data.L_CBP += data.L_CPP;
                                data.L_CPP = data.L_CBP;
                            }

                            // The right block sits at tempByte 16–27, which is dataAry 40–51.
                            data.R_Sys = FormatTransfer.HexToASCComb(tempByte, 16, 17);
                            data.R_Dia = FormatTransfer.HexToASCComb(tempByte, 18, 19);
                            data.R_MAP = FormatTransfer.HexToASCComb(tempByte, 20, 21);
                            data.R_PP = FormatTransfer.HexToASCComb(tempByte, 22, 23);
                            data.R_CBP = FormatTransfer.HexToASCComb(tempByte, 24, 25);
                            data.R_CPP = FormatTransfer.HexToASCComb(tempByte, 26, 27);
                            data.Pulse = FormatTransfer.HexToASCComb(tempByte, 28, 29);
                            data.R_cDia = CalCentralDia(data.R_MAP, data.R_CBP);
                            if (data.R_CBP == "Er")
                            {
                                data.R_CBP += data.R_CPP;
                                data.R_CPP = data.R_CBP;
                            }

                            // The status pair is at tempByte 30–31, which is dataAry 54–55.
                            String MeasureStatus = ascii.GetString(new Byte[] { tempByte[30], tempByte[31] });
                            String EightBitStr = FormatTransfer.To8bit(FormatTransfer.HexToBinary(MeasureStatus));

                            String Mode = EightBitStr[0].ToString() + EightBitStr[1].ToString();
                            data.Index.Mode = Convert.ToByte(Mode, 2).ToString();

                            String Set_SYM = EightBitStr[2].ToString() + EightBitStr[3].ToString();
                            data.Index.Set_SYM = Convert.ToByte(Set_SYM, 2).ToString();

                            data.Index.Afib = EightBitStr[4].ToString();
                            data.Index.PAD = EightBitStr[5].ToString();

                            String MeasureTimes = EightBitStr[6].ToString() + EightBitStr[7].ToString();
                            data.Index.MeasureTimes = Convert.ToByte(MeasureTimes, 2).ToString();

                            //ABI
                            String highValue = FormatTransfer.HexToASCComb(tempByte, 32, 33);
                            String lowValue = FormatTransfer.HexToASCComb(tempByte, 34, 35);

                            String highLowValue = highValue + lowValue.PadLeft(2, '0');
                            // The ABI from tempByte 32–35 uses the same padding and zero rule.
                            Int32 highLowInt = Convert.ToInt32(highLowValue);

                            if (highLowInt != 0)
                                data.ABI = string.Format("{0:0.00}", highLowInt / 100F);
                            else
                                data.ABI = "0.00";


                            //Avg data
                            data.Avg_L_Sys = FormatTransfer.HexToASCComb(tempByte, 36, 37);
                            // The averaged left block sits at tempByte 36–47.
                            data.Avg_L_Dia = FormatTransfer.HexToASCComb(tempByte, 38, 39);
                            data.Avg_L_MAP = FormatTransfer.HexToASCComb(tempByte, 40, 41);
                            data.Avg_L_PP = FormatTransfer.HexToASCComb(tempByte, 42, 43);
                            data.Avg_L_CBP = FormatTransfer.HexToASCComb(tempByte, 44, 45);
                            data.Avg_L_CPP = FormatTransfer.HexToASCComb(tempByte, 46, 47);
                            data.Avg_L_cDia = CalCentralDia(data.Avg_L_MAP, data.Avg_L_CBP);
                            if(data.Avg_L_CBP == "Er")
                            {
                                data.Avg_L_CBP += data.Avg_L_CPP;
                                data.Avg_L_CPP = data.Avg_L_CBP;
                            }

                            // The averaged right block sits at tempByte 48–59, with the averaged
                            // pulse at 60–61.
                            data.Avg_R_Sys = FormatTransfer.HexToASCComb(tempByte, 48, 49);
                            data.Avg_R_Dia = FormatTransfer.HexToASCComb(tempByte, 50, 51);
                            data.Avg_R_MAP = FormatTransfer.HexToASCComb(tempByte, 52, 53);
                            data.Avg_R_PP = FormatTransfer.HexToASCComb(tempByte, 54, 55);
                            data.Avg_R_CBP = FormatTransfer.HexToASCComb(tempByte, 56, 57);
                            data.Avg_R_CPP = FormatTransfer.HexToASCComb(tempByte, 58, 59);
                            data.Avg_Pulse = FormatTransfer.HexToASCComb(tempByte, 60, 61);
                            data.Avg_R_cDia = CalCentralDia(data.Avg_R_MAP, data.Avg_R_CBP);
                            if(data.Avg_R_CBP == "Er")
                            {
                                data.Avg_R_CBP += data.Avg_R_CPP;
                                data.Avg_R_CPP = data.Avg_R_CBP;
                            }

                            // The averaged status pair is at tempByte 62–63.
                            String Avg_MeasureStatus = ascii.GetString(new Byte[] { tempByte[62], tempByte[63] });
                            String Avg_EightBitStr = FormatTransfer.To8bit(FormatTransfer.HexToBinary(Avg_MeasureStatus));

                            String Avg_Mode = Avg_EightBitStr[0].ToString() + Avg_EightBitStr[1].ToString();
                            data.AvgIndex.Mode = Convert.ToByte(Avg_Mode, 2).ToString();

                            String Avg_Set_SYM = Avg_EightBitStr[2].ToString() + Avg_EightBitStr[3].ToString();
                            data.AvgIndex.Set_SYM = Convert.ToByte(Avg_Set_SYM, 2).ToString();

                            data.AvgIndex.Afib = Avg_EightBitStr[4].ToString();
                            data.AvgIndex.PAD = Avg_EightBitStr[5].ToString();

                            String Avg_MeasureTimes = Avg_EightBitStr[6].ToString() + Avg_EightBitStr[7].ToString();
                            data.AvgIndex.MeasureTimes = Convert.ToByte(Avg_MeasureTimes, 2).ToString();

                            //check if it is right or left arm recommended
                            String RecommendedArmChk = String.Empty;
                            // The arm key comes from tempByte 64–67, which is dataAry 88–91.
                            for (int i = 64; i <= 67; i++)
                            {
                                Byte[] SarByte = { tempByte[i] };
                                RecommendedArmChk += FormatTransfer.HexToASC(SarByte, 1);
                            }
                            switch (RecommendedArmChk)
                            {
                                case "RIAR":
                                    data.RecommendedArm = Data.RecomArmEnum.rightArm;
                                    break;
                                case "LEAR":
                                    data.RecommendedArm = Data.RecomArmEnum.leftArm;
                                    break;
                                case "NOAR":
                                    data.RecommendedArm = Data.RecomArmEnum.overCriterion;
                                    break;
                                default:
                                    data.RecommendedArm = Data.RecomArmEnum.none;
                                    break;

                            }

                            //Avg_ABI
                            String Avg_highValue = FormatTransfer.HexToASCComb(tempByte, 68, 69);
                            // The averaged ABI sits at tempByte 68–71, which is dataAry 92–95,
                            // just before the checksum characters.
                            String Avg_lowValue = FormatTransfer.HexToASCComb(tempByte, 70, 71);

                            String Avg_highLowValue = Avg_highValue + Avg_lowValue.PadLeft(2, '0');
                            Int32 Avg_highLowInt = Convert.ToInt32(Avg_highLowValue);

                            if (Avg_highLowInt != 0)
                                data.Avg_ABI = string.Format("{0:0.00}", Avg_highLowInt / 100F);
                            else
                                data.Avg_ABI = "0.00";

                            // Gated on the single-reading Mode, as in the other long layouts.
                            if (data.Index.Mode == "1")
                            {
                                data.sIAD = Math.Abs(Convert.ToInt32(data.L_Sys) - Convert.ToInt32(data.R_Sys)).ToString("0");
                                data.dIAD = Math.Abs(Convert.ToInt32(data.L_Dia) - Convert.ToInt32(data.R_Dia)).ToString("0");

                                data.Avg_sIAD = Math.Abs(Convert.ToInt32(data.Avg_L_Sys) - Convert.ToInt32(data.Avg_R_Sys)).ToString("0");
                                data.Avg_dIAD = Math.Abs(Convert.ToInt32(data.Avg_L_Dia) - Convert.ToInt32(data.Avg_R_Dia)).ToString("0");
                            }
                        }
                        break;
                }

                // Reached after any branch once the checksum has passed, even when no branch
                // matched. Exceptions from the Convert calls are not caught here, so they
                // propagate rather than turning into false.
                return true;
            }
        }

        /// <summary>
        /// "E2" or "E3"
        /// </summary>
        /// <param name="dataAry"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        static internal Boolean ParseErr(Byte[] dataAry, int startIndex, int endIndex, out String errMsg)
        {
            // Set before the check so that errMsg is empty when the checksum fails.
            errMsg = String.Empty;

            // Uses the same checksum rule as the measurement frames: the sum of startIndex through
            // endIndex-3, compared with the hex characters at endIndex-2 and endIndex-1.
            if (!CheckSum(dataAry, startIndex, endIndex))
                return false;
            else
            {
                // The text is split at a fixed point, startIndex+5, whatever endIndex is. The
                // first conversion receives startIndex and startIndex+5, and the second
                // startIndex+5 and endIndex-2. For startIndex 4 and endIndex 14, the pairs passed
                // are 4, 9 and 9, 12.
                errMsg = String.Format("Left: {0}, Right: {1}",
                    FormatTransfer.HexToASC(dataAry, startIndex, startIndex + 5),
                    FormatTransfer.HexToASC(dataAry, startIndex + 5, endIndex - 2));

                // true means only that the checksum matched; the converted text itself is not
                // inspected.
                return true;
            }
        }

        /// <summary>
        /// Device Name. ex: [47]BT40-07
        /// </summary>
        /// <param name="dataAry"></param>
        /// <param name="deviceName"></param>
        static public Boolean ParseDeviceName(Byte[] dataAry, out String deviceName)
        {
            // Stays empty when the checksum fails.
            deviceName = String.Empty;

            // Fixed positions: the name bytes are at 16–25 and the checksum characters at 26 and
            // 27.
            if (!CheckSum(dataAry, 16, 28))
                return false;
            else
            {
                // The loop advances two positions per pass, once through ++i in the body and once
                // in the header. It visits the pairs 16/17, 18/19, 20/21, 22/23 and 24/25: five
                // pairs, ten bytes.
                for (int i = 16; i < 26; i++)
                {
                    // C# evaluates array initialiser elements left to right, so dataAry[i] is read
                    // before ++i moves to the second byte of the pair.
                    Byte[] Symbol = { dataAry[i], dataAry[++i] };
                    // Each pair's text is appended in order, so the name is the concatenation of
                    // five FormatTransfer.ByteToString results.
                    deviceName += FormatTransfer.ByteToString(Symbol);
                }

                // Only the checksum decides the result; the assembled name is not checked further.
                return true;
            }
        }
    }
}
