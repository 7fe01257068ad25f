/*
 * Interprets one HID reply from the shared WatchBPOfficeHid object according to the buffer size
 * that object reports. Error frames become a message string, and data frames become a Data record.
 * A frame that is recognised and accepted is parsed, then watchBPOfficeHid.Initiation() is called.
 * Data frames also set Flags.isData, and every accepted branch except the 42-byte error one clears
 * Flags.isOver. The error text is the return value and is empty when there is none. The record
 * comes back through the out parameter and stays a fresh Data when no data frame is parsed.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using WatchBPOffice.Decode;

namespace WatchBPOffice
{
    public class DataCommABIAfibHid : IDataCommuncation
    {
        private WatchBPOfficeHid watchBPOfficeHid;

        public DataCommABIAfibHid(WatchBPOfficeHid watchBPOfficeHid)
        {
            this.watchBPOfficeHid = watchBPOfficeHid;
        }

        public string CheckDataSize(byte[] rawData, out Data data)
        {
            data = new Data();
            string str = string.Empty;

            // The size is read from the shared object, not from rawData.Length, so it must already
            // describe this frame before the call.
            if (watchBPOfficeHid.ByteArySize == 30)
            {
                string returnMsg = FormatTransfer.HexToASC(rawData, watchBPOfficeHid.ByteArySize);

                if (returnMsg.IndexOf("Err") != -1)
                {
                    DataParser.ParseErr(rawData, 0, 10, out str);
                    watchBPOfficeHid.Initiation();

                    if (watchBPOfficeHid.Flags.isOver) { watchBPOfficeHid.Flags.isOver = false; }
                }
            }

            // Unlike the 30-byte branch, this error path leaves Flags.isOver as it was.
            if (watchBPOfficeHid.ByteArySize == 42)
            {
                string returnMsg = FormatTransfer.HexToASC(rawData, watchBPOfficeHid.ByteArySize);

                if (returnMsg.IndexOf("Err") != -1)
                {
                    DataParser.ParseErr(rawData, 12, 22, out str);
                    watchBPOfficeHid.Initiation();
                }
            }

            if (watchBPOfficeHid.ByteArySize == 174)
            {
                // Only the first 12 bytes are converted here, so the Ack and DATA tests look only
                // at the frame's head.
                string returnMsg = FormatTransfer.HexToASC(rawData, 12);

                // A reply equal to Ack, or one without DATA, is ignored: no flags change and data
                // stays empty.
                if (returnMsg != WatchBPOfficeHid.Ack && returnMsg.IndexOf("DATA") != -1)
                {
                    DataParser.ParseData(rawData, 4, 58, watchBPOfficeHid.ByteArySize, out data);
                    watchBPOfficeHid.Flags.isData = true;
                    watchBPOfficeHid.Initiation();

                    if (watchBPOfficeHid.Flags.isOver) { watchBPOfficeHid.Flags.isOver = false; }
                }
            }

            // This size is parsed with no text check at all.
            if (watchBPOfficeHid.ByteArySize == 186)
            {
                DataParser.ParseData(rawData, 16, 70, watchBPOfficeHid.ByteArySize, out data);
                watchBPOfficeHid.Flags.isData = true;
                watchBPOfficeHid.Initiation();

                if (watchBPOfficeHid.Flags.isOver) { watchBPOfficeHid.Flags.isOver = false; }
            }

            return str;
        }
    }
}
