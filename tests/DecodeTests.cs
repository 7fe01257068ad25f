/*
 * Tests the SDK's key check and DataParser's decoding. Each frame and name message is built by the
 * device class's static builders from the test readings, so every expected string can be traced
 * back to a byte of a reading. CentralReading and AbiReading are shared with the device and demo
 * tests. The assembly attribute below makes every test class of this assembly run one at a time.
 */
using System;
using System.Text;
using WatchBPOffice;
using WatchBPOffice.Decode;
using WatchBPOffice.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WatchBPOfficeTests
{
    /// <summary>
    /// The key check, and DataParser's decoding of frames built from the tests' own values.
    /// </summary>
    public class DecodeTests
    {
        /// <summary>
        /// BT040 values: L 6, R 6, Pulse, status (mode 1), ABI; averages 13, status, [RIAR], ABI.
        /// </summary>
        internal static readonly byte[] CentralReading =
        {
            120, 80, 93, 40, 111, 31, 130, 85, 100, 45, 120, 35, 72, 0x40, 1, 12,
            118, 78, 91, 40, 109, 31, 128, 84, 99, 44, 117, 33, 70, 0x40, 1, 5
        };

        /// <summary>
        /// BT0c0 values: L 4, R 4, Pulse, status (mode 2, SYM 2, Afib, 3 times), ABI; averages 9, status, [LEAR], ABI.
        /// </summary>
        internal static readonly byte[] AbiReading =
        {
            125, 82, 96, 43, 121, 79, 92, 42, 66, 0xAB, 1, 5,
            124, 81, 95, 43, 120, 78, 92, 42, 65, 0x40, 0, 97
        };

        /// <summary>
        /// Turns a built message into the bytes the device would send; the builders only emit
        /// ASCII, so each character becomes exactly one byte.
        /// </summary>
        private static byte[] Bytes(string message)
        {
            return Encoding.ASCII.GetBytes(message);
        }

        [Fact]
        public void InitWatchBPSDK_refuses_a_wrong_or_empty_key()
        {
            // A key that fails the check and an empty key must both throw NotValidKeyException
            // with this exact message text, each from a fresh SDK instance.
            foreach (string key in new string[] { "0123456789ABCDEF", string.Empty })
            {
                NotValidKeyException e = Assert.Throws<NotValidKeyException>(() => new WatchBPOfficeHid().InitWatchBPSDK(key));
                Assert.Equal("The key is not valid.", e.Message);
            }
        }

        /// <summary>
        /// The same 222-byte frame is tried bare and after one or two 12-byte PASSPASSPASS
        /// prefixes, which gives the 222, 234 and 246 lengths in the test name; ParseData must
        /// accept all three.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("PASSPASSPASS")]
        [InlineData("PASSPASSPASSPASSPASSPASS")]
        public void ParseData_decodes_a_BT040_frame_of_222_234_or_246_bytes(string before)
        {
            Data data;
            Assert.True(DataParser.ParseData(Bytes(before + WatchBPOfficeDevice.DataFrame("BT040", CentralReading, "RIAR")), DeviceNameEnum.BT040, out data));

            // L_cDia follows (3 * MAP - CBP) / 2, here (3 * 93 - 111) / 2 = 84.
            Assert.Equal(new string[] { "120", "80", "93", "40", "111", "31", "84" }, new string[] { data.L_Sys, data.L_Dia, data.L_MAP, data.L_PP, data.L_CBP, data.L_CPP, data.L_cDia });
            // R_cDia is (3 * 100 - 120) / 2 = 90, and Pulse is the thirteenth value, after six
            // values per arm.
            Assert.Equal(new string[] { "130", "85", "100", "45", "120", "35", "90", "72" }, new string[] { data.R_Sys, data.R_Dia, data.R_MAP, data.R_PP, data.R_CBP, data.R_CPP, data.R_cDia, data.Pulse });
            // The average cDia is (3 * 91 - 109) / 2 = 82.
            Assert.Equal(new string[] { "118", "78", "91", "40", "109", "31", "82" }, new string[] { data.Avg_L_Sys, data.Avg_L_Dia, data.Avg_L_MAP, data.Avg_L_PP, data.Avg_L_CBP, data.Avg_L_CPP, data.Avg_L_cDia });
            // The average right cDia is (3 * 99 - 117) / 2 = 90.
            Assert.Equal(new string[] { "128", "84", "99", "44", "117", "33", "90", "70" }, new string[] { data.Avg_R_Sys, data.Avg_R_Dia, data.Avg_R_MAP, data.Avg_R_PP, data.Avg_R_CBP, data.Avg_R_CPP, data.Avg_R_cDia, data.Avg_Pulse });
            // ABI and Avg_ABI come from the last byte of each half of the reading, 12 and 5, and
            // are expected as these decimal strings.
            Assert.Equal(new string[] { "1.12", "1.05" }, new string[] { data.ABI, data.Avg_ABI });
            // The status byte 0x40 is expected to give mode 1.
            Assert.Equal("1", data.Index.Mode);
            // The inter-arm differences are right minus left: 130 - 120 = 10 and 85 - 80 = 5, and
            // for the averages 128 - 118 = 10 and 84 - 78 = 6.
            Assert.Equal(new string[] { "10", "5", "10", "6" }, new string[] { data.sIAD, data.dIAD, data.Avg_sIAD, data.Avg_dIAD });
            // DataFrame writes RIAR before the last two hex characters, and it must decode to
            // rightArm.
            Assert.Equal(Data.RecomArmEnum.rightArm, data.RecommendedArm);
        }

        [Fact]
        public void ParseData_decodes_a_BT0c0_frame_of_174_bytes()
        {
            Data data;
            // A non-BT040 frame is 174 bytes and carries four values per arm instead of six, so
            // Pulse is the ninth value here.
            Assert.True(DataParser.ParseData(Bytes(WatchBPOfficeDevice.DataFrame("BT0c0", AbiReading, "LEAR")), DeviceNameEnum.BT0c0, out data));

            Assert.Equal(new string[] { "125", "82", "96", "43", "121", "79", "92", "42", "66" }, new string[] { data.L_Sys, data.L_Dia, data.L_MAP, data.L_PP, data.R_Sys, data.R_Dia, data.R_MAP, data.R_PP, data.Pulse });
            Assert.Equal(new string[] { "124", "81", "95", "43", "120", "78", "92", "42", "65" }, new string[] { data.Avg_L_Sys, data.Avg_L_Dia, data.Avg_L_MAP, data.Avg_L_PP, data.Avg_R_Sys, data.Avg_R_Dia, data.Avg_R_MAP, data.Avg_R_PP, data.Avg_Pulse });
            // The status byte 0xAB is expected to give mode 2, SYM 2, Afib 1, PAD 0 and 3
            // measurement times, as the reading's comment lists.
            Assert.Equal(new string[] { "2", "2", "1", "0", "3" }, new string[] { data.Index.Mode, data.Index.Set_SYM, data.Index.Afib, data.Index.PAD, data.Index.MeasureTimes });
            // The average status byte 0x40 gives mode 1 and zero for every other field.
            Assert.Equal(new string[] { "1", "0", "0", "0", "0" }, new string[] { data.AvgIndex.Mode, data.AvgIndex.Set_SYM, data.AvgIndex.Afib, data.AvgIndex.PAD, data.AvgIndex.MeasureTimes });
            Assert.Equal(new string[] { "1.05", "0.97" }, new string[] { data.ABI, data.Avg_ABI });
            // sIAD is expected to stay null for this frame.
            Assert.Null(data.sIAD);
            Assert.Equal(Data.RecomArmEnum.leftArm, data.RecommendedArm);
        }

        [Fact]
        public void ParseData_refuses_a_bad_checksum_and_a_length_it_does_not_know()
        {
            Data data;
            byte[] frame = Bytes(WatchBPOfficeDevice.DataFrame("BT040", CentralReading, "RIAR"));
            // Index 4 is the first hex character after DATA, the '7' of 120 (0x78); raising it to
            // '8' leaves the stored checksum wrong, so ParseData must return false.
            frame[4]++;
            Assert.False(DataParser.ParseData(frame, DeviceNameEnum.BT040, out data));

            // A 174-byte BT0c0 frame parsed as BT040 has a length that the BT040 decoding must
            // refuse.
            Assert.False(DataParser.ParseData(Bytes(WatchBPOfficeDevice.DataFrame("BT0c0", AbiReading, "LEAR")), DeviceNameEnum.BT040, out data));
            // 200 zero bytes match no known frame length for BT032.
            Assert.False(DataParser.ParseData(new byte[200], DeviceNameEnum.BT032, out data));
        }

        [Fact]
        public void ParseDeviceName_decodes_a_name_and_refuses_a_bad_checksum()
        {
            string name;
            // The 87-byte name message of BT0c2 must decode back to the same name.
            byte[] message = Bytes(WatchBPOfficeDevice.NameMessage("BT0c2"));
            Assert.True(DataParser.ParseDeviceName(message, out name));
            Assert.Equal("BT0c2", name);

            // NameMessage puts the checksum at 26..27, so bumping byte 27 breaks it and the
            // message must be refused.
            message[27]++;
            Assert.False(DataParser.ParseDeviceName(message, out name));
        }
    }
}
