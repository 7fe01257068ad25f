/*
 * Does the same job as the ABI Afib reader, with the same shared-object protocol, for a wider set
 * of frame sizes: 36 and 48 bytes are errors, and 222, 234 and 246 bytes carry data. Each accepted
 * frame is parsed by DataParser, then the shared object is re-initialised with Initiation() and
 * its Flags.isOver is cleared. Data frames also mark Flags.isData. The three data sizes pass
 * different start arguments to ParseData.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using WatchBPOffice.Decode;

namespace WatchBPOffice
{
    public class DataCommCentralHid : IDataCommuncation
    {
        private WatchBPOfficeHid watchBPOfficeHid;

        public DataCommCentralHid(WatchBPOfficeHid watchBPOfficeHid)
        {
            this.watchBPOfficeHid = watchBPOfficeHid;
        }

        public string CheckDataSize(byte[] rawData, out Data data)
        {
            data = new Data();
            string str = string.Empty;

            if (watchBPOfficeHid.ByteArySize == 36)
            {
                // Only the first 3 bytes are converted, and they must equal Err exactly, unlike
                // the substring search used for 48 bytes.
                if (FormatTransfer.HexToASC(rawData, 3) == "Err")
                {
                    DataParser.ParseErr(rawData, 0, 12, out str);
                    watchBPOfficeHid.Initiation();

                    if (watchBPOfficeHid.Flags.isOver) { watchBPOfficeHid.Flags.isOver = false; }
                }
            }
            if (watchBPOfficeHid.ByteArySize == 48)
            {
                string returnMsg = FormatTransfer.HexToASC(rawData, watchBPOfficeHid.ByteArySize);

                if (returnMsg.IndexOf("Err") != -1)
                {
                    DataParser.ParseErr(rawData, 12, 24, out str);
                    watchBPOfficeHid.Initiation();

                    if (watchBPOfficeHid.Flags.isOver) { watchBPOfficeHid.Flags.isOver = false; }
                }
            }

            if (watchBPOfficeHid.ByteArySize == 222)
            {
                // As with 174 bytes in the ABI Afib reader, only a 12-byte head is checked. An Ack
                // reply or a reply without DATA leaves everything unchanged.
                string returnMsg = FormatTransfer.HexToASC(rawData, 12);

                if (returnMsg != WatchBPOfficeHid.Ack && returnMsg.IndexOf("DATA") != -1)
                {
                    DataParser.ParseData(rawData, 4, 74, watchBPOfficeHid.ByteArySize, out data);
                    watchBPOfficeHid.Flags.isData = true;
                    watchBPOfficeHid.Initiation();

                    if (watchBPOfficeHid.Flags.isOver) { watchBPOfficeHid.Flags.isOver = false; }
                }
            }

            if (watchBPOfficeHid.ByteArySize == 234)
            {
                string returnMsg = FormatTransfer.HexToASC(rawData, 24);

                // The test is inverted here: the frame is parsed unless OVER appears in its first
                // 24 bytes. An OVER frame leaves data empty and the flags untouched.
                if (returnMsg.IndexOf("OVER") == -1)
                {
                    DataParser.ParseData(rawData, 16, 86, watchBPOfficeHid.ByteArySize, out data);
                    watchBPOfficeHid.Flags.isData = true;
                    watchBPOfficeHid.Initiation();

                    if (watchBPOfficeHid.Flags.isOver) { watchBPOfficeHid.Flags.isOver = false;}
                }
            }

            // The largest size is always treated as data, with no text check.
            if (watchBPOfficeHid.ByteArySize == 246)
            {
                DataParser.ParseData(rawData, 28, 98, watchBPOfficeHid.ByteArySize, out data);
                watchBPOfficeHid.Flags.isData = true;
                watchBPOfficeHid.Initiation();

                if (watchBPOfficeHid.Flags.isOver) { watchBPOfficeHid.Flags.isOver = false; }
            }
            // A non-empty result means an error frame was decoded.
            return str;
        }
    }
}
